/*
 * Holds the plain records filled from the promotion XML, and for push campaigns decides whether
 * one may be shown, storing a per-campaign show count and last-show time in PlayerPrefs under a
 * prefix plus the campaign id.
 */
using UnityEngine;
using System.Text;

namespace Crosspromo
{
	public class Banner 
	{
		public string ButtonURL;
		public string ImageURL;
		public string BundleName;
	}

	public class CrossLink 
	{
		public string AppName;
		public string BundleName;
		public string PromoText;
		public string ButtonText;
		public string ButtonURL;
		public string ImageURL;
	}

	public class PushCampaign 
	{
		public string PushCampaignId;
		public string AppName;
		public string PromoText;
		public string ButtonText;
		public string ButtonURL;
		public string ImageURL;
		public int ShowCount;
		/// <summary>
		/// With campaign id 7 the keys are Count7 and ShowTime7.
		/// </summary>
		private const string ShowCountPrefix = "Count";
		private const string ShowTimePrefix = "ShowTime";

		private void markAsShowed()  //если кампания была показана, то нужно сохранить информацию о ее показе
		{                            //чтобы она не показывалась более ShowCount раз
			// A missing key reads as 0, so the first show stores 1.
			int currentCount = PlayerPrefs.GetInt(ShowCountPrefix+PushCampaignId);
			currentCount++;
			
			PlayerPrefs.SetInt(ShowCountPrefix+PushCampaignId,currentCount);
			PlayerPrefs.SetString (ShowTimePrefix+PushCampaignId, System.DateTime.Now.ToString());
			
			Debug.Log ("Сохраняю что кампания "+AppName+" была показана "+currentCount+" раз");
		}

		public bool isPossibleToShow () //проверки на то, сколько разы и когда показывалась данная кампания
		{
			bool IsPossible = false;
			
			// The & runs IsTimeToShow as well even when the count is reached; with ShowCount 3 and
			// a stored count of 3 the answer is false.
			if ((PlayerPrefs.GetInt(ShowCountPrefix+PushCampaignId, 0) < ShowCount)&(IsTimeToShow()))
			{
				IsPossible = true;
				markAsShowed();
			}

			return IsPossible;
		}

		private bool IsTimeToShow ()
		{
			bool Ret = false;
			string TimeString = PlayerPrefs.GetString(ShowTimePrefix+PushCampaignId);
			// No stored time means the campaign was never shown here, so it may appear.
			if (TimeString == string.Empty){
				Ret = true;
			}
			else {
				System.TimeSpan DateDifference = System.DateTime.Now - System.DateTime.Parse (TimeString);

				// The days are floored and must exceed 1: after 1.9 days the result is 1 and
				// nothing is shown, after 2.0 days it is 2 and the campaign may appear.
				int DaysDifference = Mathf.FloorToInt((float)DateDifference.TotalDays);
				if (DaysDifference > 1)
				{
					Ret = true;
				}else {
					Debugger.Log("Кампания "+AppName+" не будет показана в этот раз");
				}
			}


			return Ret;
		}

	}
}

using System.Collections;
using System.Xml;
using UnityEngine;
namespace Crosspromo
{
	public class PushCampaignsXMLDownloader : MonoBehaviour
	{
		public XmlDocument DownloadedPushCampaignsXml;
		public event PushCampaignsXmlLoaded OnPushCampaignsXMLDownloaded;
		public string GeneratePushCampaignXMLDownloadURl()
		{
			var XMLDownloadUrl = Main.ServerURL + @"PushCampaignXMLOut.php?language=" +
					   Application.systemLanguage + @"&platform=" + Main.platform +
					   @"&bundlename=" + Main.bundleId;
			Debugger.Log("Создан URL для загрузки XML данных \"Пуш кампаний\": " + XMLDownloadUrl);
			return XMLDownloadUrl;
		}

		public void DownloadPushCampaignsXml()
		{
			// A fresh document on each call, so an earlier result is never mixed into the new one.
			DownloadedPushCampaignsXml = new XmlDocument();
			StartCoroutine(DownloadPushCampaignsXml(GeneratePushCampaignXMLDownloadURl()));
		}
		IEnumerator DownloadPushCampaignsXml(string Url)
		{
			WWW XmlFile = new WWW(Url);
			// Resumes once the request completes; the body is parsed on that frame.
			yield return XmlFile;
			try
			{
				// On malformed XML no event fires and only the logs show the failure.
				DownloadedPushCampaignsXml.LoadXml(XmlFile.text);
				OnPushCampaignsXMLDownloaded(DownloadedPushCampaignsXml);
			}
			catch (XmlException E)
			{
				print(XmlFile.text);
				Debug.Log(E.Message);
			}
		}
	}
	
}

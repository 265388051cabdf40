using UnityEngine;


namespace Crosspromo
{
	/// <summary>
	/// Each report is a GET with no waiting. The response and any error are never read.
	/// </summary>
	public static class Reports
	{
		public static void ReportPushMessageShowed(string PushCampaignId)
		{
			string ReportURL = Main.ServerURL + "ReportReceiver.php?" +
				"platform="+Main.platform+
					"&language=" + Main.systemLanguage +
					"&BundleName=" + Main.bundleId +
					"&ReportType=" +  ReportType.PushShow +
					"&PushCampaignId=" + PushCampaignId;
			Debugger.Log ("Push Message Show Report URL:"+ReportURL);
			// The WWW object is created and dropped. The request goes on without being awaited.
			new WWW(ReportURL);
		}
		
		public static void ReportPushMessageTransition(string PushCampaignId)
		{
			string ReportURL = Main.ServerURL + "ReportReceiver.php?" +
				"platform="+Main.platform+
					"&language=" + Main.systemLanguage +
					"&BundleName=" + Main.bundleId +
					"&ReportType=" + ReportType.PushTransition +
					"&PushCampaignId=" + PushCampaignId;
			Debugger.Log ("Push Message Transition Report URL:"+ReportURL);
			new WWW(ReportURL);
		}
		
		public static void ReportCrossLinkTransition(string TargetBundleName)
		{
			string ReportURL = Main.ServerURL + "ReportReceiver.php?" +
				"platform="+Main.platform+
					"&language=" + Main.systemLanguage +
					"&BundleName=" + Main.bundleId +
					"&ReportType=" + ReportType.CrosspromoTransition +
					"&TargetBundleName="+TargetBundleName;
			
			Debugger.Log ("Cross Link Transition Report URL:"+ReportURL);
			new WWW(ReportURL);
		}
		
		public static void ReportBannerTransition(string TargetBundleName)
		{
			string ReportURL = Main.ServerURL + "ReportReceiver.php?" +
				"platform="+Main.platform+
					"&language=" + Main.systemLanguage +
					"&BundleName=" + Main.bundleId +
					"&ReportType=" + ReportType.BannerTransition +
					"&TargetBundleName="+TargetBundleName;
			
			Debugger.Log ("Banner Transition Report URL:"+ReportURL);
			new WWW(ReportURL);
		}

		/**
		 * @brief Отправляет статистику о запуске приложения и то, по какой реф ссылке было установлено
		 * @detailed Если в приложении не применяется данный refreceiver или расширение приложения 
		 * без интеграции refreceiver-а не устанавливалось ни разу, то поле RefLink будет содержать 
		 * пустое значение, что приведет к невозможности определить источник установки.
		 */

		public static void ReportApplicationStarted()
		{
			string ReportURL = Main.ServerURL + "ReportReceiver.php?" +
				"platform="+Main.platform+
					"&language=" + Main.systemLanguage +
					"&BundleName=" + Main.bundleId +
					"&ReportType=" + ReportType.AppStart;

			Debugger.Log ("Application Start Report URL:"+ReportURL);
			new WWW(ReportURL);

			// The referral link comes from an Android plug-in; other platforms have no Java bridge.
			if (Application.platform != RuntimePlatform.Android)
				return;

						// The plug-in's Java class has to be part of the Android build.
						AndroidJavaClass RefReceiverClass = new AndroidJavaClass ("com.selretor.refreceiver.Refreceiver");
						string RefLink = RefReceiverClass.CallStatic <string> ("GetReferralLink");
						// The install report is sent on every start that returns a non-empty link.
						// Nothing records that it was already sent.
						if (RefLink!=string.Empty)
		
			{
				ReportURL = Main.ServerURL + "ReportReceiver.php?" +
					"platform=" + Main.platform +
						"&language=" + Main.systemLanguage +
						"&BundleName=" + Main.bundleId +
						"&ReportType=" + ReportType.AppInstall +
						"&RefLink=" + System.Uri.EscapeUriString (RefLink);

				Debugger.Log ("Application Start Report URL:" + ReportURL);
				new WWW(ReportURL);
		}
		}


	}
}

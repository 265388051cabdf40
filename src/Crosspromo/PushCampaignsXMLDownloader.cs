/*
 * Downloads push campaign XML for this app and passes the parsed document to
 * OnPushCampaignsXMLDownloaded. The URL combines the server address with the system language,
 * platform and bundle id. Each DownloadPushCampaignsXml call creates a new document and starts its
 * own coroutine. On malformed XML the text and error are logged and no event fires.
 */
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
			DownloadedPushCampaignsXml = new XmlDocument();
			StartCoroutine(DownloadPushCampaignsXml(GeneratePushCampaignXMLDownloadURl()));
		}
		IEnumerator DownloadPushCampaignsXml(string Url)
		{
			// This download's own document, even when another download starts before it ends.
			XmlDocument Document = DownloadedPushCampaignsXml;
			WWW XmlFile = new WWW(Url);
			// Suspends the coroutine until the request completes; the response text is read only
			// after that.
			yield return XmlFile;
			try
			{
				Document.LoadXml(XmlFile.text);
				OnPushCampaignsXMLDownloaded(Document);
			}
			catch (XmlException E)
			{
				print(XmlFile.text);
				Debug.Log(E.Message);
			}
		}
	}
	
}

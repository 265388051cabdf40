/*
 * Downloads banner XML for this app and hands it to subscribers. The URL combines the server
 * address with the system language, platform and bundle id. The response is loaded into a fresh
 * XmlDocument in a coroutine and passed to OnBannerXMLDownloaded. On malformed XML the raw text
 * and error are logged and no event fires.
 */
using System.Collections;
using System.Xml;
using UnityEngine;
namespace Crosspromo
{
	public class BannerXMLDownloader : MonoBehaviour
	{

		public XmlDocument DownloadedBannerXml;

		public event BannerXmlLoaded OnBannerXMLDownloaded;
		public static string GenerateBannerXMLDownloadURl()
		{
			// Application.systemLanguage is appended by its enum name, for example English.
			var XMLDownloadUrl = Main.ServerURL + @"BannerXMLOut.php?language=" +
			   Application.systemLanguage + @"&platform=" + Main.platform +
			   @"&bundlename=" + Main.bundleId;
			Debugger.Log("Создан URL для загрузки XML данных \"Банера\": " + XMLDownloadUrl);
			return XMLDownloadUrl;
		}

		public void DownloadBannerXml()
		{
			DownloadedBannerXml = new XmlDocument();
			StartCoroutine(DownloadBannerXml(GenerateBannerXMLDownloadURl()));
		}
		IEnumerator DownloadBannerXml(string Url)
		{
			// This download's own document, even when another download starts before it ends.
			XmlDocument Document = DownloadedBannerXml;
			WWW XmlFile = new WWW(Url);
			// Suspends the coroutine until the request completes; the response text is read only
			// after that.
			yield return XmlFile;
			try
			{
				Document.LoadXml(XmlFile.text);
				OnBannerXMLDownloaded(Document);
			}
			catch (XmlException E)
			{
				print(XmlFile.text);
				Debug.Log(E.Message);
			}
		}
	}
}

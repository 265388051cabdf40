/*
 * Downloads cross-promotion link XML for this app and reports the outcome. The URL combines the
 * server address with the system language, platform and bundle id. A coroutine fetches it with WWW
 * and loads it into a fresh XmlDocument. OnCrossLinksXMLDownloaded fires on success; on an
 * XmlException the text and error are logged and OnCrossLinksXmlDownloadFailed fires.
 */
using System.Collections;
using System.Xml;
using UnityEngine;
namespace Crosspromo
{
	public class CrossLinksXMLDownloader : MonoBehaviour
	{
		public XmlDocument DownloadedCrossLinksXml;
		public event CrossLinksXmlLoaded OnCrossLinksXMLDownloaded;
		public event CrossLinksXmlDownloadFailed OnCrossLinksXmlDownloadFailed;
		public string GenerateCrossPromotionXMLDownloadURl()  {
			var XMLDownloadUrl = Main.ServerURL + @"CrossPromotionXMLOut.php?language=" +
									  Application.systemLanguage+ @"&platform=" + Main.platform +
									  @"&bundlename=" + Main.bundleId;
			Debugger.Log("Создан URL для загрузки XML данных \"Кросс-промо\": " + XMLDownloadUrl);
			return XMLDownloadUrl;
		}

		public void DownloadCrossLinksXml()
		{
			DownloadedCrossLinksXml = new XmlDocument();
			// Replacing the field first means each call parses into a new document instead of the
			// one earlier listeners may hold.
			StartCoroutine(DownloadCrossLinksXml(GenerateCrossPromotionXMLDownloadURl()));
		}
		IEnumerator DownloadCrossLinksXml(string Url)
		{
			// This download's own document, even when another download starts before it ends.
			XmlDocument Document = DownloadedCrossLinksXml;
			WWW XmlFile = new WWW(Url);
			yield return XmlFile;
			try
			{
				Document.LoadXml(XmlFile.text);
				// Listeners get the instance stored in DownloadedCrossLinksXml when this download started.
				OnCrossLinksXMLDownloaded(Document);
			}
			catch (XmlException E)
			{
				print(XmlFile.text);
				Debug.Log(E.Message);
				// The failure event fires only for an XmlException raised while loading the text.
				OnCrossLinksXmlDownloadFailed();
			}
		}


	}
}

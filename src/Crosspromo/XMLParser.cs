/*
 * Converts downloaded XML documents into push campaigns, cross links or a banner. Each parser
 * walks the child elements of the document's second top-level node. It copies the inner text of
 * named sub-elements into the result objects. An XmlException is logged, and whatever was built
 * before it is still returned.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;
namespace Crosspromo
{
	public static class XMLParser
	{
		public static  List<PushCampaign> ParsePushCampaignXML(XmlDocument PushCampaignXML)
		{
			List<PushCampaign> PushCampaigns = new List<PushCampaign>();
			try
			{
				// With an XML declaration as the first node, ChildNodes[1] is the root element,
				// whose children are the individual campaigns.
				foreach (XmlNode SinglePushCampaign in PushCampaignXML.ChildNodes[1])
				{
					PushCampaign NewPushCampaign = new PushCampaign();
					NewPushCampaign.AppName = SinglePushCampaign["AppName"].InnerText;
					NewPushCampaign.ButtonText = SinglePushCampaign["ButtonText"].InnerText;
					NewPushCampaign.ButtonURL = SinglePushCampaign["ButtonURL"].InnerText;
					NewPushCampaign.ImageURL = SinglePushCampaign["ImageURL"].InnerText;
					NewPushCampaign.PromoText = SinglePushCampaign["PromoText"].InnerText;
					NewPushCampaign.PushCampaignId = SinglePushCampaign["Id"].InnerText;
					// ShowCount must be an integer in the text; the remaining fields are copied as
					// plain strings.
					NewPushCampaign.ShowCount = int.Parse(SinglePushCampaign["ShowCount"].InnerText);
					PushCampaigns.Add(NewPushCampaign);

				}
			}
			catch (XmlException E)
			{
				// Campaigns added before the exception remain in the returned list.
				Debug.Log(E);
			}
			return PushCampaigns;
		}

		public static List<CrossLink> ParseCrossLinksXML(XmlDocument CrossLinksXML)
		{
			List<CrossLink> CrossLinks = new List<CrossLink>();
			try
			{

				foreach (XmlNode SingleCrossLink in CrossLinksXML.ChildNodes[1])
				{
					CrossLink NewCrossLink = new CrossLink();
					NewCrossLink.AppName = SingleCrossLink["AppName"].InnerText;
					NewCrossLink.BundleName = SingleCrossLink["BundleName"].InnerText;
					NewCrossLink.ButtonText = SingleCrossLink["ButtonText"].InnerText;
					NewCrossLink.ButtonURL = SingleCrossLink["ButtonURL"].InnerText;
					NewCrossLink.ImageURL = SingleCrossLink["ImageURL"].InnerText;
					NewCrossLink.PromoText = SingleCrossLink["PromoText"].InnerText;
					CrossLinks.Add(NewCrossLink);
				}
			}
			catch (XmlException E)
			{
				Debug.Log(E);
			}
			return CrossLinks;
		}

		public static Banner ParseBannerXML(XmlDocument BannerXML)
		{
			Banner ParsedBanner = new Banner();
			try
			{
				// Each entry replaces the previous one, so only the last banner is returned, and a
				// document with no entries yields the default Banner.
				foreach (XmlNode SingleBanner in BannerXML.ChildNodes[1])
				{
					ParsedBanner = new Banner
					{
						ButtonURL = SingleBanner["ButtonURL"].InnerText,
						ImageURL = SingleBanner["ImageURL"].InnerText,
						BundleName = SingleBanner["BundleName"].InnerText

					};
				}
			}
			catch (XmlException E)
			{
				Debug.Log(E);
			}
			return ParsedBanner;
		}
	}
}

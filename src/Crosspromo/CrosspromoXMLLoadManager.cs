/*
 * Declares the crosspromo shared types: platform and report-type enums, plus callback delegates
 * that hand a loaded XmlDocument, or a download failure, to subscribers.
 */
using UnityEngine;
using System.Xml;

namespace Crosspromo
{
public enum Platform
{
	iOS,
	Android,
	Unknown,
}

public enum ReportType
{
	PushShow,
	PushTransition,
	AppStart,
	CrosspromoTransition,
	AppInstall,
	BannerTransition
}

public delegate void CrossLinksXmlLoaded(XmlDocument ResultXML);
public delegate void CrossLinksXmlDownloadFailed();
public delegate void BannerXmlLoaded(XmlDocument ResultXML);
public delegate void PushCampaignsXmlLoaded(XmlDocument ResultXML);
}

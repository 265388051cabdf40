/*
 * Builds the cross-promotion interface: a coin that, while idle, opens a landscape or portrait
 * cross-links panel; a panel that fills itself from downloaded XML with one entry per app plus a
 * banner; and a push panel that shows at most one eligible campaign per launch and, when closed,
 * shrinks toward the coin. Components share state through the static Main class: the canvas,
 * container and coin register themselves there in Awake or Start, and later code reads those
 * references and the coin's screen position. Entries download their images in coroutines and, when
 * clicked, send a report before opening their stored URL.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using UnityEngine.UI;

namespace Crosspromo
{
	/// <summary>
	/// Banner entry whose Image component on this same object receives the downloaded picture;
	/// CrossLinks fills its URL, bundle name and image after the banner XML arrives.
	/// </summary>
	public class BannerPanel : MonoBehaviour
	{
		public string ButtonURL;
		public string BundleName;
		public void SetBannerImage(string ImageURL)
		{
			StartCoroutine(DownloadBannerImage(ImageURL));
		}
		
		public void SetButtonURL(string Url)
		{
			this.ButtonURL = Url;
		}
		public void SetBundleName (string bundleName)
		{
			this.BundleName = bundleName;
		}
		
		/// <summary>
		/// Waits for the download to finish; on any error the Image is left as it was, so a failed
		/// download just leaves the placeholder.
		/// </summary>
		IEnumerator DownloadBannerImage(string ImageURL)
		{
			WWW IconFile = new WWW(ImageURL);
			yield return IconFile;
			if (IconFile.error == null)
			{
				// The rect spans the whole texture, and the pivot Vector2() is (0,0), the
				// bottom-left corner in Sprite.Create's normalized units.
				Sprite tempSprite = Sprite.Create (IconFile.texture, new Rect(0,0, IconFile.texture.width, IconFile.texture.height), new Vector2());
				
				// Opaque white makes the Image show the sprite's own colors without tint.
				GetComponent<Image>().color = new Color32(255,255,255,255);
				GetComponent<Image>().sprite = tempSprite; 
			}
			
			
		}
		
		/// <summary>
		/// The report is sent before the URL opens, so the transition is counted even if the app
		/// then loses focus.
		/// </summary>
		public void OpenLink()
		{
			Reports.ReportBannerTransition(BundleName);
			Application.OpenURL (this.ButtonURL);
		}
		
	}

	/// <summary>
	/// Matches the social buttons to the Main flags each time the bar is enabled, so a flag changed
	/// in Main takes effect the next time the bar is shown.
	/// </summary>
	public class ButtonsBar : MonoBehaviour
	{
		public GameObject twitterButton;
		public GameObject facebookButton;

		void OnEnable ()
		{
			if (Main.twitterButton)
			{
				this.twitterButton.SetActive(true);
			}else{
				this.twitterButton.SetActive(false);
			}
			if (Main.facebookButton)
			{
				this.facebookButton.SetActive (true);
			}else{
				this.facebookButton.SetActive (false);
			}
			
		}
	}

	
	/// <summary>
	/// Coin that opens the cross-links panel and changes its animator speed; CurrentState blocks a
	/// new action until the running coroutine puts the coin back to Idle.
	/// </summary>
	public class Coin : MonoBehaviour
	{
		public Camera MainCamera;
		public CoinState CurrentState = CoinState.Idle;
		
		public enum CoinState
		{
			Idle,
			QuickTurn,
			TurnDown,
			OpenPanel
		}
		
		void Start () 
		{
			// Registers itself in Main so PushPanel can tell whether a coin exists and can set its
			// state to QuickTurn after the window flies into it.
			Main.SyladexCoin = this;
			Debugger.Log("Позиция монетки:"+RectTransformUtility.WorldToScreenPoint(null, this.transform.position));
			// PushPanel uses this stored screen point as the target of its closing flight.
			Main.SyladexCoinScreenPosition = RectTransformUtility.WorldToScreenPoint(this.MainCamera, this.transform.position);
		}
		
		/// <summary>
		/// Acts only in QuickTurn, the state PushPanel sets; moving to TurnDown at once keeps a
		/// second call from starting another slowdown.
		/// </summary>
		void QuickTurnBehaviour ()
		{
			if (CurrentState == CoinState.QuickTurn)
			{
				StartCoroutine(TurnDown());
				CurrentState = CoinState.TurnDown;
			}
		}
		
		/// <summary>
		/// Only an idle coin reacts; OpenPanel is set right after the coroutine starts and lasts
		/// until the coroutine sets Idle about 0.8 s later, so repeated taps in that time are
		/// ignored.
		/// </summary>
		public void OpenCrosslinksPanel ()
		{
			if (CurrentState == CoinState.Idle)
			{
				StartCoroutine(OpenCrossLinkPanel());
				CurrentState = CoinState.OpenPanel;
			}
		}
		/// <summary>
		/// Stops the animator and, through SetSpeed1, restores normal speed after 10 seconds; a
		/// coin that is not idle is left alone.
		/// </summary>
		public void SetZeroSpeed ()
		{
			if (CurrentState == CoinState.Idle)
			{
				this.gameObject.GetComponent <Animator>().speed = 0;
				StartCoroutine (SetSpeed1());
			}
		}
		
		/// <summary>
		/// Steps the speed 5, 4, 3, 2, 1 with 0.2 s pauses, about 0.8 s in total, and only then
		/// returns the coin to Idle.
		/// </summary>
		IEnumerator TurnDown () //уменьшение скорости вращения с возвращением к стандартному
		{
			var Interval = 0.2f;
			this.gameObject.GetComponent <Animator>().speed = 5;
			yield return new WaitForSeconds(Interval);
			
			this.gameObject.GetComponent <Animator>().speed = 4;
			yield return new WaitForSeconds(Interval);
			
			this.gameObject.GetComponent <Animator>().speed = 3;
			yield return new WaitForSeconds(Interval);
			
			this.gameObject.GetComponent <Animator>().speed = 2;
			yield return new WaitForSeconds(Interval);
			
			this.gameObject.GetComponent <Animator>().speed = 1;
			CurrentState = CoinState.Idle;
			
		}
		
		IEnumerator OpenCrossLinkPanel () 
		{
			// The comparison is strict, so a square screen counts as portrait and opens the
			// vertical panel.
			if (Screen.width > Screen.height)
			{
				Main.CrosslinksHorizontal.SetActive(true);
			}else {
				Main.CrosslinksVertical.SetActive(true);
			}

			var Interval = 0.2f;
			this.gameObject.GetComponent <Animator>().speed = 5;
			yield return new WaitForSeconds(Interval);
			
			this.gameObject.GetComponent <Animator>().speed = 4;
			yield return new WaitForSeconds(Interval);
			
			this.gameObject.GetComponent <Animator>().speed = 3;
			yield return new WaitForSeconds(Interval);
			
			this.gameObject.GetComponent <Animator>().speed = 2;
			yield return new WaitForSeconds(Interval);
			
			this.gameObject.GetComponent <Animator>().speed = 1;
			CurrentState = CoinState.Idle;
			
		}
		
		IEnumerator SetSpeed1 ()
		{
			yield return new WaitForSeconds(10);
			this.gameObject.GetComponent <Animator>().speed = 1;
			
		}
	}

	/// <summary>
	/// Fills one cross-links panel from two independent downloads: the app list XML builds one
	/// entry per link, and the banner XML fills the single banner entry.
	/// </summary>
	public class CrossLinks : MonoBehaviour
	{
		public List<CrossLink> CurrentCrossLinks;
		public CrossLinksXMLDownloader crossLinksXMLDownloader;
		public BannerXMLDownloader bannerXMLDownloader;
		public Banner CurrentBanner;
		
		public GameObject AppsContainer;
		public GameObject AppPanel;
		public GameObject BannerPanel;
		public GameObject LoadingAnimation;
		public GameObject NoConnection;

		void Start ()
		{
			LoadingAnimation.SetActive (true);
			this.NoConnection.SetActive (false);
			// The handlers are attached before the downloads are started.
			crossLinksXMLDownloader.OnCrossLinksXMLDownloaded+=OnCrossLinksXMLLoaded;
			crossLinksXMLDownloader.OnCrossLinksXmlDownloadFailed+=OnCrossLinksXmlDownloadFailed;
			bannerXMLDownloader.OnBannerXMLDownloaded+=OnBannerXMLLoaded;
			crossLinksXMLDownloader.DownloadCrossLinksXml();
			bannerXMLDownloader.DownloadBannerXml ();
		}
		
		/// <summary>
		/// Hides the spinner, parses the links, and clones the AppPanel prefab under AppsContainer
		/// once per link; SetParent with false keeps the prefab's local layout instead of its world
		/// position.
		/// </summary>
		private void OnCrossLinksXMLLoaded(XmlDocument ResultXML)
		{
			Debugger.Log ("Загружен CrossLinks XML:"+ResultXML.InnerXml);
			LoadingAnimation.SetActive (false);
			CurrentCrossLinks = XMLParser.ParseCrossLinksXML(ResultXML);
			foreach (CrossLink  cl in CurrentCrossLinks)
			{
				GameObject tempAppPanel = Instantiate (AppPanel);
				tempAppPanel.transform.SetParent (AppsContainer.transform,false);
				tempAppPanel.GetComponent<CrossLinksAppPanel>().SetAppName(cl.AppName);
				tempAppPanel.GetComponent<CrossLinksAppPanel>().SetBundleName (cl.BundleName);
				tempAppPanel.GetComponent<CrossLinksAppPanel>().SetAppPromoText(cl.PromoText);
				tempAppPanel.GetComponent<CrossLinksAppPanel>().SetAppIcon(cl.ImageURL);
				tempAppPanel.GetComponent<CrossLinksAppPanel>().SetButtonURL(cl.ButtonURL);
				
			}
			// Detaching after the first result keeps a later download from adding a second set of
			// entries.
			crossLinksXMLDownloader.OnCrossLinksXMLDownloaded-=OnCrossLinksXMLLoaded;
			// Only the object named CrossLinksHorizontal moves its first two entries to a side
			// table; the vertical panel keeps them all in one list.
			if (this.gameObject.name == "CrossLinksHorizontal")
			{
				this.gameObject.GetComponent<HorizontalLayoutHack>().MoveTwoAppsToSideTable();
			}
		}
		
		private void OnBannerXMLLoaded (XmlDocument ResultXML) 
		{
			Debugger.Log ("Загружен Banner XML:"+ResultXML.InnerXml);
			// Detaches first, so only the first banner result is applied.
			bannerXMLDownloader.OnBannerXMLDownloaded-=this.OnBannerXMLLoaded;
			CurrentBanner = XMLParser.ParseBannerXML(ResultXML);
			this.BannerPanel.GetComponent <BannerPanel>().SetBannerImage(CurrentBanner.ImageURL);
			this.BannerPanel.GetComponent<BannerPanel>().SetButtonURL (CurrentBanner.ButtonURL);
			this.BannerPanel.GetComponent<BannerPanel>().SetBundleName(CurrentBanner.BundleName);
		}
		
		/// <summary>
		/// Replaces the spinner with the no-connection message; the entry list stays empty.
		/// </summary>
		private void OnCrossLinksXmlDownloadFailed ()
		{
			LoadingAnimation.SetActive (false);
			NoConnection.SetActive (true);
		}
		
		public void ClosePanel ()
		{
			this.gameObject.SetActive (false);
		}
		
		public void pushTwitterButton ()
		{
			this.gameObject.SetActive(false);
			Application.OpenURL(Main.twitterLink);
		}

		public void pushFacebookButton ()
		{
			this.gameObject.SetActive(false);
			Application.OpenURL(Main.facebookLink);
		}
	}

	/// <summary>
	/// One app entry in the cross-links list; its text is set at once, while the icon arrives later
	/// from a coroutine.
	/// </summary>
	public class CrossLinksAppPanel : MonoBehaviour
	{
		public GameObject AppIcon;
		public GameObject AppName;
		public GameObject AppPromoText;
		public string ButtonURL;
		public string BundleName; 
		
		public void SetAppName(string AppNameText)
		{
			AppName.GetComponent<Text>().text = AppNameText;
		}
		public void SetAppPromoText(string AppPromoString)
		{
			AppPromoText.GetComponent<Text>().text = AppPromoString;
		}
		public void SetAppIcon (string ImageURL)
		{
			StartCoroutine(DownloadIcon(ImageURL));
		}
		
		public void SetButtonURL(string Url)
		{
			this.ButtonURL = Url;
		}
		public void SetBundleName (string bundleName)
		{
			this.BundleName = bundleName;
		}
		
		
		/// <summary>
		/// On a download error the icon stays unchanged; on success it gets a full-texture sprite
		/// with a bottom-left pivot, drawn opaque and untinted.
		/// </summary>
		IEnumerator DownloadIcon(string ImageURL)
		{
			WWW IconFile = new WWW(ImageURL);
			yield return IconFile;
			if (IconFile.error == null)
			{
				Sprite tempSprite = Sprite.Create (IconFile.texture, new Rect(0,0, IconFile.texture.width, IconFile.texture.height), new Vector2());
				
				AppIcon.GetComponent<Image>().color = new Color32(255,255,255,255);
				AppIcon.GetComponent<Image>().sprite = tempSprite; 
			}
			
			
		}
		
		public void OpenLink ()
		{
			Reports.ReportCrossLinkTransition(this.BundleName);
			Application.OpenURL (this.ButtonURL);
		}
	}

	/// <summary>
	/// Publishes both panel variants to Main in Awake, before the coin needs them to open a panel.
	/// </summary>
	public class CrosslinksContainer : MonoBehaviour
	{
		public GameObject CrossLinksHorizontal;
		public GameObject CrossLinksVertical;
		
		void Awake ()
		{
			Main.CrosslinksHorizontal = CrossLinksHorizontal;
			Main.CrosslinksVertical = CrossLinksVertical;
		}
	}

	/// <summary>
	/// Registers the canvas in Main and sets its scaler's reference resolution from the orientation
	/// at startup.
	/// </summary>
	public class CrosspromoCanvas : MonoBehaviour
	{
		void Awake ()
		{
			Main.CrosspromoCanvas = this.gameObject;
			GetCurrentResolution();
		}
		
		private void GetCurrentResolution ()
		{
			// Landscape uses 1920x1080 and anything else, including a square screen, uses
			// 1080x1920; the value is chosen only once, in Awake.
			if (Screen.width > Screen.height)
			{
				Main.CrosspromoCanvas.GetComponent<CanvasScaler>().referenceResolution = new Vector2(1920,1080);
			}else{
				Main.CrosspromoCanvas.GetComponent<CanvasScaler>().referenceResolution = new Vector2(1080,1920);
			}
		}
	}

	/// <summary>
	/// Splits the horizontal layout by moving the first two entries of the common table to the side
	/// table.
	/// </summary>
	public class HorizontalLayoutHack : MonoBehaviour
	{
		public GameObject CommonAppsTable;
		public GameObject SideAppsTable;
		
		
		public void MoveTwoAppsToSideTable ()
		{
			if (CommonAppsTable.transform.childCount >= 2)
			{
				// Index 0 is taken twice because after the first move the former second child
				// becomes the first; with fewer than two children nothing moves.
				CommonAppsTable.transform.GetChild(0).SetParent(SideAppsTable.transform);
				CommonAppsTable.transform.GetChild(0).SetParent(SideAppsTable.transform);
			}
			
			
		}
	}

	/// <summary>
	/// Spins the two rings at different rates, 100 and 80 degrees per second around z in the same
	/// direction, so they shift against each other.
	/// </summary>
	public class LoadingAnimation : MonoBehaviour
	{
		public GameObject OuterCircle;
		public GameObject InnerCircle;
		
		
		void Update ()
		{
			OuterCircle.transform.Rotate(0,0,-100*Time.deltaTime);
			InnerCircle.transform.Rotate(0,0,-80*Time.deltaTime);
		}
	}

	/// <summary>
	/// At startup, downloads the push campaign list and shows the first campaign allowed to appear.
	/// </summary>
	public class PushCampaigns : MonoBehaviour
	{
		public List<PushCampaign> CurrentPushCampaigns;

		public PushCampaignsXMLDownloader pushCampaignsXMLDownloader;
		public PushPanel pushPanelScript;
		public GameObject pushPanel;
		
		// Use this for initialization
		void Start ()
		{
			// Skipped when cross-promotion is off or a push was already shown in this process, so
			// at most one push appears per launch.
			if( Main.enabled && Main.ShowedInThisLaunch == false)
			{
				this.pushCampaignsXMLDownloader.OnPushCampaignsXMLDownloaded+=this.OnPushCampaignsXMLLoaded;
				this.pushCampaignsXMLDownloader.DownloadPushCampaignsXml();
			}
		}
		
		private void OnPushCampaignsXMLLoaded (XmlDocument ResultXML)
		{
			Debugger.Log ("Загружен PushCampaigns XML:"+ResultXML.InnerXml);
			CurrentPushCampaigns = XMLParser.ParsePushCampaignXML(ResultXML);
		
			foreach (PushCampaign pc in CurrentPushCampaigns)
			{
				// isPossibleToShow also records the show, so it runs only for campaigns checked in
				// list order up to the first accepted one.
				if (pc.isPossibleToShow())
				{
					// The panel reports the show from its Start, which Unity runs after activation
					// rather than inside SetActive, so the campaign id set below is what gets
					// reported on the first activation.
					pushPanel.SetActive (true);
					Main.ShowedInThisLaunch = true;
					pushPanelScript.SetAppName(pc.AppName);
					pushPanelScript.SetButtonText(pc.ButtonText);
					pushPanelScript.SetButtonURL (pc.ButtonURL);
					pushPanelScript.SetPushCampaignId (pc.PushCampaignId);
					pushPanelScript.SetAppPromoText(pc.PromoText);
					
					pushPanelScript.SetAppIcon(pc.ImageURL);
					// Stops after the first accepted campaign, so later ones are neither shown nor
					// counted.
					break;
				}
			}
			// Detaches after handling, so the list is processed only once.
			pushCampaignsXMLDownloader.OnPushCampaignsXMLDownloaded-=this.OnPushCampaignsXMLLoaded;
		}
		
	}

	/// <summary>
	/// Push window for one campaign: it reports its appearance, opens the campaign link, or plays a
	/// closing animation and destroys itself.
	/// </summary>
	public class PushPanel : MonoBehaviour
	{
		public GameObject AppIcon;
		public GameObject AppName;
		public GameObject AppPromoText;
		public GameObject ButtonText;
		public string PushCampaignId;
		public string ButtonURL;
		
		public void SetAppName(string AppNameText)
		{
			AppName.GetComponent<Text>().text = AppNameText;
		}
		public void SetAppPromoText(string AppPromoString)
		{
			AppPromoText.GetComponent<Text>().text = AppPromoString;
		}
		public void SetButtonText(string AppButtonString)
		{
			ButtonText.GetComponent<Text>().text = AppButtonString;
		}
		public void SetAppIcon (string ImageURL)
		{
			StartCoroutine(DownloadIcon(ImageURL));
		}
		
		public void SetButtonURL(string Url)
		{
			this.ButtonURL = Url;
		}
		public void SetPushCampaignId (string pushCampaignId)
		{
			this.PushCampaignId = pushCampaignId;
		}
		
		
		IEnumerator DownloadIcon(string ImageURL)
		{
			WWW IconFile = new WWW(ImageURL);
			yield return IconFile;
			if (IconFile.error == null)
			{
				Sprite tempSprite = Sprite.Create (IconFile.texture, new Rect(0,0, IconFile.texture.width, IconFile.texture.height), new Vector2());
				
				AppIcon.GetComponent<Image>().color = new Color32(255,255,255,255);
				AppIcon.GetComponent<Image>().sprite = tempSprite; 
			}
		}
		
		/// <summary>
		/// Reports the show with the PushCampaignId that PushCampaigns assigned after activating
		/// the panel.
		/// </summary>
		void Start ()
		{
			Reports.ReportPushMessageShowed (this.PushCampaignId);
		}
		
		/// <summary>
		/// Opens the link, reports the transition and hides the window without destroying it.
		/// </summary>
		public void OpenLink ()
		{
			Application.OpenURL (this.ButtonURL);
			Reports.ReportPushMessageTransition (this.PushCampaignId);
			
			this.gameObject.SetActive(false);
		}
		
		public void CloseWindow ()
		{
			StartCoroutine(GoHomeAndDie());
		}
		
		/// <summary>
		/// Shrinks the window by 0.05 in scale per frame for about twenty frames; with a coin
		/// registered it also moves toward the coin, then the coin gets QuickTurn and the window is
		/// destroyed.
		/// </summary>
		IEnumerator GoHomeAndDie ()
		{
			if (Main.SyladexCoin == null)
			{
				for (float f = 0f; f <= 1f; f += 0.05f) {
					this.gameObject.GetComponent<RectTransform>().localScale = new Vector2((this.gameObject.GetComponent<RectTransform>().localScale.x-0.05f),(this.gameObject.GetComponent<RectTransform>().localScale.y-0.05f));
					yield return null;
				}
			}else {
			
				//Находим координаты логотипа
				Vector2 CoinPositionInCurrentCanvas;
				// Converts the coin's stored screen point into the canvas's local space so it can
				// be compared with the window's localPosition; the null camera matches a
				// screen-space overlay canvas.
				RectTransformUtility.ScreenPointToLocalPointInRectangle(Main.CrosspromoCanvas.GetComponent<RectTransform>(),Main.SyladexCoinScreenPosition,null, out CoinPositionInCurrentCanvas);
			
				//Находим координаты окна и отнимаем одну от другой для получения разницы
				Vector2 WindowPosition = this.gameObject.GetComponent<RectTransform>().localPosition;
				// Diff is the whole path; each frame moves the window to WindowPosition plus Diff
				// times f, e.g. f = 0.5 puts it halfway.
				Vector2 Diff = CoinPositionInCurrentCanvas - WindowPosition;
			
				//Перебираем значения расстояний и увеличиваем их в соответствии с соотношением f
				for (float f = 0f; f <= 1f; f += 0.05f) {
				
					this.gameObject.GetComponent<RectTransform>().localPosition = new Vector3((WindowPosition.x+Diff.x*f),(WindowPosition.y + Diff.y*f));
					this.gameObject.GetComponent<RectTransform>().localScale = new Vector2((this.gameObject.GetComponent<RectTransform>().localScale.x-0.05f),(this.gameObject.GetComponent<RectTransform>().localScale.y-0.05f));
					yield return null;
				}
			
			}
			// Sets QuickTurn so the coin spins up and then slows back to normal.
			if (Main.SyladexCoin != null)
			{
				Main.SyladexCoin.CurrentState = Coin.CoinState.QuickTurn;
			}
			
			Destroy(this.gameObject);
		}
	}
}

/*
 * Copies one Initialise component's inspector settings into the static Main store in Awake,
 * chooses the platform and its bundle id, reports the app start in Start, and offers Debugger.Log,
 * which prints only while Main.debugOn is set.
 */
using UnityEngine;

namespace Crosspromo
{
	public static class Debugger 
	{
		public static void Log (string Out)
		{
			if (Main.debugOn == true)
			{
				Debug.Log (Out);
			}
		}
	}

	public class Initialise : MonoBehaviour
	{
		public bool crossPromoEnabled;
		public bool debugOn;

		[Header("Bundles")]
		public string androidBundleId;
		public string iosBundleId;

		[Header("Facebook settings")]
		public bool facebookButton = true;
		public string facebookLink = "https://www.facebook.com/examplestudio";
		
		[Header("Twitter settings")]
		public bool twitterButton = true;
		public string twitterLink = "https://twitter.com/examplestudio";

		/// <summary>
		/// Awake runs before other objects' Start, so PushCampaigns.Start and the reports already
		/// see these values.
		/// </summary>
		void Awake () 
		{
			Main.debugOn = debugOn;
			Main.enabled = this.crossPromoEnabled;
			// The platform must be set before selectBundleId, which reads Main.platform.
			Main.platform = detectPlatform ();
			Main.bundleId = selectBundleId();
			
			Main.twitterButton = this.twitterButton;
			Main.facebookButton = this.facebookButton;
			Main.facebookLink = this.facebookLink;
			Main.twitterLink = this.twitterLink;
		}
		
		void Start ()
		{
			Reports.ReportApplicationStarted();
		}
		
		public Platform detectPlatform ()
		{
			// Any platform other than iPhone, including the editor, is treated as Android.
			Platform RetPlatform = Platform.Android;
			if(Application.platform == RuntimePlatform.IPhonePlayer)
			{
				RetPlatform = Platform.iOS;
			}else if (Application.platform == RuntimePlatform.Android)
			{
				RetPlatform = Platform.Android;
			}
			Debugger.Log ("Platform detected:"+RetPlatform);
			return RetPlatform;
		}
		
		public string selectBundleId ()
		{
			// Stays empty if the platform matches neither branch.
			string RetId = string.Empty;
			
			if (Main.platform == Platform.Android)
			{
				RetId = androidBundleId;
			}
			
			if (Main.platform == Platform.iOS)
			{
				RetId = iosBundleId;
			}
			
			Debugger.Log ("BundleId selected:"+RetId);
			return RetId;
		}
}
	public static class Main 
	{
		/// <summary>
		/// An environment variable, when set, replaces the default server address used by every
		/// report.
		/// </summary>
		public static string ServerURL = System.Environment.GetEnvironmentVariable("CROSSPROMO_SERVER_URL") ?? "http://crosspromo.example/";
		public static string bundleId;
		public static Platform platform;
		/// <summary>
		/// Static, so it lasts only for the running process; PushCampaigns sets it when a push is
		/// shown.
		/// </summary>
		public static bool ShowedInThisLaunch;
		public static bool enabled;


		public static bool debugOn;

		public static SystemLanguage systemLanguage = Application.systemLanguage;

		public static bool facebookButton;
		public static string facebookLink;

		public static bool twitterButton;
		public static string twitterLink;

		public static GameObject CrosspromoCanvas;
		public static GameObject CrosslinksVertical;
		public static GameObject CrosslinksHorizontal;
		public static GameObject PushMessages;

		public static Coin SyladexCoin;
		/// <summary>
		/// Written by Coin.Start and read by PushPanel as the target of its closing flight.
		/// </summary>
		public static Vector2 SyladexCoinScreenPosition;
		
	}
}

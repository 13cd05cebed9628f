/*
 * Holds ad, store, leaderboard and sharing settings as static fields with built-in defaults, next
 * to string constants that pair with those fields by name. OBMENOAdsManager and OBMENOMoreGames
 * read the fields directly; AdIDs.GetAllIDs is the single entry point that OBMENOAdsManager.Awake
 * runs before it uses them.
 */
using UnityEngine;

public class AdIDs : MonoBehaviour
{
	public const string ADMOB 							= "AdmobID"; 
	public const string APPODEAL 						= "AppodealKey";
	public const string XML_LINK 						= "XmlUrl";
	public const string BACKUP_XML_LINK 				= "BackUpXmlUrl";
	public const string RESOURCES_XML 					= "LocalXmlFileName";
	public const string XML_ID_PREF 					= "XmlID";
	public const string IS_PORTRAIT 					= "IsPortraitGame";
	public const string NEXT_LEVEL  					= "NextLevel";
	public const string NEXT_LEVEL_LOADTIME 			= "LevelLoadTime";
	public const string AD_DELAY_TIME 					= "AdDelayTime";
	public const string PLAYGAMESERVICES_ID 			= "ClientID";
	public const string LEADERBOARD_ID 					= "LeaderBoardID";
	public const string GAME_URL 						= "MarketLink";
	public const string GAME_NAME 						= "GameName";
	public const string GAME_CAPTION 					= "GameCaption";
	public const string GAME_ICON_URL 					= "GameIconURL";
	public const string GAME_DESCRIPTION 				= "GameDescription";
	public const string GAME_PACKAGE_NAME 				= "GamePackageName";
	public const string INAPPBILLING_KEY 				= "GoogleIABKey";

  	/// <summary>
  	/// Admob_ID has no default, so it stays null unless something assigns it before
  	/// OBMENOAdsManager passes it to AdMobAndroid.requestInterstital.
  	/// </summary>
  	public static string Admob_ID;
	public static string AppodealKey;
	public static string XML_Url 					= "https://ads.example/xmlads/allcomman.xml";
	public static string Backup_XML_Url				= "http://backup.example/mg/allcomman.xml";
	public static string Resources_XML_FileName 	= "allcomman";
	public static int Xml_ID						= 2;
	
	public static bool IsPortraitGame				= true;
	public static string NextLevel 					= "Menu";
	public static float NextLevelLoadTime			= 0.5f;
	/// <summary>
	/// Seconds that must pass after a shown interstitial before OBMENOAdsManager.ShowAd shows another
	/// one.
	/// </summary>
	public static int AdDelayTime					= 90;
	
	public static string ClientID 					= "YOUR_PLAY_GAMES_CLIENT_ID";
	public static string LeaderBoardID 				= "YOUR_LEADERBOARD_ID";
	
	/// <summary>
	/// GameUrl, GameName and Description are what OBMENOMoreGames.Share sends, and GameName also
	/// titles the rate and promo popups; they start empty unless assigned.
	/// </summary>
	public static string GameUrl 					= System.String.Empty;
	public static string GameName 					= System.String.Empty;
	public static string GameCaption 				= System.String.Empty;
	public static string IconURL 					= System.String.Empty;
	public static string Description 				= System.String.Empty;
	/// <summary>
	/// OBMENOMoreGames passes this to every showWebView call, both for the more-games page and for
	/// the exit page.
	/// </summary>
	public static string GamePackageName 			=  "com.example.archery3d";
	
	public static string GoogleIABKey 				= "YOUR_GOOGLE_IAB_PUBLIC_KEY";

	/// <summary>
	/// OBMENOAdsManager.Awake calls this before it logs Admob_ID and before any interstitial request
	/// uses it.
	/// </summary>
	public static void GetAllIDs()
	{
		// GetAllIDs has no logic of its own and only forwards to OBMENOReadXML.GetAdDetails.
		OBMENOReadXML.GetAdDetails();
	}
}

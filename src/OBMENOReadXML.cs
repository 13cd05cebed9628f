/*
 * Loads the game's remote configuration at startup and acts on it. LoadXMLData fills the shared
 * static xmlDoc from the main URL, then the backup URL, then a bundled Resources file.
 * readDataToVariables then copies this game's g{Xml_ID} element and the shared elements into
 * fields, AdIDs and OBMENOAdsManager timing, starts icon downloads for three popups, and either
 * shows a full-screen menu ad or loads AdIDs.NextLevel after a delay. Every method that reads
 * xmlDoc needs LoadXMLData to have run first. The static SaveAdDetails and GetAdDetails write
 * AdIDs to, and read them from, EditorDetails.xml.
 */
using UnityEngine;
using System.Collections;
using System.Xml;
using System;
using System.Globalization;
using System.IO;

public class OBMENOReadXML : OBMENOMoreGames
{

	/// <summary>
	/// Set only after the menu ad image downloads, so showMenuAd builds the ad at most once per
	/// instance.
	/// </summary>
	private bool isMenuAdShown = false;

	[HideInInspector]
	public string CurrentIDInfo;
	[HideInInspector]
	public string CurrentIDPopupInfo;
	[HideInInspector]
	public string CurrentIDLeftPopupInfo;
	[HideInInspector]
	public string CurrentIDRightPopupInfo;
	[HideInInspector]
	public string MenuAdImageURL; 
	[HideInInspector]
	public bool IsMenuAdOn=false;
	[HideInInspector]
	public bool IsChartboostOn=false;
	[HideInInspector]
	public bool IsNoAdsButton=false;
	[HideInInspector]
	public bool IsMenuPage=false;
	[HideInInspector]
	public Texture2D MenuAdTexture;
	[HideInInspector]
	public Texture2D MoreGamesPopupTexture;
    [HideInInspector]
    public string MoreGamesPackageName;
	[HideInInspector]
	public bool NeedMoreGames=false;
	[HideInInspector]
	public string AdmobXmlData = string.Empty;
	[HideInInspector]
	public string AppodealData = string.Empty;
	/// <summary>
	/// Shared by all instances and filled by LoadServerXml or LoadLocalXML. Readers below index
	/// into it without checks, so it must already hold a parsed config.
	/// </summary>
	internal static XmlDocument xmlDoc;
	[HideInInspector]
	public bool CanShowAd=true;
	[HideInInspector]
	public string PublisherName="OBMENO";
    [HideInInspector]
    public string PromoCode = "PROMO2015";

	public AdDetails MenuPopup;
	public AdDetails LevelFailPopup;
	public AdDetails LevelCompletePopup;
	[HideInInspector]
	public static float levelFailAddDelay=0.0f;
	[HideInInspector]
	public static float levelCompAddDelay=0.0f;
    /// <summary>
    /// Per-game store link, set only when a per-game menu ad image is used; LoadMarketURL prefers
    /// it over the shared mpad link.
    /// </summary>
    string mpadLinkToNew=string.Empty;
	
	public IEnumerator LoadXMLData()
	{
		// Suspends once before any work, so the caller's StartCoroutine returns before the
		// download begins.
		yield return new WaitForSeconds(0.0f);
		if(IsInternetAvailable())
		{
			WWW www= new WWW(AdIDs.XML_Url);
            yield return www;
            // A transport error and a body that is not XML both fall through to the backup URL,
            // after an event is sent through Analytics.gua.
            if (www.error == null && LoadServerXml(www.text))
            {
                OBMENOAdsManager.xmlLoadedFromServer = true;
            }
            else
            {
                Analytics.gua.sendEventHit("obmeno", "S3XML");
                www = new WWW(AdIDs.Backup_XML_Url);
                yield return www;
                if (www.error == null && LoadServerXml(www.text))
                {
                    OBMENOAdsManager.xmlLoadedFromServer = true;
                }
                else
                {
                    LoadLocalXML();
                }
			}
		}
		else
		{
			LoadLocalXML();
		}

		// Runs whichever source loaded. If the local file also failed, xmlDoc holds no config and
		// the first required lookup below throws.
		readDataToVariables();

	}

	/// <summary>
	/// Parses a downloaded body into xmlDoc; false when it is not XML, so the next source is tried.
	/// </summary>
	bool LoadServerXml(string text)
	{
		// Each call makes a fresh document. With XmlResolver set to null, DTDs and external
		// entities in the body are not fetched.
		xmlDoc = new XmlDocument();
		xmlDoc.XmlResolver = null;
		try
		{
			xmlDoc.LoadXml(text);
			return true;
		}
		catch(XmlException)
		{
			return false;
		}
	}

	/// <summary>
	/// Reads settings in a fixed order. The g{Xml_ID}, publisher, MoreGames, mg1 or mg2, and popup
	/// elements and their attributes are required: a missing one throws and stops every later step,
	/// including the scene change. Promo, AdDelay, exithtml and adtoaddelay are optional.
	/// </summary>
	void readDataToVariables()
	{

		// The element name is "g" plus the numeric ID, so Xml_ID 7 selects gameconfigs/g7, and
		// only its first match is read.
		CurrentIDInfo=xmlDoc.SelectNodes("gameconfigs/g"+AdIDs.Xml_ID)[0].Attributes.GetNamedItem("st").Value;
		CurrentIDPopupInfo = xmlDoc.SelectNodes("gameconfigs/g"+AdIDs.Xml_ID)[0].Attributes.GetNamedItem("popupst").Value;
		CurrentIDLeftPopupInfo = xmlDoc.SelectNodes("gameconfigs/g"+AdIDs.Xml_ID)[0].Attributes.GetNamedItem("popupstLeft").Value;
		CurrentIDRightPopupInfo = xmlDoc.SelectNodes("gameconfigs/g"+AdIDs.Xml_ID)[0].Attributes.GetNamedItem("popupstRight").Value;
		PublisherName=xmlDoc.SelectNodes("gameconfigs/publisher")[0].Attributes.GetNamedItem("name").Value;
		MoreGamesPackageName = xmlDoc.SelectNodes("gameconfigs/MoreGames")[0].Attributes.GetNamedItem("url").Value;
		NeedMoreGames = bool.Parse(xmlDoc.SelectNodes("gameconfigs/MoreGames")[0].Attributes.GetNamedItem("need").Value);
		// The invariant culture keeps "1.5" parsing as 1.5 on devices whose locale uses a decimal
		// comma.
		levelCompAddDelay=float.Parse(xmlDoc.SelectNodes("gameconfigs/g"+AdIDs.Xml_ID)[0].Attributes.GetNamedItem("lcDelay").Value, CultureInfo.InvariantCulture);
		levelFailAddDelay=float.Parse(xmlDoc.SelectNodes("gameconfigs/g"+AdIDs.Xml_ID)[0].Attributes.GetNamedItem("lfDelay").Value, CultureInfo.InvariantCulture);
        if (xmlDoc.SelectNodes("gameconfigs/Promo").Count > 0)
        {
            PromoCode = xmlDoc.SelectNodes("gameconfigs/Promo")[0].Attributes.GetNamedItem("code").Value;
        }
		Debug.Log("current id info : "+ CurrentIDInfo+" :: "+PromoCode);
		// st needs at least four underscore-separated fields. For example, "1_a_b_0" gives
		// IsMenuAdOn true, AppodealData "a", AdmobXmlData "b" and IsNoAdsButton false. These flags
		// are only ever set to true here.
		string[] CurIDSplitUp = CurrentIDInfo.Split('_');
		if(CurIDSplitUp[0]=="1")
		{
			IsMenuAdOn=true;
		}

		AppodealData = CurIDSplitUp[1];
		AdmobXmlData = CurIDSplitUp[2];

		if(CurIDSplitUp[3]=="1")
		{
			IsNoAdsButton=true;
		}
		if (AdIDs.IsPortraitGame)
		{
			MoreGamesURL=xmlDoc.SelectNodes("gameconfigs/mg1")[0].Attributes.GetNamedItem("linkto").Value;
			ExitPageURL=xmlDoc.SelectNodes("gameconfigs/mg1")[0].Attributes.GetNamedItem("exitlinkto").Value;
		}
		else 
		{
			MoreGamesURL=xmlDoc.SelectNodes("gameconfigs/mg2")[0].Attributes.GetNamedItem("linkto").Value;
			ExitPageURL=xmlDoc.SelectNodes("gameconfigs/mg2")[0].Attributes.GetNamedItem("exitlinkto").Value;
		}
        try
        {
            // A per-game exithtml longer than two characters replaces the shared exit link; if the
            // attribute is absent or an exception is thrown, it is only logged.
            if (xmlDoc.SelectNodes("gameconfigs/g" + AdIDs.Xml_ID)[0].Attributes.GetNamedItem("exithtml")!=null)
            {
                string moregameURLSpecific = xmlDoc.SelectNodes("gameconfigs/g" + AdIDs.Xml_ID)[0].Attributes.GetNamedItem("exithtml").Value;
                if (moregameURLSpecific != null && moregameURLSpecific.Length > 2)
                {
                    ExitPageURL = moregameURLSpecific;
                }
                
            }
        }
        catch (Exception e) { Debug.Log("BalutmU5 error no exithtml found in xml.." + e.Message); }

		// This int.Parse sits outside any try, so a non-integer seconds value throws.
		if(xmlDoc.SelectNodes("gameconfigs/AdDelay").Count>0)
		{
			AdIDs.AdDelayTime=int.Parse(xmlDoc.SelectNodes("gameconfigs/AdDelay")[0].Attributes.GetNamedItem("seconds").Value);
		}

		OBMENOAdsManager.requestAt=AdIDs.AdDelayTime-15;
		OBMENOAdsManager.adshowenAt=-AdIDs.AdDelayTime;
		
		
		try
		{
			// A non-empty per-game adtoaddelay overrides the shared AdDelay. A parse failure is
			// caught and logged, and the earlier value is kept.
			if (xmlDoc.SelectNodes("gameconfigs/g" + AdIDs.Xml_ID)[0].Attributes.GetNamedItem("adtoaddelay")!=null)
			{
				string adtoAdDelay= xmlDoc.SelectNodes("gameconfigs/g" + AdIDs.Xml_ID)[0].Attributes.GetNamedItem("adtoaddelay").Value;
				if (adtoAdDelay != null && adtoAdDelay.Length>0)
				{
					AdIDs.AdDelayTime=int.Parse(adtoAdDelay);
				}
				
			}
		}
		catch (Exception e) { Debug.Log("BalutmU5 error no adtoaddelay found in xml.." + e.Message); }


		// requestAt sits 15 below the delay and adshowenAt at its negative, so 60 gives 45 and
		// -60. Delays under 15 use 1 and -1 instead, so requestAt is never negative.
		if(AdIDs.AdDelayTime < 15)
		{
			OBMENOAdsManager.requestAt=1;
			OBMENOAdsManager.adshowenAt=-1;
		}
		else
		{
			OBMENOAdsManager.requestAt=AdIDs.AdDelayTime-15;
			OBMENOAdsManager.adshowenAt=-AdIDs.AdDelayTime;
		}
		ReadPopupData();
		// On the ad path the scene change comes later, from showMenuAd after a failed download or
		// from LoadMarketURL or CloseMenuAd.
		if(IsMenuAdOn && IsInternetAvailable())
		{
			StartCoroutine(showMenuAd());
		}
		else
		{
			
			StartCoroutine(LoadNextLevel(AdIDs.NextLevelLoadTime));
		}
		GPlus.Instance.Create();
	}
	
	/// <summary>
	/// Replaces all three AdDetails with values from their gameconfigs elements and starts one icon
	/// coroutine per popup. The three run concurrently, so the textures arrive after the URLs and
	/// stay null if a download fails.
	/// </summary>
	public void  ReadPopupData()
	{
		MenuPopup = new AdDetails ();
		LevelCompletePopup = new AdDetails ();
		LevelFailPopup = new AdDetails ();
		
		MenuPopup.LeftIconURL = xmlDoc.SelectNodes("gameconfigs/menupopup")[0].Attributes.GetNamedItem("leftlinkto").Value;
		MenuPopup.RightIconURL = xmlDoc.SelectNodes("gameconfigs/menupopup")[0].Attributes.GetNamedItem("rightlinkto").Value;
		MenuPopup.LeftIconTextureURL = xmlDoc.SelectNodes("gameconfigs/menupopup")[0].Attributes.GetNamedItem("lefticonlinkto").Value;
		MenuPopup.RightIconTextureURL = xmlDoc.SelectNodes("gameconfigs/menupopup")[0].Attributes.GetNamedItem("righticonlinkto").Value;
		StartCoroutine(saveMenuTextures());
		
		LevelCompletePopup.LeftIconURL = xmlDoc.SelectNodes("gameconfigs/levelcompletepopup")[0].Attributes.GetNamedItem("leftlinkto").Value;
		LevelCompletePopup.RightIconURL = xmlDoc.SelectNodes("gameconfigs/levelcompletepopup")[0].Attributes.GetNamedItem("rightlinkto").Value;
		LevelCompletePopup.LeftIconTextureURL = xmlDoc.SelectNodes("gameconfigs/levelcompletepopup")[0].Attributes.GetNamedItem("lefticonlinkto").Value;
		LevelCompletePopup.RightIconTextureURL = xmlDoc.SelectNodes("gameconfigs/levelcompletepopup")[0].Attributes.GetNamedItem("righticonlinkto").Value;
		StartCoroutine(saveLevelCompleteTextures());
		
		LevelFailPopup.LeftIconURL = xmlDoc.SelectNodes("gameconfigs/levelfailpopup")[0].Attributes.GetNamedItem("leftlinkto").Value;
		LevelFailPopup.RightIconURL = xmlDoc.SelectNodes("gameconfigs/levelfailpopup")[0].Attributes.GetNamedItem("rightlinkto").Value;
		LevelFailPopup.LeftIconTextureURL = xmlDoc.SelectNodes("gameconfigs/levelfailpopup")[0].Attributes.GetNamedItem("lefticonlinkto").Value;
		LevelFailPopup.RightIconTextureURL = xmlDoc.SelectNodes("gameconfigs/levelfailpopup")[0].Attributes.GetNamedItem("righticonlinkto").Value;
		StartCoroutine(saveLevelFailTextures());
		
	}
	/// <summary>
	/// Fetches the left icon, then the right one. An error on one does not stop the other, and a
	/// failed icon keeps a null texture.
	/// </summary>
	public IEnumerator saveMenuTextures()
	{
		
		WWW www=new WWW (MenuPopup.LeftIconTextureURL);
		yield return www;
		if(www.error==null)
		{
			MenuPopup.LeftIconTexture=www.texture;
		}
		
		www=new WWW (MenuPopup.RightIconTextureURL);
		yield return www;
		if(www.error==null)
		{
			MenuPopup.RightIconTexture=www.texture;
		}
	}
	
	
	public IEnumerator saveLevelCompleteTextures()
	{
		
		WWW www=new WWW (LevelCompletePopup.LeftIconTextureURL);
		yield return www;
		if(www.error==null)
		{
			LevelCompletePopup.LeftIconTexture=www.texture;
		}
		
		www=new WWW (LevelCompletePopup.RightIconTextureURL);
		yield return www;
		if(www.error==null)
		{
			LevelCompletePopup.RightIconTexture=www.texture;
		}
		
		
	}
	
	
	public IEnumerator saveLevelFailTextures()
	{
		
		WWW www=new WWW (LevelFailPopup.LeftIconTextureURL);
		yield return www;
		if(www.error==null)
		{
			LevelFailPopup.LeftIconTexture=www.texture;
		}
		
		www=new WWW (LevelFailPopup.RightIconTextureURL);
		yield return www;
		if(www.error==null)
		{
			LevelFailPopup.RightIconTexture=www.texture;
		}
		
	}
	
	/// <summary>
	/// Waits waitTime seconds of scaled game time, then loads the scene named by AdIDs.NextLevel.
	/// </summary>
	public IEnumerator LoadNextLevel(float waitTime){

		Debug.Log("Loading Next level");
		yield return new WaitForSeconds (waitTime);
		Application.LoadLevel(AdIDs.NextLevel);
	}
	
	IEnumerator showMenuAd()
	{
		if(isMenuAdShown){
			yield break;
		}
		
		if(AdIDs.IsPortraitGame)
		{
			// Portrait games use img1; other games use img2.
			MenuAdImageURL = xmlDoc.SelectNodes("gameconfigs/mpad")[0].Attributes.GetNamedItem("img1").Value; 
		}
		else
		{
			MenuAdImageURL = xmlDoc.SelectNodes("gameconfigs/mpad")[0].Attributes.GetNamedItem("img2").Value;
		}
		try
		{
            if (xmlDoc.SelectNodes("gameconfigs/g" + AdIDs.Xml_ID)[0].Attributes.GetNamedItem("mpad")!=null)
            {
                string mpadURLSpecific = xmlDoc.SelectNodes("gameconfigs/g" + AdIDs.Xml_ID)[0].Attributes.GetNamedItem("mpad").Value;
                // MenuAdImageURL is set before mpadlinkto is read, so if mpadlinkto is missing,
                // the per-game image is kept and the shared link is used.
                if (mpadURLSpecific != null && mpadURLSpecific.Length>2)
                {
                    MenuAdImageURL = mpadURLSpecific;
                    mpadLinkToNew = xmlDoc.SelectNodes("gameconfigs/g"+AdIDs.Xml_ID)[0].Attributes.GetNamedItem("mpadlinkto").Value;
                }
                
            }
		}
		catch(Exception ee) { Debug.Log("BalutmU5 error no mpad specific to game found in xml.." + ee.Message);}


		WWW www=new WWW (MenuAdImageURL);
		yield return www;
		// On success the texture is stored and the ad is built; on failure the ad is skipped and
		// the next level loads after the usual delay.
		if(www.error==null)
		{
			MenuAdTexture = www.texture;
			isMenuAdShown = true;
			createObj();
		}
		else
		{
			StartCoroutine(LoadNextLevel(AdIDs.NextLevelLoadTime));
		}
	}
	
	/// <summary>
	/// Uses the shared mpad link unless showMenuAd read a per-game one. The scene load starts
	/// before the URL opens but runs no earlier than a later frame.
	/// </summary>
	public void LoadMarketURL(){
		string linkTo=xmlDoc.SelectNodes("gameconfigs/mpad")[0].Attributes.GetNamedItem("linkto").Value;
        if (mpadLinkToNew != string.Empty)
        {
            linkTo = mpadLinkToNew;
        }
		StartCoroutine(LoadNextLevel(0.0f));
		Application.OpenURL(linkTo);
	}

	public void CloseMenuAd()
	{
		StartCoroutine(LoadNextLevel(0.5f));
	}
	
	/// <summary>
	/// Does nothing if a MenuAdButtonHandler already exists. Otherwise it spawns the MenuAd prefab
	/// and relies on the order of its child renderers: the first fills the main orthographic
	/// camera's view with the ad texture, and the second is moved to the right edge. With
	/// orthographicSize 5 and aspect 1.6, the view is 10 high by 16 wide, so the second renderer's
	/// x becomes 8 minus its own x scale.
	/// </summary>
	void createObj(){
		
		MenuAdButtonHandler tempHandler = GameObject.FindObjectOfType<MenuAdButtonHandler>();
		if(tempHandler) return;
		
		GameObject tempObj=Instantiate(Resources.Load("Prefabs/MenuAd")) as GameObject;
		Renderer[] renderers=tempObj.GetComponentsInChildren<Renderer>();
		float height = Camera.main.orthographicSize * 2.0f;
		float width = Camera.main.aspect * height;
		renderers[ 0].transform.localScale=new Vector3(width,height,1);
		renderers[ 0].material.mainTexture=MenuAdTexture;
		renderers[ 1].transform.position=new Vector3(width/2 - renderers[ 1].transform.localScale.x, renderers[ 1].transform.position.y, renderers[ 1].transform.position.z);
		
		
	}

	
	/// <summary>
	/// Falls back to the bundled TextAsset. Resources.Load takes a path without an extension, so
	/// "config.xml" is trimmed to "config", and the trimmed name is written back into AdIDs.
	/// Failures are only logged or ignored, and readDataToVariables still runs next.
	/// </summary>
	void LoadLocalXML()
	{
		try
		{
			Analytics.gua.sendEventHit("obmeno","localXML");
			xmlDoc = new XmlDocument();
			if(AdIDs.Resources_XML_FileName.EndsWith(".xml"))
			{
				AdIDs.Resources_XML_FileName=AdIDs.Resources_XML_FileName.Substring(0,AdIDs.Resources_XML_FileName.Length-4);
				
			}
			TextAsset textAsset = (TextAsset)Resources.Load(AdIDs.Resources_XML_FileName);
			xmlDoc.LoadXml(textAsset.text);
		}
		catch(XmlException)
		{
		}
		catch(Exception)
		{
			Debug.Log("Exception ");
		}
		
		
	}
	
	/// <summary>
	/// Writes the current AdIDs values into every matching node of Resources/EditorDetails.xml
	/// under Application.dataPath and saves the file. The file must already exist, and only
	/// elements already present get updated.
	/// </summary>
	public static void  SaveAdDetails()
	{
		string filePath=Application.dataPath + "/Resources/EditorDetails.xml";
		XmlDocument profileData=new XmlDocument();
		profileData.Load(filePath);
		XmlNodeList keyNodeList;
		
		keyNodeList = profileData.SelectNodes("//adsetup/AdmobID");
		foreach( XmlNode keyNode in keyNodeList)
		{
			keyNode.InnerText = AdIDs.Admob_ID;
		}
		
		keyNodeList = profileData.SelectNodes("//adsetup/AppodealKey");
		foreach( XmlNode keyNode in keyNodeList)
		{
			keyNode.InnerText = AdIDs.AppodealKey;
		}	
		
		keyNodeList = profileData.SelectNodes("//adsetup/XmlUrl");
		foreach( XmlNode keyNode in keyNodeList)
		{
			keyNode.InnerText = AdIDs.XML_Url;
		}
		
		keyNodeList = profileData.SelectNodes("//adsetup/BackUpXmlUrl");
		foreach( XmlNode keyNode in keyNodeList)
		{
			keyNode.InnerText = AdIDs.Backup_XML_Url;
		}
		
		keyNodeList = profileData.SelectNodes("//adsetup/LocalXmlFileName");
		foreach( XmlNode keyNode in keyNodeList)
		{
			keyNode.InnerText = AdIDs.Resources_XML_FileName;
		}
		
		keyNodeList = profileData.SelectNodes("//adsetup/XmlID");
		foreach( XmlNode keyNode in keyNodeList)
		{
			keyNode.InnerText = AdIDs.Xml_ID.ToString();
		}
		
		keyNodeList = profileData.SelectNodes("//adsetup/IsPortraitGame");
		foreach( XmlNode keyNode in keyNodeList)
		{
			keyNode.InnerText = AdIDs.IsPortraitGame.ToString();
		}
		
		keyNodeList = profileData.SelectNodes("//adsetup/NextLevel");
		foreach( XmlNode keyNode in keyNodeList)
		{
			keyNode.InnerText = AdIDs.NextLevel;
		}
		
		keyNodeList = profileData.SelectNodes("//adsetup/LevelLoadTime");
		foreach( XmlNode keyNode in keyNodeList)
		{
			// The invariant culture matches the parse in GetAdDetails, so 2.5 round-trips as "2.5"
			// under any editor locale.
			keyNode.InnerText = AdIDs.NextLevelLoadTime.ToString(CultureInfo.InvariantCulture);
		}		
		keyNodeList = profileData.SelectNodes("//adsetup/AdDelayTime");
		foreach( XmlNode keyNode in keyNodeList)
		{
			keyNode.InnerText = AdIDs.AdDelayTime.ToString();
		}
		
		
		keyNodeList = profileData.SelectNodes("//adsetup/ClientID");
		foreach( XmlNode keyNode in keyNodeList)
		{
			keyNode.InnerText = AdIDs.ClientID;
		}
		
		keyNodeList = profileData.SelectNodes("//adsetup/LeaderBoardID");
		foreach( XmlNode keyNode in keyNodeList)
		{
			keyNode.InnerText = AdIDs.LeaderBoardID;
		}
		
		keyNodeList = profileData.SelectNodes("//adsetup/MarketLink");
		foreach( XmlNode keyNode in keyNodeList)
		{
			keyNode.InnerText = AdIDs.GameUrl;
		}
		
		keyNodeList = profileData.SelectNodes("//adsetup/GameName");
		foreach( XmlNode keyNode in keyNodeList)
		{
			keyNode.InnerText = AdIDs.GameName;
		}
		
		keyNodeList = profileData.SelectNodes("//adsetup/GameCaption");
		foreach( XmlNode keyNode in keyNodeList)
		{
			keyNode.InnerText = AdIDs.GameCaption;
		}
		
		keyNodeList = profileData.SelectNodes("//adsetup/GameIconURL");
		foreach( XmlNode keyNode in keyNodeList)
		{
			keyNode.InnerText = AdIDs.IconURL;
		}
		
		keyNodeList = profileData.SelectNodes("//adsetup/GameDescription");
		foreach( XmlNode keyNode in keyNodeList)
		{
			keyNode.InnerText = AdIDs.Description;
		}
		
		keyNodeList = profileData.SelectNodes("//adsetup/GamePackageName");
		foreach( XmlNode keyNode in keyNodeList)
		{
			keyNode.InnerText = AdIDs.GamePackageName;
		}
		
		keyNodeList = profileData.SelectNodes("//adsetup/GoogleIABKey");
		foreach( XmlNode keyNode in keyNodeList)
		{
			keyNode.InnerText = AdIDs.GoogleIABKey;
		}
		
		profileData.Save(filePath);
		
	}
	
	/// <summary>
	/// Reads the EditorDetails resource back into AdIDs. Each element is required, and XmlID,
	/// IsPortraitGame and LevelLoadTime must parse as int, bool and float. Otherwise the call
	/// throws partway, and the fields assigned before that point keep their new values.
	/// </summary>
	public static void  GetAdDetails()
	{
		XmlDocument profileData=new XmlDocument();
		profileData.LoadXml (((TextAsset)Resources.Load("EditorDetails")).text);
		
		AdIDs.Admob_ID = profileData.SelectNodes("adsetup/AdmobID")[0].InnerText;
		
		AdIDs.AppodealKey = profileData.SelectNodes("adsetup/AppodealKey")[0].InnerText;
		
		AdIDs.XML_Url = profileData.SelectNodes("adsetup/XmlUrl")[0].InnerText;
		
		AdIDs.Backup_XML_Url = profileData.SelectNodes("adsetup/BackUpXmlUrl")[0].InnerText;
		
		
		AdIDs.Resources_XML_FileName = profileData.SelectNodes("adsetup/LocalXmlFileName")[0].InnerText;
		
		AdIDs.Xml_ID = int.Parse(profileData.SelectNodes("adsetup/XmlID")[0].InnerText);
		
		
		AdIDs.IsPortraitGame = bool.Parse(profileData.SelectNodes("adsetup/IsPortraitGame")[0].InnerText);
		
		
		AdIDs.NextLevel = profileData.SelectNodes("adsetup/NextLevel")[0].InnerText;
		
		
		AdIDs.NextLevelLoadTime = float.Parse(profileData.SelectNodes("adsetup/LevelLoadTime")[0].InnerText, CultureInfo.InvariantCulture);


		AdIDs.ClientID = profileData.SelectNodes("adsetup/ClientID")[0].InnerText;

		
		AdIDs.LeaderBoardID = profileData.SelectNodes("adsetup/LeaderBoardID")[0].InnerText;

		
		AdIDs.GameUrl = profileData.SelectNodes("adsetup/MarketLink")[0].InnerText;
		
		AdIDs.GameName = profileData.SelectNodes("adsetup/GameName")[0].InnerText;
				
		AdIDs.GameCaption = profileData.SelectNodes("adsetup/GameCaption")[0].InnerText;

		AdIDs.IconURL = profileData.SelectNodes("adsetup/GameIconURL")[0].InnerText;
		
		AdIDs.Description = profileData.SelectNodes("adsetup/GameDescription")[0].InnerText;
		
		AdIDs.GamePackageName = profileData.SelectNodes("adsetup/GamePackageName")[0].InnerText;
		
		AdIDs.GoogleIABKey = profileData.SelectNodes("adsetup/GoogleIABKey")[0].InnerText;
		
	}	
	
	public static bool IsInternetAvailable()
	{
		// True for carrier data or local-network reachability, false when neither is reported.
		if(Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork || Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
		{
			return true;
			
		}

		return false;
	}

}
/// <summary>
/// Holds one popup's two store links, its two icon image URLs and the icons once downloaded; each
/// texture stays null until its download succeeds.
/// </summary>
public class AdDetails
{
	public string LeftIconURL;
	public string RightIconURL;
	public string LeftIconTextureURL;
	public string RightIconTextureURL;
	public Texture2D LeftIconTexture;
	public Texture2D RightIconTexture;

}

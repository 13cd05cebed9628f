/*
 * A persistent ad manager that chooses, per game state, whether to show an interstitial, show or
 * hide the social button, or offer a rate prompt. Awake keeps the object across scenes, records
 * its name in GameObjName and calls AdIDs.GetAllIDs, then Start launches the LoadXMLData
 * coroutine. Scene scripts reach it through Instance and call ShowAd. The first MENU call requests
 * an interstitial, each displayed one schedules the next request, and adshowenAt with
 * AdIDs.AdDelayTime spaces shown ads apart. Popup ads come from a Resources prefab and are shown
 * or hidden by toggling renderers and colliders.
 */
using System.Collections;

using UnityEngine;

public class OBMENOAdsManager : OBMENOReadXML {

	//-------------------------------------------

	private static OBMENOAdsManager _instance;
	/// <summary>
	/// Lazily looks up the scene's manager and caches it; if none exists the getter returns null
	/// and searches again on the next access, which is why callers test it first.
	/// </summary>
	public static OBMENOAdsManager Instance 
	{
		get
		{
			if (_instance == null) 
			{
				_instance = FindObjectOfType<OBMENOAdsManager>();
			}
			return _instance;
		}
	}

	/// <summary>
	/// Starts at -90 so that, with the default AdDelayTime of 90, the check adshowenAt +
	/// AdDelayTime &lt; Time.time already passes once Time.time is above 0.
	/// </summary>
	public static float adshowenAt = -90;
	/// <summary>
	/// Delay in seconds between displaying an interstitial and requesting the next one through
	/// Invoke.
	/// </summary>
	public static int requestAt = 75;

	/// <summary>
	/// ShowAd shows the social button on MENU and LEVEL_COMPLETE only while this is true; nothing
	/// in this class sets it.
	/// </summary>
	public static bool xmlLoadedFromServer;
	/// <summary>
	/// Per-instance flag, so the initial interstitial request runs once for the manager's lifetime,
	/// on its first MENU.
	/// </summary>
	private bool firstTimeToMenu;
	//-------------------------------------------
	void Awake()
	{
		// The object survives scene loads, which keeps the cached _instance valid for later
		// scenes.
		DontDestroyOnLoad(this);
		GameObjName = this.name;
		// Must run before the log below and before any request that reads AdIDs.Admob_ID.
		AdIDs.GetAllIDs();
		Debug.Log("Admob id : "+AdIDs.Admob_ID+" :: GameObj name :: "+GameObjName);

	}
	
	void Start () 
	{
		StartCoroutine(LoadXMLData());
		Analytics.gua.sendEventHit("obmeno","loadingXML",null,-1);
	
	}
	public void ShowAd(GameState currentState)
	{
		if(!firstTimeToMenu && currentState == GameState.MENU)
		{
			firstTimeToMenu = true;
			nextAdRequestTime();
		}
		// Any state other than LEVEL_COMPLETE or MENU hides the social button.
		if(currentState==GameState.LEVEL_COMPLETE || currentState == GameState.MENU)
		{
			if(xmlLoadedFromServer)
			{
				Debug.Log("showing gpluse..");
				ShowGplus();
			}
		}
		else
			HideGplus();
		// Throttle plus the NoAds preference, which blocks ads only when stored as the string
		// "true". Example: an ad shown at Time.time 100 with AdDelayTime 90 lets the next one
		// through only after 190. The Appodeal and AdMob branches below can both run in one call.
		if(Time.time > adshowenAt+AdIDs.AdDelayTime && PlayerPrefs.GetString("NoAds","false") != "true")
		{
			// The state's enum number, as text, is checked against the configured Appodeal states.
			if(AppodealData.Contains(((int)currentState).ToString()))
			{
				ShowAppodeal();
				adshowenAt = Time.time;
				Debug.Log("Ravenko appodeal working.. ");
			}
			if(AdmobXmlData.Contains(((int)currentState).ToString()))
			{

				// If no interstitial is ready, adshowenAt stays unchanged and no new request is
				// made, so the next eligible ShowAd call simply checks again.
				if(AdMobAndroid.isInterstitalReady())
				{
					AdMobAndroid.displayInterstital();
					adshowenAt = Time.time;
					// Invoke calls by name, so renaming nextAdRequestTime breaks the follow-up
					// request.
					Invoke("nextAdRequestTime",requestAt);
					Debug.Log("Ravenko  Ad readdy and Showing.....");
					Analytics.gua.sendEventHit("obmeno","displayAdmob",null,-1);

				}else
				{
					Debug.Log("Ravenko  Ad not readdy...");
					Analytics.gua.sendEventHit("obmeno","AdmobNotReady",null,-1);
				}
			}
			else if(currentState== GameState.MENU && IsMenuAdOn)
			{
				IsMenuAdOn = false;
			}
		}
		else if(currentState == GameState.LEVEL_COMPLETE || currentState == GameState.LEVEL_FAIL)
		{
			{
				if(PlayerPrefs.GetString("rated","false") != "true")
				{
					ShowRatePopup();
				}
			}
		}
	}

	private void nextAdRequestTime()
	{
		AdMobAndroid.requestInterstital(AdIDs.Admob_ID);
		Debug.Log("Ravenko requested Ad.");
		Analytics.gua.sendEventHit("obmeno","requestedAdmob",null,-1);
	}

	public void ShowAppodeal()
	{
	}

	/// <summary>
	/// Returns early unless the state's number is in CurrentIDPopupInfo; the left and right lists
	/// then decide which icons stay visible. States other than the three handled below do nothing.
	/// </summary>
	public void ShowPopupAd(GameState currentState)
	{
		if(!CurrentIDPopupInfo.Contains(((int)currentState).ToString()))
		{
			return;
		}
		switch(currentState)
		{
		case GameState.MENU:
			InstantiatePopupAd(MenuPopup, CurrentIDLeftPopupInfo.Contains(((int)currentState).ToString()),
			                   CurrentIDRightPopupInfo.Contains(((int)currentState).ToString()));
			break;
		case GameState.LEVEL_COMPLETE:
			InstantiatePopupAd(LevelCompletePopup, CurrentIDLeftPopupInfo.Contains(((int)currentState).ToString()),
			                   CurrentIDRightPopupInfo.Contains(((int)currentState).ToString()));
			break;
		case GameState.LEVEL_FAIL:
			InstantiatePopupAd(LevelFailPopup, CurrentIDLeftPopupInfo.Contains(((int)currentState).ToString()),
			                   CurrentIDRightPopupInfo.Contains(((int)currentState).ToString()));
			break;
		}
	}
	public void InstantiatePopupAd(AdDetails adDetails, bool isLeftOn, bool isRightOn)
	{
		// Needs Resources/Prefabs/PopupAd with an OBMENOPopupAd component. A null adDetails keeps the
		// prefab's own textures and URLs.
		GameObject go = Instantiate(Resources.Load("Prefabs/PopupAd")) as GameObject;
		OBMENOPopupAd popupAd =  go.GetComponent<OBMENOPopupAd>();
		if(adDetails != null && adDetails.LeftIconTexture != null)
			popupAd.LeftIconTexture = adDetails.LeftIconTexture;
		if(adDetails != null && adDetails.RightIconTexture != null)
			popupAd.RightIconTexture = adDetails.RightIconTexture;
		if(adDetails != null)
			popupAd.LeftURL = adDetails.LeftIconURL;
		if(adDetails != null)
			popupAd.RightURL = adDetails.RightIconURL;
		// Turning an icon off deactivates its GameObject, so it can no longer be hit by the
		// popup's raycast.
		if(!isLeftOn)
			popupAd.LeftIcon.SetActive(false);
		if(!isRightOn)
			popupAd.RightIcon.SetActive(false);
		// The popup's PublisherName feeds its market link when its more-games icon is tapped.
		popupAd.PublisherName = MoreGamesPackageName;
		popupAd.SetPositions();
	}

	/// <summary>
	/// Acts on the first popup FindObjectOfType returns and re-enables every renderer and box
	/// collider under it, including those on its root.
	/// </summary>
	public void ShowPopupAd()
	{
		OBMENOPopupAd ad = FindObjectOfType<OBMENOPopupAd>();
		if(ad)
		{
			Renderer[] rndrs = ad.GetComponentsInChildren<Renderer>();
			foreach(Renderer rndr in rndrs)
				rndr.enabled = true;
			BoxCollider[] bcs = ad.GetComponentsInChildren<BoxCollider>();
			foreach(BoxCollider bc in bcs)
				bc.enabled = true;
		}
	}
	/// <summary>
	/// Leaves the root object's renderer on but disables every box collider under it, so hidden
	/// icons cannot take touches.
	/// </summary>
	public void HidePopupAd()
	{
		OBMENOPopupAd ad = FindObjectOfType<OBMENOPopupAd>();
		if(ad)
		{
			Renderer[] rndrs = ad.GetComponentsInChildren<Renderer>();
			foreach(Renderer rndr in rndrs)
			{
				if(rndr.gameObject != ad.gameObject)
				{
					rndr.enabled = false;
				}
			}
			BoxCollider[] bcs = ad.GetComponentsInChildren<BoxCollider>();
			foreach(BoxCollider bc in bcs)
				bc.enabled = false;
		}
	}

	/// <summary>
	/// CanShowAd is false for waitTime seconds, then true again; it has to run as a coroutine for
	/// the wait to take effect.
	/// </summary>
	IEnumerator NextAdDelay(float waitTime)
	{
		CanShowAd = false;
		yield return new WaitForSeconds(waitTime);
		CanShowAd = true;
	}

	/// <summary>
	/// The code matches ignoring case, and a PlayerPrefs key equal to PromoCode marks it used, so
	/// each device accepts it once. ShowPromoPopup passes this method's name.
	/// </summary>
	void PromoCallBack(string enteredCode)
	{
		if(enteredCode.ToLower() == PromoCode.ToLower())
		{
			if(PlayerPrefs.HasKey(PromoCode))
				ShowToast("PromoCode used already");
			else
				PromoCodeSuccess();
		}
		else
			ShowToast("PromoCode is incorrect..");
	}

    /// <summary>
    /// Any result longer than two characters counts as rated, for example "abc" but not "no";
    /// ShowRatePopup passes this method's name.
    /// </summary>
    public void RateCallBack(string rateresult){
        if(rateresult.Length>2){
                PlayerPrefs.SetString ("rated", "true");
            }
    }

	public void PromoCodeSuccess()
	{
		// The promo code itself is the preference key that PromoCallBack checks with HasKey.
		PlayerPrefs.SetString(PromoCode, "UsedPromo");
		ShowToast("PromoCode is correct..");
		Debug.Log("Promocode used successfully");
	}

	void OnGUI()
	{

	}

}

/*
 * Wraps an Android Java class that shows web views, native share, rate and promo popups and
 * toasts, and handles the back key. IsMoreGamesShowing and IsExitShowing record which web view is
 * open; unityhideWebView clears both, and Update uses them so Escape closes an open view or else
 * opens the exit page. ShowRatePopup and ShowPromoPopup pass GameObjName with the method names
 * RateCallBack and PromoCallBack, which OBMENOAdsManager defines.
 */
using System;
using UnityEngine;


public class OBMENOMoreGames : MonoBehaviour {

    [HideInInspector]
    public bool IsMoreGamesShowing, IsExitShowing;
    [HideInInspector]
    public string MoreGamesURL, ExitPageURL;

    [HideInInspector]
    public string GameObjName;

    void Start () {
    }

   /// <summary>
   /// Reads the Java class's static mContext object and calls setupViewStatic on it; the using
   /// blocks dispose both Java proxies.
   /// </summary>
   public void AndroidCallNonStatic()
    {
        using (AndroidJavaClass unity = new AndroidJavaClass("com.bribevia.moregames.webViewClass"))
        using (AndroidJavaObject context = unity.GetStatic<AndroidJavaObject>("mContext"))
            context.Call("setupViewStatic");
    }
    public void AndroidCallStatic()
    {
        using (AndroidJavaClass unity = new AndroidJavaClass("com.bribevia.moregames.webViewClass"))
            unity.CallStatic("showWebView", MoreGamesURL,AdIDs.GamePackageName);
    }
	void OnGUI()
	{
	
	}
	public void ShowMoreGames()
	{
		// Opens a market search for the publisher named by OBMENOAdsManager.Instance, so a manager
		// must exist in the scene.
		string url = string.Format("market://search?q=pub:{0}",OBMENOAdsManager.Instance.PublisherName);
		Application.OpenURL(url);
	}

    public void Share()
    {
        using (AndroidJavaClass unity = new AndroidJavaClass("com.bribevia.moregames.webViewClass")){
            // Shares GameUrl together with GameName and Description joined by a newline.
            unity.CallStatic("nativeshare",AdIDs.GameUrl,AdIDs.GameName + "\n"+AdIDs.Description);
        }
    }
	
 	public void ShowRatePopup()
 	{
        Debug.Log("Showing Rate popup");
 		using (AndroidJavaClass unity = new AndroidJavaClass("com.bribevia.moregames.webViewClass")){
 		 	unity.CallStatic("showRatePopup",AdIDs.GameName,GameObjName,"RateCallBack");
        }
 	}
 	public void ShowPromoPopup(string Description)
 	{
        Debug.Log("Showing Rate popup");
 		using (AndroidJavaClass unity = new AndroidJavaClass("com.bribevia.moregames.webViewClass")){
 		 	unity.CallStatic("showPromo",AdIDs.GameName,GameObjName,"PromoCallBack",Description);
          
        }
 	}

 	public void ShowToast(string message)
 	{
        Debug.Log("Showing Rate popup");
 		using (AndroidJavaClass unity = new AndroidJavaClass("com.bribevia.moregames.webViewClass")){
 		 	unity.CallStatic("showToastMessage",message);
          
        }
 	}
    /// <summary>
    /// Its parameter is unused; it only clears both flags, so the next Escape opens the exit page.
    /// </summary>
    void unityhideWebView(string str)
    {
        Debug.Log("---unityhidewebview---");
        IsMoreGamesShowing = false;
        IsExitShowing = false;
    }
    /// <summary>
    /// Hides the social button after 2 seconds and shows it again at 2.5 seconds; Invoke finds both
    /// methods by name.
    /// </summary>
    void unityhideGplus(String str)
    {
        Debug.Log("---unity hide gplus---");
        Invoke("HideGplus", 2f);
        Invoke("ShowGplus", 2.5f);
    }
    public void ShowGplus()
    {
        GPlus.Instance.Show();
    }
    public void HideGplus()
    {
        GPlus.Instance.Hide();
    }
    void Delay()
    {
        IsExitShowing = false;
    }
	void Update () {
         // A click or tap release while the exit page is open clears IsExitShowing after 0.2
         // seconds, so the following Escape reopens the exit page instead of hiding it.
         if(Input.GetMouseButtonUp(0))
         {
             if(IsExitShowing)
             Invoke("Delay",0.2f);
         }
        // Escape first closes the more-games view, otherwise closes the exit page, otherwise opens
        // the exit page.
        if (Input.GetKeyDown (KeyCode.Escape)) {
            Debug.Log ("---pluginTest backSPace pressed");
                using (AndroidJavaClass unity = new AndroidJavaClass ("com.bribevia.moregames.webViewClass")) {
                    if (IsMoreGamesShowing) {
                        unity.CallStatic ("hideWebView");
                        IsMoreGamesShowing = false;
                    } else if (IsExitShowing) {
                        Debug.Log("Is Showing already.. hiding now");
                        unity.CallStatic ("hideWebView");
                        IsExitShowing = false;
                    } else {
                        Debug.Log("Is hide already.. showing now");
                        unity.CallStatic ("showWebView", ExitPageURL, AdIDs.GamePackageName);
                        IsExitShowing = true;
                    }
                    }
            

               
            }
        
    }
}

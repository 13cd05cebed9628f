/*
 * On scene start on Android, sends the MENU state to the ads manager, whose first MENU call
 * requests an interstitial.
 */
using UnityEngine;

public class MenuAd : MonoBehaviour {
	void Start () {
		if (Application.platform == RuntimePlatform.Android) {
			if (OBMENOAdsManager.Instance)
				OBMENOAdsManager.Instance.ShowAd(GameState.MENU);
		} else {
			print ("Menu Ad is Calling In PC");
		}
	}
	
}

/*
 * On scene start on Android, asks the ads manager to handle the GAME_PLAY state; on other
 * platforms it only logs.
 */
using UnityEngine;

public class InGameAd : MonoBehaviour {
	void Start() {
		if (Application.platform == RuntimePlatform.Android) {
			if (OBMENOAdsManager.Instance)
				OBMENOAdsManager.Instance.ShowAd(GameState.GAME_PLAY);
		} else {
			
				print ("InGame Ad is Calling In PC");
		}
	}
}

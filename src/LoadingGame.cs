/*
 * Shows an ad, then after three seconds lets Update load the scene named by the static levelname
 * ("Menu" if unset) once it has fully streamed, while a looping coroutine animates dots.
 */
using UnityEngine;
using System.Collections;

public class LoadingGame : MonoBehaviour {
	
	public static string levelname;
	public GUIText _loadingText;
	private bool loadGame;

	void Start() {
		if (OBMENOAdsManager.Instance) {
			OBMENOAdsManager.Instance.ShowAd(GameState.OTHERS);
		}

		Time.timeScale = 1;
		Invoke("After",3);
		StartCoroutine("SetText","...");
	}
	void After()
	{
		loadGame = true;
	}
	void Update() {
		if(levelname == null) {
			levelname = "Menu";
		}

		if (loadGame)
		if(Application.GetStreamProgressForLevel(levelname) == 1) {
			Application.LoadLevel(levelname);
		}
	}
	IEnumerator SetText(string _text)
	{
		string tempText = string.Empty;
		
				for(int i = 0; i < _text.Length; i ++)
		{
			// Inserting at i appends, since tempText has length i; after the last dot the
			// coroutine restarts itself.
			tempText = tempText.Insert(i,_text[i].ToString());
			_loadingText.text = tempText;
			yield return new WaitForSeconds(0.2f);
		}
		StartCoroutine("SetText","...");
	}
}

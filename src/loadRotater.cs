using UnityEngine;

public class loadRotater : MonoBehaviour {

	public GameObject bg ;
	public TextMesh loadingTxt ;


	// Use this for initialization
	void Awake () {
		loadingTxt.text="Loading."; 
		iTween.FadeFrom(bg, iTween.Hash("a", 0, "time", 2, "delay", 1));
		InvokeRepeating("loadingprogress",1f,0.5f);
		
	
	}
	
	// Update is called once per frame
	void Update () {
		// Fixed step per frame, so spin speed depends on frame rate.
		transform.Rotate (Vector3.back*3);
	}
	void loadingprogress(){
		// Text grows one dot per call; once past ten characters ("Loading..." is ten) it resets,
		// so at most three dots show.
		loadingTxt.text=loadingTxt.text+".";
		if(loadingTxt.text.Length>10)
			loadingTxt.text="Loading.";
	}
}

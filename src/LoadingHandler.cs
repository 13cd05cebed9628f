/*
 * Draws a loading bar in a 1280x800 layout scaled to the screen and eases progress toward 1. OnGUI
 * turns progress into the percentage in proStatus, and Update loads LoadingGame.levelname once
 * that value exceeds 99.
 */
using UnityEngine;

public class LoadingHandler : MonoBehaviour {
	public GUITexture LoadingBG;
	private float progress;
	private float endProgress;
	public GUIStyle fontStyle;
	public Texture[] LoadingBar ;
	public static int levelnumber = 0;
	public static string levelname;
	int proStatus;
	public float x,y;
	private static Vector3  guiScale;
	// Use this for initialization
	void Start () {
		Time.timeScale = 1;

		proStatus = 0;
		endProgress = 1f;
		SetToScaleController(LoadingBG);
		
		fontStyle.fontSize = 28;
		fontStyle.normal.textColor = Color.black;
	}

	void ChangeScene()
	{
		Application.LoadLevel(LoadingGame.levelname);
	}
	
	// Update is called once per frame
	void Update () {
			// Each frame closes a fraction of the remaining gap, for example 0.0133 at 60 fps, so
			// the value only nears 1; rounding at 99.5 or more gives 100 and triggers the change.
			progress = Mathf.Lerp(progress, endProgress, Time.deltaTime * 0.8f);
	if(proStatus > 99)
	   {
		ChangeScene();
	   }
	}

	void OnGUI()
	{	
		// Without the first texture proStatus stays 0, so the scene never changes.
		if(LoadingBar[0]==null)return;
		setGUIScale();
		
		GUI.DrawTexture(new Rect(315, 610 , 705, 57), LoadingBar[0]);
		GUI.DrawTexture(new Rect(350, 628.2f , 556, 23), LoadingBar[1]);
		// The group clips the fill texture to 556 × progress pixels, for example 278 pixels at
		// 0.5.
		GUI.BeginGroup (new Rect (350, 628.2f, 556 * progress, 23));
		GUI.DrawTexture(new Rect(0,0,556,23),LoadingBar[2]);
		GUI.EndGroup ();
		proStatus = System.Convert.ToInt16(progress * 100f);
		
		GUI.Label(new Rect(895, 587 , 100, 100), " "+proStatus.ToString("0")+"%",fontStyle);
	}
	
	public static void setGUIScale()
	{
		// A 1920x1200 screen gives a scale of 1.5 on both axes.
		guiScale = new Vector3(Screen.width / 1280f, Screen.height / 800f, 1);
		GUI.matrix = Matrix4x4.Scale(guiScale);
	}	
	private void SetToScaleController(GUITexture guiObject)
	{
		guiObject.pixelInset = ScaleController.scaledRect(0,0,guiObject.pixelInset.width,guiObject.pixelInset.height);
	}

}

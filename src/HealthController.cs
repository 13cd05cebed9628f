using UnityEngine;

public class HealthController : MonoBehaviour {

	public Texture2D[] Tex_Health;
	
	int _targetCnt = 0;
	
	// Use this for initialization
	void Start () {	
	// Needs GameManager._manager, which GameManager sets in OnEnable, and its _levelManager, which
	// is assigned in GameManager.Start.
	_targetCnt = GameManager._manager._levelManager.targetedCount;
	}
	
	// Update is called once per frame
	void Update () {
	Debug.Log("_targetCnt >>" + _targetCnt);
	}
	
	void OnGUI()
	{
		ScaleController.setGUIScale();
		
		// The rects are in the scaled GUI space set by ScaleController. The group starts at the
		// frame's corner and clips the bar to the player's health, as GameManager's bar does.
		GUI.DrawTexture(new Rect(110,10,370,46),Tex_Health[0]);
		GUI.BeginGroup(new Rect(110,10,318 * StaticVariables._playerHealth,29));
		GUI.DrawTexture(new Rect(0,0,318,29),Tex_Health[1]);
		

		GUI.EndGroup();
				
	}
}

/*
 * Shows a "+reward" label with a coin icon that rises from the centre of the screen and fades,
 * then resets and deactivates itself so the next OnEnable can replay it.
 */
using UnityEngine;

public class PointController : MonoBehaviour {
	float hitEffectTime;
	float targetPosition;
	Vector2 ScreenPosition;
	public GUIStyle style;
	public Texture2D TEX_doller;
	[HideInInspector]
	public int reward;
	public AudioClip coinSound;
	void Start () {
	
	}
	
	void OnEnable () {
		ScreenPosition = new Vector3(Screen.width/2,Screen.height/2,0);
		// The integer Random.Range excludes its upper bound, so reward is 1 to 10.
		reward = Random.Range(1,11);
		targetPosition = 50;
		AudioSource.PlayClipAtPoint(coinSound, transform.position, 0.75f);
	
	}

	
	void OnGUI(){
		GUI.depth = -1;
		hitEffectTime += Time.deltaTime*50;
		// Alpha stays above 1 until hitEffectTime reaches 75 and hits 0 at 82.
		GUI.color = new Color (1,1,1,1-(hitEffectTime-75)/7);
		
		GUI.BeginGroup (new Rect(ScreenPosition.x, ScreenPosition.y + targetPosition, 100, 100));
		
		GUI.Label(new Rect(-10, -23, 100, 100), "+"+reward, style);
		GUI.DrawTexture(new Rect (0,0,30,30), TEX_doller);
		GUI.EndGroup ();
		
	
	}
	
	void Update () {
		targetPosition -= Time.deltaTime*50;
		// Going from 50 to -230 at 50 units per second takes 5.6 seconds.
		if (targetPosition < -230) {
			hitEffectTime = 0;
			targetPosition = 50;
			gameObject.SetActive(false);
		}
		

	}
}

/*
 * Runs one level: SetLevel activates the chosen level object and sets the description texts, and
 * CheckWin counts down targetedCount as targets are hit and shows what remains. Once the count
 * reaches zero, it asks the game manager to declare the win three seconds later.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;


public class LevelManager : MonoBehaviour
{
	
	public GameObject[] _levels;
	public GameObject[] _playerPos; 
	public GameObject _spotLights;
	public GameObject _LightsParent;
	public int targetedCount;
	public string _text;
	
	void Awake(){
	}
		// Use this for initialization
		void Start ()
		{
				
	}

			public void SetLevel(int levelNumber)
		{
				// A level number of -1 is treated as the first level.
				if (levelNumber == -1) {
						levelNumber = 0;
				}
				_levels [levelNumber].SetActive (true);
				GameManager._manager._description.text = _text;
				GameManager._manager._description1.text = string.Empty;
		}

	public void CheckWin(string name){
		if(name == "Target")
			{
			print("Targt Count" +targetedCount);
			targetedCount -= 1;
			print("After Shoot target" +targetedCount);
		}

		if(targetedCount <= 0)
		{
			// Invoke calls LevelWinCall by name after 3 seconds, so renaming that method breaks
			// the win.
			Invoke("LevelWinCall",3);
		}

		GameManager._manager._targetVal.text = targetedCount.ToString();
	}

	public void LevelWinCall(){
		GameManager._manager.LevelWin ();
	}

}	

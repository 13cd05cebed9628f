/*
 * Loads unlock state and score from PlayerPrefs into StaticVariables at start and writes default
 * values back for keys that are missing. It also has a reset that locks everything and an
 * unlock-all that also sets the score.
 */
using UnityEngine;

public class UnlockSetter : MonoBehaviour 
{
	/// <summary>
	/// Resets the six gun flags and all three level counters to their starting values but leaves
	/// ScoreVal unchanged.
	/// </summary>
	void LockALLGuns()
	{
		StaticVariables._unlockedGuns= "1_0_0_0_0_0";
		
		PlayerPrefs.SetString("UnlockedGuns",StaticVariables._unlockedGuns);

		StaticVariables._unlockedLevels= 1;
		PlayerPrefs.SetInt("UnlockedLevels",StaticVariables._unlockedLevels);

		StaticVariables._unlockedLevels1= 1;
		PlayerPrefs.SetInt("UnlockedLevels1",StaticVariables._unlockedLevels1);
		
		StaticVariables._unlockedLevels2= 1;
		PlayerPrefs.SetInt("UnlockedLevels2",StaticVariables._unlockedLevels2);
	}
	
	/// <summary>
	/// Sets all six flags to 1, each level counter to 15 and the score to 200000, and saves every
	/// value to PlayerPrefs.
	/// </summary>
	public void UNLockALLGuns()
	{
		StaticVariables._scoreVal = 200000;
		PlayerPrefs.SetInt("ScoreVal",StaticVariables._scoreVal);

		StaticVariables._unlockedGuns= "1_1_1_1_1_1";
		
		PlayerPrefs.SetString("UnlockedGuns",StaticVariables._unlockedGuns);

		StaticVariables._unlockedLevels= 15;
		PlayerPrefs.SetInt("UnlockedLevels",StaticVariables._unlockedLevels);

		StaticVariables._unlockedLevels1= 15;
		PlayerPrefs.SetInt("UnlockedLevels1",StaticVariables._unlockedLevels1);
		
		StaticVariables._unlockedLevels2= 15;
		PlayerPrefs.SetInt("UnlockedLevels2",StaticVariables._unlockedLevels2);
	}
	void Start () 
	{
		
		// GetString returns an empty string for a missing key, so the empty check is the one that
		// fires on first launch.
		StaticVariables._unlockedGuns =PlayerPrefs.GetString("UnlockedGuns");
		
		if(StaticVariables._unlockedGuns==null || StaticVariables._unlockedGuns==string.Empty)
		{
			StaticVariables._unlockedGuns= "1_0_0_0_0_0";
			PlayerPrefs.SetString("UnlockedGuns",StaticVariables._unlockedGuns);
		}
		
		// GetInt returns 0 for a missing key. Counters are never saved below 1, so 0 means unset,
		// and it is replaced by 1 and saved.
		StaticVariables._unlockedLevels =PlayerPrefs.GetInt("UnlockedLevels");
		
		if(StaticVariables._unlockedLevels ==0 ){StaticVariables._unlockedLevels = 1;
			PlayerPrefs.SetInt("UnlockedLevels",StaticVariables._unlockedLevels);
		}

		StaticVariables._unlockedLevels1 =PlayerPrefs.GetInt("UnlockedLevels1");
		
		if(StaticVariables._unlockedLevels1 ==0 ){StaticVariables._unlockedLevels1 = 1;
			PlayerPrefs.SetInt("UnlockedLevels1",StaticVariables._unlockedLevels1);
		}
		
		StaticVariables._unlockedLevels2 =PlayerPrefs.GetInt("UnlockedLevels2");
		
		if(StaticVariables._unlockedLevels2 ==0 ){StaticVariables._unlockedLevels2 = 1;
			PlayerPrefs.SetInt("UnlockedLevels2",StaticVariables._unlockedLevels2);
		}

		// The score gets no default write-back, so a missing key simply loads 0.
		StaticVariables._scoreVal = PlayerPrefs.GetInt("ScoreVal");
	}
}

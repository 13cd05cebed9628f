using UnityEngine;

/// <summary>
/// On the gun selection scene's main camera: shows the chosen gun, whether it is locked and its
/// price, and buys a locked gun with the score. ClickEventManager sends SetGun and BUYGUN here.
/// </summary>
public class GunSelection : MonoBehaviour
{
	public static GunSelection _gunSelection;

	public GameObject[] _guns;
	/// <summary>
	/// The lock and the buy button, shown while the chosen gun is locked.
	/// </summary>
	public GameObject _lock;
	public GUIText _priceText;
	public GUIText _scoreText;
	public int[] _gunPrices;

	void OnEnable()
	{
		if(_gunSelection == null)
		{
			_gunSelection = this;
		}
	}

	void OnDisable()
	{
		if(_gunSelection == this)
		{
			_gunSelection = null;
		}
	}

	void Start()
	{
		SetGun();
	}

	bool IsLocked(int gun)
	{
		return StaticVariables._unlockedGuns.Split('_')[gun] != "1";
	}

	void SetGun()
	{
		for(int i = 0; i < _guns.Length; i++)
		{
			_guns[i].SetActive(i == StaticVariables._selectedGunNumber);
		}

		bool locked = IsLocked(StaticVariables._selectedGunNumber);
		_lock.SetActive(locked);
		_priceText.text = locked ? _gunPrices[StaticVariables._selectedGunNumber].ToString() : string.Empty;
		_scoreText.text = StaticVariables._scoreVal.ToString();
	}

	public void NextButtonGUN()
	{
		if(StaticVariables._selectedGunNumber < _guns.Length - 1)
		{
			StaticVariables._selectedGunNumber++;
		}
		SetGun();
	}

	public void PreButtonGUN()
	{
		if(StaticVariables._selectedGunNumber > 0)
		{
			StaticVariables._selectedGunNumber--;
		}
		SetGun();
	}

	/// <summary>
	/// Buys the chosen gun only while it is locked and the score covers its price; the flags and
	/// the score are saved in PlayerPrefs.
	/// </summary>
	void BUYGUN()
	{
		int gun = StaticVariables._selectedGunNumber;

		if(!IsLocked(gun) || StaticVariables._scoreVal < _gunPrices[gun])
		{
			return;
		}

		StaticVariables._scoreVal -= _gunPrices[gun];
		PlayerPrefs.SetInt("ScoreVal", StaticVariables._scoreVal);

		string[] flags = StaticVariables._unlockedGuns.Split('_');
		flags[gun] = "1";
		StaticVariables._unlockedGuns = string.Join("_", flags);
		PlayerPrefs.SetString("UnlockedGuns", StaticVariables._unlockedGuns);

		SetGun();
	}
}

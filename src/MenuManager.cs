using UnityEngine;

/// <summary>
/// The menu's panels: main, settings, themes with their level selection, and the store with its
/// pages. Each theme has its own level counter, which moves only through its unlocked levels.
/// </summary>
public class MenuManager : MonoBehaviour
{
	public static MenuManager _menuManager;

	public GameObject _mainMenu;
	public GameObject _settings;
	public GameObject _themes;
	public GameObject _store;
	public GameObject[] _storePages;
	/// <summary>
	/// The level shown for each theme, in theme order.
	/// </summary>
	public GUIText[] _levelTexts;

	int _storePage;

	void OnEnable()
	{
		if(_menuManager == null)
		{
			_menuManager = this;
		}
	}

	void OnDisable()
	{
		if(_menuManager == this)
		{
			_menuManager = null;
		}
	}

	void Start()
	{
		ShowPanel(_mainMenu);
		ShowLevels();

		// The gun selection's store button comes back to the menu with mIndex 2.
		if(ClickEventManager.mIndex == 2)
		{
			OnStoreClick();
		}
	}

	void ShowPanel(GameObject panel)
	{
		_mainMenu.SetActive(panel == _mainMenu);
		_settings.SetActive(panel == _settings);
		_themes.SetActive(panel == _themes);
		_store.SetActive(panel == _store);
	}

	void ShowLevels()
	{
		_levelTexts[0].text = StaticVariables._levelNumber.ToString();
		_levelTexts[1].text = StaticVariables._levelNumber1.ToString();
		_levelTexts[2].text = StaticVariables._levelNumber2.ToString();
	}

	void ShowStorePage()
	{
		for(int i = 0; i < _storePages.Length; i++)
		{
			_storePages[i].SetActive(i == _storePage);
		}
	}

	/// <summary>
	/// A theme has 15 levels; the counter goes up to the highest unlocked one and down to 1.
	/// </summary>
	static int NextLevel(int level, int unlockedLevels)
	{
		return (level < unlockedLevels && level < 15) ? level + 1 : level;
	}

	static int PreviousLevel(int level)
	{
		return level > 1 ? level - 1 : level;
	}

	public void OnSettingsClick()
	{
		ShowPanel(_settings);
	}

	public void OnSettingsHome()
	{
		ShowPanel(_mainMenu);
	}

	public void OnPlayClick()
	{
		ShowPanel(_themes);
	}

	public void OnThemeHomeClick()
	{
		ShowPanel(_mainMenu);
	}

	public void NextButtonClick()
	{
		StaticVariables._levelNumber = NextLevel(StaticVariables._levelNumber, StaticVariables._unlockedLevels);
		ShowLevels();
	}

	public void NextButtonClick1()
	{
		StaticVariables._levelNumber1 = NextLevel(StaticVariables._levelNumber1, StaticVariables._unlockedLevels1);
		ShowLevels();
	}

	public void NextButtonClick2()
	{
		StaticVariables._levelNumber2 = NextLevel(StaticVariables._levelNumber2, StaticVariables._unlockedLevels2);
		ShowLevels();
	}

	public void PreButtonClick()
	{
		StaticVariables._levelNumber = PreviousLevel(StaticVariables._levelNumber);
		ShowLevels();
	}

	public void PreButtonClick1()
	{
		StaticVariables._levelNumber1 = PreviousLevel(StaticVariables._levelNumber1);
		ShowLevels();
	}

	public void PreButtonClick2()
	{
		StaticVariables._levelNumber2 = PreviousLevel(StaticVariables._levelNumber2);
		ShowLevels();
	}

	/// <summary>
	/// Picks the theme and goes on to the gun selection through the loading scene.
	/// </summary>
	public void OnStartMission(int theme)
	{
		StaticVariables.ThemeName = "Theme" + theme;
		LoadingGame.levelname = "GunSelection";
		Application.LoadLevel("LoadingScene");
	}

	public void OnStoreClick()
	{
		_storePage = 0;
		ShowStorePage();
		ShowPanel(_store);
	}

	public void ONStoreHomeClick()
	{
		ShowPanel(_mainMenu);
	}

	public void OnStoreNext()
	{
		if(_storePage < _storePages.Length - 1)
		{
			_storePage++;
		}
		ShowStorePage();
	}

	public void OnStorePre()
	{
		if(_storePage > 0)
		{
			_storePage--;
		}
		ShowStorePage();
	}
}

/// <summary>
/// State shared between scenes: the chosen theme, level and gun, unlock progress and score (kept in
/// PlayerPrefs as well), and the current level's play state. Level numbers are 1-based, one counter
/// per theme: _levelNumber for Theme1, _levelNumber1 for Theme2, _levelNumber2 for Theme3.
/// </summary>
public class StaticVariables
{
	public static int _levelNumber = 1;
	public static int _levelNumber1 = 1;
	public static int _levelNumber2 = 1;
	public static string ThemeName = "Theme1";

	public static float _sliderValue;
	public static int _selectedGunNumber;
	public static float _playerHealth = 1.0f;

	public static int _unlockedLevels = 1;
	public static int _unlockedLevels1 = 1;
	public static int _unlockedLevels2 = 1;
	/// <summary>
	/// One flag per gun separated by '_', 1 for unlocked.
	/// </summary>
	public static string _unlockedGuns = "1_0_0_0_0_0";
	public static int _scoreVal;

	public static bool soundOff;
	public static bool forMobile;
	public static string levelFailDetails;
	public static int _suspectLevels;
}

/// <summary>
/// PlayerPrefs keys.
/// </summary>
public class GameEnums
{
	public const string ShownGameHelp = "ShownGameHelp";
}

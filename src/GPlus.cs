/*
 * Wraps one native +1 button. Create builds it from the store URL plus AdIDs.GamePackageName,
 * anchors it middle-right at (0, 0) and leaves it hidden. Show and Hide toggle the button together
 * with the static isHidden flag. On resume from pause, a button that was last shown is refreshed.
 */
using UnityEngine;

public class GPlus : MonoBehaviour
{
	private static bool isHidden = true;
	private AN_PlusButton PlusButton;
	private static GPlus _instance;
	private string PlusUrl = "https://market.android.com/details?id=";

	public static GPlus Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType<GPlus>();
			}
			return _instance;
		}
	}

	public void Create()
	{
		// Appends to the field itself, so each further Create call adds the package name again.
		PlusUrl += AdIDs.GamePackageName;
		Debug.LogWarning("Gplus URL :: " + PlusUrl);

		PlusButton = new AN_PlusButton(PlusUrl, AN_PlusBtnSize.SIZE_STANDARD, AN_PlusBtnAnnotation.ANNOTATION_BUBBLE);
		PlusButton.SetGravity( TextAnchor.MiddleRight );

		SetPosition(0, 0);
		Hide();
	}

	public void Hide()
	{
		isHidden = true;
		if (PlusButton != null)
		{
			PlusButton.Hide();
		}
	}
	
	public void Show()
	{
		isHidden = false;
		if (PlusButton != null)
		{
			PlusButton.Show();
		}
	}

	void OnApplicationPause(bool IsPaused)
	{
		if (!IsPaused) {
			if(PlusButton != null && !isHidden)
			{
				PlusButton.Refresh();
				Debug.Log("+1 buttons refreshed");
			}
		}
	}

	public void SetPosition(int x, int y) 
	{
		if(PlusButton != null) {
			PlusButton.SetPosition(x, y);
		}
	}
}

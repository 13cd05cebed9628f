using UnityEngine;

/// <summary>
/// The GUI is laid out for 1280x800 and scaled to the real screen.
/// </summary>
public class ScaleController
{
	public static void setGUIScale()
	{
		LoadingHandler.setGUIScale();
	}

	public static Rect scaledRect(float x, float y, float width, float height)
	{
		float scaleX = Screen.width / 1280f;
		float scaleY = Screen.height / 800f;
		return new Rect(x * scaleX, y * scaleY, width * scaleX, height * scaleY);
	}
}

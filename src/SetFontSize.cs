/*
 * Sizes a GUIText font in proportion to screen width, once at start: for example, 0.05 × 800 gives
 * 40.
 */
using UnityEngine;

public class SetFontSize : MonoBehaviour 
{
	public float scaleValue;

	GUIText _textGui;

	void Start () 
	{
		_textGui = GetComponent<GUIText>();
		_textGui.fontSize = Mathf.RoundToInt(scaleValue*Screen.width);	
	}
}

/*
 * Each time it is enabled, copies the text and font size from a target GUIText, or shows the
 * stored level-fail details when no target is set.
 */
using UnityEngine;

public class SetTheText : MonoBehaviour 
{
	public GUIText _target ;

	// Use this for initialization
	void OnEnable () 
	{
		if(_target != null)
		{
		guiText.text = _target.text;
		guiText.fontSize = _target.fontSize;
		}
		else{
			guiText.text =StaticVariables.levelFailDetails;

		}
	}

}

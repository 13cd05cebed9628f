using UnityEngine;

/// <summary>
/// The level-complete panel: CallAllAnims shows it and slides its buttons in one after another.
/// </summary>
public class ButtonAnims : MonoBehaviour
{
	public GameObject[] _buttons;

	public void CallAllAnims()
	{
		gameObject.SetActive(true);

		for (int i = 0; i < _buttons.Length; i++)
		{
			iTween.MoveFrom(_buttons[i], iTween.Hash("x", _buttons[i].transform.position.x - 1, "time", 0.5f, "delay", 0.2f * i, "easetype", iTween.EaseType.linear));
		}
	}
}

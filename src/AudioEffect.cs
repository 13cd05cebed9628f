using System;
using UnityEngine;

/// <summary>
/// The SOUND button's picture, on the object named AudioEffect: ChangeTexture shows sound on or off
/// as StaticVariables.soundOff says, and the volume follows.
/// </summary>
public class AudioEffect : MonoBehaviour
{
	public Texture _soundOn;
	public Texture _soundOff;

	void Start()
	{
		ChangeTexture();
	}

	void ChangeTexture()
	{
		guiTexture.texture = StaticVariables.soundOff ? _soundOff : _soundOn;
		AudioListener.volume = Convert.ToInt32(!StaticVariables.soundOff);
	}
}

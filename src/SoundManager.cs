/*
 * Keeps a static handle to one active instance and sets global volume from the stored sound
 * setting. On start it destroys every object tagged AudioSource. It plays the win or fail clip
 * through its own AudioSource.
 */
using UnityEngine;
using System;

public class SoundManager : MonoBehaviour 
{
	/// <summary>
	/// Only the first enabled instance registers itself. Disabling that instance clears it.
	/// </summary>
	public static SoundManager _soundManager;

	public AudioClip _levelFail;
	public AudioClip _levelWin;
	public AudioClip _shoot;
	public AudioClip _reload;
	public AudioClip _shellFall;
	public AudioClip _characterFall;

	void OnEnable()
	{
		if(_soundManager == null)
			_soundManager = this;
	}

	void OnDisable()
	{
		if(_soundManager == this)
		{
			_soundManager = null;
		}
	}

	void Start () 
	{
		// Convert.ToInt32 turns the bool into 1 or 0, so volume is full when sound is on and 0
		// when it is off.
		AudioListener.volume = Convert.ToInt32(!StaticVariables.soundOff);
		GameObject[] _destroytarget = GameObject.FindGameObjectsWithTag("AudioSource");

		for(int i =0 ; i < _destroytarget.Length ; i ++ )
		{
			Destroy (_destroytarget[i]);
		}
	}

	public void OnLevelFail()
	{
		// Assigning the clip replaces whatever was playing, and loop is then cleared so the clip
		// plays once.
		audio.clip = _levelFail;
		audio.Play();
		audio.loop = false;
	}

	public void OnLevelComplete()
	{
		audio.clip = _levelWin;
		audio.Play();
		audio.loop = false;
	}
}

/*
 * Runs one shooting level: it places the player at the level's spawn point, freezes time with
 * input blocked until OFFLevelDetails starts play, and turns slider input into zoom. Each frame,
 * Update moves the slider from mouse or single-touch input into StaticVariables._sliderValue, and
 * the slider drives the camera zoom and the magnification text. BulletShoot raycasts from the
 * target camera and spawns a bullet. _state moves from idle to shooting on a shot, then to
 * reloading when the magazine empties; After and AfterReload set it back to idle. Once an enemy is
 * hit, health drains until LevelFail; LevelWin unlocks levels, saves score and chains three
 * count-up coroutines.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameManager : MonoBehaviour {

	/// <summary>
	/// Static handle to the first enabled instance; other scripts such as LevelFailTrigger reach
	/// the level through it.
	/// </summary>
	public static GameManager _manager;
	/// <summary>
	/// Gates input: Shoot and BulletShoot ignore the player while this is shooting, and Shoot also
	/// ignores the player while it is reloading.
	/// </summary>
	public GunStateProp _state;

	public GameObject _gun;
    public GameObject _gunEndPos;
    public GameObject _gunEndPos2;

    public GameObject _player;
	
	public GameObject _levelDetailsUI;
	public GameObject _levelFail;
	public GameObject _levelPause;
	
	public GameObject[] _bulletPrefabs;
	public Bullet _currentBullet;

	public CameraRotationController _cameraController;
	public BulletCamera[] _camerasForBulltes;

	/// <summary>
	/// Index into _camerasForBulltes picked by SetBulletCamera and reused by After and
	/// BulletCameraOff to restore the same camera.
	/// </summary>
	public int selectedCam;
	
	public bool forMobile = false;
	public bool acclometer = false;
	public bool zoomMode = false;
    float _downTime = 0;

	public bool slideBarTouch = false;

	public GUITexture _zoomButton;
	public GUITexture _accelButton;

	public GUITexture _sliderBar;
	public GUITexture _slider;
	public GUITexture _shootButton;
	public GUITexture _pause;
	public GUITexture _nextMission;
	public GUITexture _targetBG;
	/// <summary>
	/// Enemies that AlertAllEnemy checks; destroyed entries compare equal to null and are skipped
	/// there.
	/// </summary>
	public List<EnemyScript> _enemys = new List<EnemyScript>();

	public LevelManager _levelManager;
	
	public GUIText _details;
	public GUIText _description;
	public GUIText _description1;
	public GUIText _levelNumber;

	public GUIText _totalScore;
	public GUIText _headShots;
	public GUIText _missionReward;

    public GUIText _scopeValText;
	/// <summary>
	/// Magnification text built every frame in Update and copied into _scopeValText while the
	/// slider is dragged.
	/// </summary>
	string _scopeText;

	private bool levelPaused = false;
	private float prevTimeScale;

	
	/// <summary>
	/// Head shots this level; each adds 5000 to the saved score in LevelWin and 100 to the
	/// head-shot reward.
	/// </summary>
	float headShotCount = 0;
	
	public Gunproperties[] _GunsPropertie;

	/// <summary>
	/// Rounds left in the magazine, refilled from the selected gun's properties on Start and after
	/// each reload; it drops only when the raycast hits something.
	/// </summary>
	float bulletsCount = 0;

	 /// <summary>
	 /// Slider value saved by Reload and restored by AfterReload, so zoom comes back to where it
	 /// was after reloading.
	 /// </summary>
	 float tempSliderVal;

	/// <summary>
	/// Slider limits in screen pixels, set from the screen height in Start; the slider value is
	/// clamped to this range.
	/// </summary>
	public float sliderMinHeight;
	public float sliderMaxHeight;
	public float sliderMaxValue;
	public int tempLevelNumber;	
	
	public ButtonAnims _levelComplete;
	
	public GameObject _spotLights;
	public GameObject _normalLights;
	
	public Texture _scope1;
	public Texture _scope2;

	public GUIText _targetVal;
	/// <summary>
	/// Running counter shared by the three score coroutines; each resets it to 0 before starting
	/// the next, so they must run one after another.
	/// </summary>
	float tempScoreVAl;
	
	public GUIText _reload;
	
	public AudioSource _shellFall;
	public AudioSource _shoot;
	
	GameObject BloodEffect;
	GameObject BloodBox;
	GameObject CoinsEffect;
	
	public Texture2D[] Tex_Health;
	int _targetCnt = 0;
	
	public GUIStyle scoreStyle;
	public float Xpos = 0;

	/// <summary>
	/// Set by the first enemy hit; Update then starts the health drain once, guarded by isOnce.
	/// </summary>
	bool isAIShooting = false;
	bool isOnce = false;

	/// <summary>
	/// Help step index; BulletShoot refuses to fire at steps 0, 1 and 2, and -1 means no help is
	/// active.
	/// </summary>
	public int indexForHelp = -1;
	
	void OnEnable()
	{
		// Only the first enabled instance becomes the shared manager; a later one leaves the
		// reference as it is.
		if(_manager == null)
		{
			_manager = this;
		}
		
		// Forced on, so Shoot reads touches instead of the mouse, and the value is shared through
		// StaticVariables.
		forMobile = true;
		
		StaticVariables.forMobile = forMobile;
	}
	
    void OnDisable()
    {
        if (_manager != null)
        {
            _manager = null;
        }
    }	
	
	void Start()
	{  
		_reload.text = string.Empty;
		
		// Once the help has been shown, the help index is cleared so it no longer blocks firing.
		if(PlayerPrefs.GetInt(GameEnums.ShownGameHelp) == 1)
		{
			indexForHelp = -1;
		}

		// A level number of 0 means none was chosen yet; it becomes level 1 so the index below is
		// 0.
		if(StaticVariables._levelNumber == 0)
		{
			StaticVariables._levelNumber = 1;
		}

		_player = GameObject.FindGameObjectWithTag("Player");

		_levelManager = GetComponent<LevelManager>();
		
		// Each theme keeps its own level counter, and the level and spawn point use it as a
		// zero-based index; for example, level 3 loads index 2.
		if(StaticVariables.ThemeName == "Theme1")
		{
			_levelManager.SetLevel(StaticVariables._levelNumber - 1);
			SetPlayerCamera(StaticVariables._levelNumber - 1);
		}
		else if(StaticVariables.ThemeName == "Theme2")
        {
            _levelManager.SetLevel(StaticVariables._levelNumber1 - 1);
            SetPlayerCamera(StaticVariables._levelNumber1 - 1);
        }
        else
        {
            _levelManager.SetLevel(StaticVariables._levelNumber2 - 1);
            SetPlayerCamera(StaticVariables._levelNumber2 - 1);
        }

		// Bullet cameras start hidden; SetBulletCamera turns one on only for a head shot.
		for(int _c = 0 ; _c < _camerasForBulltes.Length ; _c++)
		{
			_camerasForBulltes[_c].gameObject.SetActive(false);
		}

		zoomMode = false;

		if(StaticVariables.ThemeName == "Theme1")
		{
			_levelNumber.text = StaticVariables._levelNumber.ToString() + "          15";
        }
        else if(StaticVariables.ThemeName == "Theme2")
        {
            _levelNumber.text = StaticVariables._levelNumber1.ToString() + "         15";
        }
        else
        {
            _levelNumber.text = StaticVariables._levelNumber2.ToString() + "         15";
        }
		
		_details.text = "Target"; 
		
		SetPlayAreaUI(false);
		
		// Time is frozen while the level details panel shows; OFFLevelDetails sets it back to 1.
		Time.timeScale = 0;
		
		// Starting in the shooting state keeps Shoot and BulletShoot idle until OFFLevelDetails
		// sets idle.
		_state = GunStateProp.shooting;
		
		_levelPause.SetActive(false);
		_levelFail.SetActive(false);
		
		// For an 800-pixel screen the slider runs from 150 to 600, and it starts at the minimum,
		// which means no zoom.
		sliderMinHeight = Screen.height * 0.1875f;
		sliderMaxHeight = Screen.height * 0.75f;
		
		StaticVariables._sliderValue = sliderMinHeight;
		
		headShotCount = 0;
		
		levelWin = false;
		levelFail = false;
		
		bulletsCount = _GunsPropertie[StaticVariables._selectedGunNumber]._bulletsCount;
		
		StaticVariables._playerHealth = 1.0f;
		
		// GameObject.Find only finds active objects, so these are looked up before being hidden;
		// the scene must contain all three or the SetActive calls below throw.
		BloodEffect = GameObject.Find("Blood");
		BloodBox = GameObject.Find("BloodBox");
		CoinsEffect = GameObject.Find("coinEffect");
		
		BloodBox.SetActive(false);
		BloodEffect.SetActive(false);
		CoinsEffect.SetActive(false);
		
		_targetCnt = _levelManager.targetedCount;
	}
	
	/// <summary>
	/// Flips the blood overlay and reschedules itself, so once started it blinks every 3 seconds.
	/// </summary>
	void ToogleBloodEffect()
	{
			BloodEffect.active = !BloodEffect.active;
			Invoke("ToogleBloodEffect",3.0f);
	}
	
	void OnGUI()
	{		
		ScaleController.setGUIScale();
		
		if(levelPaused)
			return;
		
		// The bar fill is clipped by a group whose width is 269 times the health; at 0.5 health,
		// 134.5 pixels of the fill show.
		GUI.DrawTexture(new Rect(110,10,307,41),Tex_Health[0]);
		GUI.BeginGroup(new Rect(142f, 20.6f, 269f * StaticVariables._playerHealth, 13));
		GUI.DrawTexture(new Rect(0,0, 269, 13), Tex_Health[1]);
    	GUI.EndGroup();
		
		int healthPercent = (int)(StaticVariables._playerHealth * 100.0f);
		
		// The label is hidden once health reaches zero or below.
		if(healthPercent > 0)
		{
			GUI.Label(new Rect(240f, 18f, 100f, 20f), healthPercent + " / 100",scoreStyle);
		}
	}

	/// <summary>
	/// Called every 3 seconds after the first enemy hit; each tick removes 0.05 from the health, so
	/// going from full to zero takes about 20 ticks, roughly a minute, and a tick at zero or below
	/// calls LevelFail.
	/// </summary>
	void DecreaseHealth()
	{
		if (levelWin || levelFail)
			return;

		// The blood box pickup appears once health drops below half; shooting it restores full
		// health in BulletShoot.
		if(StaticVariables._playerHealth < 0.5f)
		{
			BloodBox.SetActive(true);
		}
		
		if(StaticVariables._playerHealth > 0)
		{
			StaticVariables._playerHealth -= 0.05f;
		}
		else
		{
			LevelFail();
		}
	}

    void Update()
	{
		Shoot();
		
		if(isAIShooting && !isOnce)
		{
			// Starts the repeating health drain only once; isOnce keeps it from being scheduled
			// again on each later frame.
			InvokeRepeating("DecreaseHealth", 0, 3.0f);
			BloodEffect.SetActive(true);
			
			isOnce = true;
		}

		// Zoom follows the slider with a 5-pixel margin above the minimum: ZoomClicked is called
		// when the slider sits above the margin while zoomMode is off, or at or below it while
		// zoomMode is on.
		if (StaticVariables._sliderValue > (sliderMinHeight + 5.0f) && !zoomMode)
		{
            _cameraController.ZoomClicked();
        }
        else if (StaticVariables._sliderValue <= (sliderMinHeight + 5.0f) && zoomMode)
        {
            _cameraController.ZoomClicked();
        }

        // Maps the slider linearly onto 0..sliderMaxValue; with limits 150 and 600 and a value of
        // 375, that is half of sliderMaxValue.
        float scopeValue = ((StaticVariables._sliderValue - sliderMinHeight) / (sliderMaxHeight - sliderMinHeight)) * sliderMaxValue;

		_scopeText = (System.Math.Round(scopeValue, 2)).ToString() + " X";
		
		// Keyboard shortcuts: A locks the cursor and F fires the same way the shoot button does.
		if(Input.GetKeyDown(KeyCode.A))
		{
			Screen.lockCursor = true;
		}
		
		if(Input.GetKeyDown(KeyCode.F))
		{
			BulletShoot();
		}
	}

	void Shoot()
	{
		if(_state == GunStateProp.shooting)
			return;

		if(_manager._state == GunStateProp.reloading)
			return;

		if(!forMobile)
		{
            if (Input.GetMouseButtonDown(0) && _sliderBar.HitTest(Input.mousePosition))
			{
				// A drag only counts when the mouse press starts on the slider bar; slideBarTouch
				// keeps it active until the button is released.
				if(indexForHelp != 0 || indexForHelp != 2 || indexForHelp == 3)
				{
					slideBarTouch = true;
				}
			}
			
            if (Input.GetMouseButton(0))
			{
                Debug.Log(_state);
				if(slideBarTouch && _state != GunStateProp.reloading)
				{
					_scopeValText.text = _scopeText;
					Rect _sliderRect = _sliderBar.pixelInset;
					
                    // The slider bar's y position is the slider value minus an offset that grows
                    // with the value. With an 800-pixel screen (min 150, Screen.height / 10 = 80
                    // by integer division), a value of 150 puts the bar at 80 and a value of 600
                    // puts it at 320.
                    StaticVariables._sliderValue = Mathf.Clamp(Input.mousePosition.y, sliderMinHeight, sliderMaxHeight);
                    
                    _sliderRect.y = StaticVariables._sliderValue - ((sliderMinHeight - (Screen.height / 10)) * (StaticVariables._sliderValue / sliderMinHeight));
					
                    _sliderBar.pixelInset = _sliderRect;
				}
			}
			
			if(Input.GetMouseButtonUp(0))
            {                      
				slideBarTouch = false;
			}
		}
		else
		{
			// Only a single touch drives the slider; any other touch count, or a reload, drops the
			// drag.
			if (Input.touchCount  == 1 && _state != GunStateProp.reloading)
			{
				Touch touch1 = Input.GetTouch( 0 );
				if (touch1.phase == TouchPhase.Began)
				{
					// Records when the touch began; nothing in this class reads it again.
					_downTime = Time.time;
			
					if (_sliderBar.HitTest(touch1.position))
					{
						slideBarTouch = true;
					}
				}
				
				if (touch1.phase == TouchPhase.Moved || touch1.phase == TouchPhase.Stationary)
				{
					if(slideBarTouch)
					{
						_scopeValText.text = _scopeText;
                        
                            Rect _sliderRect = _sliderBar.pixelInset;
						
                            StaticVariables._sliderValue = Mathf.Clamp(touch1.position.y, sliderMinHeight, sliderMaxHeight);
                            
                            _sliderRect.y = StaticVariables._sliderValue - ((sliderMinHeight- (Screen.height / 10)) * (StaticVariables._sliderValue / sliderMinHeight));
						    
                            _sliderBar.pixelInset = _sliderRect;
					}
				}
				
				if(touch1.phase == TouchPhase.Ended)
                {
					slideBarTouch = false;	
					// On release the value is clamped again so it stays inside the slider range.
					StaticVariables._sliderValue = Mathf.Clamp(StaticVariables._sliderValue, sliderMinHeight, sliderMaxHeight);
				}
			}
			else
			{
				slideBarTouch = false;
			}
		}
	}

	
	//Shooting...
	public void BulletShoot()
	{
		// Firing needs the gun not already shooting, zoom on, and no help step 0 to 2 in progress;
		// a miss into empty space leaves the state and ammunition as they were.
		if (_state == GunStateProp.shooting || !zoomMode || indexForHelp == 0 || indexForHelp == 1 || indexForHelp == 2)
			return;

	    RaycastHit hit;
	    
		if(Physics.Raycast(_cameraController._targetCamera.transform.position, _cameraController._targetCamera.transform.forward, out hit, 10000))
		{
			bool isHead = false;
			
			bulletsCount--;
			
			Vector3 pos = Vector3.zero;
			
			_state = GunStateProp.shooting;
			
			// Head shots leave from _gunEndPos and every other hit from _gunEndPos2.
			if (hit.transform.tag == "Enemy" && hit.transform.name == "head")
			{
				pos = _gunEndPos.transform.position;
			}
			else
			{
				pos = _gunEndPos2.transform.position;
			}

			
			_gun.GetComponent<Animator>().SetTrigger("Shoot");
			
			GameObject fire = Instantiate(_bulletPrefabs[StaticVariables._selectedGunNumber] , pos, Quaternion.identity) as GameObject;
	
			_currentBullet = fire.GetComponent<Bullet>();
			
			_currentBullet.target = hit.point;
			
			// Hitting the blood box restores full health at once and hides the box two seconds
			// later.
			if(hit.transform.tag == "BloodBox")
			{
				Invoke("CollectBloodBoxEffect",2);
				StaticVariables._playerHealth = 1.0f;
			}
			
			
			if(hit.transform.tag == "Enemy")
			{
				_cameraController._pointerTexture.enabled = false;
				
				if (hit.transform.name == "head")
				{
					_shoot.pitch = 0.4f;
				
					_shoot.Play();
				
					isHead = true;
				
					headShotCount++;
				
					// Head shots fly slowly, at 200, and hand off to the bullet camera; the state
					// stays shooting until the bullet camera path calls After or BulletCameraOff,
					// which also start the reload when the magazine is empty.
					_currentBullet.Shoot(hit.point, 200.0f, false);
					
					SetBulletCamera();
					Invoke("CoinEffect",6);
				}
				else
				{
					_shoot.pitch = 1.0f;
			
					_shoot.Play();

					_shellFall.pitch = 1.0f;
					_shellFall.Play();
				
					// A body shot flies at 1000 and starts the reload right away when this was the
					// last round.
					_currentBullet.Shoot(hit.point, 1000, true);
					
					if(bulletsCount == 0 && _state != GunStateProp.reloading)
					{
						_state = GunStateProp.reloading;
					
						Invoke("Reload", 0.5f);
					}
					Invoke("CoinEffect",2);
				}		
				
				// The hit collider must carry EnemyChild; the first hit also starts the health
				// drain in Update.
				hit.transform.GetComponent<EnemyChild>().BulletHit(isHead);
				isAIShooting = true;			
			}
			else
			{
				_cameraController._pointerTexture.enabled = false;
				
				_shoot.pitch = 1.0f;
			
				_shoot.Play();

				_shellFall.pitch = 1.0f;
				_shellFall.Play();	
				
				_currentBullet.Shoot(hit.point, 1200, true);
				
				// Misses that hit scenery free the gun after one second through After, then reload
				// if the magazine is empty.
				Invoke("After",1);
				if(bulletsCount == 0 && _state != GunStateProp.reloading)
				{
					_state = GunStateProp.reloading;
				
					Invoke("Reload", 0.5f);
				}
				
			}
			
		    // MoveFrom starts the main camera 4 units higher and eases it back linearly, giving a
		    // recoil kick.
		    float camPosy = Camera.main.transform.position.y;
			iTween.MoveFrom(Camera.main.gameObject, iTween.Hash("y", camPosy + 4.0f, "easetype", iTween.EaseType.linear, "local", false));   

		}
	}
	
	void CoinEffect()
	{
		CoinsEffect.SetActive(true);
	}
	
	void CollectBloodBoxEffect()
	{
		BloodBox.SetActive(false);
	}
	
	/// <summary>
	/// Sets the slider to the minimum for the reload, which turns zoom off through Update. The
	/// sound plays halfway through and AfterReload runs at the end; with a 2-second reload time,
	/// that is 1 second and 2 seconds.
	/// </summary>
	void Reload()
    {
		StartCoroutine("SetText", "Reloading...");
		
		_state = GunStateProp.reloading;
		
		tempSliderVal = StaticVariables._sliderValue;
		                 
        StaticVariables._sliderValue = sliderMinHeight;

		_cameraController._gunAnim.SetBool("ReloadGun", true);
		
		Invoke("ReloadSound", _GunsPropertie[StaticVariables._selectedGunNumber]._reloadTIme / 2.0f);
		
		Invoke("AfterReload", _GunsPropertie[StaticVariables._selectedGunNumber]._reloadTIme);
	}
	
	/// <summary>
	/// Types the text one character every 0.1 seconds, so "Reloading..." takes 1.2 seconds; Insert
	/// at index i adds to the end.
	/// </summary>
	IEnumerator SetText(string _text)
	{
		string tempText = string.Empty;
		
		for(int i = 0 ; i < _text.Length ; i++)
		{
			tempText = tempText.Insert(i, _text[i].ToString());	
			_reload.text = tempText;
			yield return new WaitForSeconds(0.1f);
		}
	}
	
	void ReloadSound()
	{	
		AudioSource.PlayClipAtPoint(SoundManager._soundManager._reload, Vector3.zero);
	}

	/// <summary>
	/// Ends the reload: clears the text, refills the magazine, restores the saved zoom and lets the
	/// gun fire again.
	/// </summary>
	void AfterReload()
	{	
		_reload.text = string.Empty;
		
		_state = GunStateProp.idle;
		
		bulletsCount = _GunsPropertie[StaticVariables._selectedGunNumber]._bulletsCount;
			
		StaticVariables._sliderValue = tempSliderVal;

		_cameraController._gunAnim.SetBool("ReloadGun", false);
	}
	
	/// <summary>
	/// Every living enemy strictly closer than _dis to _pos is told to shoot the player.
	/// </summary>
	public void AlertAllEnemy(Vector3 _pos, float _dis)
	{
		foreach(EnemyScript _enemy in _enemys)
		{
			if(_enemy != null)
			if(Vector3.Distance(_enemy.transform.position, _pos) < _dis)
			{
				_enemy.ShootPlayer();
			}
		}

	}
	
	/// <summary>
	/// The current theme's level number: _levelNumber, _levelNumber1 or _levelNumber2.
	/// </summary>
	static int CurrentLevelNumber()
	{
		return StaticVariables.ThemeName == "Theme1" ? StaticVariables._levelNumber : StaticVariables.ThemeName == "Theme2" ? StaticVariables._levelNumber1 : StaticVariables._levelNumber2;
	}

	public void SetBulletCamera()
	{
		// The camera choice reads the current theme's level number. Levels up to 8 use camera 0,
		// later ones camera 1.
		if(CurrentLevelNumber() <= 8)
		{
			selectedCam = 0;
		}
		else
		{
			selectedCam = 1;
		}
		
		_camerasForBulltes[selectedCam].gameObject.SetActive(true);
		_camerasForBulltes[selectedCam].SendMessage("SetTheValues");
	    
		_cameraController._pointerTexture.enabled = false;
		
		_cameraController.fireEffect.SetActive(true);
		
		iTween.ScaleFrom(_cameraController.fireEffect, iTween.Hash("x", 0.01f, "y", 0.01f, "time", 0.8f, "local", true));
		
		Invoke("OffEffect",2);
	}
	
	void OffEffect()
	{
	    _cameraController.fireEffect.SetActive(false);
	}
	
	/// <summary>
	/// Restores the bullet camera after a head shot and starts the reload if that was the last
	/// round.
	/// </summary>
	public void BulletCameraOff()
	{
		_camerasForBulltes[selectedCam].SendMessage("SetBackValues");
	
		_cameraController.fireEffect.SetActive(false);
	   
		if(bulletsCount == 0 && _state != GunStateProp.reloading)
		{
			_state = GunStateProp.reloading;				
			Invoke("Reload", 0.5f);
		}
    }
	
	void SetPlayerCamera(int number)
	{
		// Index -1 comes from a theme counter still at 0 and is treated as the first spawn point.
		if(number == -1)
		{
			number = 0;
		}
	
		_levelManager._playerPos[number].SetActive(true);
		
		// The player is parented to the spawn point and reset to its origin and rotation, so it
		// follows that point.
		_player.transform.parent = _levelManager._playerPos[number].transform;
		
		_player.transform.localPosition = Vector3.zero;
		
		_player.transform.localRotation = Quaternion.identity;
		
	}
	
	public void After()
	{
		// Runs only once per shot: later calls find the state already idle and do nothing. A
		// reload in progress keeps its state; AfterReload sets it back to idle.
		if(_state != GunStateProp.idle)
		{
			if(_state == GunStateProp.shooting)
				_state = GunStateProp.idle;
			
			if (_camerasForBulltes[selectedCam].gameObject.activeInHierarchy)
            {
				_camerasForBulltes[selectedCam].SendMessage("SetBackValues");	
				if(bulletsCount == 0 && _state != GunStateProp.reloading)
				{
					_state = GunStateProp.reloading;				
					Invoke("Reload", 0.5f);
				}                
			}

            _cameraController.SetTouchPosition();

			if (zoomMode)
			{
				_cameraController._pointerTexture.enabled = true;
			}
		}
	}

	public bool levelWin = false;
	public bool levelFail = false;
	
	/// <summary>
	/// Ignored once the level is won or lost, so end screens don't bring the controls back. Each
	/// call also clamps the slider and moves its bar to match.
	/// </summary>
	public void SetPlayAreaUI(bool on)
    {
		if(levelWin || levelFail)
			return;

        _slider.gameObject.SetActive(on);
		
        _sliderBar.gameObject.SetActive(on);
		
        _pause.gameObject.SetActive(on);
		
        _shootButton.gameObject.SetActive(on);

        _targetBG.gameObject.SetActive(on);
		Rect _sliderRect = _sliderBar.pixelInset;
		
		StaticVariables._sliderValue = Mathf.Clamp(StaticVariables._sliderValue, sliderMinHeight, sliderMaxHeight);
		
        _sliderRect.y = StaticVariables._sliderValue - ((sliderMinHeight - (Screen.height / 10)) * (StaticVariables._sliderValue / sliderMinHeight));
        _sliderBar.pixelInset = _sliderRect;
		
		if(!on)
		{
			_scopeValText.text = string.Empty;
			_targetVal.text = string.Empty;
		}
		else
		{
			_scopeValText.text = _scopeText;
			_targetVal.text = _levelManager.targetedCount.ToString();
		}
	}
	
	/// <summary>
	/// The reload text is cleared even when the level has already failed; after that, a failed
	/// level stops here.
	/// </summary>
	public void LevelWin()
	{
		_reload.text = string.Empty;
		
		if(levelFail)
			return;
		
		// The shooting state blocks further firing once the level is won.
		_state = GunStateProp.shooting;
		
		SetPlayAreaUI(false);
		
		_levelComplete.CallAllAnims();
		
		levelWin = true;
		
		SoundManager._soundManager.OnLevelComplete();

		// Mission reward is 500 per target; 3 targets give 1500.
		missionScore = _targetCnt * 500;

		StartCoroutine("SetScoreOfMissionReward",missionScore);
		
		if(StaticVariables.ThemeName == "Theme1")
		{
			// Levels unlock only when the winning level is the highest unlocked one, so replaying
			// an earlier level unlocks nothing; the last level, 15, hides the next mission button.
			if(StaticVariables._levelNumber == StaticVariables._unlockedLevels)
			{
				StaticVariables._unlockedLevels += 1;
				
				PlayerPrefs.SetInt("UnlockedLevels", StaticVariables._unlockedLevels);
			}
			
			if(StaticVariables._levelNumber == 15)
			{
				_nextMission.enabled = false;
			}
		}
		else if(StaticVariables.ThemeName == "Theme2")
		{
			if(StaticVariables._levelNumber1 == StaticVariables._unlockedLevels1)
			{
				StaticVariables._unlockedLevels1 += 1;
				
				PlayerPrefs.SetInt("UnlockedLevels1", StaticVariables._unlockedLevels1);
			}
			
			if(StaticVariables._levelNumber1 == 15)
			{
				_nextMission.enabled = false;
			}
		}
        else if (StaticVariables.ThemeName == "Theme3")
        {
            if (StaticVariables._levelNumber2 == StaticVariables._unlockedLevels2)
            {
                StaticVariables._unlockedLevels2 += 1;

                PlayerPrefs.SetInt("UnlockedLevels2", StaticVariables._unlockedLevels2);
            }

            if (StaticVariables._levelNumber2 == 15)
            {
                _nextMission.enabled = false;
            }
        }
		// Saved score grows by 5000 plus 5000 per head shot; 2 head shots add 15000. Other theme
		// names skip the unlock block but still add score.
		StaticVariables._scoreVal += (int)(5000 + (5000.0f * headShotCount));
		
		PlayerPrefs.SetInt("ScoreVal", StaticVariables._scoreVal);

		Invoke("CheckRate", 1.5f);
		Invoke("ShowAd", OBMENOReadXML.levelCompAddDelay);
	}

	/// <summary>
	/// Shows the ad.
	/// </summary>
    void ShowAd()
    {
	    Debug.Log("LEVEL COMPLETE");
		Analytics.gua.sendEventHit("obmeno", "LevelCompleteAd", null, -1);
		OBMENOAdsManager.Instance.ShowAd(GameState.LEVEL_COMPLETE);    
	}
    
    /// <summary>
    /// Shows the ad level fail.
    /// </summary>
    public void AdLevelFail()
    {
		Debug.Log("LEVEL FAIL");
		Analytics.gua.sendEventHit("obmeno", "LevelFailAd", null, -1);
    	
		if(OBMENOAdsManager.Instance){
			OBMENOAdsManager.Instance.ShowAd(GameState.LEVEL_FAIL);
		}
  
   
    }
    

    /// <summary>
    /// Checks the rate.
    /// </summary>
    void CheckRate()
    {
		// Theme2 checks _levelNumber1 here, Theme3 _levelNumber2.
		int level = CurrentLevelNumber();
		if(StaticVariables.ThemeName == "Theme1")
        {
			if(StaticVariables._levelNumber == 2)
			    new AndroidJavaClass("com.example.passmsg.MainActivity").CallStatic("SHOWRATING");       // SHOW RATING
			
			if(StaticVariables._levelNumber == 5)
				new AndroidJavaClass("com.example.passmsg.MainActivity").CallStatic("SHOWRATING");       // SHOW RATING
			
			if(StaticVariables._levelNumber == 7)
				new AndroidJavaClass("com.example.passmsg.MainActivity").CallStatic("SHOWRATING");       // SHOW RATING
		}
		else
		{
			if(level == 2)
			    new AndroidJavaClass("com.example.passmsg.MainActivity").CallStatic("SHOWRATING");  	    // SHOW RATING 
			
			if(level == 5)
			  	new AndroidJavaClass("com.example.passmsg.MainActivity").CallStatic("SHOWRATING"); 		   // SHOW RATING
			
			if(level == 7)
			    new AndroidJavaClass("com.example.passmsg.MainActivity").CallStatic("SHOWRATING"); 		   // SHOW RATING 
		}
	}

	/// <summary>
	/// Moves on to the next mission.
	/// </summary>
	public void NextMission()
	{
        // Each theme's counter stops at 15, then the loading scene is opened with the gun
        // selection scene as its target.
        if (StaticVariables.ThemeName == "Theme1")
        {
            if (StaticVariables._levelNumber < 15)
            {
                StaticVariables._levelNumber++;
            }
        }
        else if (StaticVariables.ThemeName == "Theme2")
        {
            if (StaticVariables._levelNumber1 < 15)
            {
                StaticVariables._levelNumber1++;
            }
        }
        else if (StaticVariables.ThemeName == "Theme3")
        {
            if (StaticVariables._levelNumber2 < 15)
            {
                StaticVariables._levelNumber2++;
            }
            Debug.Log("THEME3 " + StaticVariables._levelNumber2);
        }

		LoadingGame.levelname = "GunSelection";
		
		Application.LoadLevel("LoadingScene");
	}
	
	public void LevelFail()
	{
		Debug.Log("LevlFialed");

		// Sets the fail flag, which stops the health drain, blocks LevelWin and keeps
		// SetPlayAreaUI from showing controls; the ad call is delayed by a configured time.
		_reload.gameObject.SetActive(false);

        SetPlayAreaUI(false);
		
		_levelFail.SetActive(true);
		
		levelFail = true;
		Invoke("AdLevelFail",OBMENOReadXML.levelFailAddDelay);
	
		SoundManager._soundManager.OnLevelFail();
	}

	public void LevelPause()
	{
		// Toggles: pausing saves the time scale and freezes time; resuming brings back the
		// controls and ends with the time scale at 1.
		if (!levelPaused)
		{
			levelPaused = true;
			
			_levelPause.SetActive(true);
			
			SetPlayAreaUI(false);
			
			prevTimeScale = Time.timeScale;
			
			Time.timeScale = 0;
		}
		else
		{
			levelPaused = false;
			
			_levelPause.SetActive(false);
			
			SetPlayAreaUI(true);
			
			Time.timeScale = prevTimeScale;
			
			Time.timeScale = 1;
		}
	}


	/// <summary>
	/// Leaves the level details panel: time runs again, the controls appear and idle lets the
	/// player shoot.
	/// </summary>
	public void OFFLevelDetails()
	{
		_shootButton.enabled = true;
		Time.timeScale = 1;
        
		_levelDetailsUI.SetActive(false);
		
		SetPlayAreaUI(true);
		
		_state = GunStateProp.idle;
	}

	private int missionScore = 0;
	private float headshotsScore = 0;
	/// <summary>
	/// First of three chained count-ups: mission reward, then head shots, then total. Each waits,
	/// then adds deltaTime times the target every step, so a count takes about a second of frames
	/// before the exact value is written. With 3 targets and 2 head shots the steps show 1500, 1700
	/// and 3200.
	/// </summary>
	IEnumerator SetScoreOfMissionReward(int val)
	{
		yield return new WaitForSeconds(1);
		
		while(val > tempScoreVAl)
		{
			tempScoreVAl += Time.deltaTime * val;
			
			_missionReward.text = ((int)tempScoreVAl).ToString();
			
			yield return new WaitForSeconds(0.01f);
		}
		
		tempScoreVAl = 0;
		
		_missionReward.text = val.ToString();
		// The head-shot figure includes the mission reward: 100 per head shot plus missionScore.
		headshotsScore = (headShotCount * 100) + missionScore;

		StartCoroutine("SetScoreOfHeadShots", (int)headshotsScore);
	}

	IEnumerator SetScoreOfHeadShots(int val)
	{
		yield return new WaitForSeconds(0.5f);
		
		while(val > tempScoreVAl)
		{
			tempScoreVAl += Time.deltaTime * val;
			
			_headShots.text = ((int)tempScoreVAl).ToString();
			yield return new WaitForSeconds(0.01f);
		}
		
		tempScoreVAl = 0;
		
		_headShots.text = val.ToString();
		
		// The total adds missionScore again on top of headshotsScore.
		StartCoroutine("SetScoreOfTotal", (int)(headshotsScore + missionScore));
	}
	

	IEnumerator SetScoreOfTotal(int val)
	{
		yield return new WaitForSeconds(0.5f);
		
		while(val > tempScoreVAl)
		{
			tempScoreVAl += Time.deltaTime * val;
			
			_totalScore.text = ((int)tempScoreVAl).ToString();
			yield return new WaitForSeconds(0.01f);
		}
		
		tempScoreVAl = 0;
		
		_totalScore.text = val.ToString();

	}
}

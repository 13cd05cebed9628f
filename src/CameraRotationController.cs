/*
 * Aims a first-person gun camera from the mouse, the accelerometer or a one-finger drag. The
 * angles are clamped, eased with a lerp and given a small sway based on the selected gun's
 * stability. Start registers this controller and the gun's end points with GameManager, loads the
 * selected gun's scope and range, and shows only that gun. Aim input is ignored while the gun is
 * shooting or reloading. The rotation is also frozen after the level is won or failed. ZoomClicked
 * toggles the scope view, and After finishes the switch one second later. SetFieldOfView eases the
 * camera's field of view toward _targetFieldOfView every frame.
 */
using UnityEngine;

public class CameraRotationController : MonoBehaviour {

	private Vector3 positionTemp;
	private Vector3 firstPoint;
	private Vector3 secondPoint;
	private Transform rotationTemp;
	//Diclare variables
	public float _minXAngle;
	public float _maxXAngle;
	public float _minYAngle;
	public float _maxYAngle;
	public float sensitivityX;
	public float sensitivityY;
	public GUITexture _tarsperent;
	public GUITexture _pointerTexture;
	public Transform _secondCam;
	public Transform _gunEndPos;
	public Transform _gunEndPos2;
	public Camera _targetCamera;
	public float _targetFieldOfView;
	public GameObject _gun;
	public GameObject fireEffect;
	public GameObject[] _guns;
	
	private float magnitude;
	
	public float rotationY;
	
	public float rotationX ;

	public Animator _gunAnim;


	private float extraXVal;
	private float extraYVal;
	
	private float xTemp;
	private float yTemp;
	private float downTime;
	private float fingerId;

	private float scopeVal;

	private Vector3 _startPos;
	private Vector3 FinalRotWithLerp;
	
	void Start () {

		GameManager._manager._state=GunStateProp.idle;
		// extraXVal and extraYVal are still zero here, so the first orientation comes straight
		// from the inspector values of rotationX and rotationY.
		transform.localEulerAngles = new Vector3((-rotationY+extraXVal),(rotationX+extraYVal),0);
		_startPos=transform.position;
		_targetFieldOfView=60;

		positionTemp=transform.position;
		rotationTemp=transform;

		// Looks up the overlay and scope textures by their scene object names.
		_tarsperent=GameObject.Find("TRANSPERENT").guiTexture;
		_pointerTexture=GameObject.Find("SCOPE").guiTexture;

		GameManager._manager._cameraController=this;


		GameManager._manager._gunEndPos=_gunEndPos.gameObject;
		GameManager._manager._gunEndPos2=_gunEndPos2.gameObject;
		GameManager._manager._gun=_gun;
		_pointerTexture.pixelInset=new Rect(0,0,Screen.width,Screen.height);

		// Both reads index the gun table with the selected gun number. That index must be valid
		// for _GunsPropertie.
		scopeVal=GameManager._manager._GunsPropertie[StaticVariables._selectedGunNumber]._maxScopeVal;


		_currentGun=GameManager._manager._GunsPropertie[StaticVariables._selectedGunNumber];
		GameManager._manager.sliderMaxValue=_currentGun._range;

		Debug.Log(" GameManager._manager.sliderMaxValue >>"+GameManager._manager.sliderMaxValue);

		SetGuns();
	}



	void SetGuns(){

		if(StaticVariables.ThemeName=="Theme1")
		_pointerTexture.texture=GameManager._manager._scope2;
		else
		_pointerTexture.texture=GameManager._manager._scope1;


		// Activates only the selected gun. Its first child is taken as the muzzle, which replaces
		// the _gunEndPos set in Start, and the fire effect is moved there.
		for (int i=0; i<_guns.Length; i++) {

			if(i==StaticVariables._selectedGunNumber)
			{
				_guns[i].SetActive(true);
				GameManager._manager._gunEndPos=_guns[i].transform.GetChild(0).gameObject;
				fireEffect.transform.position=GameManager._manager._gunEndPos.transform.position;
			}else
			{
				_guns[i].SetActive(false);

			}
		}

		setZoomValue ();
	}
	
	
	/// <summary>
	/// Sets a per-gun offset that is subtracted from the zoomed field of view. Guns 0, 1, 2 and 3/4
	/// get 0, 1.3, 2.5 and 3.5. Any other index keeps the previous value.
	/// </summary>
	void setZoomValue(){


		switch (StaticVariables._selectedGunNumber) {
		case 0:
			zoomValue=0f;
			break;
		case 1:
			zoomValue=1.3f;
			break;
		case 2:
			zoomValue=2.5f;
			break;
		case 3:
		case 4:
			zoomValue=3.5f;
			break;
			
		default:
			break;
		}

	}
	private float tempRotationY;


		private bool lookinginSecondCam;

	Gunproperties _currentGun;
	void Update(){


		// Aim input is read only while the state is neither shooting nor reloading.
		if (GameManager._manager._state!=GunStateProp.shooting && GameManager._manager._state!=GunStateProp.reloading) {


			if (GameManager._manager.zoomMode && StaticVariables._sliderValue!=0) {
				// Worked example: with sliderMinHeight 100, slider value 200, zoomValue 2.5 and
				// scopeVal 5, the result is 30 × 0.5 − 2.5 − 5 = 7.5 degrees. The zero check
				// prevents division by zero.
				_targetFieldOfView = 30 * (GameManager._manager.sliderMinHeight / StaticVariables._sliderValue) - zoomValue-scopeVal;
			}
			if (!GameManager._manager.forMobile) {
				// tempRotationY accumulates mouse movement without a clamp. After pushing past a
				// limit, the mouse must move back by the overshoot before rotationY changes again.
				float rotationXTemp = transform.localEulerAngles.y + Input.GetAxis ("Mouse X") * sensitivityX;
						tempRotationY += Input.GetAxis ("Mouse Y") * sensitivityY;

				rotationX = Mathf.Clamp (rotationXTemp, _minXAngle, _maxXAngle);
						rotationY = Mathf.Clamp (tempRotationY, _minYAngle, _maxYAngle);

						// Sensitivity scales with zoom: 5 at 60 degrees, 2.5 at 30. Because it is
						// set after use, it takes effect on the next frame.
						sensitivityX = 5 * _targetFieldOfView / 60;
						sensitivityY = 5 * _targetFieldOfView / 60;
						
						
				} else {
				if (GameManager._manager.acclometer) {
						sensitivityX = 5 * _targetFieldOfView / 400;
						sensitivityY = 5 * _targetFieldOfView / 300;
						rotationX = transform.localEulerAngles.y + Input.acceleration.x * sensitivityX;
						// The +0.35 shifts the tilt baseline. This branch never clamps rotationY.
						rotationY += (Input.acceleration.y+.35f) * sensitivityY;
				} else {
					if (!GameManager._manager.slideBarTouch && Input.touchCount!=0) {

			// A new touch records its finger and start point, along with the angles at that
			// moment. Later moves are measured from that baseline.
			if(Input.GetTouch(0).phase==TouchPhase.Began)
			{
				fingerId=Input.GetTouch(0).fingerId;
				firstPoint=Input.GetTouch(0).position;
				xTemp=rotationX;
				yTemp=rotationY;
			}

			if(Input.GetTouch(0).phase==TouchPhase.Moved)
			{
				if(fingerId==Input.GetTouch(0).fingerId)
				{
				secondPoint=Input.GetTouch(0).position;
						// A drag across the full screen width at 60 degrees of field of view turns
						// the camera 180 degrees. A drag across the full height pitches it 90
						// degrees.
						float rotationXTemp=xTemp+(secondPoint.x-firstPoint.x)*30*6/Screen.width*(_targetFieldOfView/60);
						float rotationYTemp=yTemp+(secondPoint.y-firstPoint.y)*15*6/Screen.height *(_targetFieldOfView/60);
						
						// The clamp window moves up by fov/30, which is 2 degrees at 60.
						rotationX=Mathf.Clamp(rotationXTemp,_minXAngle+(_targetFieldOfView/30),_maxXAngle+(_targetFieldOfView/30));
						rotationY=Mathf.Clamp(rotationYTemp,_minYAngle+(_targetFieldOfView/30),_maxYAngle+(_targetFieldOfView/30));
				}
				
			}
						
					} 
				}

		}
		}
		// Adds sway: at stability 5, the pitch sway is sin(t)/5, or ±0.2 degrees.
		extraXVal=Mathf.Sin(Time.time)/(10-_currentGun._statbility);
		extraYVal=Mathf.Cos(Time.time)/(100-	_currentGun._statbility);
		
		
		
		
			// Each frame closes 2·deltaTime of the remaining gap, so the camera approaches the aim
			// exponentially. This keeps updating during shooting even though the result is not
			// applied then.
			FinalRotWithLerp.x = Mathf.Lerp(FinalRotWithLerp.x,rotationX,Time.deltaTime*2);
			FinalRotWithLerp.y = Mathf.Lerp(FinalRotWithLerp.y,rotationY,Time.deltaTime*2);
		FinalRotWithLerp.z=0;
		
		
		if (GameManager._manager._state!=GunStateProp.shooting && GameManager._manager._state!=GunStateProp.reloading && !GameManager._manager.levelWin && !GameManager._manager.levelFail) {
						// The pitch is negated so that upward input tilts the camera up.
						transform.localEulerAngles = new Vector3((-FinalRotWithLerp.y + extraXVal), (FinalRotWithLerp.x + extraYVal), 0);
				}
		SetFieldOfView ();

	}

	/// <summary>
	/// Resets the drag baseline for a single touch and records when it began.
	/// </summary>
	public void SetTouchPosition(){
		if (Input.touchCount == 1) {

						firstPoint = Input.GetTouch (0).position;
						xTemp = rotationX;
						yTemp = rotationY;
						downTime = Time.time;
				}
	}

		public float zoomValue;

	void SetFieldOfView(){

		// Moves 20 degrees per second until within 1 degree of the target, then snaps. Going from
		// 60 to 30 takes about 1.45 s.
		if (_targetFieldOfView != _targetCamera.fieldOfView) {

			if(_targetCamera.fieldOfView>_targetFieldOfView+1)
				_targetCamera.fieldOfView-=Time.deltaTime*20;
			else if(_targetCamera.fieldOfView<_targetFieldOfView-1)
				_targetCamera.fieldOfView+=Time.deltaTime*20;
			else _targetCamera.fieldOfView=_targetFieldOfView;
			
			
		}

	}

	
	public void ZoomClicked(){
		
		// zoomMode and lookinginSecondCam both start false and flip together, so they stay in
		// step.
		GameManager._manager.zoomMode=!GameManager._manager.zoomMode;

		if (!lookinginSecondCam) {
			lookinginSecondCam=true;

			_targetFieldOfView=30;
			_gunAnim.SetTrigger("LookAtScope");

		}else{
			_gunAnim.SetTrigger("LookAtScopeBack");
			lookinginSecondCam=false;
		_targetFieldOfView=60;
		}

		Invoke("After",1);
		
	}

	/// <summary>
	/// Fades the overlay out over 0.4 s. It then either moves the camera to the scope position and
	/// shows the play-area UI, or returns the camera to its local origin.
	/// </summary>
	void After(){
		
		iTween.FadeTo(_tarsperent.gameObject,iTween.Hash("alpha",0,"time",.4));
		if(lookinginSecondCam)
		{

			_pointerTexture.enabled=true;
			_targetCamera.transform.position=_secondCam.transform.position;
				GameManager._manager.SetPlayAreaUI(true);
		}else
		{
			_pointerTexture.enabled=false;
			_targetCamera.transform.localPosition=Vector3.zero;


		}

	}
}

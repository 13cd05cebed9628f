/*
 * Turns a one-finger drag into rotation. On Began it saves the touch point and the current angles.
 * Each Moved event from that finger sets the angles from the whole drag since then, clamped per
 * axis. Every frame it adds a small time-based sway and writes local Euler angles.
 */
using UnityEngine;

public class TestControlles : MonoBehaviour 
{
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
	private Vector3 _startPos;

	private bool lookinginSecondCam;

	public Camera _targetCamera;
	public float _targetFieldOfView;
	
	public GameObject _gun;
	public GameObject fireEffect;

	float rotationY = 0F;
 	float rotationX = 0F;

	private Vector3 positionTemp;
	private Vector3 firstPoint ;
	private Vector3 secondPoint ;
	private Transform rotationTemp;

	private float magnitude;
	private float extraXVal;
	private float extraYVal;
	private float xTemp;
	private float yTemp;

	private float fingerId;

	private float scopeVal;
	private float tempRotationX;
	private float tempRotationY;
	
	void Update()
 	{
		// With no touch, the method returns early, so neither sway nor rotation is applied and the
		// transform stays put.
		if(Input.touchCount ==0)return;


		if (Input.GetTouch(0).phase == TouchPhase.Began) 
		{
			 fingerId = Input.GetTouch(0).fingerId;
			 firstPoint = Input.GetTouch(0).position;
			 xTemp = rotationX;
			 yTemp = rotationY;
		}

		if (Input.GetTouch(0).phase == TouchPhase.Moved) 
		{
		// Only the finger that began the drag moves the view, because its int id is stored in a
		// float and compared here.
		if (fingerId == Input.GetTouch(0).fingerId)
		{
		
		Debug.Log("VAL"+(secondPoint.x - firstPoint.x) * 180 / Screen.width *(_targetFieldOfView/60)); 
	
			 secondPoint =Input.GetTouch (0).position;
		 
			 // Drag is measured from firstPoint, not from the last frame, and added to the angles
			 // saved at Began. A full screen width gives 180 degrees and a full height gives 90,
			 // scaled by FOV/60. At FOV 30, a half-width swipe gives 180 × 0.5 × 0.5 = 45 degrees.
			 float rotationXTemp = xTemp + (secondPoint.x -firstPoint.x) * 180 / Screen.width *(_targetFieldOfView/60); 
			 float rotationYTemp =yTemp +( secondPoint.y -firstPoint.y) * 90 / Screen.height *(_targetFieldOfView/60);

			 // Each axis uses its own limits, shifted by FOV/30. At FOV 60 that adds 2 degrees.
			 rotationX = Mathf.Clamp(rotationXTemp, _minXAngle+_targetFieldOfView/30, _maxXAngle+_targetFieldOfView/30);
			 rotationY = Mathf.Clamp(rotationYTemp, _minYAngle+_targetFieldOfView/30, _maxYAngle+_targetFieldOfView/30);
		}}
		
		// The sway stays within 0.1 degree on the X Euler angle and 0.01 degree on Y.
		extraXVal =	Mathf.Sin(Time.time)/10;
		extraYVal =	Mathf.Cos(Time.time)/100;

		// rotationX is negated into the Y angle, so a rightward drag produces a negative Y
		// rotation.
		transform.localEulerAngles = new Vector3(rotationY+extraXVal, -rotationX+extraYVal, 0);

	}
}

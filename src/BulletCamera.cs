/*
 * Drives a camera that chases whatever GameManager reports as the current bullet. The
 * _cameraEffect value picks one of eight follow styles, and Update applies that style every frame.
 * Start saves the position, effect, smooth and distance so that SetBackValues can restore them and
 * hide the camera. SetTheValues points the camera at the bullet, may snap it into place, and may
 * slow time. When normalEffect is set, After runs 2.5 s later: it restores normal time, speeds the
 * bullet up and switches to the Effect1 chase.
 */
using UnityEngine;

public class BulletCamera : MonoBehaviour{

	//	the transform in the scene that the camera will orbit around
	public Transform target;
	/// <summary>
	/// Velocity for the SmoothDamp calls. The y value is shared by SetForFirstTIme, Effect1,
	/// Effect4, Effect5 and Effect7, so switching modes keeps any leftover damping speed.
	/// </summary>
	private float yVelocity = 0.0F;
	private float xVelocity = 0.0F;
	private float zVelocity = 0.0F;
	public float yOffset;

	private Vector3 _pos;
	public float speed;
	
	private CameraFollowEffects _effect;

	public bool setFirstFrame;


	/// <summary>
	/// Damping time used by the SmoothDamp modes. Effect4 divides it by 1000, so the default 0.01
	/// becomes 0.00001 s and the camera snaps almost at once. Effect6 and Effect8 use it as a lerp
	/// speed.
	/// </summary>
	public float smooth = .01f;

	public float distance =25;


	void Start(){
		_pos=transform.position;

		_effect=_cameraEffect;
		smoothStart=smooth;
		distanceStart=distance;


	}
	

	/// <summary>
	/// Restores the values saved in Start and deactivates the camera object.
	/// </summary>
	void SetBackValues(){
		transform.position=_pos;
		_cameraEffect=_effect;
		gameObject.SetActive(false);
		smooth=smoothStart;
		distance=distanceStart;
		
		
	}

	public CameraFollowEffects _cameraEffect;

	public bool normalEffect;

	public bool _slowAtEnd;

	private float smoothStart;
	private float distanceStart;

	void SetTheValues(){


		
		// Retargets the camera to the bullet that GameManager currently holds.
		target=GameManager._manager._currentBullet.transform;
		if(setFirstFrame)
		{
			SetForFirstTIme();
		}

		if(_slowAtEnd)
		{
			target.gameObject.GetComponent<Bullet>().slowAtend=_slowAtEnd;

		}

		// A time scale of 0.05 runs the game at one twentieth speed. The two lerp modes also slow
		// down with it, because Time.deltaTime scales with timeScale.
		if(_cameraEffect==CameraFollowEffects.Effect6 || _cameraEffect==CameraFollowEffects.Effect8)
		Time.timeScale=0.05f;

		if(normalEffect)
		{
			Invoke("After",2.5f);
		}

	  
	    
	   
	}

	void SetForFirstTIme()
	{
		// Places the camera behind the target's yaw. With distance 25 and yOffset 5, the camera
		// sits 25 units behind the target and 5 units above it.
		float rotationYAngle = Mathf.SmoothDampAngle(transform.eulerAngles.y, target.eulerAngles.y, ref yVelocity,smooth );
		Vector3 CameraAnglepos = target.position;
		CameraAnglepos += Quaternion.Euler(0, rotationYAngle, 0) * new Vector3(0, yOffset,-distance);
		transform.position=CameraAnglepos;
		transform.LookAt(target);
	}

	/// <summary>
	/// Ends the slow-motion phase. The bullet becomes 20 times faster, and the camera switches to a
	/// looser Effect1 chase at 30 units.
	/// </summary>
	void After()
	{
		Time.timeScale=1f;
		target.gameObject.GetComponent<Bullet>().bulletSpeed*=20;
		smooth=10;
		distance=30;
		_cameraEffect=CameraFollowEffects.Effect1;

	}
	void Update () {

		// Keys 1 to 4 switch the mode while the game runs. Effects 5 to 8 can only be reached by
		// setting _cameraEffect directly.
		if (Input.GetKeyDown (KeyCode.Alpha1))
		{
			_cameraEffect=CameraFollowEffects.Effect1;
		}
		if (Input.GetKeyDown (KeyCode.Alpha2))
		{
			_cameraEffect=CameraFollowEffects.Effect2;
		}
		if (Input.GetKeyDown (KeyCode.Alpha3))
		{
			_cameraEffect=CameraFollowEffects.Effect3;
		}

		if (Input.GetKeyDown (KeyCode.Alpha4))
		{
			_cameraEffect=CameraFollowEffects.Effect4;
		}

		// Only Effect8 checks whether target is null. Every other mode reads target directly.
		if (_cameraEffect==CameraFollowEffects.Effect1)
		{
			float rotationYAngle = Mathf.SmoothDampAngle(transform.eulerAngles.y, target.eulerAngles.y, ref yVelocity,smooth );
			Vector3 CameraAnglepos = target.position;
			CameraAnglepos += Quaternion.Euler(0, rotationYAngle, 0) * new Vector3(0, yOffset,-distance);
			transform.position=CameraAnglepos;
			transform.LookAt(target);
		}

		if (_cameraEffect==CameraFollowEffects.Effect2)
		{
			transform.LookAt(target);
			// Zooms in by 50 degrees of field of view per second until it reaches the floor of 5.
			if(camera.fieldOfView>5)
				camera.fieldOfView-=Time.deltaTime*50;
			else camera.fieldOfView=5;



		}

		if (_cameraEffect==CameraFollowEffects.Effect3)
		{
			// Turns the camera toward the target without moving it.
			Quaternion lookT= Quaternion.LookRotation(target.transform.position-transform.position);

			transform.rotation = Quaternion.Slerp(transform.rotation, lookT, speed * Time.deltaTime);


			
		}

		if (_cameraEffect==CameraFollowEffects.Effect4)
		{
			float x= Mathf.SmoothDamp(transform.position.x,target.position.x,ref xVelocity,smooth/1000 );
			float y= Mathf.SmoothDamp(transform.position.y,target.position.y,ref yVelocity,smooth/1000 );
			float z= Mathf.SmoothDamp(transform.position.z,target.position.z,ref zVelocity,smooth/1000 );
			// Offsets the camera from the tracked point by (-2, +1, -1) times yOffset. For
			// example, yOffset 5 gives (-10, 5, -5).
			transform.position=new Vector3(x-yOffset*2,y+yOffset,z-yOffset);
			transform.LookAt(target);

		}


		if (_cameraEffect==CameraFollowEffects.Effect5)
		{
			// Same as Effect1, except that it follows the target's roll about z instead of its
			// yaw.
			float rotationZAngle = Mathf.SmoothDampAngle(transform.eulerAngles.z, target.eulerAngles.z, ref yVelocity,smooth );
			Vector3 CameraAnglepos = target.position;
			CameraAnglepos += Quaternion.Euler(0, 0, rotationZAngle) * new Vector3(0, yOffset,-distance);
			transform.position=CameraAnglepos;
			transform.LookAt(target);
		}

		if(_cameraEffect==CameraFollowEffects.Effect6)
		{
			// Eases the camera toward a point beside and behind the target, at (-distance/2,
			// yOffset, -distance). With distance 25 that is (-12.5, yOffset, -25).
			transform.position=Vector3.Lerp(transform.position,target.transform.position+new Vector3(-distance/2,yOffset,-distance),Time.deltaTime*smooth);
			transform.LookAt(target.position);
		}


		if (_cameraEffect==CameraFollowEffects.Effect7)
		{
			float rotationZAngle = Mathf.SmoothDampAngle(transform.eulerAngles.z, target.eulerAngles.z, ref yVelocity,smooth );
			Vector3 CameraAnglepos = target.position;
			// Uses +distance on z, which places the camera on the opposite side of the target from
			// Effect5. It aims at a point yOffset above the target.
			CameraAnglepos += Quaternion.Euler(0, 0, rotationZAngle) * new Vector3(0, 2,distance);
			transform.position=CameraAnglepos;

			transform.LookAt(target.position + new Vector3(0,yOffset,0));

			Debug.Log("Effect7");

		}

		if (_cameraEffect==CameraFollowEffects.Effect8)
		{
			if(target!=null){
			transform.position=Vector3.Lerp(transform.position,target.transform.position+new Vector3(-distance/2,yOffset,-distance),Time.deltaTime*smooth);
			transform.LookAt(target.position);
			}
			Debug.Log("Effect8");
		}

	}
}

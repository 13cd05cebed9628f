using UnityEngine;

public class Carmove1 : MonoBehaviour {
	

	public float speed;
	public float distance;
	private Vector3 startPosition;
	private Vector3 currentPos;
	public float turningDistance;
	// Use this for initialization
	void Start () 
	{
		startPosition=transform.position;
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Moves along local x, so after a 180 degree turn the car drives back the other way.
		float lastDistance = Vector3.Distance(transform.position,startPosition);
		gameObject.transform.Translate (speed*Time.deltaTime, 0, 0);
		float newDistance = Vector3.Distance(transform.position,startPosition);
		if(newDistance>=distance && newDistance>lastDistance)
		{
			
			// Turns around once the car is at least distance away from its start point and still
			// moving away from it, then sets world z to 0.
			gameObject.transform.Rotate(new Vector3(0,180,0));

			transform.position=new Vector3(transform.position.x,transform.position.y,0);
		}
	
	}


	void OnTriggerEnter(Collider collider)
	{
		if (collider.gameObject.CompareTag ("Bullet"))
		{
			// A hit from a Bullet-tagged trigger stops the car and destroys it after 1 second.
			speed=0;
			Destroy (gameObject,1);
		}
	}
}

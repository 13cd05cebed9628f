/*
 * Bobs the object up and down by adding a sine offset to its height every frame.
 */
using UnityEngine;

public class UpDown : MonoBehaviour 
{
	
	
	private float angle;
	private float y;
	
	private float maxUpAndDown = 0.02f;
	private float speed = 200;
	
	
	void Update () 
	{
		
		angle += speed*Time.deltaTime;
		
		// Wrapping keeps angle within one turn. At 200 degrees per second, one cycle takes 1.8
		// seconds.
		if(angle > 360)
		{
			angle -= 360;
		}
		
		
		y = maxUpAndDown * Mathf.Sin(angle*Mathf.Deg2Rad);
		// y is added to the current height, not a stored base, so the per-frame offsets sum up.
		// Each step is at most 0.02 units.
		transform.position = new Vector3(transform.position.x, transform.position.y+y,transform.position.z);
	}
	
	
}

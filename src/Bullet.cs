using UnityEngine;

/// <summary>
/// A fired bullet. It flies to the point that was hit; on arrival it hands back to GameManager once
/// (After, then BulletCameraOff when the bullet camera follows it) and stays there for 3 seconds,
/// so that the bullet camera's After and the next trigger pass still find it, before it is destroyed.
/// </summary>
public class Bullet : MonoBehaviour
{
	public Vector3 target;
	public float bulletSpeed;
	/// <summary>
	/// Set by BulletCamera: the last 10 units are flown at a tenth of the speed.
	/// </summary>
	public bool slowAtend;

	bool withoutBulletCamera;

	public void Shoot(Vector3 point, float speed, bool withoutCamera)
	{
		target = point;
		bulletSpeed = speed;
		withoutBulletCamera = withoutCamera;
		transform.LookAt(point);
	}

	void Update()
	{
		float step = bulletSpeed * Time.deltaTime;
		if (slowAtend && Vector3.Distance(transform.position, target) < 10)
		{
			step /= 10;
		}
		transform.position = Vector3.MoveTowards(transform.position, target, step);

		if (Vector3.Distance(transform.position, target) > 0.01f)
			return;

		GameManager._manager.After();
		if (!withoutBulletCamera)
		{
			GameManager._manager.BulletCameraOff();
		}
		enabled = false;
		Destroy(gameObject, 3);
	}
}

using UnityEngine;

/// <summary>
/// On an enemy's body-part colliders: passes a bullet hit on to the enemy they belong to.
/// </summary>
public class EnemyChild : MonoBehaviour
{
	public void BulletHit(bool isHead)
	{
		GetComponentInParent<EnemyScript>().OnBulletHit(transform, rigidbody);
	}
}

/*
 * Runs one enemy character in Unity. OnEnable drops it onto the ground below, and Start loads or
 * adopts a character model as its first child, registers the enemy with GameManager, holds its
 * ragdoll rigidbodies still and sets animator flags from the behaviour booleans. Each frame a
 * walking or running enemy patrols between its start point and _endPoint. The alert and shoot
 * methods turn the model toward the camera controller and play the Shoot animation, while
 * OnBulletHit switches to ragdoll, spawns blood, unregisters the enemy and calls AlertAllEnemy
 * with its position and 20.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class EnemyScript :MonoBehaviour
{
    public GameObject BloodEffect;
    public Vector3 _startPoint;
    public bool walk;
    public bool kickDoor;
    public bool run;
    public bool sit;
    public bool shoot;
    public Transform _endPoint;
    public Vector3 startingVelocity = Vector3.zero;
    public GameObject _characterPrefab;
    public int walkspeed;
    public Animator _parentAnimator;
    bool moveBak;
    bool destroyed;
    float startDis;
    GameObject _obj;
    /// <summary>
    /// Casts a ray straight down and places the enemy 0.15 units above whatever it hits; if nothing
    /// is below, the position stays as it was.
    /// </summary>
    void OnEnable()
    {
        RaycastHit hit;
        if (Physics.Raycast(transform.position, -Vector3.up, out hit))
        {
            transform.position = hit.point + new Vector3(0, 0.15f, 0);
        }
    }
    void Start()
    {
        _parentAnimator = transform.GetComponentInParent<Animator>();
        // A walkspeed left at 0 becomes 4, the units per second that Update moves by.
        if (walkspeed == 0)
            walkspeed = 4;
        // Only "Theme3" selects Theme1Character; every other theme name gets Theme2Character.
        if (StaticVariables.ThemeName == "Theme3")
            _characterPrefab = Resources.Load("Theme1Character") as GameObject;
        else
            _characterPrefab = Resources.Load("Theme2Character") as GameObject;
        if (GameManager._manager != null)
            GameManager._manager._enemys.Add(this);
        // An enemy with no children gets a new instance of the loaded prefab, which becomes child
        // 0 once parented; otherwise its existing first child is the model.
        if (transform.childCount == 0)
        {
            _obj = Instantiate(_characterPrefab, transform.position, Quaternion.identity) as GameObject;
        }
        else
        {
            _obj = transform.GetChild(0).gameObject;
        }
        if (walk)
        {
            _obj.transform.rotation = Quaternion.Euler(0, 180, 0);
        }
        _obj.transform.parent = transform;
        
        transform.rotation = Quaternion.identity;
        // Kinematic rigidbodies let the animation drive the body until OnBulletHit releases them.
        Rigidbody[] rigidBodyArray = gameObject.GetComponentsInChildren<Rigidbody>();
        foreach (Rigidbody rigidBody in rigidBodyArray)
        {
            rigidBody.isKinematic = true;
        }
        // Recorded after the ground snap in OnEnable; Update uses it as the target of the return
        // leg.
        _startPoint = transform.position;
        _animator = transform.GetChild(0).GetComponent<Animator>();
        if (walk)
        {
            // Distance at spawn; Update uses it to decide when the return leg is finished.
            startDis = Vector3.Distance(transform.position, _endPoint.position);
            _animator.SetBool("Walk", true);
        }
        if (run)
        {
            startDis = Vector3.Distance(transform.position, _endPoint.position);
            _animator.SetBool("Run", true);
        }
        if (kickDoor)
        {
            _animator.SetTrigger("KickDoor");
        }
        if (sit)
        {
            _animator.SetBool("Sit", true);
        }
        if (shoot)
        {
            Invoke("shootPlayer",30);
        }        
    }    
    void startShooting()
    {
        shootPlayer();
    }
    Animator _animator;
    bool dead;
    void Update()
    {
    
        // Same ragdoll switch as OnBulletHit, but the enemy is not marked dead or unregistered.
        if (Input.GetKeyDown(KeyCode.D))
        {
            Rigidbody[] rigidBodyArray = gameObject.GetComponentsInChildren<Rigidbody>();
            foreach (Rigidbody rigidBody in rigidBodyArray)
            {
                rigidBody.isKinematic = false;
            }
            _animator.enabled = false;
        }
        if (walk || run)
        {

            // Patrol: the enemy moves toward _endPoint until it is within 5 units, then walks back
            // toward _startPoint until its distance from _endPoint reaches startDis. With startDis
            // 20, it turns back at 5 units away and heads out again at 20. The y value is
            // flattened so the enemy only turns horizontally.
            if (Vector3.Distance(transform.position, _endPoint.position) > 5f && !moveBak)
            {
                Vector3 pos = _endPoint.position;
                pos.y = transform.position.y;
                transform.LookAt(pos);
                transform.Translate(Vector3.forward * Time.deltaTime * walkspeed);
            }
            else
            {
                moveBak = true;
                
                if (Vector3.Distance(transform.position, _endPoint.position) < startDis)
                {
                    Vector3 pos = _startPoint;
                    pos.y = transform.position.y;
                    transform.LookAt(pos);
                    transform.Translate(Vector3.forward * Time.deltaTime * walkspeed);
                }
                else
                {
                    moveBak = false;
                }
            }
        }
        if (dead)
        {
            Vector3 viewPos = Camera.main.WorldToViewportPoint(transform.position);
            // A dead enemy is removed when it passes the left edge of the view; the bottom edge
            // counts only once destroyed is set, 4 seconds after the hit.
            if (viewPos.x <= 0 || (viewPos.y <= 0 && destroyed))
            {
                Destroy(gameObject);
            }
        }
    }
    public void DestroyCharacter()
    {
        walk = false;
        run = false;
        Destroy(gameObject);
    }
    void SetIdleNumber()
    {
        Debug.Log("Called Idlenumber");
        // The integer overload excludes the maximum, so IdleNumber is 0 to 9.
        _animator.SetInteger("IdleNumber",UnityEngine.Random.Range(0, 10));
    }
    public void StopWalk()
    {
        // Cancels every pending Invoke on this script, such as AfterWalk, AfterIdle or
        // shootPlayer.
        CancelInvoke();
        walk = false;
    }
    public void ShootPlayer()
    {
        // Running and sitting enemies ignore the alert.
        if (run || sit)
            return;
        _animator.SetTrigger("Alert");
        
        // A walking enemy stops and decides after 4 s in AfterWalk; an idle one fires after 3.3 s.
        if (walk)
        {
            walk = false;
            Invoke("AfterWalk", 4f);
        }
        else
        {
            Invoke("AfterIdle", 3.3f);
        }
    }
    void AfterWalk()
    {
        // Suspicion above 100 starts shooting; 100 or less resumes the patrol.
        if (StaticVariables._suspectLevels > 100)
        {
            KillPlayer();
        }
        else
        {
            walk = true;
        }
    }
    void AfterIdle()
    {
        KillPlayer();
    }
    public void KillPlayer()
    {
        if (dead)
            return;
        Vector3 pos = GameManager._manager._cameraController.transform.position;
        pos.y = transform.position.y;
        // Only the model turns, so the patrol direction of the root is unchanged.
        transform.GetChild(0).LookAt(pos);
        _animator.SetBool("Walk", false);
        _animator.SetBool("Idle", false);
        _animator.SetBool("Shoot", true);
        walk = false;

    }
    void After()
    {
        // The level fails only while this enemy is alive and the level has not been won.
        if (!dead && !GameManager._manager.levelWin)
        {
            StaticVariables.levelFailDetails = "You have been spoted";
            GameManager._manager.LevelFail();
        }
    }
    public void shootPlayer()
    {
        if (dead)
            return;
        Vector3 pos = GameManager._manager._cameraController.transform.position;
        pos.y = transform.position.y;
        transform.GetChild(0).LookAt(pos);
        _animator.SetBool("Walk", false);
        _animator.SetBool("Idle", false);
        _animator.SetBool("Shoot", true);
        walk = false;
    }
    public void OnBulletHit(Transform _pos,Rigidbody _hitRigidBody)
    {
        // The dead flag makes any later hit do nothing.
        if (dead)
            return;
        AudioSource.PlayClipAtPoint(SoundManager._soundManager._characterFall, Vector3.zero);
        GameObject _obj = Instantiate(BloodEffect, _pos.position, Quaternion.identity) as GameObject;
        _obj.transform.parent = _hitRigidBody.transform;
        Rigidbody[] rigidBodyArray = gameObject.GetComponentsInChildren<Rigidbody>();
        foreach (Rigidbody rigidBody in rigidBodyArray)
        {
            rigidBody.isKinematic = false;
        }
        _animator.enabled = false;
        // Throws the hit body part at 50 units per second, opposite to the forward direction of
        // _pos.
        _hitRigidBody.velocity = _pos.forward * -50;
        Invoke("CallDestroyed", 4);
        Dead();
        dead = true;
        GameManager._manager.AlertAllEnemy(transform.position, 20);
        walk = false;
    }
    void CallDestroyed()
    {
        destroyed = true;
    }
    void Dead()
    {
        // Takes the enemy out of the manager's list and reports its GameObject name to the level
        // manager's CheckWin.
        GameManager._manager._enemys.Remove(this);
        GameManager._manager._levelManager.CheckWin(gameObject.name);
    }
}

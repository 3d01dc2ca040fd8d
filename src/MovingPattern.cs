/*
 * Moves a platform back and forth between two transforms by setting its Rigidbody2D velocity each
 * physics step. An enemy platform also calls ShootAtPlayerInRange.Fire once every timeToFire
 * seconds. SetDestination computes the direction once per leg, and FixedUpdate keeps applying it
 * until the platform is within one step of the target.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MovingPattern : MonoBehaviour {

    [SerializeField] public Transform platform;
    [SerializeField] public Transform startTransform;
    [SerializeField] public Transform endTransform;
    [SerializeField] public float platformSpeed;
    const string strHandleFire = "handleFire";
    public float timeToFire = 3f;
    public    Rigidbody2D rigidbodyPL;
    public float X;
    public float Y;

    Vector3 direction;
    Transform destination;
    bool canShoot = true;

    public bool isEnemyPlatform;
    public ShootAtPlayerInRange mShootAtPlayerInRange;

    // Use this for initialization
    void Start () {
        // The first leg heads toward startTransform.
        rigidbodyPL = platform.GetComponent<Rigidbody2D>();
        SetDestination(startTransform);
    }

    void FixedUpdate ()
    {
        if (isEnemyPlatform) {
            SHOOT();
        }
        rigidbodyPL.velocity = new Vector2(direction.x * platformSpeed, direction.y * platformSpeed);



        // Threshold is the distance travelled in one physics step. At speed 5 and a 0.02 s step
        // that is 0.1 units.
        if (Vector3.Distance(platform.position, destination.position) < platformSpeed * Time.fixedDeltaTime)
            SetDestination(destination == startTransform ? endTransform : startTransform);


        
            // X and Y mirror the current velocity for other scripts to read.
            X = rigidbodyPL.velocity.x;
            Y = rigidbodyPL.velocity.y;
        
    }

    private void SetDestination(Transform dest)
    {
        destination = dest;
        direction = (destination.position - platform.position).normalized;
    }

    public void SHOOT() {
        // canShoot lets only one fire timer run at a time. It is cleared here and set again after
        // the shot.
        if (canShoot) {
            canShoot = false;
            StartCoroutine(strHandleFire);
        }
    }

    IEnumerator handleFire()
    {
        yield return new WaitForSeconds(timeToFire);
        
        mShootAtPlayerInRange.Fire();
        canShoot = true;
    }

    /// <summary>
    /// FixedUpdate writes the velocity again on the next step.
    /// </summary>
    public void STOP() {
        rigidbodyPL.velocity = new Vector2(0f, 0f);
    }


}

/*
 * Enemy that shoots at the shared target. A stationary enemy turns each physics step to face the
 * target and fires through the repeating timedShoot; a moving enemy walks, turns at obstacles or
 * ledges, and when the target is within 3 units vertically on its facing side it halts, waits,
 * fires once through ShootAtPlayerInRange and walks on. canShoot and isAttack allow one shot
 * coroutine at a time.
 */
using CalveLin;
using System.Collections;
using UnityEngine;


public class EnemyAIShooter : AIEnemy
{

    private const string Speed = "Speed";
    private const string Ground = "Ground";
    private const string Obstacle = "Obstacle";

    private Transform target;
    private Rigidbody2D rigidBody;
    private ShootAtPlayerInRange mShootAtPlayerInRange;
    private float distanceY;
    private float RANGE_Y;
    private Vector3 enemyScale;

    public bool isMoving;

    public float myYRANGE = 8f;
    public float timeToFire = 3f;
    public float timeToFIRSTFire = 0.5f;
    public float RANGE_TO_SHOOT =25;
    public float actualSEE;

    public float distance;

    private const string Shoot = "Shoot";


    float range;

    bool canShoot = true;
    public float moveSpeed = 10f;

    public LayerMask whatIsGround;
    public Transform FoundGroundCheck;
    public Transform groundCheck;
    public float distanceDirection;
    public bool isFirstFire = true;
    bool isAttack = false;

    private const string TimedShoot = "timedShoot";

    // Use this for initialization
    void Start()
    {
        anim = GetComponent<Animator>();
        rigidBody = GetComponent<Rigidbody2D>();
        mAudio = GetComponent<AudioSource>();
        try
        {
            target = ExecutorSingleton.Instance.TARGET.transform;
        }
        catch (System.Exception)
        {
        }

        mShootAtPlayerInRange = GetComponent<ShootAtPlayerInRange>();

        // Starts far out of range so timedShoot cannot fire before FixedUpdate has measured the
        // real distance.
        range = 2000;
        setParent();

        // timedShoot repeats from Start regardless of isMoving, so moving enemies fire by timer too
        // once in range.
        InvokeRepeating(TimedShoot, timeToFIRSTFire, timeToFire);
    }

    /// <summary>
    /// Coroutines stop when the object is deactivated, so without this reset canShoot could stay
    /// false and isAttack true, leaving the enemy unable to walk or fire.
    /// </summary>
    void OnEnable()
    {
        isFirstFire = true;
        canShoot = true;
        isAttack = false;
    }

    void FixedUpdate()
    {
        if(target == null)
        {
            try
            {
                target = ExecutorSingleton.Instance.TARGET.transform;
            }
            catch (System.Exception)
            {
            }
        }

        if (isMoving && !isAttack)
        {
            // With no ground detected ahead it turns only when vertical speed is exactly 0, so it
            // does not flip while falling.
            if (!isFoundGround)
            {
                if(rigidBody.velocity.y == 0)
                {
                    Flip();
                }
            }

            // Walks against its x scale: scale 1 moves toward negative x.
            rigidBody.velocity = new Vector2(-transform.localScale.x * moveSpeed, rigidBody.velocity.y);
            anim.SetFloat(Speed, 1);
        }

        if (target != null)
        {
            range = Vector2.Distance(transform.position, target.position);


            // Positive means the target is to the left: enemy at x 10 and target at x 4 give
            // distance 6 and direction +1.
            distance = transform.position.x - target.transform.position.x;
            distanceY = transform.position.y - target.transform.position.y;
            RANGE_Y = Mathf.Abs(distanceY);

            distanceDirection = Mathf.Sign(distance);

            if (!isMoving)
            {
                enemyScale = transform.localScale;

                // With the target on the left this gives scale 1, the same scale that makes a
                // moving enemy walk left.
                enemyScale.x = Mathf.Sign(distance);

                transform.localScale = enemyScale;
            }

            if (isMoving && RANGE_Y <= 3f)
            {
                // actualSEE changes only in Flip, so until the first flip it keeps its inspector
                // value.
                if (actualSEE == distanceDirection)
                {
                    shoot();
                }
            }
        }
    }

    public void timedShoot()
    {
        if (range <= RANGE_TO_SHOOT && gameObject.activeSelf && target != null)
        {
            anim.SetTrigger(Shoot);
            mShootAtPlayerInRange.Fire();
        }
    }

    void shoot()
    {
        if (canShoot)
        {
            canShoot = false;
            if (isFirstFire)
            {
                StartCoroutine(handleFireFIRST());
            }
            else
            {
                StartCoroutine(handleFire());
            }
        }
    }

    /// <summary>
    /// isAttack keeps FixedUpdate from restarting the walk during the wait; canShoot returns only
    /// after the shot.
    /// </summary>
    IEnumerator handleFire()
    {
        isAttack = true;
        anim.SetFloat(Speed, 0);
        rigidBody.velocity = new Vector2(0, rigidBody.velocity.y);
        yield return new WaitForSeconds(timeToFire);
        anim.SetTrigger(Shoot);
        mShootAtPlayerInRange.Fire();

        canShoot = true;
        isAttack = false;
    }

    /// <summary>
    /// Like handleFire but waits timeToFIRSTFire and clears isFirstFire, so only the first shot
    /// after enabling uses this delay.
    /// </summary>
    IEnumerator handleFireFIRST()
    {
        isAttack = true;
        anim.SetFloat(Speed, 0);
        rigidBody.velocity = new Vector2(0, rigidBody.velocity.y);
        yield return new WaitForSeconds(timeToFIRSTFire);
        anim.SetTrigger(Shoot);
        mShootAtPlayerInRange.Fire();

        canShoot = true;
        isAttack = false;
        isFirstFire = false;
    }

    void OnCollisionEnter2D(Collision2D c)
    {
        if (c.gameObject.tag == Obstacle)
        {
            Flip();
        }
    }

    public override void Flip()
    {
        enemyScale = transform.localScale;
        enemyScale.x *= -1;
        transform.localScale = enemyScale;

        actualSEE = enemyScale.x;
    }


}

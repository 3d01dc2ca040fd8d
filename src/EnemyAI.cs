/*
 * Controls a ground enemy that walks opposite to the sign of its localScale.x and reacts to the
 * player once the target is within rangeToRun. FixedUpdate turns the enemy when the base class
 * reports no ground under it and it is not attacking. It then measures the distance to the target
 * and either runs onDoFixedUpdate or keeps running; with no target it stops and retries the
 * lookup. Attack and turn delays each use one coroutine handle that is stopped and restarted,
 * clearing isAttackState after TimeToAttack and changeFACE after TIME_TO_REVERSE_FACE. actualSEE
 * mirrors localScale.x and is compared with the sign of the horizontal distance to tell whether
 * the enemy faces the player.
 */
using System;
using System.Collections;
using CalveLin;
using UnityEngine;

public class EnemyAI : AIEnemy
{
    private IEnumerator oldReverseFace;
    private IEnumerator oldOnResetAttack;

    public bool changeFACE;

    public float RANGE;
    private float distance;
    private float distanceY;
    public float RANGE_Y;
    private float actualDirection;
    /// <summary>
    /// Copy of localScale.x: 1 means moving left (velocity is -scale.x × speed), matching a
    /// positive distance when the target is to the left.
    /// </summary>
    public float actualSEE;

    public float distanceDirection;

    public float rangeToRun = 16f;

    public float TimeToAttack = 1.5f;
    public float TIME_TO_REVERSE_FACE = 1.25f;

    public Transform target;
    public Transform enemy;
    private Rigidbody2D rigidBody;

    public int minMoveSpeed;
    public int maxMoveSpeed;
    private int moveSpeed = 10;

    public float RANGE_TO_ATTACK = 20;

    private Vector3 theScale;
    private Vector3 enemyScale;

    private const string Attack = "Attack";
    private const string Speed = "Speed";
    private const string Horizontal = "Horizontal";

    private void Start()
    {
        try
        {
            target = ExecutorSingleton.Instance.TARGET.transform;
        }
        catch (Exception)
        {

        }
       
        enemy = gameObject.transform;
        anim = GetComponent<Animator>();

        rigidBody = GetComponent<Rigidbody2D>();

        // Large starting values so range checks do not pass before the first real measurement.
        RANGE = 2000;
        RANGE_Y = 2000;
        // Integer Range excludes maxMoveSpeed, so the speed falls in minMoveSpeed to maxMoveSpeed
        // − 1.
        moveSpeed = UnityEngine.Random.Range(minMoveSpeed, maxMoveSpeed);

        mAudio = GetComponent<AudioSource>();

        rigidBody.velocity = new Vector2(-transform.localScale.x * moveSpeed, rigidBody.velocity.y);

        anim.SetFloat(Speed, 1);

        setParent();

        actualSEE = transform.localScale.x;
    }

    public override void Flip()
    {
        enemyScale = transform.localScale;
        enemyScale.x *= -1;

        transform.localScale = enemyScale;

        actualSEE = transform.localScale.x;
    }

    /// <summary>
    /// Restarts walking when re-enabled (for example by a spawner). The anim check skips the first
    /// enable, which happens before Start has cached components.
    /// </summary>
    private void OnEnable()
    {
        if (anim != null)
        {
            anim.SetFloat(Speed, 1);

            if (rigidBody == null)
            {
                rigidBody = GetComponent<Rigidbody2D>();
            }

            rigidBody.velocity = new Vector2(-transform.localScale.x * moveSpeed, rigidBody.velocity.y);
        }
    }

    private void FixedUpdate()
    {
        if (!isFoundGround)
        {
            // Turns only when vertical velocity is exactly 0, so a falling enemy does not flip in
            // mid-air.
            if (rigidBody.velocity.y == 0 && !isAttackState)
            {
                Flip();
            }
        }

        if (target != null)
        {
            checkRangeY();
            RANGE = Vector2.Distance(transform.position, target.position);

            if (RANGE <= rangeToRun)
            {
                onDoFixedUpdate();
            }
            else
            {
                onRunning();
            }
        }
        else
        {
            stop();
        }
    }

    public void onDoFixedUpdate()
    {
        distance = transform.position.x - target.position.x;
        // distance is positive when the target is to the left; its sign is compared against
        // actualSEE below.
        distanceDirection = Mathf.Sign(distance);
        actualDirection = Mathf.Sign(distance);

        if (!isAttackState && RANGE > RANGE_TO_ATTACK)
        {
            onRunning();
        }

        // Attacks only when in range, not already attacking, and facing the target; for example, a
        // target on the left gives sign 1, which must equal actualSEE 1.
        if (RANGE <= RANGE_TO_ATTACK && !isAttackState && actualSEE == distanceDirection)
        {

            randomAttack();
        }

        // Turning toward the target is considered only when the vertical gap is at most 6.7 units.
        if (RANGE_Y <= 6.7f)
        {
            theScale = transform.localScale;

            if (!isAttackState)
            {
                // Facing the wrong way starts a delayed turn; changeFACE keeps another turn from
                // being scheduled until this one finishes.
                if (actualDirection != actualSEE)
                {
                    if (!changeFACE)
                    {
                        changeFACE = true;

                        //YIELD
                        if (oldReverseFace != null)
                        {
                            StopCoroutine(oldReverseFace);

                            oldReverseFace = reverseFace();

                            StartCoroutine(oldReverseFace);
                        }
                        else
                        {
                            oldReverseFace = reverseFace();

                            StartCoroutine(oldReverseFace);
                        }
                    }
                }
            }
        }
    }

    public void onRunning()
    {
        anim.SetFloat(Speed, 1);

        rigidBody.velocity = new Vector2(-transform.localScale.x * moveSpeed, rigidBody.velocity.y);
    }

    public void stop()
    {
        if (rigidBody.velocity.x != 0)
        {
            rigidBody.velocity = new Vector2(0, 0);

            anim.SetFloat(Speed, 0);
        }

        try
        {
            if (ExecutorSingleton.Instance.TARGET != null)
            {
                target = ExecutorSingleton.Instance.TARGET.transform;
            }
        }
        catch (Exception)
        {

        }
    }

    public void checkRangeY()
    {
        if (target != null)
        {
            distanceY = enemy.position.y - target.position.y;

            RANGE_Y = Mathf.Abs(distanceY);
        }
    }

    //YIELD TO CORRECT POSITION
    private IEnumerator reverseFace()
    {
        yield return new WaitForSeconds(TIME_TO_REVERSE_FACE);

        // theScale was captured when the turn was scheduled, but distance is updated every step,
        // so the new facing follows the target's side when the delay ends.
        theScale.x = Mathf.Sign(distance);

        transform.localScale = theScale;

        actualSEE = transform.localScale.x;

        changeFACE = false;
    }

    public void randomAttack()
    {
        // isAttackState blocks running, further attacks and turning until onResetAttack clears it
        // after TimeToAttack.
        isAttackState = true;

        anim.SetFloat(Speed, 0f);

        anim.SetTrigger(Attack);

        rigidBody.velocity = new Vector2(0f, rigidBody.velocity.y);

        if (oldOnResetAttack != null)
        {
            StopCoroutine(oldOnResetAttack);

            oldOnResetAttack = onResetAttack();

            StartCoroutine(oldOnResetAttack);
        }
        else
        {
            oldOnResetAttack = onResetAttack();

            StartCoroutine(oldOnResetAttack);
        }
    }

    private IEnumerator onResetAttack()
    {
        yield return new WaitForSeconds(TimeToAttack);

        isAttackState = false;
    }
}

/*
 * Controls a flying enemy that chases the target once within RANGE_TO_CATCH. It dashes
 * horizontally at speedAttack and moves toward a height band just above the target. FixedUpdate
 * measures the distance, faces toward the target except when within 5 units horizontally, then
 * calls EnemyAction. With no target, it retries the ExecutorSingleton lookup each step.
 */
using System;
using CalveLin;
using UnityEngine;

public class EnemyAIFly : AIEnemy
{
    public bool facingRight = true;
    public bool isPowerForce;

    private float range;
    private float distance;
    private float distanceUP;
    public float RANGE_TO_CATCH;
    private float actualDirection;
    public float moveSpeed = 10.0f;
    public float speedAttack = 20f;
    public float HURT_FORCE = 800f;

    private Vector3 theScale;
    private Transform target;
    private Rigidbody2D rigidBody;

    private const string Player = "Player";

    private void Awake()
    {
        range = 2000;
    }

    private void Start()
    {
        try
        {
            target = ExecutorSingleton.Instance.TARGET.transform;
        }
        catch (Exception)
        {

        }

        rigidBody = GetComponent<Rigidbody2D>();

        range = 2000;

        setParent();
    }

    private void EnemyAction()
    {
        // range is 2000 until the first measurement, so the chase starts only after a real
        // distance is taken.
        if (range <= RANGE_TO_CATCH && range != 0)
        {
            rigidBody.velocity = new Vector2(-transform.localScale.x * speedAttack, rigidBody.velocity.y);

            var distanceForce = transform.position.y - target.position.y;

            // Holds the enemy between 1.15 and 1.8 units above the target. At 3 above it moves
            // down, at 0.5 above it moves up, and at 1.5 above it stays, at moveSpeed units per
            // second.
            if (transform.position.y > target.position.y + 1.15f && distanceForce > 1.8f)
            {
                transform.position += Vector3.down * Time.smoothDeltaTime * moveSpeed;
            }
            else if (transform.position.y < target.position.y + 1.15f && distanceForce < 1.8f)
            {
                transform.position += Vector3.up * Time.smoothDeltaTime * moveSpeed;
            }
        }

    }

    private void FixedUpdate()
    {
        if (target != null)
        {
            range = Vector2.Distance(transform.position, target.transform.position);

            distance = transform.position.x - target.position.x;

            theScale = transform.localScale;

            if (Mathf.Abs(distance) <= RANGE_TO_CATCH)
            {
                // Within 5 units horizontally the facing is left unchanged, so the enemy keeps its
                // heading while passing over the target.
                if (!(Mathf.Abs(distance) == 0 || Mathf.Abs(distance) <= 5f))
                {

                    theScale.x = Mathf.Sign(distance);

                    transform.localScale = theScale;

                    // facingRight is toggled only when the sign of the distance actually changes.
                    if (actualDirection != Mathf.Sign(distance))
                    {
                        actualDirection = Mathf.Sign(distance);
                        facingRight = !facingRight;
                    }
                }
            }

            EnemyAction();
        }
        else
        {
            try
            {
                target = ExecutorSingleton.Instance.TARGET.transform;
            }
            catch (Exception)
            {

            }
        }

    }

    private void falseKinematics()
    {
        rigidBody.isKinematic = false;
    }

    private void resetKinematics()
    {
        rigidBody.isKinematic = true;

    }
}

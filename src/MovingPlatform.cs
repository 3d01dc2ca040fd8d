/*
 * Moves a platform between two transforms through Rigidbody2D velocity. It can optionally wait
 * timeToSTOP seconds at each end before reversing. FLAG marks the wait: while it is set,
 * FixedUpdate stops driving the velocity, and timerReset clears it and picks the opposite end.
 * Without the wait, the platform turns around as soon as it is within one physics step of the
 * target.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MovingPlatform : MonoBehaviour {

    [SerializeField] public Transform platform;
    [SerializeField] public Transform startTransform;
    [SerializeField] public Transform endTransform;
    [SerializeField] public float platformSpeed;
    public float timeToSTOP = 2.2f;
    public Rigidbody2D rigidbodyPL;
    public float X;
    public float Y;
    /// <summary>
    /// Unit vector toward destination, fixed for the whole leg.
    /// </summary>
    [HideInInspector] public Vector3 direction;
    [HideInInspector] public Transform destination;
    public bool isStoppedTimer;
    /// <summary>
    /// True while the platform sits at an end waiting for timerReset.
    /// </summary>
    [HideInInspector] public bool FLAG;

    IEnumerator oldTimerReset;

    // Use this for initialization
    void Start () {
        rigidbodyPL = platform.GetComponent<Rigidbody2D>();
        SetDestination(startTransform);
    }

    void FixedUpdate ()
    {

        if (!FLAG)
        {
            rigidbodyPL.velocity = new Vector2(direction.x * platformSpeed, direction.y * platformSpeed);
        }
        
        // Vector2.Distance ignores z. Speed 4 with a 0.02 s step gives a 0.08 unit threshold.
        if (Vector2.Distance(platform.position, destination.position) < platformSpeed * Time.fixedDeltaTime)
        {
            if (isStoppedTimer)
            {
                // The platform stays within the threshold for several steps, and FLAG makes the
                // wait start only once.
                if (!FLAG)
                {
                    FLAG = true;
                    rigidbodyPL.velocity = new Vector2(0f, 0f);

                    // Stops any earlier timer so only one reversal is pending.
                    if (oldTimerReset != null)
                    {
                        StopCoroutine(oldTimerReset);
                        oldTimerReset = timerReset();
                        StartCoroutine(oldTimerReset);
                    }
                    else
                    {
                        oldTimerReset = timerReset();
                        StartCoroutine(oldTimerReset);
                    }
                }
            }
            else
            {
                SetDestination(destination == startTransform ? endTransform : startTransform);
            }
        }


        X = rigidbodyPL.velocity.x;
        Y = rigidbodyPL.velocity.y;

    }

    private void SetDestination(Transform dest)
    {
        destination = dest;
        direction = (destination.position - platform.position).normalized;
    }

    /// <summary>
    /// After 2.2 s by default, it resumes movement toward the other end.
    /// </summary>
    IEnumerator timerReset()
    {
        yield return new WaitForSeconds(timeToSTOP);
        FLAG = false;
        SetDestination(destination == startTransform ? endTransform : startTransform);
    }


}

/*
 * Behaves like MovingPlatform but moves only while isStarted is true. Until then, no velocity is
 * written and no end is checked. It declares its own Start, FixedUpdate, SetDestination,
 * timerReset and timer handle, and uses the inherited speed, transforms, FLAG and direction
 * fields.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class MovingPlatformStand : MovingPlatform 
{

    IEnumerator oldTimerReset;

    /// <summary>
    /// Gate for all motion. It is set from outside, because nothing in this class sets it.
    /// </summary>
    public  bool isStarted;
    // Use this for initialization
    void Start ()
    {
        rigidbodyPL = platform.GetComponent<Rigidbody2D>();
        SetDestination(startTransform);
    }

    void FixedUpdate ()
    {
        if (isStarted)
        {
            if (!FLAG)
            {
                rigidbodyPL.velocity = new Vector2(direction.x * platformSpeed, direction.y * platformSpeed);
            }

            // Vector3.Distance here includes z, unlike the base class's 2D check.
            if (Vector3.Distance(platform.position, destination.position) < platformSpeed * Time.fixedDeltaTime)
            {
                if (isStoppedTimer)
                {
                    // FLAG keeps the stop timer from restarting while the platform stays within
                    // the threshold.
                    if (!FLAG)
                    {
                        FLAG = true;
                        rigidbodyPL.velocity = new Vector2(0f, 0f);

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
        
    }

    private void SetDestination(Transform dest)
    {
        destination = dest;
        direction = (destination.position - platform.position).normalized;
    }

    /// <summary>
    /// Waits timeToSTOP seconds, then clears FLAG and starts the leg to the other end.
    /// </summary>
    IEnumerator timerReset()
    {
        yield return new WaitForSeconds(timeToSTOP);
        FLAG = false;
        SetDestination(destination == startTransform ? endTransform : startTransform);
    }


}

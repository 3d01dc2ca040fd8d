/*
 * Starts the boss intro once the player comes within distanceToVideo of this object, and locks
 * player control through menuOption.onAnimation. isIntroStarted makes this happen only once.
 */
using UnityEngine;
using CalveLin;

public class ObjectForVideo : MonoBehaviour
{

    public Transform target;
    public float range;
    public BossStartAnimation bossAnimation;
    public bool isIntroStarted;
    public float distanceToVideo = 7f;

    void Start()
    {
        // A large starting distance so the intro never fires before a real measurement.
        range = 2000;
    }

    void FixedUpdate()
    {
        if (!isIntroStarted)
        {
            if (target == null)
            {
                try
                {
                    // The player may not exist yet, and this lookup is retried every step until it
                    // does.
                    target = ExecutorSingleton.Instance.TARGET.transform;
                }
                catch (System.Exception e)
                {

                }
            }
            else
            {
                range = Vector2.Distance(transform.position, target.position);
                if (range <= distanceToVideo)
                {
                    bossAnimation.Play();
                    isIntroStarted = true;
                    ExecutorSingleton.Instance.menuOption.onAnimation();
                }
            }
        }

    }

    /// <summary>
    /// An Enemy-tagged collider entering the trigger makes the boss play its BringSword state.
    /// </summary>
    void OnTriggerEnter2D(Collider2D col)
    {
        try
        {
            if (col.tag == "Enemy")
            {
                bossAnimation.isGoingToSword = false;
                bossAnimation.anim.Play("BringSword");
            }
        }
        catch (System.Exception e)
        {

        }

    }
}

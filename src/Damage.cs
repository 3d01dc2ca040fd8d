/*
 * Hurts the player while it overlaps this object's 2D trigger, passing damage, knockback power,
 * the superHurt flag and the player's side.
 */
using CalveLin;
using System;
using UnityEngine;

public class Damage : MonoBehaviour
{
    private const string Player = "Player";

    public int damage = 15;
    public float POWER_HURT = 900;

    public bool superHurt;

    private float actualDirection;
    private float distance;


    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == Player)
        {
            try
            {
                if (!ExecutorSingleton.Instance.playerHP.invul)
                {
                    // Direction is the sign of player x minus this x: a player at x 5 and this
                    // object at x 2 give +1; equal positions also give +1, since Mathf.Sign
                    // returns 1 for zero.
                    distance = col.transform.position.x - this.transform.position.x;
                    actualDirection = Mathf.Sign(distance);
                    ExecutorSingleton.Instance.playerHP.Hurt(damage, POWER_HURT, superHurt, actualDirection);
                }
            }
            catch (Exception)
            {
            }
        }
    }

    /// <summary>
    /// Runs each physics step while the player stays inside, so invul is the only gate here against
    /// repeated hits; exceptions are swallowed as on entry.
    /// </summary>
    void OnTriggerStay2D(Collider2D col)
    {
        if (col.gameObject.tag == Player)
        {
            try
            {
                if (!ExecutorSingleton.Instance.playerHP.invul)
                {
                    distance = col.transform.position.x - this.transform.position.x;
                    actualDirection = Mathf.Sign(distance);
                    ExecutorSingleton.Instance.playerHP.Hurt(damage, POWER_HURT, superHurt, actualDirection);
                }
            }
            catch (Exception)
            {
            }
        }
    }
}

/*
 * Acts as the hitbox of an enemy weapon. When a collider tagged Player enters its trigger, it
 * passes damage, knockback power and direction to the player's HP through ExecutorSingleton. It
 * then spawns an optional explosion at the player with a random Z rotation and plays the first
 * impact clip through the owning enemy's audio source.
 */
using System;
using CalveLin;
using UnityEngine;

public class EnemySword : MonoBehaviour
{
    public GameObject explosion;

    public int enemySwordDamage = 2;
    public float POWER_HURT = 800f;

    private float distance;
    private float actualDirection;
    public AIEnemy aiEnemy;

    private Quaternion randomRotation;

    private const string Player = "Player";

    public AudioClip[] impactClips;

    public bool isPowerForce = true;

    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == Player)
        {

            distance = col.transform.position.x - transform.position.x;
            // Mathf.Sign returns 1 for 0, so the direction is +1 when the player is at or right of
            // the sword and −1 when left.
            actualDirection = Mathf.Sign(distance);

            try
            {
                // A failed damage call is swallowed, so the explosion and sound still play.
                ExecutorSingleton.Instance.playerHP.Hurt(enemySwordDamage, POWER_HURT, isPowerForce, actualDirection);
            }
            catch (Exception)
            {

            }
           

            randomRotation = Quaternion.Euler(0, 0, UnityEngine.Random.Range(0f, 360f));

            if (explosion != null)
            {
                Instantiate(explosion, col.transform.position, randomRotation);
            }

            onImpactClips();
        }
    }

    private void onImpactClips()
    {
        // Needs aiEnemy assigned; with no clip nothing plays.
        if(impactClips != null && impactClips.Length > 0){
            aiEnemy.mAudio.PlayOneShot(impactClips[0]);
        }
    }
}

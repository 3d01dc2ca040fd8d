/*
 * Shatters on a hard 3D collision: above a relative speed of 10 it spawns brokenPartsPrefab at its
 * own pose and pushes nearby rigidbodies outward with an explosion force.
 */
using UnityEngine;

public class DieExplosion : MonoBehaviour
{
    private bool objectExplode;
    public Transform brokenPartsPrefab;
    private Vector3 currentPos;
    private Quaternion currentRot = Quaternion.identity;
    /// <summary>
    /// Grows by 0.5 per pulse up to 18 and falls back to 5 whenever no explosion is running.
    /// </summary>
    private float explosionRadius = 5.0f;
    private float explosionPower = 10.0f;
    private Collider[] colliders;
    private Vector3 explosionPos;


    void Start()
    {

    }

    void Update()
    {

    }

    public void OnCollisionEnter(Collision collision)
    {
        if (collision.relativeVelocity.magnitude > 10)
        {
            currentPos = transform.position;
            currentRot = transform.rotation;
            Instantiate(brokenPartsPrefab, transform.position, transform.rotation);
            objectExplode = true;
            transform.position = currentPos;
            transform.rotation = currentRot;

            // objectExplode was just set, so one pulse runs here, at radius 5.5 from the resting
            // 5; the flag is cleared before returning, so the next FixedUpdate resets the radius
            // and each qualifying hit gives a single pulse.
            if (objectExplode)
            {
                if (explosionRadius < 18.0f)
                {
                    explosionRadius += 0.5f;
                    explosionPos = transform.position;
                    colliders = Physics.OverlapSphere(explosionPos, explosionRadius);
                    foreach (Collider hit in colliders)
                    {
                        if (!hit)
                            continue;

                        // Colliders without a Rigidbody are skipped; force 10 is applied from the
                        // centre with an upwards modifier of 3.
                        if (hit.GetComponent<Rigidbody>())
                            hit.GetComponent<Rigidbody>().AddExplosionForce(explosionPower, explosionPos, explosionRadius, 3.0f);
                    }
                }
            }
            else
            {
                explosionRadius = 5.0f;
            }

            objectExplode = false;
        }
    }

    void FixedUpdate()
    {
        // While the flag stays set, the radius grows each physics step and reaches 18 after 26
        // steps from 5, after which pushing stops.
        if (objectExplode)
        {
            if (explosionRadius < 18.0f)
            {
                explosionRadius += 0.5f;
                explosionPos = transform.position;
                colliders = Physics.OverlapSphere(explosionPos, explosionRadius);
                foreach (Collider hit in colliders)
                {
                    if (!hit)
                        continue;

                    if (hit.GetComponent<Rigidbody>())
                        hit.GetComponent<Rigidbody>().AddExplosionForce(explosionPower, explosionPos, explosionRadius, 3.0f);
                }
            }
        }
        else
        {
            explosionRadius = 5.0f;
        }

    }



}

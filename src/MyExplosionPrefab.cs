/*
 * Pushes this object's Rigidbody2D away from targetBody once, in Start, with force that falls off
 * linearly to zero at Radius.
 */
using UnityEngine;

public class MyExplosionPrefab : MonoBehaviour
{
    public Transform targetBody;
    public float Power=10f;
    public float Radius = 15f;

    // Use this for initialization
    void Start()
    {
        try
        {
            Vector3 explosionPos = targetBody.position;
            AddExplosionForce(GetComponent<Rigidbody2D>(), Power * 100, explosionPos, Radius);
        }catch(System.Exception e)
        {

        }
    }
    
    public static void AddExplosionForce(Rigidbody2D body,float expForce, Vector3 expPosition, float expRadius)
    {
        var dir = (body.transform.position - expPosition);
        // With radius 15 at distance 6, calc is 0.6. For Power 10, the force is 1000 × 0.6 = 600.
        // Anything beyond the radius gets 0.
        float calc = 1 - (dir.magnitude / expRadius);
        if (calc <= 0)
        {
            calc = 0;
        }

        body.AddForce(dir.normalized * expForce * calc);
    }
}

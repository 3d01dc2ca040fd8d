/*
 * Holds two rain particle systems and a private helper that emits bursts from RainExplosion.
 */
using UnityEngine;

public class RainCollision : MonoBehaviour {
	ParticleCollisionEvent[] collisionEvents;
    public ParticleSystem RainExplosion;
    public ParticleSystem RainParticleSystem;
    void Start ()
    {

	}	
	void Update ()
    {
	
	}
	private void Emit (ref Vector3 pos)
	{
		// The int Range max is exclusive, so rnd is 2, 3 or 4; the loop emits rnd-1, rnd-2 down to
		// 0, e.g. 3 gives 2 + 1 + 0 = 3 particles.
		int rnd = Random.Range(2,5);
		while(rnd != 0)
		{
            rnd--;
            RainExplosion.Emit(new ParticleSystem.EmitParams(), rnd);
        }         
	}
}

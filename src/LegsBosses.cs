using System;
using UnityEngine;

public class LegsBosses : MonoBehaviour
{
	public AIEnemy aiBoss;

	private const string ground = "ground";
	private const string Ground = "Ground";

	private const string BossObstacles = "BossObstacles";

	/// <summary>
	/// Landing resets FlagOnFall and plays the boss's own AudioSource; a missing source is ignored.
	/// </summary>
	void OnCollisionEnter2D(Collision2D c)
	{
		if(c.gameObject.tag == ground) {
			aiBoss.grounded = true;
			aiBoss.anim.SetBool (Ground,aiBoss.grounded);
			aiBoss.FlagOnFall = false;

			try {
				aiBoss.GetComponent<AudioSource>().Play();
			}catch (Exception) {
			}
		}


		// Touching a BossObstacles object always triggers onObstacleHit, whether or not the boss is
		// grounded.
		if(c.gameObject.tag == BossObstacles) {
			aiBoss.onObstacleHit();
		}


	}//end collision Enter
	
	void OnCollisionExit2D(Collision2D c)
	{

		if(c.gameObject.tag == ground) {
			aiBoss.grounded = false;
			aiBoss.anim.SetBool (Ground,aiBoss.grounded);
		}
	}//end collisionExit

}//end class

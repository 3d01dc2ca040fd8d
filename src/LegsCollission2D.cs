/*
 * Collision-based grounding for ControllerPlayer2D that handles only MovingPlatform and Climb
 * surfaces, setting grounded, the Ground flag and the platform link. It does not reset JumpCount
 * or play sounds.
 */
using UnityEngine;
using System;

public class LegsCollission2D : MonoBehaviour
{
	public ControllerPlayer2D player;
	
	private const string ground = "ground";
	private const string Platform = "Platform";
	private const string MovingPlatform = "MovingPlatform";
	private const string Climb = "Climb";
	private const string GroundAnim = "Ground";
	

	
	void OnCollisionEnter2D(Collision2D c)
	{
		try {

			if(c.gameObject.tag == MovingPlatform) {
				player.grounded = true;
				player.anim.SetBool(GroundAnim,true);
				player.activePlatform = c.gameObject.GetComponentInParent<MovingPlatform>();
			}
			
			// Climb counts as ground only while the player is not climbing.
			if(c.gameObject.tag == Climb && player.climb == false) {
				player.grounded = true;
				player.anim.SetBool(GroundAnim,true);
			}
			
		}	catch (Exception) {
			
		}
	}//end collisionEnter
	
	
	void OnCollisionExit2D(Collision2D c)
	{
		try {

			if(c.gameObject.tag == MovingPlatform) {
				player.grounded = false;
				player.anim.SetBool(GroundAnim,false);
				player.activePlatform = null;
			}
			
			if(c.gameObject.tag == Climb && player.climb == false) {
				player.grounded = false;
				player.anim.SetBool(GroundAnim,false);
			}
			
		}catch (Exception) {
			
		}
	}//end collisionExit
}//end class

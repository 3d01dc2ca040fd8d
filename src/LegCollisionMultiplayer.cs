/*
 * Turns the legs' 2D collisions into ground state for a Controller2DMultiplayer: setting grounded,
 * the Ground animator flag, JumpCount and the active moving platform, and playing a landing clip.
 * Any exception in these handlers is swallowed.
 */
using UnityEngine;
using System;

public class LegCollisionMultiplayer : MonoBehaviour {


	public AudioClip[] jumpFallClips;

	public AudioSource mAudio;

	public Controller2DMultiplayer player;

	private const string ground = "ground";
	private const string Platform = "Platform";
	private const string MovingPlatform = "MovingPlatform";
	private const string Climb = "Climb";
	private const string GroundAnim = "Ground";



	
	void OnCollisionEnter2D(Collision2D c)
	{
		try {

			if(c.gameObject.tag == ground || c.gameObject.tag == Platform) {
				player.grounded = true;
				player.JumpCount = 0;
				// The landing clip plays only when nothing is playing, so quick repeated landings
				// don't stack sounds.
				if(!mAudio.isPlaying) {
					mAudio.PlayOneShot(jumpFallClips[0]);
				}
				player.anim.SetBool(GroundAnim,true);
			}


			if(c.gameObject.tag == MovingPlatform) {
				player.grounded = true;
				player.anim.SetBool(GroundAnim,true);
				if(!mAudio.isPlaying) {
					mAudio.PlayOneShot(jumpFallClips[0]);
				}
				// While standing on a MovingPlatform the player keeps a link to its parent
				// MovingPlatform, and leaving it sets the link back to null.
				player.activePlatform = c.gameObject.GetComponentInParent<MovingPlatform>();
				player.JumpCount = 0;
			}
			
			// Climb surfaces count as ground only while the player is not climbing.
			if(c.gameObject.tag == Climb && player.climb == false) {
				player.grounded = true;
				player.anim.SetBool(GroundAnim,true);
				player.JumpCount = 0;
			}

		}	catch (Exception) {

		}
	}//end collisionEnter


	void OnCollisionExit2D(Collision2D c)
	{
		try {
			if(c.gameObject.tag == ground || c.gameObject.tag == Platform) {
				player.grounded = false;
				player.anim.SetBool(GroundAnim,false);
			}
			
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

	/// <summary>
	/// Staying on a Platform drops any moving platform link and regrounds the player if grounded
	/// was cleared, which happens when contact with another surface ends.
	/// </summary>
	void OnCollisionStay2D(Collision2D c)
	{
		try {
			if(c.gameObject.tag == Platform) {
				if(player.activePlatform != null) {
					player.activePlatform = null;
				}
				if(player.grounded == false) {
					player.grounded = true;
					player.anim.SetBool(GroundAnim,true);
				}
			}
			if(c.gameObject.tag == ground) {
				player.grounded = true;
				player.anim.SetBool(GroundAnim,true);
			}
	}catch (Exception) {
			
		}
	}//end Stay
}//end class

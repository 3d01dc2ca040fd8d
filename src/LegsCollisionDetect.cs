/*
 * Trigger-based version of the leg checks for ControllerPlayer2D: touching ground or platforms
 * resets JumpCount and plays a landing clip, and Climb surfaces set grounded. Errors are
 * swallowed.
 */
using UnityEngine;
using System;

public class LegsCollisionDetect : MonoBehaviour {

	public AudioClip[] jumpFallClips;
	
	public AudioSource mAudio;
	
	public ControllerPlayer2D player;
	
	private const string ground = "ground";
	private const string Platform = "Platform";
	private const string MovingPlatform = "MovingPlatform";
	private const string Climb = "Climb";
	private const string GroundAnim = "Ground";
	
	
	
	void OnTriggerEnter2D(Collider2D c)
	{
		try {
			
			// Ground and Platform triggers reset jumps but leave grounded and the animator alone.
			if(c.tag == ground || c.tag == Platform) {
				player.JumpCount = 0;
				if(!mAudio.isPlaying) {
					mAudio.PlayOneShot(jumpFallClips[0]);
				}
			}
			
			
			if(c.tag == MovingPlatform) {
				if(!mAudio.isPlaying) {
					mAudio.PlayOneShot(jumpFallClips[0]);
				}
				player.activePlatform = c.gameObject.GetComponentInParent<MovingPlatform>();
				player.JumpCount = 0;
			}
			
			if(c.tag == Climb && player.climb == false) {
				player.grounded = true;
				player.anim.SetBool(GroundAnim,true);
				player.JumpCount = 0;
			}
			
		}	catch (Exception) {
			
		}
	}//end collisionEnter
	
	
	/// <summary>
	/// Leaving ground or a Platform changes nothing here; only MovingPlatform and Climb exits are
	/// handled.
	/// </summary>
	void OnTriggerExit2D(Collider2D c)
	{
		try {			
			if(c.tag == MovingPlatform) {
				player.activePlatform = null;
			}
			
			if(c.tag == Climb && player.climb == false) {
				player.grounded = false;
				player.anim.SetBool(GroundAnim,false);
			}
			
		}catch (Exception) {
			
		}
	}//end collisionExit
	
	void OnTriggerStay2D(Collider2D c)
	{
		try {
			if(c.tag == Platform) {
				if(player.activePlatform != null) {
					player.activePlatform = null;
				}
			}
		
		}catch (Exception) {
			
		}
	}//end Stay
}//end class

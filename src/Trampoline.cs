/*
 * When a collider tagged PlayerCollider enters the trigger, it resets the player's jump count,
 * marks the player grounded and plays the sound. A coroutine then waits 0.1 s and pushes the
 * player up with superJumpForce, marking it airborne. All player state is read from
 * ExecutorSingleton.Instance.PLAYER2D.
 */
using UnityEngine;
using System.Collections;
using CalveLin;

public class Trampoline : MonoBehaviour 
{
	const string PlayerCollider = "PlayerCollider"; 
	const string Ground= "Ground";

	System.Collections.IEnumerator oldJump;

	public float superJumpForce = 2000f;
	
	public AudioSource mAudio;

	private void OnTriggerEnter2D(Collider2D c) {
		if(c.tag == PlayerCollider)
		{
			ExecutorSingleton.Instance.PLAYER2D.JumpCount=0; 
			ExecutorSingleton.Instance.PLAYER2D.grounded = true;
			ExecutorSingleton.Instance.PLAYER2D.anim.SetBool(Ground,true);
			ExecutorSingleton.Instance.PLAYER2D.rigidBody.AddForce(new Vector2(0,0));
            coroutineJumpForce();
			mAudio.Play();
		}

	}
	
	private IEnumerator onJumpForce()
	{
		yield return new WaitForSeconds(.1f);
		
		ExecutorSingleton.Instance.PLAYER2D.rigidBody.AddForce(new Vector2(0,0));
		ExecutorSingleton.Instance.PLAYER2D.rigidBody.AddForce(new Vector2(0,superJumpForce));
		ExecutorSingleton.Instance.PLAYER2D.grounded = false;
		ExecutorSingleton.Instance.PLAYER2D.anim.SetBool(Ground,false);
	}

	/// <summary>
	/// Stops any pending jump before starting a new one, so re-entering within 0.1 s gives one push
	/// instead of two.
	/// </summary>
	private void coroutineJumpForce()
	{
		if(oldJump!=null)
		{
			StopCoroutine(oldJump);
			oldJump= onJumpForce();
			StartCoroutine(oldJump);
		}
		else
		{
			oldJump= onJumpForce();
			StartCoroutine(oldJump);
		}
	}
	
	/// <summary>
	/// Mute follows the sound setting once, at Awake; mAudio may be unassigned.
	/// </summary>
	void Awake()
	{
		if(mAudio != null)
		{
			if(SettingsController.Instance.isSoundsEnabled())
			{
				mAudio.mute = false;
			}
			else
			{
				mAudio.mute = true;
			}
		}
	}
}

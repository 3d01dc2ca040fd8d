/*
 * Plays a boss intro while the boss AI, its health and its health bar are off. Play starts a
 * single jump, and FixedUpdate moves the boss forward. introTimeline then walks it toward the
 * sword for 3 s, hides the sword, plays the voice and the music, enables the AI and health, and
 * tells the menu that the animation stopped. InterruptAnimation reaches the same state at once.
 */
using UnityEngine;
using System.Collections;
using CalveLin;
using VideoAnim;

/**
 * Used when boss is created, setting up for some frames
 * slash of sword and show off animation from up, falling script
 * 
 */
public class BossStartAnimation : VideoAnimationInterface {
	
	IEnumerator animationCo;
	public float moveSPEED 			= 7.5f;
	public float superJumpForce 	= 1500f;
	public AIEnemy AiBoss;
	public Rigidbody2D mRigid;
	public Animator anim;
	public bool jumpStart = true;
	public GameObject SWORD;
	public EnemyHP HP;
	public GameObject BossHealth;
	public bool firstJump;
	public bool isStarted;
	public GameObject MUSIC;
	public bool isGoingToSword;
	// Use this for initialization
	void Start () {
		if(anim == null) {
			anim 		= GetComponent<Animator>();
		}
		if(mRigid == null) {

			mRigid		= GetComponent<Rigidbody2D>();
		}
		if(HP == null) {
			HP			= GetComponent<EnemyHP>();
		}
		AiBoss.enabled 	= false;
		HP.isInAnim 	= true;
		HP.enabled 		= false;
		BossHealth.SetActive(false);
		ExecutorSingleton.Instance.setVideoAnimationInterface(this);
	}
	void FixedUpdate () {
		if(isStarted) {
			if(!firstJump) {
				// firstJump latches so the upward force is added only once.
				mRigid.AddForce(new Vector2(0f, superJumpForce));
				firstJump		= true;
			}
			if(jumpStart) {
				// Velocity is set every step, e.g. scale.x 1 gives -7.5.
				mRigid.velocity 		= new Vector2 (-transform.localScale.x * moveSPEED, mRigid.velocity.y);
			}
		}
		if(isGoingToSword) {
			mRigid.velocity 		= new Vector2 (-transform.localScale.x * moveSPEED, mRigid.velocity.y);
		}
	}
	IEnumerator introTimeline() {

		yield return new WaitForSeconds(0.65f);
		jumpStart		= false;
		// The sword walk keeps the same forward velocity after jumpStart ends.
		isGoingToSword	= true;
		yield return new WaitForSeconds(3f);
		SWORD.SetActive(false);
		isGoingToSword	= false;
		anim.Play("idle");
		AiBoss.mAudio.PlayOneShot(AiBoss.voiceClips[0]);
		MUSIC.SetActive(true);
		yield return new WaitForSeconds(0.75f);
		AiBoss.enabled 	= true;
		HP.enabled 		= true;
		HP.isInAnim 	= false;
		BossHealth.SetActive(true);
		isStarted		= false;
		isGoingToSword	= false;
		mRigid.velocity = new Vector2 (0f, 0f);
		ExecutorSingleton.Instance.menuOption.onSTOPAnimation();
	}
	public void Play() {
		isStarted		= true;
		anim.Play("StartAnimIDLE");
		animationCo 	= introTimeline();
		StartCoroutine(animationCo);
	}
	/// <summary>
	/// Restores the same end state as introTimeline without the waits. It assumes Play has already
	/// set animationCo.
	/// </summary>
	override public void InterruptAnimation() {
		isStarted		= false;
		isGoingToSword 	= false;
		StopCoroutine(animationCo);
		SWORD.SetActive(false);
		mRigid.velocity = new Vector2 (0f, 0f);
		AiBoss.grounded	= true;
		anim.Play("idle");
		AiBoss.mAudio.PlayOneShot(AiBoss.voiceClips[0]);
		MUSIC.SetActive(true);
		AiBoss.enabled 	= true;
		HP.enabled 		= true;
		HP.isInAnim 	= false;
		BossHealth.SetActive(true);
		
	}
}

/*
 * Drives an enemy each physics step based on its distance to the player target. A close target is
 * chased, faced and attacked; a shooter fires from mid range; otherwise the enemy keeps running
 * the way it faces. FixedUpdate measures the range and picks the branch. onDoFixedUpdate and
 * onEnemyActionDoing handle the close branch, while shots, attacks, turns and jumps run as
 * coroutines whose handles are kept so each restart stops the previous one. isAttackState,
 * inherited from AIEnemy, is the shared lock that holds off running, turning and new attacks until
 * onResetAttack or a fire coroutine clears it.
 */
using UnityEngine;
using CalveLin;
using System;
using System.Collections;

public class EnemyAIStronger : AIEnemy {
	/// <summary>
	/// Count handed to RandomManager.randomAIAttack; the animator then receives the trigger Attack
	/// followed by the returned number.
	/// </summary>
	public int nEnemyAttacks;

	protected ShootAtPlayerInRange mShootAtPlayerInRange;
	protected Transform target, enemy;

	public float rangeToRun;
	protected float distance;
	public float range;

	public float RANGE_Y;
	public float distanceY;
	/// <summary>
	/// actualSEE is the sign the enemy faces, while distanceDirection and actualDirection are the
	/// target's side (+1 when the target is to the left, since distance is own x minus target x). A
	/// melee attack starts only when actualSEE equals distanceDirection.
	/// </summary>
	public float actualDirection, actualSEE, distanceDirection;

	protected float myVelocity, myXscale;
	public bool isJumpingENEMY, isSHOOTER, isFastAttack, changeFACE;
	protected Rigidbody2D rigidBody;
	protected const string BossObstacles = "BossObstacles";
	protected const string Speed = "Speed";
	protected const string Platform = "Platform";
	protected const string Fire = "Fire";
	protected const string Attack = "Attack";
	protected const string FastAttack = "FastAttack";
	protected const string Shoot = "Shoot";
	private Vector3 theScale, enemyScale;

	public float moveSPEED = 20, maxSPEED = 20;

	public float superJumpForce = 1500;
	public float rangeToAttack = 40;
	public float rangeToShoot = 20;
	public float TimeResetAttack = 1.5f;
	public float TIME_TO_REVERSE_FACE = 1.35f;
	public float timeToFire = 3, timeToFIRSTFire = 0.5f;
	protected float velocityForAttack = 2;
	protected bool canShoot = true;
	public bool isFirstFire = true;
	protected IEnumerator handleShooter, oldReverseFace, oldOnResetAttack, oldJump;

	void Start () {
		// TARGET may not exist yet when Start runs; the exception is swallowed and FixedUpdate
		// keeps polling while target is null.
		try {
			target = ExecutorSingleton.Instance.TARGET.transform;
		} catch (Exception) {

		}
		anim = GetComponent <Animator> ();
		rigidBody = GetComponent <Rigidbody2D> ();
		// Starts beyond every threshold until FixedUpdate measures the real distance.
		range = 2000;
		myVelocity = moveSPEED;
		mAudio = GetComponent <AudioSource> ();
		myXscale = transform.localScale.x;
		// Motion is opposite to the x scale sign: a scale of +1 moves left at myVelocity.
		rigidBody.velocity = new Vector2 (-transform.localScale.x * myVelocity, rigidBody.velocity.y);
		anim.SetFloat (Speed, 1);
		if (isSHOOTER) {
			mShootAtPlayerInRange = GetComponent<ShootAtPlayerInRange> ();
		}
		setParent ();
	}

	public void onEnemyActionDoing () {
		if (range <= rangeToRun && !isAttackState) {
			onRunning ();
		}
		// A pending shot is cancelled and its flags reset so the melee attack can take over from
		// the shooting coroutine.
		if (range <= rangeToAttack && !isAttackState && actualSEE == distanceDirection) {
			if (handleShooter != null) {
				StopCoroutine (handleShooter);
				isAttackState = false;
				isFirstFire = false;
				canShoot = true;
			}
			randomAttack ();
		}
	}

	protected void onShoot () {
		if (canShoot) {
			canShoot = false;
			theScale = transform.localScale;
			// The target may never have come within rangeToRun, so distance is measured here.
			distance = transform.position.x - target.position.x;
			// Faces the target before firing; Mathf.Sign returns 1 for zero, so a target at the
			// same x counts as being on the left.
			theScale.x = Mathf.Sign (distance);
			transform.localScale = theScale;
			actualSEE = theScale.x;
			// The first shot after entering shooting range waits only timeToFIRSTFire (0.5 s by
			// default) instead of timeToFire (3 s).
			if (isFirstFire) {
				handleShooter = handleFireFIRST ();
				StartCoroutine (handleShooter);
			} else {
				handleShooter = handleFire ();
				StartCoroutine (handleShooter);
			}
		}
	}

	/// <summary>
	/// Holds the enemy still for timeToFire, fires once through ShootAtPlayerInRange, then releases
	/// canShoot and isAttackState so onShoot can begin the next cycle.
	/// </summary>
	protected IEnumerator handleFire () {
		isAttackState = true;
		anim.SetFloat (Speed, 0);
		yield return new  WaitForSeconds (timeToFire);
		anim.SetTrigger (Shoot);
		mShootAtPlayerInRange.Fire ();
		canShoot = true;
		isAttackState = false;
	}

	protected IEnumerator handleFireFIRST () {
		isAttackState = true;
		anim.SetFloat (Speed, 0);
		yield return new  WaitForSeconds (timeToFIRSTFire);
		anim.SetTrigger (Shoot);
		mShootAtPlayerInRange.Fire ();
		canShoot = true;
		isAttackState = false;
		isFirstFire = false;
	}

	/// <summary>
	/// iCanJump stays false during the 0.85 s wind-up so FixedUpdate cannot queue another jump;
	/// superJumpForce is then applied upward.
	/// </summary>
	protected IEnumerator Jump () {
		iCanJump = false;
		yield return new WaitForSeconds (0.85f);
		rigidBody.AddForce (new Vector2 (0, superJumpForce));
		iCanJump = true;
	}

	void onJumping () {
		if (oldJump != null) {
			StopCoroutine (oldJump);
			oldJump = Jump ();
			StartCoroutine (oldJump);
		} else {
			oldJump = Jump ();
			StartCoroutine (oldJump);
		}
	}

	void onRunning () {
		if (!isAttackState) {
			anim.SetFloat (Speed, 1);
			rigidBody.velocity = new Vector2 (-transform.localScale.x * myVelocity, rigidBody.velocity.y);
		}
	}

	/// <summary>
	/// Velocity is left unchanged here; the next onRunning call moves the enemy the other way.
	/// </summary>
	public override void Flip () {
		enemyScale = transform.localScale;
		enemyScale.x *= -1;
		transform.localScale = enemyScale;
		actualSEE = Mathf.Sign (transform.localScale.x);
	}

	void FixedUpdate () {
		// isFoundGround is cleared by EnemyGroundCheck when ground contact ends; with no vertical
		// speed the enemy turns around, except while attacking.
		if (!isFoundGround) {
			if (rigidBody.velocity.y == 0 && !isAttackState) {
				Flip ();
			}
		}
		if (target != null) {
			// Three distance bands. Within rangeToRun it chases and attacks; between rangeToRun
			// and rangeToShoot a shooter fires; otherwise any shot is cancelled and it runs. With
			// rangeToRun 10 and rangeToShoot 20, a range of 15 fires, and a range of 25 runs and
			// resets isFirstFire for the next approach.
			range = Vector2.Distance (transform.position, target.position);
			if (range <= rangeToRun) {
				checkRangeY ();
				onDoFixedUpdate ();
			} else if (isSHOOTER && range >= rangeToRun && range <= rangeToShoot) {
				onShoot ();
			} else {
				if (handleShooter != null) {
					StopCoroutine (handleShooter);
					isAttackState = false;
					isFirstFire = false;
					canShoot = true;
				}
				onRunning ();
				isFirstFire = true;
			}
			if (isJumpingENEMY) {
				if (rigidBody.velocity.y == 0 && iCanJump) {
					onJumping ();
				}
			}
		} else {
			// With no target the enemy stops and polls the singleton each step until a target
			// appears.
			if (rigidBody.velocity.x != 0) {
				rigidBody.velocity = new Vector2 (0, 0);
				anim.SetFloat (Speed, 0);
			}
			try {
				if (ExecutorSingleton.Instance.TARGET != null) {
					target = ExecutorSingleton.Instance.TARGET.transform;
				}
			} catch (Exception) { }	
		}
	}

	/// <summary>
	/// Refreshes the target's side before onEnemyActionDoing reads distanceDirection. The enemy
	/// turns only when RANGE_Y, set by checkRangeY just before, is at most 7.5, and changeFACE
	/// allows one delayed turn pending at a time.
	/// </summary>
	public void onDoFixedUpdate () {
		distance = transform.position.x - target.position.x;
		distanceDirection = Mathf.Sign (distance);
		actualDirection = Mathf.Sign (distance);
		onEnemyActionDoing ();
		if (RANGE_Y <= 7.5f) {
			theScale = transform.localScale;
			if (!isAttackState && actualDirection != actualSEE && !changeFACE) {
				changeFACE = true;
				if (oldReverseFace != null) {
					StopCoroutine (oldReverseFace);
					oldReverseFace = reverseFace ();
					StartCoroutine (oldReverseFace);
				} else {
					oldReverseFace = reverseFace ();
					StartCoroutine (oldReverseFace);
				}
			}
		}
	}

	public void checkRangeY () {
		if (target != null) {
			distanceY = transform.position.y - target.position.y;
			RANGE_Y = Mathf.Abs (distanceY);
		}
	}

	protected IEnumerator reverseFace () {
		yield return new WaitForSeconds (TIME_TO_REVERSE_FACE);
		// distance is read after the delay, so the enemy faces where the target is then, at the
		// starting scale's magnitude.
		theScale.x = Mathf.Sign (distance) * Mathf.Abs (myXscale);
		transform.localScale = theScale;
		actualSEE = Mathf.Sign (transform.localScale.x);
		changeFACE = false;
	}

	/// <summary>
	/// Locks isAttackState, stops horizontal motion and drops myVelocity to velocityForAttack. It
	/// fires FastAttack, or Attack plus a random index (Attack2 for index 2), then restarts
	/// onResetAttack, which after TimeResetAttack clears the lock and restores moveSPEED.
	/// </summary>
	public void randomAttack () {
		isAttackState = true;
		myVelocity = velocityForAttack;
		anim.SetFloat (Speed, 0);
		rigidBody.velocity = new Vector2 (0, rigidBody.velocity.y);
		int randomAttack = RandomManager.randomAIAttack (nEnemyAttacks);
		if (isFastAttack) {
			anim.SetTrigger (FastAttack);
		} else {
			anim.SetTrigger (Attack + randomAttack);
		}
		if (oldOnResetAttack != null) {
			StopCoroutine (oldOnResetAttack);
			oldOnResetAttack = onResetAttack ();
			StartCoroutine (oldOnResetAttack);
		} else {
			oldOnResetAttack = onResetAttack ();
			StartCoroutine (oldOnResetAttack);
		}
	}

	protected IEnumerator onResetAttack () {
		yield return new WaitForSeconds (TimeResetAttack);
		isAttackState = false;
		myVelocity = moveSPEED;
	}
}

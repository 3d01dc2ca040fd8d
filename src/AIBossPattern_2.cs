/*
 * Runs the same chase-and-attack loop as a 2D boss, with three timed patterns mixing melee swings,
 * jumps, back-dodges and shots from ShootAtPlayerInRange. FixedUpdate measures range and side,
 * schedules a delayed turn and calls onEnemyActionDoing, which runs, triggers the fall attack or
 * picks a pattern. Hitting an obstacle turns the boss and swaps whatever pattern is running for a
 * short dash. During that dash STOP_ALL suspends the loop, and endOfPatter keeps a new pattern
 * from starting until the dash coroutine finishes.
 */
using System.Collections;
using CalveLin;
using UnityEngine;

public class AIBossPattern_2 : AIEnemy
{
	public float actualSEE;

	public bool changeFACE;

	private IEnumerator oldReverseFace;

	private IEnumerator PATTERNS;

	private const string IDLE = "idle";

	public string IDLE2 = "idle2";

	public string IDLE3 = "idle3";

	public string ATTACK1 = "Attack1";

	public string ATTACK2 = "Attack2";

	public string FIRE_ATTACK = "Fire";

	public string ATTACK4 = "Attack4";

	private const string BackDodge = "BackDodge";

	public bool endOfPatter = true;

	public Color COLOR_SLASH;

	public SpriteRenderer[] slashes;

	public float vSpeed;

	public float moveSPEED = 20f;

	public float superJumpForce = 1500f;

	private bool isInIDLE;

	public float rangeToAttack = 40f;

	private bool attackOnFall;

	public Transform target;

	private Transform enemy;

	public bool STOP_ALL;

	public MovingPattern mMovingPattern;

	public int nEnemyAttacks;

	public float rangeToRun;

	private float distance;

	private float horizontal;

	private float range;

	public float actualDirection;

	public Rigidbody2D mRigidBody;

	private Vector3 theScale;

	private const string Speed = "Speed";

	private const string strVSpeed = "vSpeed";

	private const string Dash = "Dash";

	private const string Attack = "Attack";

	private const string FallAttack = "FallAttack";

	private void Start()
	{
		if (ExecutorSingleton.Instance.TARGET != null)
		{
			target = ExecutorSingleton.Instance.TARGET.transform;
		}
		anim = GetComponent<Animator>();
		mRigidBody = GetComponent<Rigidbody2D>();
		range = 2000f;
		if (mMovingPattern == null)
		{
			STOP_ALL = false;
		}
		else
		{
			mMovingPattern.enabled = false;
		}
		foreach (SpriteRenderer slash in slashes)
		{
			slash.color = COLOR_SLASH;
		}
		// Seeding actualSEE with the real facing means the first step schedules a turn only if the
		// target is on the other side.
		actualSEE = transform.localScale.x;
	}

	private void OnEnable()
	{
		// OnEnable runs before Start on first activation, so mRigidBody must already be set in the
		// inspector.
		mRigidBody.velocity = new Vector2(0f, 0f);
		theScale = transform.localScale;
	}

	/// <summary>
	/// Cancels the pattern, clears the flags, plays idle once, stops horizontal motion and retries
	/// the singleton; finding a target clears isInIDLE so a later loss plays idle again.
	/// </summary>
	private void stopBoss()
	{
		if (PATTERNS != null)
		{
			StopCoroutine(PATTERNS);
			endOfPatter = true;
		}
		STOP_ALL = false;
		isAttackState = false;
		if (!isInIDLE)
		{
			anim.Play(IDLE);
			isInIDLE = true;
		}
		mRigidBody.velocity = new Vector2(0f, mRigidBody.velocity.y);
		if (ExecutorSingleton.Instance.TARGET != null)
		{
			target = ExecutorSingleton.Instance.TARGET.transform;
			isInIDLE = false;
		}
	}

	public bool isNoReverseface;

	private void Jump()
	{
		// -scale.x points at the target, so scale.x 1 gives a force of (-900, superJumpForce).
		mRigidBody.AddForce(new Vector2(900f * -transform.localScale.x, superJumpForce));
	}

	private void RunToPlayer()
	{
		if (!isNoReverseface)
		{
			mRigidBody.velocity = new Vector2(-transform.localScale.x * moveSPEED, mRigidBody.velocity.y);
		}
	}

	private void FixedUpdate()
	{
		if (!STOP_ALL)
		{
			if (target != null)
			{
				// The Animator values are fed only while a target exists.
				horizontal = mRigidBody.velocity.x;
				horizontal = Mathf.Clamp(horizontal, -1f, 1f);
				vSpeed = mRigidBody.velocity.y;
				anim.SetFloat(Speed, Mathf.Abs(horizontal));
				anim.SetFloat(strVSpeed, vSpeed);
				range = Vector2.Distance(transform.position, target.position);
				distance = transform.position.x - target.position.x;
				theScale = transform.localScale;
				// Example: boss at x 10 and target at x 4 give actualDirection 1; with actualSEE
				// -1 a turn is scheduled.
				actualDirection = Mathf.Sign(distance);
				if (actualDirection != actualSEE && !isNoReverseface && !changeFACE)
				{
					changeFACE = true;
					if (oldReverseFace != null)
					{
						StopCoroutine(oldReverseFace);
						oldReverseFace = reverseFace();
						StartCoroutine(oldReverseFace);
					}
					else
					{
						oldReverseFace = reverseFace();
						StartCoroutine(oldReverseFace);
					}
				}
				onEnemyActionDoing();
			}
			else
			{
				stopBoss();
			}
		}
		else if (target == null)
		{
			stopBoss();
		}
	}

	private IEnumerator reverseFace()
	{
		// The side used is the distance at the end of the wait, not at scheduling.
		yield return new WaitForSeconds(0.5f);
		if (!isNoReverseface)
		{
			theScale.x = Mathf.Sign(distance);
			transform.localScale = theScale;
			actualSEE = transform.localScale.x;
		}
		changeFACE = false;
	}

	public void randomAttack()
	{
		if (!endOfPatter)
		{
			return;
		}
		endOfPatter = false;
		// Only 1 to 3 start a pattern; any other value starts nothing and leaves endOfPatter
		// false.
		switch (RandomManager.randomAIAttack(nEnemyAttacks))
		{
		case 1:
		{
			PATTERNS = PATTERN1();
			StartCoroutine(PATTERNS);
			break;
		}
		case 2:
		{
			PATTERNS = PATTERN2();
			StartCoroutine(PATTERNS);
			break;
		}
		case 3:
		{
			PATTERNS = PATTERN3();
			StartCoroutine(PATTERNS);
			break;
		}
		}
	}

	/// <summary>
	/// isAttackState stays true throughout, so the boss never runs between moves; the pattern lasts
	/// about 9.5 s.
	/// </summary>
	private IEnumerator PATTERN1()
	{
		isAttackState = true;
		Jump();
		yield return new WaitForSeconds(0.8f);
		anim.Play(IDLE);
		yield return new WaitForSeconds(0.5f);
		isNoReverseface = true;
		anim.Play(ATTACK2);
		yield return new WaitForSeconds(1.65f);
		isNoReverseface = false;
		anim.Play(IDLE);
		yield return new WaitForSeconds(0.4f);
		Jump();
		yield return new WaitForSeconds(0.9f);
		anim.Play(IDLE);
		yield return new WaitForSeconds(0.45f);
		isNoReverseface = true;
		anim.Play(ATTACK1);
		yield return new WaitForSeconds(1.65f);
		isNoReverseface = false;
		anim.Play(IDLE);
		yield return new WaitForSeconds(0.4f);
		Dodge();
		yield return new WaitForSeconds(0.45f);
		anim.Play(FIRE_ATTACK);
		yield return new WaitForSeconds(0.45f);
		// The shot comes 0.9 s after the dodge began.
		GetComponent<ShootAtPlayerInRange>().Fire();
		yield return new WaitForSeconds(1.2f);
		anim.Play(IDLE);
		mAudio.PlayOneShot(voiceClips[0]);
		yield return new WaitForSeconds(0.65f);
		isAttackState = false;
		endOfPatter = true;
	}

	private IEnumerator PATTERN2()
	{
		isAttackState = true;
		isNoReverseface = true;
		anim.Play(ATTACK1);
		yield return new WaitForSeconds(1.6f);
		isNoReverseface = false;
		yield return new WaitForSeconds(0.65f);
		isNoReverseface = true;
		anim.Play(ATTACK4);
		yield return new WaitForSeconds(1.75f);
		isNoReverseface = false;
		Dodge();
		yield return new WaitForSeconds(0.35f);
		anim.Play(IDLE);
		mAudio.PlayOneShot(voiceClips[0]);
		yield return new WaitForSeconds(0.7f);
		Jump();
		// For 0.9 s a fall at vSpeed -30 or faster triggers the fall attack.
		attackOnFall = true;
		yield return new WaitForSeconds(0.9f);
		attackOnFall = false;
		yield return new WaitForSeconds(0.65f);
		anim.Play(IDLE);
		mAudio.PlayOneShot(voiceClips[0]);
		yield return new WaitForSeconds(0.65f);
		isAttackState = false;
		endOfPatter = true;
	}

	/// <summary>
	/// Ends with a dodge-and-fire sequence that shoots three times.
	/// </summary>
	private IEnumerator PATTERN3()
	{
		isAttackState = true;
		Jump();
		yield return new WaitForSeconds(1f);
		isNoReverseface = true;
		anim.Play(ATTACK1);
		yield return new WaitForSeconds(1.65f);
		isNoReverseface = false;
		anim.Play(IDLE);
		yield return new WaitForSeconds(0.5f);
		Jump();
		yield return new WaitForSeconds(0.65f);
		anim.Play(IDLE);
		yield return new WaitForSeconds(0.55f);
		isNoReverseface = true;
		anim.Play(ATTACK1);
		yield return new WaitForSeconds(1.65f);
		isNoReverseface = false;
		Dodge();
		yield return new WaitForSeconds(0.45f);
		anim.Play(FIRE_ATTACK);
		yield return new WaitForSeconds(0.65f);
		GetComponent<ShootAtPlayerInRange>().Fire();
		yield return new WaitForSeconds(0.35f);
		Dodge();
		yield return new WaitForSeconds(0.45f);
		anim.Play(FIRE_ATTACK);
		yield return new WaitForSeconds(0.45f);
		GetComponent<ShootAtPlayerInRange>().Fire();
		yield return new WaitForSeconds(0.75f);
		GetComponent<ShootAtPlayerInRange>().Fire();
		yield return new WaitForSeconds(0.8f);
		anim.Play(IDLE);
		mAudio.PlayOneShot(voiceClips[0]);
		yield return new WaitForSeconds(0.65f);
		isAttackState = false;
		endOfPatter = true;
	}

	private void Dodge()
	{
		// Moves away from the target at 2 × moveSPEED, 40 with the default 20; the test needs
		// scale.x to be exactly -1, as reverseFace writes it.
		if (transform.localScale.x == -1f)
		{
			anim.Play(BackDodge);
			mRigidBody.velocity = Vector2.left * moveSPEED * 2f;
			resetDodge();
		}
		else
		{
			anim.Play(BackDodge);
			mRigidBody.velocity = Vector2.right * moveSPEED * 2f;
			resetDodge();
		}
	}

	private void onDashCenterGO()
	{
		// Dashes the way the boss faces, at 3 × moveSPEED; after the Flip in onObstacleHit that is
		// the reverse of its facing before the hit.
		if (transform.localScale.x == 1f)
		{
			anim.Play(Dash);
			mRigidBody.velocity = Vector2.left * moveSPEED * 3f;
			resetDodge();
		}
		else
		{
			anim.Play(Dash);
			mRigidBody.velocity = Vector2.right * moveSPEED * 3f;
			resetDodge();
		}
	}

	private void resetDodge()
	{
		StartCoroutine(resetKinematics());
	}

	public void onEnemyActionDoing()
	{
		// Running happens for a range in (rangeToAttack, rangeToRun] when no attack is in
		// progress.
		if (range <= rangeToRun && range > rangeToAttack && !isAttackState)
		{
			RunToPlayer();
		}
		if (vSpeed <= -30f && attackOnFall && !FlagOnFall)
		{
			// Setting FlagOnFall first stops later steps of the same fall from replaying the fall
			// attack.
			FlagOnFall = true;
			onFallAttack();
		}
		if (range <= rangeToAttack && !isAttackState)
		{
			randomAttack();
		}
	}

	public void onFallAttack()
	{
		anim.Play(FallAttack);
		// voiceClips needs at least three entries for this index.
		mAudio.PlayOneShot(voiceClips[2]);
	}

	private void falseKinematics()
	{
		mRigidBody.isKinematic = false;
	}

	/// <summary>
	/// For 0.1 s the body stays dynamic, then it is kinematic for 0.1 s, then dynamic again.
	/// </summary>
	private IEnumerator resetKinematics()
	{
		yield return new WaitForSeconds(0.1f);
		mRigidBody.isKinematic = true;
		yield return new WaitForSeconds(0.1f);
		mRigidBody.isKinematic = false;
	}

	public override void onObstacleHit()
	{
		base.onObstacleHit();
		// Meeting an obstacle always turns the boss, then cancels the running pattern and replaces it
		// with the dash.
		Flip();
		if (PATTERNS != null)
		{
			StopCoroutine(PATTERNS);
		}
		PATTERNS = PATTERN_DASH();
		// Clearing endOfPatter keeps randomAttack from starting a pattern over the dash.
		endOfPatter = false;
		StartCoroutine(PATTERNS);
	}

	private IEnumerator PATTERN_DASH()
	{
		// STOP_ALL keeps FixedUpdate from scheduling turns or running, either of which could
		// overwrite the dash.
		STOP_ALL = true;
		isAttackState = true;
		onDashCenterGO();
		yield return new WaitForSeconds(0.65f);
		isAttackState = false;
		STOP_ALL = false;
		anim.Play(IDLE);
		mAudio.PlayOneShot(voiceClips[0]);
		// randomAttack stays blocked another 0.6 s after the loop resumes, 1.25 s in all.
		yield return new WaitForSeconds(0.6f);
		endOfPatter = true;
	}

	public override void Flip()
	{
		// Flip leaves actualSEE unchanged, so the facing check in FixedUpdate does not register
		// this turn.
		theScale = transform.localScale;
		theScale.x *= -1f;
		transform.localScale = theScale;
	}
}

/*
 * Drives a 2D melee boss that turns toward a target taken from ExecutorSingleton. It runs at the
 * target inside one distance band and, inside a closer one, starts one randomly chosen timed
 * attack coroutine at a time. FixedUpdate is the hub: each physics step it measures range and
 * side, schedules a delayed turn, feeds the Animator and hands off through EnemyPlay to
 * onEnemyActionDoing. The patterns talk to that loop through shared flags: isAttackState blocks
 * running and new attacks, isNoReverseface freezes facing and running, endOfPatter gates the next
 * pattern, and STOP_ALL suspends the loop during the dash.
 */
using System.Collections;
using CalveLin;
using UnityEngine;

public class AIBossPattern : AIEnemy
{
	/// <summary>
	/// Facing last applied by reverseFace, as 1 or -1; FixedUpdate compares it with actualDirection
	/// to decide whether a turn is due.
	/// </summary>
	public float actualSEE;

	/// <summary>
	/// True while a reverseFace is waiting, so only one turn is scheduled at a time.
	/// </summary>
	public bool changeFACE;

	private IEnumerator oldReverseFace;

	/// <summary>
	/// The running attack pattern, kept so stopBoss can stop it.
	/// </summary>
	private IEnumerator PATTERNS;

	private const string IDLE = "idle";

	public string IDLE2 = "idle2";

	public string IDLE3 = "idle3";

	public string ATTACK1 = "Attack1";

	public string ATTACK2 = "Attack2";

	public string ATTACK3 = "Attack3";

	public string ATTACK4 = "Attack4";

	public string FIRE_ATTACK = "Fire";

	private const string BackDodge = "BackDodge";

	/// <summary>
	/// True when no pattern runs; randomAttack returns at once while it is false.
	/// </summary>
	public bool endOfPatter = true;

	public Color COLOR_SLASH;

	public SpriteRenderer[] slashes;

	public float vSpeed;

	public float timeToDash = 6f;

	public float moveSPEED = 20f;

	public float attackDASHSPEED = 45f;

	public float superJumpForce = 1500f;

	/// <summary>
	/// Set only inside PATTERN4, where it keeps onObstacleHit from flipping the boss.
	/// </summary>
	private bool isInFiring;

	private bool isInIDLE;

	public float rangeToAttack = 40f;

	/// <summary>
	/// Opens a 0.9 s window after a jump in which a fast fall triggers the fall attack.
	/// </summary>
	private bool attackOnFall;

	public Transform target;

	private Transform enemy;

	/// <summary>
	/// While true, FixedUpdate skips facing, Animator updates and the AI step, and only holds the
	/// dash velocity if isDashDamage is set.
	/// </summary>
	public bool STOP_ALL;

	private bool isDashDamage;

	public MovingPattern mMovingPattern;

	public int nEnemyAttacks;

	public bool isFIRING;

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
		// Starting at 2000 keeps the boss from running or attacking before the first FixedUpdate
		// measures the real distance, as long as both thresholds are below it.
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
	}

	private void OnEnable()
	{
		// OnEnable runs before Start on first activation, so at that point mRigidBody must already
		// be set in the inspector.
		mRigidBody.velocity = new Vector2(0f, 0f);
		theScale = transform.localScale;
	}

	/// <summary>
	/// Without a target the boss plays idle every step and keeps asking the singleton for one.
	/// </summary>
	private void EnemyPlay()
	{
		if (target != null)
		{
			onEnemyActionDoing();
		}
		else
		{
			anim.Play(IDLE);
			if (ExecutorSingleton.Instance.TARGET != null)
			{
				target = ExecutorSingleton.Instance.TARGET.transform;
			}
		}
	}

	public bool isNoReverseface;

	private void Jump()
	{
		// A positive scale.x means the boss stands right of the target (see reverseFace), so
		// -scale.x points at it; scale.x 1 gives a force of (-900, superJumpForce).
		mRigidBody.AddForce(new Vector2(900f * -transform.localScale.x, superJumpForce));
	}

	private void RunToPlayer()
	{
		if (!isNoReverseface)
		{
			// Only horizontal velocity is replaced; the vertical part from gravity and jumps is
			// kept.
			mRigidBody.velocity = new Vector2(-transform.localScale.x * moveSPEED, mRigidBody.velocity.y);
		}
	}

	public override void Flip()
	{
		// Flip leaves actualSEE unchanged, so the facing check in FixedUpdate does not register
		// this turn.
		theScale = transform.localScale;
		theScale.x *= -1f;
		transform.localScale = theScale;
	}

	private void FixedUpdate()
	{
		if (!STOP_ALL)
		{
			if (target != null)
			{
				// Example: boss at x 10 and target at x 4 give distance 6 and actualDirection 1;
				// if actualSEE is -1 and no flag blocks, reverseFace is scheduled.
				range = Vector2.Distance(transform.position, target.position);
				distance = transform.position.x - target.position.x;
				theScale = transform.localScale;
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
			}
			else
			{
				stopBoss();
			}
			horizontal = mRigidBody.velocity.x;
			// Clamping to [-1, 1] keeps the Animator's Speed value between 0 and 1 whatever the
			// run speed.
			horizontal = Mathf.Clamp(horizontal, -1f, 1f);
			vSpeed = mRigidBody.velocity.y;
			anim.SetFloat(Speed, Mathf.Abs(horizontal));
			anim.SetFloat(strVSpeed, vSpeed);
			EnemyPlay();
		}
		else if (isDashDamage)
		{
			// The dash velocity is reapplied every step, so it holds for the whole of
			// onDashATTACK.
			mRigidBody.velocity = new Vector2(-transform.localScale.x * attackDASHSPEED, mRigidBody.velocity.y);
		}
		if (target == null)
		{
			stopBoss();
		}
	}

	/// <summary>
	/// Cancels the pattern, clears the attack flags, plays idle once, stops horizontal motion and
	/// retries the singleton; isInIDLE is cleared again once a target is found, so a later loss
	/// plays idle again.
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

	private IEnumerator reverseFace()
	{
		// The wait, together with changeFACE, keeps the boss from turning the instant the target
		// crosses; the side used is the distance at the end of the wait.
		yield return new WaitForSeconds(0.5f);
		if (!isNoReverseface)
		{
			// Writes exactly 1 or -1, the values Dodge compares against.
			theScale.x = Mathf.Sign(distance);
			transform.localScale = theScale;
			actualSEE = transform.localScale.x;
		}
		changeFACE = false;
	}

	private IEnumerator onDashATTACK()
	{
		STOP_ALL = true;
		isDashDamage = true;
		anim.Play(Dash);
		// While STOP_ALL and isDashDamage are set, FixedUpdate keeps pushing the boss at
		// attackDASHSPEED.
		yield return new WaitForSeconds(timeToDash);
		isDashDamage = false;
		STOP_ALL = false;
		anim.Play(IDLE);
	}

	public void randomAttack()
	{
		if (!endOfPatter)
		{
			return;
		}
		endOfPatter = false;
		// Only 1 to 4 start a pattern; any other value starts nothing and leaves endOfPatter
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
		case 4:
		{
			PATTERNS = PATTERN4();
			StartCoroutine(PATTERNS);
			break;
		}
		}
	}

	/// <summary>
	/// Three attacks split by jumps, about 8.65 s in all; isAttackState is cleared between them, so
	/// the boss may run at the target in the gaps while endOfPatter still blocks a new pattern.
	/// </summary>
	private IEnumerator PATTERN1()
	{
		isAttackState = true;
		isNoReverseface = true;
		anim.Play(ATTACK1);
		yield return new WaitForSeconds(1.65f);
		isNoReverseface = false;
		isAttackState = false;
		anim.Play(IDLE);
		yield return new WaitForSeconds(0.25f);
		Jump();
		yield return new WaitForSeconds(0.7f);
		isAttackState = true;
		isNoReverseface = true;
		anim.Play(ATTACK4);
		yield return new WaitForSeconds(1.75f);
		anim.Play(IDLE);
		yield return new WaitForSeconds(0.3f);
		isNoReverseface = false;
		Jump();
		yield return new WaitForSeconds(0.7f);
		isAttackState = false;
		anim.Play(IDLE);
		yield return new WaitForSeconds(0.7f);
		isAttackState = true;
		isNoReverseface = true;
		anim.Play(ATTACK3);
		yield return new WaitForSeconds(1.65f);
		isNoReverseface = false;
		isAttackState = false;
		anim.Play(IDLE);
		yield return new WaitForSeconds(0.25f);
		Jump();
		yield return new WaitForSeconds(0.7f);
		endOfPatter = true;
	}

	private IEnumerator PATTERN2()
	{
		isAttackState = true;
		anim.Play(IDLE3);
		mAudio.PlayOneShot(voiceClips[1]);
		yield return new WaitForSeconds(0.75f);
		StartCoroutine(onDashATTACK());
		// Waiting the same timeToDash makes the jump follow right as the dash ends.
		yield return new WaitForSeconds(timeToDash);
		Jump();
		attackOnFall = true;
		yield return new WaitForSeconds(0.9f);
		attackOnFall = false;
		yield return new WaitForSeconds(2f);
		anim.Play(IDLE);
		mAudio.PlayOneShot(voiceClips[0]);
		yield return new WaitForSeconds(0.5f);
		isAttackState = true;
		isNoReverseface = true;
		anim.Play(ATTACK1);
		yield return new WaitForSeconds(1.65f);
		isNoReverseface = false;
		isAttackState = false;
		anim.Play(IDLE);
		yield return new WaitForSeconds(0.25f);
		Jump();
		yield return new WaitForSeconds(0.7f);
		isAttackState = true;
		isNoReverseface = true;
		anim.Play(ATTACK4);
		yield return new WaitForSeconds(1.75f);
		isNoReverseface = false;
		isAttackState = false;
		anim.Play(IDLE);
		yield return new WaitForSeconds(0.3f);
		Jump();
		yield return new WaitForSeconds(0.7f);
		anim.Play(IDLE2);
		mAudio.PlayOneShot(voiceClips[1]);
		yield return new WaitForSeconds(1.1f);
		isAttackState = false;
		endOfPatter = true;
	}

	private IEnumerator PATTERN3()
	{
		isAttackState = true;
		Jump();
		attackOnFall = true;
		yield return new WaitForSeconds(0.9f);
		attackOnFall = false;
		yield return new WaitForSeconds(1.2f);
		anim.Play(IDLE);
		yield return new WaitForSeconds(0.25f);
		Jump();
		yield return new WaitForSeconds(0.65f);
		anim.Play(IDLE);
		mAudio.PlayOneShot(voiceClips[0]);
		yield return new WaitForSeconds(0.45f);
		isAttackState = false;
		endOfPatter = true;
	}

	/// <summary>
	/// Dodges away, shoots 1.1 s later and frees the next pattern after 2.6 s.
	/// </summary>
	private IEnumerator PATTERN4()
	{
		isAttackState = true;
		Dodge();
		isInFiring = true;
		yield return new WaitForSeconds(0.45f);
		anim.Play(FIRE_ATTACK);
		yield return new WaitForSeconds(0.65f);
		fireFire();
		yield return new WaitForSeconds(0.8f);
		isInFiring = false;
		anim.Play(IDLE);
		mAudio.PlayOneShot(voiceClips[0]);
		yield return new WaitForSeconds(0.7f);
		isAttackState = false;
		endOfPatter = true;
	}

	private void Dodge()
	{
		// Moves away from the target: scale.x -1 means the boss is left of it, so it goes left at
		// 3.2 × moveSPEED, 64 with the default 20.
		if (transform.localScale.x == -1f)
		{
			anim.Play(BackDodge);
			mRigidBody.velocity = Vector2.left * moveSPEED * 3.2f;
			resetDodge();
		}
		else
		{
			anim.Play(BackDodge);
			mRigidBody.velocity = Vector2.right * moveSPEED * 3.2f;
			resetDodge();
		}
	}

	public void fireFire()
	{
		GetComponent<ShootAtPlayerInRange>().Fire();
	}

	private void resetDodge()
	{
		StartCoroutine(resetKinematics());
	}

	public void onEnemyActionDoing()
	{
		// Running happens for a range in (rangeToAttack, rangeToRun]; with 40 and 100, a range of
		// 60 runs and 40 attacks.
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
	/// For 0.12 s after a dodge the body stays dynamic, then it is kinematic for 0.12 s, then
	/// dynamic again.
	/// </summary>
	private IEnumerator resetKinematics()
	{
		yield return new WaitForSeconds(0.12f);
		mRigidBody.isKinematic = true;
		yield return new WaitForSeconds(0.12f);
		mRigidBody.isKinematic = false;
	}

	public override void onObstacleHit()
	{
		base.onObstacleHit();
		// The boss does not turn at an obstacle during the fire pattern, so the shot goes the way it
		// was aimed.
		if (!isInFiring)
		{
			Flip();
		}
	}
}

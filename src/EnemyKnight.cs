/*
 * Drives a mounted knight that walks at moveSpeed until the target is within startToCatch, then
 * dashes at dashSpeed, turns toward the target after a delay and attacks within rangeToAttack. The
 * rider and horse animators are set separately: the rider's Speed is held during attacks, while
 * the horse's follows walking or dashing. FixedUpdate measures range and horizontal offset each
 * step, and onDoFixedUpdate with the restartable reverseFace and onResetAttack coroutines handles
 * close range.
 */
using UnityEngine;
using CalveLin;
using System.Collections;
using System;

public class EnemyKnight : AIEnemy {
	public Animator KNIGHT_ANIMATOR, HORSE_ANIMATOR;
	private Transform target;
	private IEnumerator oldReverseFace, oldOnResetAttack;
	private float myXscale;
	public float rangeToRun;
	private float distance;
	public float range;

	public float RANGE_Y;
	public float distanceY;
	public float TimeResetAttack = 1.5f, rangeToAttack = 40;
	public float startToCatch = 25;
	public float actualDirection, actualSEE, distanceDirection;
	public float TIME_TO_REVERSE_FACE = 1.35f;

	private Rigidbody2D rigidBody;
	public int minMoveSpeed, maxMoveSpeed;
	public int minDashSpeed, maxDashSpeed;
	private int moveSpeed = 10;
	private int dashSpeed = 15;
	private Vector3 enemyScale;
	private const string BossObstacles = "BossObstacles";
	private const string Speed = "Speed";
	private const string Ground = "Ground";
	private const string Obstacle = "Obstacle";
	private const string water = "water";
	private const string Attack = "Attack";

	void Start () {
		rigidBody = GetComponent <Rigidbody2D> ();
		// Integer Random.Range excludes the upper bound: min 10 and max 15 give 10 to 14.
		moveSpeed = UnityEngine.Random.Range (minMoveSpeed, maxMoveSpeed);
		dashSpeed = UnityEngine.Random.Range (minDashSpeed, maxDashSpeed);
		mAudio = GetComponent <AudioSource> ();
		KNIGHT_ANIMATOR.SetFloat (Speed, 0);
		range = 2000;
		myXscale = transform.localScale.x;

		try {
			target = ExecutorSingleton.Instance.TARGET.transform;
		} catch (Exception) { }

		rigidBody.velocity = new Vector2 (
			-transform.localScale.x * moveSpeed, rigidBody.velocity.y);
		setParent ();
	}

	void OnEnable () {
		try {
			if (KNIGHT_ANIMATOR != null) {
				KNIGHT_ANIMATOR.SetFloat (Speed, 0);
				rigidBody.velocity = new Vector2 (-transform.localScale.x * moveSpeed, rigidBody.velocity.y);
			}
		} catch (Exception) { }
	}

	public override void Flip () {
		enemyScale = transform.localScale;
		enemyScale.x *= -1;
		transform.localScale = enemyScale;
		// Here actualSEE holds the raw x scale, not just its sign.
		actualSEE = transform.localScale.x;
	}

	void FixedUpdate () {
		if (target != null) {
			range = Vector2.Distance (transform.position, target.position);
			distance = transform.position.x - target.position.x;
			distanceDirection = Mathf.Sign (distance);
			if (range <= startToCatch) {
				onDoFixedUpdate ();
			} else {
				onWalking ();
			}
		} else {
			onWalking ();
			try {
				if (ExecutorSingleton.Instance.TARGET != null) {
					target = ExecutorSingleton.Instance.TARGET.transform;
				}
			} catch (Exception) { }
		}
	}

	public void onDoFixedUpdate () {
		onEnemyActionDoing ();
		// RANGE_Y is refreshed only when an attack starts in onEnemyActionDoing, so this gate uses
		// the gap from the latest attack, which is 0 before any attack.
		if (RANGE_Y <= 3) {
			enemyScale = transform.localScale;
			// actualDirection updates at once, so each change of side starts one delayed turn,
			// restarting any pending turn.
			if (actualDirection != Mathf.Sign (distance)) {
				actualDirection = Mathf.Sign (distance);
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

	public void onEnemyActionDoing () {
		if (range <= rangeToRun && RANGE_Y <= 6.5f) {
			onRunning ();
		}
		// Outside rangeToAttack or during an attack the horse keeps dashing; onRunning skips only
		// the rider's Speed while attacking.
		if (range <= rangeToAttack && !isAttackState) {
			checkRangeY ();
			randomAttack ();
		} else {
			onRunning ();
		}
	}

	public void checkRangeY () {
		if (target != null) {
			distanceY = transform.position.y - target.position.y;
			RANGE_Y = Mathf.Abs (distanceY);
		}
	}

	/// <summary>
	/// Trigger colliders tagged BossObstacles turn the knight around.
	/// </summary>
	void OnTriggerEnter2D (Collider2D c) {
		if (c.tag == BossObstacles) {
			Flip ();
		}
	}

	void onRunning () {
		if (!isAttackState) {
			KNIGHT_ANIMATOR.SetFloat (Speed, 1);
		}
		HORSE_ANIMATOR.SetFloat (Speed, 1);
		rigidBody.velocity = new Vector2 (-transform.localScale.x * dashSpeed, rigidBody.velocity.y);
	}

	void onWalking () {
		if (!isAttackState) {
			KNIGHT_ANIMATOR.SetFloat (Speed, 0);
			HORSE_ANIMATOR.SetFloat (Speed, 0);
			rigidBody.velocity = new Vector2 (-transform.localScale.x * moveSpeed, rigidBody.velocity.y);
		}
	}
	
	IEnumerator onResetAttack () {
		yield return new WaitForSeconds (TimeResetAttack);
		isAttackState = false;
	}

	public void randomAttack () {
		isAttackState = true;
		KNIGHT_ANIMATOR.SetTrigger (Attack);
		if (oldOnResetAttack != null) {
			StopCoroutine (oldOnResetAttack);
			oldOnResetAttack = onResetAttack ();
			StartCoroutine (oldOnResetAttack);
		} else {
			oldOnResetAttack = onResetAttack ();
			StartCoroutine (oldOnResetAttack);
		}
	}

	IEnumerator reverseFace () {
		yield return new WaitForSeconds (TIME_TO_REVERSE_FACE);
		// distance is read after TIME_TO_REVERSE_FACE, and the x scale becomes its sign times the
		// starting x scale.
		enemyScale.x = Mathf.Sign (distance) * myXscale;
		transform.localScale = enemyScale;
		actualSEE = transform.localScale.x;
	}
}

/*
 * Moves a simple enemy at a constant speed picked at random between minMoveSpeed and maxMoveSpeed,
 * turning around when it hits an obstacle or loses ground contact. FixedUpdate reapplies velocity
 * every step from the x scale sign, so Flip only has to mirror the scale.
 */
using UnityEngine;

public class EnemyAIStupid : AIEnemy {

	public bool isWaterRunner;
	public float minMoveSpeed, maxMoveSpeed;
	public float minDashSpeed, maxDashSpeed;
	private Rigidbody2D rigidBody;
	private const string BossObstacles = "BossObstacles";
	private const string Speed = "Speed";
	private const string Ground = "Ground";
	private const string Obstacle = "Obstacle";
	private const string water = "water";
	private float moveSpeed = 10;
	private Vector3 enemyScale;

	void Start () {
		if (anim == null) {
			anim = GetComponent <Animator> ();
		}
		rigidBody = GetComponent <Rigidbody2D> ();
		moveSpeed = Random.Range (minMoveSpeed, maxMoveSpeed);
		if (isWaterRunner) {
			anim.SetBool (water, true);
		}
		anim.SetFloat (Speed, 1);
		rigidBody.velocity = new Vector2 (
			-transform.localScale.x * moveSpeed, rigidBody.velocity.y);
		setParent ();
	}

	/// <summary>
	/// OnEnable can run before Start while anim and rigidBody are still null; the check and the
	/// catch cover that, and re-enabling restarts the run.
	/// </summary>
	void OnEnable () {
		try {
			if (anim != null) {
				anim.SetFloat (Speed, 1);
				rigidBody.velocity = new Vector2 (-transform.localScale.x * moveSpeed, rigidBody.velocity.y);
			}
		} catch (System.Exception) {

		}
	}

	public override void Flip () {
		enemyScale = transform.localScale;
		enemyScale.x *= -1;
		transform.localScale = enemyScale;
		rigidBody.velocity = new Vector2 (
			-transform.localScale.x * moveSpeed, rigidBody.velocity.y);
	}

	void FixedUpdate () {
		if (!isFoundGround) {
			if (rigidBody.velocity.y == 0) {
				Flip ();
			}
		}
		rigidBody.velocity = new Vector2 (-transform.localScale.x * moveSpeed, rigidBody.velocity.y);
	}

	void OnCollisionEnter2D (Collision2D c) {
		if (c.gameObject.tag == Obstacle || c.gameObject.tag == BossObstacles) {
			Flip ();
		}
	}
}

/*
 * Launches a spinning ball at the singleton's target and hurts the player it touches. Start solves
 * a launch angle for the fixed speed under gravity. The first FixedUpdate applies that launch, and
 * later steps only keep the spin and the destroy timer. A trigger hit on a Player-tagged collider
 * deals damage, spawns the impact effect and removes the ball.
 */
using UnityEngine;

public class FireCannon : MonoBehaviour
{

	private Rigidbody2D myRigidbody2D;
	public float speed = 40f;
	private float rotationSpeed = 360f;
	public float destroyTime = 8f;
	public GameObject impactEffect;
	public int fireDamage = 15;
	public float HURT_FORCE = 900f;
	public bool isPowerForce = true;
	private float distance;
	private float actualDirection;
	private bool jump;
	private float startPointPosition;
	private const string Player = "Player";
	Transform TARGET;
	// Use this for initialization
	void Start () {
		if (CalveLin.ExecutorSingleton.Instance.TARGET != null) {
			TARGET = CalveLin.ExecutorSingleton.Instance.TARGET.transform;
		}
		myRigidbody2D = GetComponent<Rigidbody2D>();
		if (TARGET != null) {
			// Flips the speed so the ball flies left toward a target behind it.
			if (TARGET.position.x < transform.position.x) {
				speed = -speed;
			}

			x = TARGET.position.x - transform.position.x;
			y = TARGET.position.y - transform.position.y;
			g = myRigidbody2D.gravityScale * 10;

			// This is the discriminant of tan θ = (v² ± √dis)/(g·x), and a negative value means
			// the target is out of reach. E.g. v=40, g=10, x=100, y=0 gives 2,560,000 − 1,000,000
			// = 1,560,000.
			dis = Mathf.Pow(speed, 4) - 2 * speed * speed * g * y - g * g * x * x;
			plusminus = Mathf.Sqrt(dis);
			// The minus root picks the lower, flatter arc.
			dividend = speed * speed - plusminus;
		}




	}
	float Angle;
	float x;
	float y;
	float g;
	float dis;
	float plusminus;
	float dividend;
	float theta;
	float Power = 2400;
	float PowerPlus = 2850;

	void FixedUpdate()
	{
		if(TARGET == null){
			try
			{
			if (CalveLin.ExecutorSingleton.Instance.TARGET != null) {
				TARGET = CalveLin.ExecutorSingleton.Instance.TARGET.transform;
			}
			}
			catch (System.Exception)
			{
			}
		}
		if (!jump)
		{
			jump = true;
			// dis stays 0 when Start found no target, so that case takes the flat launch.
			if (dis > 0)
			{
				myRigidbody2D.AddForce(new Vector2(myRigidbody2D.velocity.x, Power));
				theta = Mathf.Atan(dividend / (g * x));
				myRigidbody2D.velocity = new Vector2(speed * Mathf.Cos(theta), speed * Mathf.Sin(theta));
			}
			else
			{
				myRigidbody2D.AddForce(new Vector2(myRigidbody2D.velocity.x, PowerPlus));
				myRigidbody2D.velocity = new Vector2(speed, myRigidbody2D.velocity.y);
			}
		}

		myRigidbody2D.angularVelocity = rotationSpeed;
		Destroy(gameObject, destroyTime);
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		if(other.tag == Player)
		{
			distance = other.transform.position.x - transform.position.x;
			// This is 1 when the player is level with or right of the ball, else −1, and it is
			// passed to Hurt.
			actualDirection = Mathf.Sign(distance);

				try
				{
				// Exceptions from damage or spawning are swallowed, so the ball is still
				// destroyed; the damage comes first, so a missing effect doesn't skip it.
				CalveLin.ExecutorSingleton.Instance.playerHP.Hurt(fireDamage, HURT_FORCE, isPowerForce, actualDirection);
				Instantiate(impactEffect,transform.position,transform.rotation);
				}
				catch (System.Exception)
				{
				}
			Destroy(gameObject);
		}
	}
}

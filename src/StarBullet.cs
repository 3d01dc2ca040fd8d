using UnityEngine;

/// <summary>
/// A thrown star: it flies straight the way its shooter faces, hurts an enemy (EnemyHP.Hurt) or a
/// duel player other than its shooter (HurtMultiplayer), and is gone on a hit or after LifeTime.
/// </summary>
public class StarBullet : MonoBehaviour {

	public float speed = 20f;
	public float damage = 10f;
	public float damagePOWER = 0f;
	public float HURT_FORCE = 500f;
	public int TYPE_DAMAGE = 1;
	public int TYPE_EFFECT = 0;
	public float LifeTime = 2f;

	private float direction = 1f;
	private Controller2DMultiplayer shooter;
	private const string Enemy = "Enemy";
	private const string Player = "Player";

	public void setLocalX (float localX) {
		direction = Mathf.Sign (localX);
		Vector3 theScale = transform.localScale;
		theScale.x = Mathf.Abs (theScale.x) * direction;
		transform.localScale = theScale;
	}

	public void setPlayer (Controller2DMultiplayer player) {
		shooter = player;
	}

	void Start () {
		Destroy (gameObject, LifeTime);
	}

	void FixedUpdate () {
		Rigidbody2D body = GetComponent<Rigidbody2D> ();
		if (body != null) {
			body.velocity = new Vector2 (speed * direction, 0f);
		} else {
			transform.position += new Vector3 (speed * direction * Time.deltaTime, 0f, 0f);
		}
	}

	void OnTriggerEnter2D (Collider2D col) {
		if (col.tag == Enemy && col.GetComponent<EnemyHP> () != null) {
			col.GetComponent<EnemyHP> ().Hurt (damage, damagePOWER, HURT_FORCE, TYPE_DAMAGE, TYPE_EFFECT, direction);
			Destroy (gameObject);
		} else if (shooter != null && col.tag == Player && col.gameObject != shooter.gameObject && col.GetComponent<PhotonView> () != null) {
			if (shooter.m_PhotonView.isMine) {
				col.GetComponent<PhotonView> ().RPC ("HurtMultiplayer", PhotonTargets.AllBuffered, (int)(damage + damagePOWER), HURT_FORCE, false, direction, PhotonNetwork.player);
			}
			Destroy (gameObject);
		}
	}
}

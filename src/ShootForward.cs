/*
 * Moves a bullet horizontally toward the side where the target stood at spawn, and mutes or plays
 * its sound to match the sound setting. When it touches a Player-tagged collider, it spawns an
 * impact effect, hurts the player through the singleton's playerHP and removes itself.
 */
using UnityEngine;
using CalveLin;
using UnityEngine.SceneManagement;


public class ShootForward : MonoBehaviour {
	public float speed=15f;
	private Rigidbody2D mRigidbody;
	public int fireDamage=20;
	private float RANGE;
	public float HURT_FORCE=900f;
	private Transform TARGET;
	private float distance;
	private float actualDirection;
	private Vector3 theScale;
	private float dir;
	public bool isPowerForce=true;
	public float LifeTime=6f;
	public GameObject impactEffect;
	public AudioSource mAudio;
	private const string Player = "Player";
	// Use this for initialization
	void Start () {
		mRigidbody=GetComponent<Rigidbody2D>();

		try{
			TARGET=ExecutorSingleton.Instance.TARGET.transform;
		}catch(System.Exception ex){}

	
		if(TARGET!=null){
			// A target on the left flips the bullet: speed turns negative and localScale.x is set
			// to exactly -1, replacing its previous magnitude.
			if(TARGET.position.x<transform.position.x){        //enemy in LEFT direction, => mirrored image 
				speed=-speed;
				dir=Mathf.Sign(speed);
				theScale=transform.localScale;
				theScale.x= dir;
				transform.localScale=theScale;
			}
		}
	}

	void Awake(){
		//manage the Audio
		if(mAudio!=null){
			if(SettingsController.Instance.isSoundsEnabled()){
				mAudio.mute=false;
				mAudio.Play();}else{mAudio.mute=true;}
		}
	}

	void FixedUpdate () {
		// Only the x velocity is forced each step; y keeps whatever physics gives it.
		mRigidbody.velocity=new Vector2(speed,mRigidbody.velocity.y);
		Destroy(gameObject,LifeTime);
	}


	void OnTriggerEnter2D(Collider2D other){
		if(other.tag==Player){
			distance=other.transform.position.x-transform.position.x;
			// Knockback direction is the sign of player x minus bullet x; for example, a player at
			// 3 and a bullet at 5 gives -1, and equal x gives 1.
			actualDirection=Mathf.Sign(distance);
			try{
			Instantiate(impactEffect,transform.position,transform.rotation);
			ExecutorSingleton.Instance.playerHP.Hurt(fireDamage,HURT_FORCE,isPowerForce,actualDirection);

			}catch(System.Exception ex){}
			
			// A failure in the effect or the hurt call skips the rest of that block, but the
			// bullet is still destroyed.
			Destroy(gameObject);
		}


		

	}

}

/*
 * Single-player star pickup. While the ControllerPlayer2D holds fewer than three stars, a player
 * touch grants a star, spawns an effect and destroys the pickup; otherwise the star plays its
 * sound and is pushed upward by jumpForce.
 */
using UnityEngine;
using CalveLin;
public class StarObjectsPick : MonoBehaviour {

	private ControllerPlayer2D player;
	private Rigidbody2D mRigidbody;
	public AudioSource mAudio;
	public GameObject effect;
	public float jumpForce=250f;

	private const string Player = "Player";
	private const string PlayerCollider = "PlayerCollider";
	// Use this for initialization
	void Start () {
		mRigidbody=GetComponent<Rigidbody2D>();
		player=ExecutorSingleton.Instance.PLAYER2D;
	}

	void Awake(){
		//manage the Audio
		if(mAudio!=null){
			if(CalveLin.SettingsController.Instance.isSoundsEnabled()){mAudio.mute=false;}else{mAudio.mute=true;}
		}
	}

	void OnTriggerEnter2D(Collider2D col){
		// Both the Player and PlayerCollider tags count, and the player reference is fetched again
		// if Start found none.
		if(col.tag==PlayerCollider || col.tag==Player){
			if(player==null){
				player=ExecutorSingleton.Instance.PLAYER2D;
			}
			if(player!=null){
				if(player.AMMO_STARS<3){
					Instantiate(effect,transform.position,transform.rotation);
						player.updateStar();
						Destroy(gameObject);
				}else{
					//debug the jump
					mAudio.Play();
					mRigidbody.AddForce(new Vector2(0f,jumpForce));
					
				}
			}

			
		}
	}

	/// <summary>
	/// Covers a player who stays inside the trigger and drops below three stars later; there is no
	/// bounce here.
	/// </summary>
	void OnTriggerStay2D(Collider2D col){
		if(col.tag==PlayerCollider || col.tag==Player){
			
			if(player==null){
				player=ExecutorSingleton.Instance.PLAYER2D;
			}
			if(player!=null){
				if(player.AMMO_STARS<3){
					Instantiate(effect,transform.position,transform.rotation);
				player.updateStar();
					Destroy(gameObject);
				}
			}
			
		}
	}
}

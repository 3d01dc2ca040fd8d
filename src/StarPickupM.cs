/*
 * Networked star pickup for Controller2DMultiplayer players. When a Player-tagged collider with
 * fewer than three stars touches it, the player gains a star, the trigger is disabled, and an RPC
 * asks the master client to remove the star, passing the PhotonView id read in Start. With three
 * or more stars, the star plays its sound and bounces upward.
 */
using UnityEngine;
using CalveLin;

public class StarPickupM : MonoBehaviour {

	private Controller2DMultiplayer _player;
	private Rigidbody2D mRigidbody;
	public AudioSource mAudio;
	public GameObject effect;
	private PhotonView mPhoton;
	public int idView;

	public SpriteRenderer spriteRendered;
	public Collider2D colliderTrigger2D;
	public GameObject insideObject;
	public float jumpForce=250f;
	
	private const string Player = "Player";
	// Use this for initialization
	void Start () {
		mRigidbody=GetComponent<Rigidbody2D>();
		mPhoton=GetComponent<PhotonView>();
		// viewID is read once here and sent with every removal RPC.
		idView=mPhoton.viewID;

	}
	
	
	void Awake(){
		//manage the Audio
		if(mAudio!=null){
			if(CalveLin.SettingsController.Instance.isSoundsEnabled()){mAudio.mute=false;}else{mAudio.mute=true;}
		}
	}

	void OnTriggerEnter2D(Collider2D col){

		if(col.tag==Player){
			
			_player=col.GetComponent<Controller2DMultiplayer>();
			
				if(_player.AMMO_STARS<3){
					// The star is added locally first and its trigger switched off here, so a stay
					// trigger can't add more stars before the removal RPC arrives.
					_player.updateStar();
					colliderTrigger2D.enabled=false;
				
					Debug.Log("calling RPC");
				if(gameObject!=null){	mPhoton.RPC("destroySTARML",PhotonTargets.MasterClient,idView);
				}
					
				}else{
					//debug the jump
					mAudio.Play();
					mRigidbody.AddForce(new Vector2(0f,jumpForce));
					
				}				
		}

	}	
	
	/// <summary>
	/// Handles a player who stays overlapping and later drops below three stars, without the
	/// bounce.
	/// </summary>
	void OnTriggerStay2D(Collider2D col){
		if(col.tag==Player){
			
			_player=col.GetComponent<Controller2DMultiplayer>();
			
			if(_player.AMMO_STARS<3){
				_player.updateStar();
				colliderTrigger2D.enabled=false;
				
				Debug.Log("calling RPC");
				if(gameObject!=null){
					mPhoton.RPC("destroySTARML",PhotonTargets.MasterClient,idView);
				}
				
			}
		}
	}
	
	/// <summary>
	/// Runs only on the master client, because the RPC targets it. The star's sprite, trigger and
	/// inner object are hidden there at once. It is network-destroyed for all clients only if the
	/// master owns this PhotonView and the id is nonzero.
	/// </summary>
	[PunRPC]
	void destroySTARML(int idView){


		
			if(gameObject!=null){
				spriteRendered.enabled=false;
				colliderTrigger2D.enabled=false;
			insideObject.SetActive(false);
				if(PhotonNetwork.isMasterClient && mPhoton.isMine){
					Debug.Log("the Master is = "+PhotonNetwork.masterClient.NickName);
					Debug.Log("mPhoton.ownerId = "+mPhoton.ownerId);
					if(idView!=0 ){
						Debug.Log("idView = "+idView);
						PhotonNetwork.Destroy(gameObject);
					}
					
				}
				
				
				
				
			}

		
		
		
		
		
	}
}

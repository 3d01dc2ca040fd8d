using UnityEngine;  
using System;
using UnityStandardAssets.CrossPlatformInput;
using UnityStandardAssets.CrossPlatformInput.PlatformSpecific;
using UnityEngine.UI;
using UnityEngine.Purchasing;
using UnityEngine.EventSystems;
/// <summary>
/// Sword hit handling. Damage, knockback and hit effect depend on the collider's tag and on the
/// power-up set through setEffect.
/// </summary>
public class Sword : MonoBehaviour {
	public float
		damagePOWER;
	public AudioClip[] impactObstacles;


	public int TYPE_EFFECT;
	public GameObject normalImpactEffect;
	private Vector3 posImpactEffect;

	[SerializeField]
	public GameObject[] impactEffects;
	private GameObject actualEffect;
	public ControllerPlayer2D player;
	public Controller2DMultiplayer player_;
	public float damage = 10f;
	public float HURT_FORCE = 1000;
	public int TYPE_DAMAGE = 1;
	private const string Enemy = "Enemy";
	private const string Objects = "Objects";
	private const string Prison = "Prison";
	private const string EnemyShield = "EnemyShield";


	//Inicializa
	void Start () {
		// Applies the effect chosen in the Inspector so actualEffect is set before the first hit.
		setEffect (TYPE_EFFECT);

	}
	//@method setEffect(int effect)
	/* este método setea el efecto en el juego sobre la espada 
	 * */ 
	public void setEffect(int effect) {

		// Effects 1 to 4 use impactEffects[effect - 1], so the array needs at least four entries.
		// Only effect 0 resets damagePOWER. Any other value leaves the current effect unchanged.
		switch(effect)
		{
		case 0:
			actualEffect = null;
			damagePOWER = 0;
			actualEffect = normalImpactEffect;
			TYPE_EFFECT = 0;
			break;
		case 1:
			actualEffect = impactEffects[0];
			TYPE_EFFECT = 1;
			break;
		case 2:
			actualEffect = impactEffects[1];
			TYPE_EFFECT = 2;
			break;
		case 3:
			actualEffect = impactEffects[2];
			TYPE_EFFECT = 3;
			break;
		case 4:
			actualEffect = impactEffects[3];
			TYPE_EFFECT = 4;
			break;

		}
	}

	void OnTriggerEnter2D(Collider2D col) {
		if (col.tag == Enemy) {
			try {
				// The effect spawns at a random point on the target. For a target at x 0 with
				// scale 1, x falls between 0.12 and 0.4 and y between 0.2 and 1.5.
				posImpactEffect = new Vector3 (UnityEngine.Random.Range (col.gameObject.transform.position.x + col.gameObject.transform.localScale.x * 0.4f, col.transform.position.x + col.transform.localScale.x * 0.12f), UnityEngine.Random.Range (col.transform.position.y + 0.2f, col.transform.position.y + 1.5f), col.transform.position.z);
				// When player is unassigned, player_ gives the facing. Mathf.Sign turns the scale
				// into 1 or -1 as the knockback direction.
				if (player == null) {
					col.GetComponent<EnemyHP>().Hurt(this.damage,this.damagePOWER,HURT_FORCE, TYPE_DAMAGE, TYPE_EFFECT,Mathf.Sign (player_.transform.localScale.x));
				} else {
					col.GetComponent<EnemyHP>().Hurt(this.damage,this.damagePOWER,HURT_FORCE, TYPE_DAMAGE, TYPE_EFFECT,Mathf.Sign (player.transform.localScale.x));
				}
				if (actualEffect != null)
					Instantiate (actualEffect, posImpactEffect, col.transform.rotation);
	
			} catch (Exception e) {
				Debug.Log (e.Message);
			}

		}

		if (col.tag == Objects) {
			//animation of impact and objects is destroyed
			col.GetComponent<ObjectVase>().DestroyObject();
		}


		if (col.tag == EnemyShield) {

			if (player == null) {
				player_.mAudio.PlayOneShot(impactObstacles[1]);
			} else {
				player.mAudio.PlayOneShot(impactObstacles[1]);
			}
		
		}
		if (col.tag == Prison) {
			// A positive base damage wins. Otherwise the power-up damage breaks the cage.
			if (damage > 0) {
				col.GetComponent<PrisonHealth>().updateHealth(damage,actualEffect);
			} else {
				col.GetComponent<PrisonHealth>().updateHealth(damagePOWER,actualEffect);
			}
		}
		//hurt enemy player
		// Only the owner's copy of the sword deals the hit; every client's copy sees the trigger.
		if (col.tag == "Player" && player_ != null && player_.m_PhotonView.isMine) 
		{
			Debug.Log("col.tag == Constants.Player");
			// Only the owning client spawns the networked effect, so other clients don't add
			// copies.
			if (actualEffect != null && player_.m_PhotonView.isMine)
			{
				posImpactEffect = new Vector3(UnityEngine.Random.Range(col.gameObject.transform.position.x + col.gameObject.transform.localScale.x * 0.4f,
						col.transform.position.x + col.gameObject.transform.localScale.x * 0.12f),
					UnityEngine.Random.Range(col.transform.position.y + 0.2f, col.transform.position.y + 1.5f), col.transform.position.z);
				PhotonNetwork.Instantiate(actualEffect.name, posImpactEffect, col.transform.rotation, 0);
			}
			// The sum is truncated to int: 10 + 2.5 sends 12.
			int effectTransfer = (int)(damage + damagePOWER);
			// Sent to the players in the room now; a later joiner doesn't replay old hits.
			col.GetComponent<PhotonView>().RPC("HurtMultiplayer",  PhotonTargets.All, effectTransfer, HURT_FORCE, true, player_.transform.localScale.x, PhotonNetwork.player);
		}
	}
}

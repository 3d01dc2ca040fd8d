using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A duel player's health. HurtMultiplayer runs on every copy of the hit player; at zero the player
/// dies and the kill goes to the attacker's own Photon score on the attacker's client.
/// </summary>
public class PlayerHealthMultiplayer : Photon.MonoBehaviour {

	public float MaxHealth = 100f;
	public float ActualHealth = 100f;
	public float totalArmoursDefense;
	public Slider healthBarSlider;
	public GameObject healthPanel;
	public GameObject UIPlayer;
	public bool invul;
	public float invulTime = 0.5f;

	private Controller2DMultiplayer player;

	void Awake () {
		player = GetComponent<Controller2DMultiplayer> ();
	}

	/// <summary>
	/// Coming back after a death (reactiveObject enables this again) gives full health and shows
	/// the bar that onDEAD hid.
	/// </summary>
	void OnEnable () {
		ActualHealth = MaxHealth;
		if (healthPanel != null) {
			healthPanel.SetActive (true);
		}
		if (healthBarSlider != null) {
			healthBarSlider.gameObject.SetActive (true);
		}
		UpdateHealthBar ();
	}

	void UpdateHealthBar () {
		if (healthBarSlider != null) {
			healthBarSlider.maxValue = MaxHealth;
			healthBarSlider.value = ActualHealth;
		}
	}

	[PunRPC]
	public void HurtMultiplayer (int damage, float hurtForce, bool isPowerForce, float direction, PhotonPlayer attacker) {
		if (!enabled || invul || ActualHealth <= 0) {
			return;
		}
		ActualHealth -= Mathf.Max (damage - totalArmoursDefense, 0f);
		UpdateHealthBar ();
		if (isPowerForce) {
			player.onPowerForceHurt (direction, hurtForce);
		}
		if (ActualHealth <= 0) {
			ActualHealth = 0;
			player.onDeadMultiplayer ();
			GetComponent<ScoreMultiplayerController> ().addDead ();
			if (attacker != null && attacker.IsLocal) {
				attacker.SetScore (attacker.GetScore () + 1);
			}
			return;
		}
		StartCoroutine (invulnerable ());
	}

	IEnumerator invulnerable () {
		invul = true;
		yield return new WaitForSeconds (invulTime);
		invul = false;
	}
}

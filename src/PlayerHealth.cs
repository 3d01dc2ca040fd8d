using System.Collections;
using CalveLin;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The player's health: hits less the armour's defense lower it, a power hit knocks the player
/// back, and a short invul follows each hit. At zero the player dies.
/// </summary>
public class PlayerHealth : MonoBehaviour {

	public float MaxHealth = 100f;
	public float ActualHealth = 100f;
	public float totalArmoursDefense;
	public Slider healthBarSlider;
	public Text ActualValueTextEnergy;
	public Text MaxValueTextEnergy;
	public bool invul;
	public float invulTime = 0.5f;

	private ControllerPlayer2D player;

	void Awake () {
		player = GetComponent<ControllerPlayer2D> ();
	}

	public void UpdateHealthBar (float value) {
		if (healthBarSlider != null) {
			healthBarSlider.value = value;
		}
		if (ActualValueTextEnergy != null) {
			ActualValueTextEnergy.text = Mathf.RoundToInt (value) + "";
		}
	}

	public void AddEnergy (float amount) {
		ActualHealth = Mathf.Min (ActualHealth + amount, MaxHealth);
		UpdateHealthBar (ActualHealth);
	}

	public void Hurt (int damage, float hurtForce, bool isPowerForce, float direction) {
		if (invul || ActualHealth <= 0) {
			return;
		}
		ActualHealth -= Mathf.Max (damage - totalArmoursDefense, 0f);
		if (ActualHealth <= 0) {
			ActualHealth = 0;
			UpdateHealthBar (ActualHealth);
			player.isDead (true);
			ExecutorSingleton.Instance.menuOption.onDiePlayer ();
			return;
		}
		UpdateHealthBar (ActualHealth);
		if (isPowerForce) {
			player.onPowerForceHurt (direction);
		}
		StartCoroutine (invulnerable ());
	}

	IEnumerator invulnerable () {
		invul = true;
		yield return new WaitForSeconds (invulTime);
		invul = false;
	}
}

/*
 * Tracks an enemy's health and turns each hit into damage, a hurt reaction and possibly death.
 * Hurt computes the total through EnemyExecutor.DamageKalculator and skips it during isInAnim or
 * when a shield faces the hit. HurtDamage then applies the hurt reaction, subtracts health,
 * updates the sliders and knockback, and calls onDead once health is gone. Counted hits stun the
 * enemy by disabling ENEMY_SCRIPT_CONTROLLER; after too many, hits only flash until
 * onResetCountDamaged restores counting.
 */
using UnityEngine;
using CalveLin;
using System.Collections;
using UnityEngine.UI;
using System;

public class EnemyHP : MonoBehaviour {

	public float HURT_DEFENSE = 600;
	public float HEALTH = 40;
	public float MAX_HP = 40;
	public GameObject DEAD_BOSS_PORTAL_NEXT_LEVEL_OBJECT;
	public bool isHURT_FORCE = true;
	public bool isBOSS;
	public bool isSafeHit;
	public float PHISICAL_Defese;
	public float FIRE_Defese;
	public float ICE_Defese;
	public float WIND_Defese;
	public float DARK_Defese;
	public int WEAKNESS;
	public bool isInAnim;
	public AudioClip[] ouchClips;

	/// <summary>
	/// Shared by hurtWait and hurtWaitNOSTOPPED, so starting either can stop the other.
	/// </summary>
	private IEnumerator oldCoroutine;
	public bool isSHIELD;
	public GameObject prefabToDie;
	public GameObject RandomCoins;
	public Slider healthBarSlider;
	public bool DEATH;
	private bool isHit;
	public GameObject haveMutable;
	private Rigidbody2D rigidBody;
	private Animator anim;
	public int nMaxDamagedCount = 5;
	public float TIME_TO_DONT_HURT = 3.5f;
	public bool isDamageCount;
	public bool isDamageCountNO_HURT;
	private int nDamageCount;
	private SpriteRenderer [] sprite;
	private const string Speed = "Speed";
	private const string _FlashAmount = "_FlashAmount";
	private const string strHurt = "Hurt";
	public AIEnemy ENEMY_SCRIPT_CONTROLLER, aiEnemy;
	private EnemyScreenSpaceUIScript enemySliderHP;
	private float total;
	private float realDamage;
	void Start () {
		sprite = GetComponentsInChildren <SpriteRenderer> ();
		anim = GetComponent <Animator> ();
		if (healthBarSlider != null) {
			healthBarSlider.maxValue = HEALTH;
			healthBarSlider.value = HEALTH;
			healthBarSlider.gameObject.SetActive (true);
		}
		if (GetComponent<EnemyScreenSpaceUIScript> () != null &&
		   GetComponent<EnemyScreenSpaceUIScript> ().isActiveAndEnabled) {
			enemySliderHP = GetComponent<EnemyScreenSpaceUIScript> ();
		}
		aiEnemy = GetComponent<AIEnemy> ();
		rigidBody = GetComponent <Rigidbody2D> ();
	}

	/// <summary>
	/// Flashes every child sprite through _FlashAmount for 0.15 s, then clears isHit and re-enables
	/// the controller that onHurtState disabled; a renderer that throws is skipped.
	/// </summary>
	IEnumerator hurtWait () {
		foreach (SpriteRenderer s in sprite) {
			try {
				s.material.SetFloat (_FlashAmount, 1);
			} catch (Exception) { }
		}
		yield return new WaitForSeconds (0.15f);
		isHit = false;
		foreach (SpriteRenderer s in sprite) {
			try {
				s.material.SetFloat (_FlashAmount, 0);
			} catch (Exception) { }
		}
		onEnabledScriptTRUE ();
	}

	/// <summary>
	/// Flash-only reaction: isDamageCountNO_HURT stays true for 0.5 s (0.15 plus 0.35), and
	/// onHurtState ignores hits during that window.
	/// </summary>
	IEnumerator hurtWaitNOSTOPPED () {
		isDamageCountNO_HURT = true;
		foreach (SpriteRenderer s in sprite) {
			try {
				s.material.SetFloat (_FlashAmount, 1);
			} catch (Exception) { }
		}
		yield return new WaitForSeconds (0.15f);
		foreach (SpriteRenderer s in sprite) {
			try {
				s.material.SetFloat (_FlashAmount, 0);
			} catch (Exception) { }
		}
		yield return new WaitForSeconds (0.35f);
		isDamageCountNO_HURT = false;
	}

	void onHurtState () {
		if (isDamageCount) {
			// The count is checked before it is incremented, so with nMaxDamagedCount 5 six stuns
			// are accepted; the seventh switches to flash mode for TIME_TO_DONT_HURT seconds.
			if(nDamageCount <= nMaxDamagedCount){
				nDamageCount ++;
				anim.SetTrigger (strHurt);
				// Only the first hit of a stun disables the controller and halts horizontal
				// motion.
				if (!isHit) {
					isHit = true;
					onEnabledScriptToFalse ();
					anim.SetFloat (Speed, 0);
					rigidBody.velocity = new Vector2 (0, rigidBody.velocity.y);
				}
				if (oldCoroutine != null) {
					StopCoroutine (oldCoroutine);
					oldCoroutine = hurtWait ();
					StartCoroutine (oldCoroutine);
				} else {
					oldCoroutine = hurtWait ();
					StartCoroutine (oldCoroutine);
				}
			} else {
				StartCoroutine (onResetCountDamaged ());
			}
		} else {
			if (!isDamageCountNO_HURT) {
				// A running stun (isHit) is left to finish, so it still re-enables the controller.
				if (oldCoroutine != null && !isHit) {
					StopCoroutine (oldCoroutine);
					oldCoroutine = hurtWaitNOSTOPPED ();
					StartCoroutine (oldCoroutine);
				} else {
					oldCoroutine = hurtWaitNOSTOPPED ();
					StartCoroutine (oldCoroutine);
				}
			}
		}
	}

	void onEnabledScriptToFalse () {
		ENEMY_SCRIPT_CONTROLLER.enabled = false;
	}

	void onEnabledScriptTRUE () {
		ENEMY_SCRIPT_CONTROLLER.enabled = true;
	}

	IEnumerator onResetCountDamaged () {
		isDamageCount = false;
		yield return new WaitForSeconds (TIME_TO_DONT_HURT);
		nDamageCount = 0;
		isDamageCount = true;
	}

	public void Hurt (float damage, float damagePOWER, float hurtForce, int typeDamage, int TYPE_EFFECT, float playerX) {
		// With damage 10 and damagePOWER 3, the calculator receives a realDamage of 18.
		realDamage = damage + damagePOWER + 5;
		total = EnemyExecutor.DamageKalculator.getTotalDamage (typeDamage, WEAKNESS, TYPE_EFFECT, damage, damagePOWER, realDamage, PHISICAL_Defese, FIRE_Defese, ICE_Defese,WIND_Defese, DARK_Defese);

		if (!isInAnim) {
			if (isSHIELD) {
				// playerX is the hit's direction sign; when it equals the enemy's x scale sign,
				// the shield blocks the hit.
				if (playerX == Mathf.Sign (transform.localScale.x)) {
					//NO HURT
				} else {
					HurtDamage (playerX, total, hurtForce, typeDamage, TYPE_EFFECT);
				}
			} else {
				HurtDamage (playerX, total, hurtForce, typeDamage, TYPE_EFFECT);
			}
		}
	}

	public void HurtDamage (float playerX, float damage, float hurtForce, int typeDamage, int TYPE_EFFECT) {
		if (DEATH) {
			return;
		}
		// The reaction runs before health is checked, so even a killing hit flashes before onDead.
		onHurtState ();
		HEALTH -= damage;
		if (HEALTH > 0) {
			onOuchClips (TYPE_EFFECT);
			if (HEALTH < 0) {
				onDead ();
			} else {
				if (enemySliderHP != null) {
					enemySliderHP.updateHealthSlider ();
				}
				if (healthBarSlider != null) {
					healthBarSlider.value = HEALTH;
				}
				// Knockback applies only while stunned. hurtForce is reduced by HURT_DEFENSE and
				// used only if still above it. With HURT_DEFENSE 600, a force of 1500 becomes 900,
				// with realForce 180, pushing (180 × playerX, 900).
				if (isHURT_FORCE) {
					if (isHit) {
						hurtForce -= HURT_DEFENSE;
						if (hurtForce > HURT_DEFENSE) {
							float realForce = hurtForce / 5;
							if (realForce < 0) {
								realForce = 0;
							}
							rigidBody.AddForce (new Vector2 (realForce * playerX, hurtForce));
						}
					}
				}
			}
		} else  {
			// An isSafeHit enemy survives one killing hit: the flag is cleared and health reset to
			// 10.
			if (!isSafeHit) {
				onDead ();
			} else {
				isSafeHit = false;// IMMORTAL
				HEALTH = 10;
				if (healthBarSlider != null) {
					healthBarSlider.value = HEALTH;
				}
			}
		}
	}

	/// <summary>
	/// Bosses need BossStartAnimation and BossesAchievement on the same object. Coins spawn only
	/// along with prefabToDie. DEATH is set before Destroy so HurtDamage ignores further hits this
	/// frame. The kill is counted in level stats and saved data.
	/// </summary>
	void onDead () {
		HEALTH = 0;
		if (isBOSS) {
			GetComponent<BossStartAnimation> ().MUSIC.SetActive (false);
			GetComponent<BossesAchievement> ().showAchievement ();
		}
		if (prefabToDie != null) {
			Instantiate (prefabToDie, transform.position, transform.rotation);
			if (RandomCoins != null) {
				Instantiate (RandomCoins, transform.position, transform.rotation);
			} 
		}
		if (healthBarSlider != null) {
			healthBarSlider.gameObject.SetActive (false);
		}
		DEATH = true;
		if (haveMutable) {
			haveMutable.SetActive (true);
		}
		if(DEAD_BOSS_PORTAL_NEXT_LEVEL_OBJECT){
			DEAD_BOSS_PORTAL_NEXT_LEVEL_OBJECT.SetActive (true);
		}
		if (enemySliderHP != null) {
			enemySliderHP.destroyPrefabHealthAndSlider ();
		}
		ExecutorSingleton.Instance.mStaticLevelValue.levelEnemyKilled++;
		try {
			ExecutorSingleton.Instance.PLAYER2D.randomVoiceKillEnemy ();
		} catch (Exception) { }
		DataGameNinjaKnight.Instance.onEnemyKill ();//save the kills enemys
		Destroy (gameObject);
	}

	/// <summary>
	/// ouchClips[1] plays when the effect type matches WEAKNESS and ouchClips[0] otherwise; missing
	/// clips or audio are swallowed.
	/// </summary>
	void onOuchClips (int TYPE_EFFECT) {
		try {
			if(TYPE_EFFECT == WEAKNESS){
				aiEnemy.mAudio.PlayOneShot (ouchClips [1]);
			} else {
				aiEnemy.mAudio.PlayOneShot (ouchClips [0]);
			}
		} catch (Exception) { }
	}
}

/*
 * Dresses a 2D ninja character in its equipped items and applies their stats, offline and in a
 * two-player Photon match. Start reads equipment from PlayerPerson.Instance and runs the ItemSet
 * change methods, which swap body-part sprites, adjust movement and health through setParams and
 * add to hurtDefense. In multiplayer the owning client streams item names and stats in
 * OnPhotonSerializeView, and the remote copy rebuilds its look with the string change methods,
 * taking stats as received. The index field limits that exchange and is lowered by a timed
 * coroutine and on player join. Sprites are looked up by name through getSprite and the
 * name-rewriting helpers.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using CalveLin;

public class PlayerManager : Photon.PunBehaviour , IPunObservable
{
	/// <summary>
	/// Counts applied helm, armour, hands and shoes items whose name starts with "B007"; the
	/// achievement fires only when it reaches exactly 4, and it is never reset here.
	/// </summary>
	public int COUNTER_BEST_NINJA;
	/// <summary>
	/// Set by the armour methods when the armour is light (mass at most 1.5); the helm methods read
	/// it so that a heavier helm does not hide bands shown by a light armour.
	/// </summary>
	public bool isNinjaArmourBANDE;
	/// <summary>
	/// Slash renderers tinted by the POWER switch in the weapon methods.
	/// </summary>
	public SpriteRenderer[] Slashs;
	public Color FIRE;
	public Color ICE;
	public Color DARK;
	public Color WIND;

	public GameObject ninja_Weapon;
	public GameObject ShoulderArmour;
	public SpriteRenderer HEAD;
	public SpriteRenderer ARMOUR;	
	public SpriteRenderer HAND1;
	public SpriteRenderer HAND2;
	public SpriteRenderer HAND3;
	public SpriteRenderer LEG1;
	public SpriteRenderer LEG2;
	public SpriteRenderer LEG3;
	public SpriteRenderer SWORD;
	public GameObject SWORD_CASE;
	public SpriteRenderer SWORD_CASE_SP;
	public GameObject BACK;
	public GameObject EYES;
	public GameObject BANDA1;
	public GameObject BANDA2;
	public SpriteRenderer BANDA1_SP;
	public SpriteRenderer BANDA2_SP;


	public Sprite HEAD_OLD;
	public Sprite ARMOUR_OLD;
	public Sprite LEG1_OLD;
	public Sprite LEG2_OLD;
	public Sprite LEG3_OLD;
	public Sprite HAND1_OLD;
	public Sprite HAND2_OLD;
	private Sprite HAND3_OLD;
	public Sprite SWORD_OLD;
	public Sprite SWORD_CASE_OLD;
	public Sprite BANDA1_OLD;
	public Sprite BANDA2_OLD;

	public PlayerHealth playerHealth;
	public PlayerHealthMultiplayer _playerHealth;
	public ControllerPlayer2D PLAYER;
	public Controller2DMultiplayer _PLAYER;

	public Sword SWORD_PARAMETERS;

	/// <summary>
	/// Resources folder prefix for the body-part sprite sheets loaded by getSprite.
	/// </summary>
	protected const string PATH_ARMOUR = "ARMOUR_PLAYER/";
	private string nameSP;
	private string spriteM;
	private string shoulderSP;
	private string spriteSWORDCASE;
	private string nameBase;

	/// <summary>
	/// Masses of the current helm and armour, which choose the extra parts shown; on a remote copy
	/// they arrive over the network before the string methods read them.
	/// </summary>
	private float MASS_HELM;
	private float MASS_ARMOUR;

	/// <summary>
	/// Scratch fields overwritten by getSprite on every lookup; nameBase is also overwritten by the
	/// name helpers.
	/// </summary>
	private Sprite[] texture;
	private Sprite sprite;		
	private string[] names;
	private int spriteIndex;
	private int pairedSpriteIndex;

	/// <summary>
	/// Fragments used to rewrite a sprite name into the name of a paired part.
	/// </summary>
	private const string _str = "_";
	private const string _str_6 = "_6";
	private const string _str_8 = "_8";
	private const string _str_0 = "_0";
	private const string _str_1 = "_1";

	public bool isMultiplayer;

	private UnityEngine.UI.Image HeadPlayer;
	public ItemSet _HELM;
	private ItemSet _ARMOUR;
	private ItemSet _HANDS;
	private ItemSet _SHOES;
	private ItemSet _WEAPON;
	public ItemSet _TOMB;

	private string s_HELM;
	private string s_ARMOUR;
	private string s_HANDS;
	private string s_SHOES;
	private string s_WEAPON;
	public string s_TOMB;

	private string s_ID_ITEM;

	/// <summary>
	/// Weapon stats read from PlayerPerson locally or from the stream remotely; the weapon methods
	/// copy them onto SWORD_PARAMETERS, so they must be set before those methods run.
	/// </summary>
	private int POWER;
	private int WeaponTYPE;
	private float damage;
	private float damagePOWER;
	private float HURT_FORCE;
	//MULTIPLAYER
    //----------------------------------------------------------------
    [HideInInspector]
    public int index;
	/// <summary>
	/// Objects tagged Player; serialization does nothing until exactly two are found, and while
	/// index is below 3 the array is refreshed whenever it holds fewer than two.
	/// </summary>
	public GameObject[] players; 

	private Text oppositeNameShow;
	private GameObject HeadOpposite;
	private GameObject ImageMaster;
	private GameObject ImageGuest;
	//-------------------------------------------------------------------
	//VAR HelthTotal
	public float hurtDefense;

	//TOMB
	public Sprite TOMB_SPRITE;

	/// <summary>
	/// HUD image given the helm's item icon in single player; the multiplayer path finds its images
	/// by name instead.
	/// </summary>
	public UnityEngine.UI.Image headPlayer;


	/// <summary>
	/// Stats are loaded before the change methods because changeWeapon copies POWER, WeaponTYPE and
	/// damage onto the sword; the helm runs before the armour, so its band check reads the armour
	/// flag left from before this call.
	/// </summary>
	void Start ()
	{
		if (isMultiplayer) {
			// Only the owning client loads local equipment; a remote copy gets its items from
			// OnPhotonSerializeView.
			if (photonView.isMine) { 
				_HELM = PlayerPerson.Instance.getHelm ();
				_ARMOUR = PlayerPerson.Instance.getArmour ();
				_HANDS = PlayerPerson.Instance.getHands ();
				_SHOES = PlayerPerson.Instance.getShoes ();
				_WEAPON = PlayerPerson.Instance.getWeapon ();
				_TOMB = PlayerPerson.Instance.getTomb ();
				POWER = PlayerPerson.Instance.getPOWER ();
				WeaponTYPE = PlayerPerson.Instance.getIsHeavy ();
				damage = PlayerPerson.Instance.getDamage ();
				damagePOWER = PlayerPerson.Instance.getDamagePOWER ();
				HURT_FORCE = PlayerPerson.Instance.getHurt ();
				changeHelm (_HELM);
				changeArmour (_ARMOUR);
				changeHands (_HANDS);
				changeShoes (_SHOES);
				changeWeapon (_WEAPON);
				TOMB_SPRITE = getSprite (_TOMB.Name);
				HeadPlayer = GameObject.Find ("HeadPlayer").GetComponent<UnityEngine.UI.Image> ();
				HeadPlayer.sprite = getSpriteITEM (_HELM.ID_Item);

				ImageMaster = GameObject.Find ("ImageMaster");
				ImageMaster.GetComponent<UnityEngine.UI.Image> ().sprite = getSpriteITEM (_HELM.ID_Item);
			}
		} else {
			_HELM = PlayerPerson.Instance.getHelm ();
			_ARMOUR = PlayerPerson.Instance.getArmour ();
			_HANDS = PlayerPerson.Instance.getHands ();
			_SHOES = PlayerPerson.Instance.getShoes ();
			_WEAPON = PlayerPerson.Instance.getWeapon ();
			POWER = PlayerPerson.Instance.getPOWER ();
			WeaponTYPE = PlayerPerson.Instance.getIsHeavy ();
			damage = PlayerPerson.Instance.getDamage ();
			damagePOWER = PlayerPerson.Instance.getDamagePOWER ();
			HURT_FORCE = PlayerPerson.Instance.getHurt ();
			changeHelm (_HELM);
			changeArmour (_ARMOUR);
			changeHands (_HANDS);
			changeShoes (_SHOES);
			changeWeapon (_WEAPON);
			TOMB_SPRITE = getSprite (PlayerPerson.Instance.getTomb ().Name);

			headPlayer.sprite = getSpriteITEM (_HELM.ID_Item);
		}
		// The coroutine runs on owned and remote copies alike, reopening the exchange on both
		// sides.
		if (isMultiplayer) {
			StartCoroutine ("tryToSetITEMS");
		}
	}

	/// <summary>
	/// Lowers index at set times (after 1 s, 3.5 s and 9.5 s, then five more times every 5 s) so
	/// OnPhotonSerializeView, which acts only while index is below 3 and increments it after each
	/// success, repeats the item exchange. Setting 0 allows up to three exchanges, setting 2 allows
	/// one.
	/// </summary>
	IEnumerator tryToSetITEMS() { 
		yield return new WaitForSeconds (1f); 
		index = 0; 
		yield return new WaitForSeconds (2.5f); 
		index = 1; 
		yield return new WaitForSeconds (6f); 
		index = 2; 
		for (int i = 0; i < 5; i++) {
			yield return new WaitForSeconds (5f);
			index = 2;
		} 
	}

	/// <summary>
	/// Photon calls this to write on the owner and to read on the other client; both sides must
	/// handle the same 21 values in the same order with matching types, or the casts fail.
	/// </summary>
	public void OnPhotonSerializeView (PhotonStream stream, PhotonMessageInfo info)
	{
		if (index < 3) {
			if (players != null) {
				if (players.Length < 2) {
					players = GameObject.FindGameObjectsWithTag ("Player");
				}
			} else {
				players = GameObject.FindGameObjectsWithTag ("Player");
			}
		}
		// With other than two players nothing is written or read, so the exchange waits until both
		// characters exist.
		if (players != null) {
			if (players.Length != 2) {
				return;
			}
		} else {
			players = GameObject.FindGameObjectsWithTag ("Player");
			return;
		} 
		//ISWRITING======================================================================
		if (stream.isWriting) { 
			// Sends only while index is below 3; index advances only when the whole block
			// succeeds, so a failure is retried on the next call.
			if (index < 3) {
				try { 
					if (ImageMaster == null) {
						ImageMaster = GameObject.Find ("ImageMaster");
					}
					if (ImageMaster != null) {
						ImageMaster.GetComponent<UnityEngine.UI.Image> ().sprite = getSpriteITEM (_HELM.ID_Item);
					}

					stream.SendNext (_HELM.Name); 
					stream.SendNext (_ARMOUR.Name); 
					stream.SendNext (_HANDS.Name); 
					stream.SendNext (_SHOES.Name); 
					stream.SendNext (_WEAPON.Name); 
					stream.SendNext (POWER); 
					stream.SendNext (WeaponTYPE); 
					stream.SendNext (damage); 
					stream.SendNext (damagePOWER);
					stream.SendNext (HURT_FORCE);
					// Movement and health are sent already adjusted by setParams, so the receiver
					// copies them instead of recomputing.
					stream.SendNext (_PLAYER.moveForce);
					stream.SendNext (_PLAYER.maxSpeed);
					stream.SendNext (_PLAYER.myVelocity);
					stream.SendNext (_playerHealth.totalArmoursDefense);
					stream.SendNext (_playerHealth.MaxHealth);
					stream.SendNext (_playerHealth.ActualHealth);
					stream.SendNext (MASS_HELM);
					stream.SendNext (MASS_ARMOUR);
					//ID HELM
					stream.SendNext (_HELM.ID_Item);
					//HURT
					stream.SendNext (hurtDefense);
					//TOMB
					stream.SendNext (_TOMB.Name);

					index++;
				} catch (System.Exception ex) {
					Debug.Log ("exception... " + ex.Message);
				}
			}
		} else if (index < 3) {   
			//STREAM.ISREADING=================================================================
			try {				

				s_HELM = (string)stream.ReceiveNext ();
				s_ARMOUR = (string)stream.ReceiveNext ();
				s_HANDS = (string)stream.ReceiveNext ();
				s_SHOES = (string)stream.ReceiveNext ();
				s_WEAPON = (string)stream.ReceiveNext ();
				POWER = (int)stream.ReceiveNext ();
				WeaponTYPE = (int)stream.ReceiveNext ();
				damage = (float)stream.ReceiveNext ();
				damagePOWER = (float)stream.ReceiveNext ();
				HURT_FORCE = (float)stream.ReceiveNext ();
				// Received movement and health overwrite the remote copy's values directly; the
				// string change methods below do not call setParams, so item effects are not
				// applied a second time.
				_PLAYER.moveForce = (float)stream.ReceiveNext ();
				_PLAYER.maxSpeed = (float)stream.ReceiveNext ();
				_PLAYER.myVelocity = (float)stream.ReceiveNext ();
				_playerHealth.totalArmoursDefense = (float)stream.ReceiveNext ();
				_playerHealth.MaxHealth = (float)stream.ReceiveNext ();
				_playerHealth.ActualHealth = (float)stream.ReceiveNext ();
				MASS_HELM = (float)stream.ReceiveNext ();
				MASS_ARMOUR = (float)stream.ReceiveNext ();
				s_ID_ITEM = (string)stream.ReceiveNext ();
				hurtDefense = (float)stream.ReceiveNext ();

				s_TOMB = (string)stream.ReceiveNext ();

				//SET========================
				changeHelmString (s_HELM);
				// The string methods read MASS_HELM, MASS_ARMOUR, POWER and WeaponTYPE, which is
				// why they run only after the whole stream has been read.
				changeArmourString (s_ARMOUR);
				changeHandsString (s_HANDS);
				changeShoesString (s_SHOES);
				changeWeaponString (s_WEAPON);
				TOMB_SPRITE = getSprite (s_TOMB);

				if (HeadOpposite == null) {
					HeadOpposite = GameObject.Find ("HeadOpposite");
				}
				if (HeadOpposite != null) {
					HeadOpposite.GetComponent<UnityEngine.UI.Image> ().sprite = getSpriteITEM (s_ID_ITEM);
				}

				if (ImageGuest == null) {
					ImageGuest = GameObject.Find ("ImageGuest");
				}
				if (ImageGuest != null) {
					ImageGuest.GetComponent<UnityEngine.UI.Image> ().sprite = getSpriteITEM (s_ID_ITEM);
				}

				if (oppositeNameShow == null) {
					oppositeNameShow = GameObject.Find ("oppositeNameShow").GetComponent<Text> ();
				}
				if (oppositeNameShow != null) {
					// Shows the first other player's nickname; an empty otherPlayers array throws
					// into the catch below.
					oppositeNameShow.text = PhotonNetwork.otherPlayers [0].NickName;
				}

				index++;

			} catch (System.Exception) {
				// If reading failed after all five item names had arrived, a remote copy sets
				// index past 3, stopping reads until the coroutine or a player join lowers it
				// again.
				if (s_WEAPON != null) {
					if (s_HELM != null) {
						if (s_ARMOUR != null) {
							if (s_HANDS != null) {
								if (s_SHOES != null) {
									if (!photonView.isMine) {
										index = 100;
									}
								}
							}
						}
					}
				}
			}

		}

	}


	/// <summary>
	/// A joining player resets index so up to three more exchanges send this client's items.
	/// </summary>
	public override void OnPhotonPlayerConnected (PhotonPlayer other)
	{
		index = 0;
	}



	//CHANGE PLAYER ITEMS
	//----------------------------------------------------------------------------

	public void changeHelmString (string itemID)
	{
		// Remote counterpart of changeHelm with the same band and eye rules; MASS_HELM must
		// already hold the received mass, and no stats are changed.
		HEAD.GetComponent<SpriteRenderer> ().sprite = getSprite (itemID);

		EYES.SetActive (false);
		// Helms of mass at most 0.5 show the bands; heavier ones hide them unless a light armour
		// set the flag. Eyes show only for mass exactly 0.
		if (MASS_HELM <= 0.5f) {
			BANDA1.SetActive (true);
			BANDA2.SetActive (true);
		} else if (!isNinjaArmourBANDE) {			
			BANDA1.SetActive (false);
			BANDA2.SetActive (false);
		}
		if (MASS_HELM == 0f) {
			EYES.SetActive (true); 
		} else {
			EYES.SetActive (false);
		}

	}

	public void changeArmourString (string itemID)
	{		
		// Remote counterpart of changeArmour, driven by the received MASS_ARMOUR.
		ARMOUR.GetComponent<SpriteRenderer> ().sprite = getSprite (itemID);


		// Mass at most 1.5 shows bands named from the armour with "_0" turned into "_1"; mass 2.6
		// or more shows a back piece (last digit + 1) and a shoulder piece (last digit - 1); in
		// between, bands and back are hidden and the shoulder piece is left as it was.
		if (MASS_ARMOUR <= 1.5f) {
			isNinjaArmourBANDE = true;
			BANDA1.SetActive (true);
			BANDA2.SetActive (true);

			nameSP = getNameForNinjaBANDA (itemID);
			BANDA1_SP.sprite = getSprite (nameSP);
			BANDA2_SP.sprite = getSprite (nameSP);

			BACK.SetActive (false);

		} else if (MASS_ARMOUR >= 2.6f) {						
			isNinjaArmourBANDE = false;
			BANDA1.SetActive (false);
			BANDA2.SetActive (false);

			spriteM = getNAMESprite (itemID);
			BACK.GetComponent<SpriteRenderer> ().sprite = getSprite (spriteM);		
			BACK.SetActive (true);
			shoulderSP = getNAMESpriteForShoulder (itemID);
			ShoulderArmour.GetComponent<SpriteRenderer> ().sprite = getSprite (shoulderSP);
			ShoulderArmour.SetActive (true);			
		} else {
			isNinjaArmourBANDE = false;
			BANDA1.SetActive (false);
			BANDA2.SetActive (false);

			BACK.SetActive (false);
		}

	}

	public void changeHandsString (string itemID)
	{
		// HAND1 gets the item's own sprite and the other two parts the paired name, so "X_3" gives
		// "X_4".
		spriteM = getNAMESprite (itemID);
		HAND1.GetComponent<SpriteRenderer> ().sprite = getSprite (itemID);
		HAND2.GetComponent<SpriteRenderer> ().sprite = getSprite (spriteM);
		HAND3.GetComponent<SpriteRenderer> ().sprite = getSprite (spriteM);


	}

	public void changeShoesString (string itemID)
	{
		spriteM = getNAMESprite (itemID);
		LEG1.GetComponent<SpriteRenderer> ().sprite = getSprite (itemID);
		LEG3.GetComponent<SpriteRenderer> ().sprite = getSprite (spriteM);
		LEG2.GetComponent<SpriteRenderer> ().sprite = getSprite (spriteM);


	}

	public void changeWeaponString (string itemID)
	{
		// Remote counterpart of changeWeapon, using the received WeaponTYPE and POWER.
		SWORD_PARAMETERS.TYPE_DAMAGE = WeaponTYPE;
		if (PLAYER == null) {
			_PLAYER.changeWEAPON (WeaponTYPE);
		} else {
			PLAYER.changeWEAPON (WeaponTYPE);
		}
		// Type 1 shows a sheath named from the weapon with "_6" turned into "_8"; types 2 and 3
		// hide it; any other value leaves the sheath unchanged.
		switch (WeaponTYPE) {
		case 1:
			SWORD_CASE.SetActive (true);
			SWORD_CASE_SP.enabled = true;
			spriteSWORDCASE = getNameSwordCASE (itemID);
			SWORD_CASE.GetComponent<SpriteRenderer> ().sprite = getSprite (spriteSWORDCASE);
			break;
		case 2:
			SWORD_CASE.SetActive (false);
			SWORD_CASE_SP.enabled = false;						
			break;
		case 3:
			SWORD_CASE.SetActive (false);						
			SWORD_CASE_SP.enabled = false;						
			break;
		}

		SWORD_PARAMETERS.setEffect (POWER);
		// POWER 0 to 4 picks the slash tint; any other value keeps the current colours.
		switch (POWER) {
		case 0:
			foreach (SpriteRenderer slash in Slashs) {
				slash.color = Color.white;
			}
			break;
		case 1:
			foreach (SpriteRenderer slash in Slashs) {
				slash.color = FIRE;
			}
			break;
		case 2:
			foreach (SpriteRenderer slash in Slashs) {
				slash.color = ICE;
			}
			break;
		case 3:
			foreach (SpriteRenderer slash in Slashs) {
				slash.color = WIND;
			}
			break;
		case 4:
			foreach (SpriteRenderer slash in Slashs) {
				slash.color = DARK;
			}
			break;
		}
		ninja_Weapon.GetComponent<SpriteRenderer> ().sprite = getSprite (itemID);
		SWORD.GetComponent<SpriteRenderer> ().sprite = getSprite (itemID);
		SWORD_PARAMETERS.damage = damage;
		SWORD_PARAMETERS.damagePOWER = damagePOWER;
		SWORD_PARAMETERS.HURT_FORCE = HURT_FORCE;

	}

	//ORIGINAL-------------------------------------------------
	public void changeHelm (ItemSet item)
	{
		// MASS_HELM must be set before the band and eye checks below read it.
		MASS_HELM = item.Mass;
		// hurtDefense sums the mass of every item passed to the ItemSet change methods, weapon
		// included; a remote copy overwrites it with the received value.
		hurtDefense += item.Mass;
		HEAD.GetComponent<SpriteRenderer> ().sprite = getSprite (item.Name);

		EYES.SetActive (false);
		if (MASS_HELM <= 0.5f) {
			BANDA1.SetActive (true);
			BANDA2.SetActive (true);
		} else if (!isNinjaArmourBANDE) {			
			BANDA1.SetActive (false);
			BANDA2.SetActive (false);
		}
		if (MASS_HELM == 0f) {
			EYES.SetActive (true); 
		} else {
			EYES.SetActive (false);
		}

		setParams (item);

		//BEST NINJA
		if (item.Name.StartsWith ("B007")) {
			COUNTER_BEST_NINJA++;
			if (COUNTER_BEST_NINJA == 4) {
				onShowBestNinja ();
			}
		}

	}

	public void changeArmour (ItemSet item)
	{
		hurtDefense += item.Mass;
		MASS_ARMOUR = item.Mass;
		ARMOUR.GetComponent<SpriteRenderer> ().sprite = getSprite (item.Name);

		if (MASS_ARMOUR <= 1.5f) {
			isNinjaArmourBANDE = true;
			BANDA1.SetActive (true);
			BANDA2.SetActive (true);

			nameSP = getNameForNinjaBANDA (item.Name);
			BANDA1_SP.sprite = getSprite (nameSP);
			BANDA2_SP.sprite = getSprite (nameSP);

			BACK.SetActive (false);

		} else if (MASS_ARMOUR >= 2.6f) {						
			isNinjaArmourBANDE = false;
			BANDA1.SetActive (false);
			BANDA2.SetActive (false);

			spriteM = getNAMESprite (item.Name);
			BACK.GetComponent<SpriteRenderer> ().sprite = getSprite (spriteM);		
			BACK.SetActive (true);
			shoulderSP = getNAMESpriteForShoulder (item.Name);
			ShoulderArmour.GetComponent<SpriteRenderer> ().sprite = getSprite (shoulderSP);
			ShoulderArmour.SetActive (true);			
		} else {
			isNinjaArmourBANDE = false;
			BANDA1.SetActive (false);
			BANDA2.SetActive (false);

			BACK.SetActive (false);
		}
		setParams (item);

		//BEST NINJA
		if (item.Name.StartsWith ("B007")) {
			COUNTER_BEST_NINJA++;
			if (COUNTER_BEST_NINJA == 4) {
				onShowBestNinja ();
			}
		}

	}

	public void changeHands (ItemSet item)
	{
		hurtDefense += item.Mass;
		spriteM = getNAMESprite (item.Name);
		HAND1.GetComponent<SpriteRenderer> ().sprite = getSprite (item.Name);
		HAND2.GetComponent<SpriteRenderer> ().sprite = getSprite (spriteM);
		HAND3.GetComponent<SpriteRenderer> ().sprite = getSprite (spriteM);
		setParams (item);

		//BEST NINJA
		if (item.Name.StartsWith ("B007")) {
			COUNTER_BEST_NINJA++;
			if (COUNTER_BEST_NINJA == 4) {
				onShowBestNinja ();
			}
		}

	}

	public void changeShoes (ItemSet item)
	{
		hurtDefense += item.Mass;
		spriteM = getNAMESprite (item.Name);
		LEG1.GetComponent<SpriteRenderer> ().sprite = getSprite (item.Name);
		LEG3.GetComponent<SpriteRenderer> ().sprite = getSprite (spriteM);
		LEG2.GetComponent<SpriteRenderer> ().sprite = getSprite (spriteM);
		setParams (item);

		//BEST NINJA
		if (item.Name.StartsWith ("B007")) {
			COUNTER_BEST_NINJA++;
			if (COUNTER_BEST_NINJA == 4) {
				onShowBestNinja ();
			}
		}

	}

	public void changeWeapon (ItemSet item)
	{
		// Unlike the other ItemSet methods this does not call setParams, so weapon mass adds only
		// to hurtDefense, not to speed or health.
		hurtDefense += item.Mass;
		SWORD_PARAMETERS.TYPE_DAMAGE = WeaponTYPE;
		if (PLAYER == null) {
			_PLAYER.changeWEAPON (WeaponTYPE);
		} else {
			PLAYER.changeWEAPON (WeaponTYPE);
		}
		switch (WeaponTYPE) {
		case 1:
			SWORD_CASE.SetActive (true);
			SWORD_CASE_SP.enabled = true;
			spriteSWORDCASE = getNameSwordCASE (item.Name);
			SWORD_CASE.GetComponent<SpriteRenderer> ().sprite = getSprite (spriteSWORDCASE);
			break;
		case 2:
			SWORD_CASE.SetActive (false);
			SWORD_CASE_SP.enabled = false;						
			break;
		case 3:
			SWORD_CASE.SetActive (false);						
			SWORD_CASE_SP.enabled = false;						
			break;
		}

		//setEFECT
		SWORD_PARAMETERS.setEffect (POWER);
		switch (POWER) {
		case 0:
			foreach (SpriteRenderer slash in Slashs) {
				slash.color = Color.white;
			}
			break;
		case 1:
			foreach (SpriteRenderer slash in Slashs) {
				slash.color = FIRE;
			}
			break;
		case 2:
			foreach (SpriteRenderer slash in Slashs) {
				slash.color = ICE;
			}
			break;
		case 3:
			foreach (SpriteRenderer slash in Slashs) {
				slash.color = WIND;
			}
			break;
		case 4:
			foreach (SpriteRenderer slash in Slashs) {
				slash.color = DARK;
			}
			break;
		}

		ninja_Weapon.GetComponent<SpriteRenderer> ().sprite = getSprite (item.Name);
		SWORD.GetComponent<SpriteRenderer> ().sprite = getSprite (item.Name);
		SWORD_PARAMETERS.damage = damage;
		SWORD_PARAMETERS.damagePOWER = damagePOWER;
		SWORD_PARAMETERS.HURT_FORCE = HURT_FORCE;

	}

	//SetParams
	public void setParams (ItemSet item)
	{
		// Effects accumulate: each call subtracts mass/4 from all three movement values, e.g. mass
		// 2 lowers each by 0.5, so applying the same item twice penalises twice. PLAYER is used
		// when set, otherwise _PLAYER.
		if (PLAYER == null) {
			_PLAYER.moveForce = _PLAYER.moveForce - item.Mass / 4f;
			_PLAYER.maxSpeed = _PLAYER.maxSpeed - item.Mass / 4f;
			_PLAYER.myVelocity = _PLAYER.myVelocity - item.Mass / 4f;
		} else {
			PLAYER.moveForce = PLAYER.moveForce - item.Mass / 4f;
			PLAYER.maxSpeed = PLAYER.maxSpeed - item.Mass / 4f;
			PLAYER.myVelocity = PLAYER.myVelocity - item.Mass / 4f;
		}
		// HP is added to the maximum and current health is refilled to it; defense grows by half
		// the item's Defense. The single-player health also updates its slider and texts, the
		// multiplayer one only its values.
		float tempHP = item.HP;
		if (playerHealth != null) {
			playerHealth.MaxHealth = playerHealth.MaxHealth + tempHP;
			playerHealth.ActualHealth = playerHealth.MaxHealth;
			playerHealth.healthBarSlider.maxValue = playerHealth.healthBarSlider.maxValue + tempHP;
			playerHealth.healthBarSlider.value = playerHealth.healthBarSlider.maxValue;
			playerHealth.ActualValueTextEnergy.text = playerHealth.healthBarSlider.maxValue + "";
			playerHealth.MaxValueTextEnergy.text = playerHealth.healthBarSlider.maxValue + "";
			playerHealth.UpdateHealthBar (playerHealth.healthBarSlider.value);
			playerHealth.totalArmoursDefense = playerHealth.totalArmoursDefense + (item.Defense / 2f);
		} else {
			_playerHealth.MaxHealth = _playerHealth.MaxHealth + tempHP;
			_playerHealth.ActualHealth = _playerHealth.MaxHealth;
			_playerHealth.totalArmoursDefense = _playerHealth.totalArmoursDefense + (item.Defense / 2f);
		}
	}
		
	//===========================================================
	//-----------------------------------------------------------
	//GETS
	//-----------------------------------------------------------
	public Sprite getSprite (string nameOfSprite)
	{
		// Drops the last two characters to get the sheet name, loads every sub-sprite under
		// ARMOUR_PLAYER/ and returns the one named exactly as asked: "X_5" loads sheet "X" and
		// picks "X_5". A missing name makes IndexOf return -1 and the array access throw, so, like
		// a null or too-short name, it is logged and null is returned. The sheet is reloaded on
		// every call.
		try {
			nameBase = nameOfSprite.Remove (nameOfSprite.Length - 2);
			texture = Resources.LoadAll<Sprite> (PATH_ARMOUR + nameBase);
			names = new string[texture.Length];                
			for (int i = 0; i < names.Length; i++) {
				names [i] = texture [i].name;
			}            
			sprite = texture [System.Array.IndexOf (names, nameOfSprite)];
			return sprite;
		} catch (System.Exception ex) {
			Debug.Log ("1 Exception = " + ex.Message + " ..." + nameOfSprite);
			return null;
		}
	}

	public Sprite getSpriteITEM (string nameOfSprite)
	{
		// Same lookup as getSprite against the ITEM/ folder, using locals instead of the shared
		// scratch fields.
		try {
			string nameBaseT = nameOfSprite.Remove (nameOfSprite.Length - 2);
			Sprite[] texture2 = Resources.LoadAll<Sprite> ("ITEM/" + nameBaseT);
			string[] names2 = new string[texture2.Length];                
			for (int i = 0; i < names2.Length; i++) {
				names2 [i] = texture2 [i].name;
			}            
			Sprite sprite2 = texture2 [System.Array.IndexOf (names2, nameOfSprite)];
			return sprite2;
		} catch (System.Exception ex) {
			Debug.Log ("2 Exception = " + ex.Message + " ..." + nameOfSprite);
			return null;
		}
	}



	public string getNameSwordCASE (string nameOfSprite)
	{
		// Replaces every "_6" in the name, not only the suffix.
		nameOfSprite = nameOfSprite.Replace (_str_6, _str_8);
		return nameOfSprite;
	} 

	public string getNameForNinjaBANDA (string nameOfSprite)
	{
		// Replaces every "_0" in the name, not only the suffix.
		nameOfSprite = nameOfSprite.Replace (_str_0, _str_1);
		return nameOfSprite;
	}

	public string getNAMESprite (string nameOfSprite)
	{
		try {
			// Reads the last character as a digit and turns every "_<digit>" into "_<digit+1>":
			// "X_5" becomes "X_6" and "X_9" becomes "X_10". A non-digit leaves spriteIndex at 0,
			// so "_0" becomes "_1"; an empty name throws and returns null.
			nameBase = nameOfSprite.Substring (nameOfSprite.Length - 1);
			int.TryParse (nameBase, out spriteIndex);
			pairedSpriteIndex = spriteIndex + 1;
			nameOfSprite = nameOfSprite.Replace (_str + spriteIndex, _str + pairedSpriteIndex);
			return nameOfSprite;
		} catch (System.Exception ex) {
			Debug.Log ("3 Exception = " + ex.Message + " ..." + nameOfSprite);
			return null;
		}
	}

	public string getNAMESpriteForShoulder (string nameOfSprite)
	{
		try {
			// Mirror of getNAMESprite that steps down: "X_5" becomes "X_4", and a final 0 gives
			// "_-1".
			nameBase = nameOfSprite.Substring (nameOfSprite.Length - 1);
			int.TryParse (nameBase, out spriteIndex);
			pairedSpriteIndex = spriteIndex - 1;
			nameOfSprite = nameOfSprite.Replace (_str + spriteIndex, _str + pairedSpriteIndex);
			return nameOfSprite;
		} catch (System.Exception ex) {
			Debug.Log ("4 Exception = " + ex.Message + " ..." + nameOfSprite);
			return null;
		}
	}

	//BEST NINJA
	public void onShowBestNinja ()
	{
		// Any failure while unlocking the achievement is swallowed.
		try {
			GameManagerData.getInstance ().unlockAchievementBestNinja ();
		} catch (System.Exception) {
		}

	}
}

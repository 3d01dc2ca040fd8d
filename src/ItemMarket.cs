/*
 * Drives one item entry in the shop list: onPopulateItem fills it from an ItemSet as bought,
 * affordable or level-locked, and onPopulateDescription fills its stat labels. Pressing it runs
 * onBuy, which equips a bought item or hands this entry to the market grid for a confirmation
 * panel whose confirmation calls okBUY. okBUY deducts the price, saves the item and then equips it
 * through setITEM. setITEM updates the shared ItemCheckIsEquipped tracker, the DataGameNinjaKnight
 * item list and PlayerPerson, which onPopulateItem reads to find the item already worn for each
 * Type.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using CalveLin;

public class ItemMarket : MonoBehaviour {

	public Image ImagePOWER;

	public Sprite spriteNORMAL, spriteFIRE, spriteICE, spriteWIND, spriteDARK;

	public GameObject BLOCK_ITEM;

	public GameObject imageBackNameBIG, imageBackName;
	public Text worldTEXT_ITEM;

	public Text propertyText;
	public Image img;
	
	
	public Image imageBIG;

	public Image BackgroundIMG;
	public GameObject itemEquippedOK;
	public Sprite imgBGBought, imgBGISEquipped;
	public Image buttonITEMSPRITE;
	public GameObject imgGOLDgameObject;

	//img textureBUTTON
	public Sprite imgButtonBought, imgButtonEquipped, imgButtonNotBought;

	//EQUIPPED
	public GameObject EquippedIMG;

	//PRIVATES
	private string nameIMG;
	private Toggle btnToggle;
	public ItemSet mItemSet;
	private ToggleGroup mToggleGroup;
	private Toggle mToggleSCRIPT;
	public AudioSource mAudio;
	private string nameOfmyTypeEquipped;

//Transparent
public Color TRANSPARENT;
public Color NORMAL, FIRE, ICE, DARK, WIND;

	private const string strFIRE = "FIRE";
	private const string strICE = "ICE";
	private const string strDARK = "DARK";
	private const string strWIND = "WIND";



	private const string Equip = "Equip";
	private const string Equipped = "Equipped";

	private int TYPE;
	private string namePOWER;
	private float price;
	private float damagePW;
	private float Damage;

	public Text LABELNAME;
	public Text LABEL1;
	public Text LABEL2;
	public Text LABEL3;
	public Text labelNAME2;

	private int actualLevelITEMblock;

	void Start() {
		// Usa o componente Atachado
		btnToggle = GetComponent<Toggle>();
		// btnToggle and mToggleSCRIPT hold the same Toggle component.
		mToggleSCRIPT = GetComponent<Toggle>();
		
		mToggleGroup = transform.GetComponentInParent<ToggleGroup>();
		// Putting every entry's Toggle in the parent ToggleGroup lets Unity turn the other entries
		// off when one is switched on.
		mToggleSCRIPT.group = mToggleGroup;
	}

	/// <summary>
	/// Shows the equipped look and registers this entry with ItemCheckIsEquipped under the item's
	/// Type and Name; setITEM also calls it.
	/// </summary>
	public void setEquippedStartedItem()
	{
		itemEquippedOK.SetActive(true);
		propertyText.text = Equipped;
		buttonITEMSPRITE.color = TRANSPARENT;
		imgGOLDgameObject.SetActive(false);
		propertyText.alignment = TextAnchor.MiddleCenter;
		ItemCheckIsEquipped.Instance ().setEquipped (this, mItemSet.Type, mItemSet.Name);
	}

	/// <summary>
	/// Order matters: mItemSet must be set before the equipped-name comparison below, and the
	/// description is filled last.
	/// </summary>
	public void onPopulateItem(ItemSet item)
	{
		// The item is locked when blockLevel is above the player's Level, for example blockLevel
		// 20 with Level 15.
		actualLevelITEMblock = item.blockLevel;
		
	
		mItemSet = item;

		nameIMG = item.ID_Item;
		img.sprite = getSprite (nameIMG);

		// STATE true means bought, so the entry shows the Equip label and no gold icon.
		if(item.STATE == true) {
			itemEquippedOK.SetActive(false);
			propertyText.text = Equip; //Bought 2 Equip
			buttonITEMSPRITE.sprite = imgButtonBought;
			buttonITEMSPRITE.color = NORMAL;
			imgGOLDgameObject.SetActive(false);
			propertyText.alignment = TextAnchor.MiddleCenter;



		}else if(actualLevelITEMblock <= DataGameNinjaKnight.Instance.Level ) {
			BLOCK_ITEM.SetActive(false);
			// price is assigned only in this branch, and onBuy and okBUY compare and deduct this
			// field.
			price = item.Price;
			// The "0,0" format adds group separators and keeps at least two digits: 1500 shows as
			// "1,500" in a culture that uses commas, and 5 shows as "05".
			propertyText.text = string.Format ("{0:0,0}", price);
			propertyText.alignment = TextAnchor.MiddleRight;
			buttonITEMSPRITE.sprite = imgButtonBought;
			imgGOLDgameObject.SetActive(true);
			
		}else{
			BLOCK_ITEM.SetActive(true);
			buttonITEMSPRITE.gameObject.SetActive(false);
			// A blockLevel other than 10, 20 or 29 leaves worldTEXT_ITEM as it was.
			switch (actualLevelITEMblock) {
			case 10:
				worldTEXT_ITEM.text = "Complete World 1";
				break;
			case 20:
				worldTEXT_ITEM.text = "Complete World 2";
				break;
			case 29:
				worldTEXT_ITEM.text = "Complete Game";
				break;
			default:
				break;
			}


		}
		
		
		// Reads the Name of the item worn in this Type's slot; an empty slot gives null, and a
		// Type without a slot gives "0", so neither matches below.
		switch(item.Type) {
		case 1:
			nameOfmyTypeEquipped = PlayerPerson.Instance.getHelm()?.Name;
			break;
			
		case 2:
			
			nameOfmyTypeEquipped = PlayerPerson.Instance.getArmour()?.Name;
			break;
			
		case 3:
			nameOfmyTypeEquipped = PlayerPerson.Instance.getHands()?.Name;
			break;
			
		case 5:
			
			nameOfmyTypeEquipped = PlayerPerson.Instance.getShoes()?.Name;
			break;
			
		case 7:
			
			nameOfmyTypeEquipped = PlayerPerson.Instance.getWeapon()?.Name;
			break;

		case 8:
			
			nameOfmyTypeEquipped = PlayerPerson.Instance.getTomb()?.Name;
			break;
		default:
			nameOfmyTypeEquipped = "0";
			break;
		}

		if(mItemSet.Name.Equals(nameOfmyTypeEquipped)) {
			itemEquippedOK.SetActive(true);
			ItemCheckIsEquipped.Instance().mOrigin = this;
			// The Toggle is switched on only while btnToggle is still null, which holds when this
			// runs before Start.
			if(btnToggle == null)  {
				btnToggle = GetComponent<Toggle>();
				btnToggle.isOn = true;
			}
		}

		onPopulateDescription (item);

	}

	public void onPopulateDescription(ItemSet item)
	{
		TYPE = item.Type;
		
		// Type 7 shows damage, elemental power and weight. Type 8 shows only the large image and
		// blanks the three labels. Every other Type shows HP, defense and weight.
		if(TYPE == 7) {
			img.gameObject.SetActive(true);
			imageBIG.gameObject.SetActive(false);
			ImagePOWER.gameObject.SetActive(true);
			imageBackNameBIG.SetActive(false);
			imageBackName.SetActive(true);
			
			
			Damage = item.Damage;
			LABEL1.text = "+" + Damage + " damage";


			// POWER picks the element text, colour and icon: POWER 1 with damagePW 5 gives "+5
			// FIRE damage" in the FIRE colour. Any value outside 1 to 4 shows "-" in white.
			switch(item.POWER) {
				//FIRE
			case 1:
				LABEL2.text = "+" + item.damagePW + " FIRE damage";
				LABEL2.color = FIRE;
				ImagePOWER.sprite = spriteFIRE;
				break;
				//ICE
			case 2:
				LABEL2.text = "+" + item.damagePW + " ICE damage";
				LABEL2.color = ICE;
				ImagePOWER.sprite = spriteICE;
				break;
				//WIND
			case 3:
				LABEL2.text = "+" + item.damagePW + " WIND damage";
				LABEL2.color = WIND;
				ImagePOWER.sprite = spriteWIND;
				break;
				//DARK
			case 4:
				LABEL2.text = "+" + item.damagePW + " DARK damage";
				LABEL2.color = DARK;
				ImagePOWER.sprite = spriteDARK;
				break;
			default:
				LABEL2.text = "-";
				LABEL2.color = Color.white;
				ImagePOWER.sprite = spriteNORMAL;
				break;
			}//end switch POWER
			

			LABEL3.text = "+" + item.Mass + " weight";
		}else if(TYPE == 8) {
			ImagePOWER.gameObject.SetActive(false);
			img.gameObject.SetActive(false);
			imageBIG.gameObject.SetActive(true);

			imageBackNameBIG.SetActive(true);
			imageBackName.SetActive(false);

			imageBIG.sprite = getSprite(item.ID_Item);

			LABEL1.text = string.Empty;
			LABEL2.text = string.Empty;
			LABEL3.text = string.Empty;
		}
		else {
			img.gameObject.SetActive(true);
			imageBIG.gameObject.SetActive(false);
			ImagePOWER.gameObject.SetActive(false);


			imageBackNameBIG.SetActive(false);
			imageBackName.SetActive(true);
			
			LABEL1.text = "+" + item.HP + " HP";
			LABEL2.text = "+" + item.Defense + " defense";
			LABEL3.text =  "+" + item.Mass + " weight";
		}


		LABELNAME.text = item.Description;
		labelNAME2.text = item.Description;


		
	}//end createItem

	/// <summary>
	/// Returns the entry to the bought but not equipped look, the same one onPopulateItem sets when
	/// STATE is true.
	/// </summary>
	public void cancelEquip()
	{
		itemEquippedOK.SetActive(false);
		propertyText.text = Equip;//Bought 2 Equip
		buttonITEMSPRITE.color = NORMAL;
		buttonITEMSPRITE.sprite = imgButtonBought;
		imgGOLDgameObject.SetActive(false);
		propertyText.alignment = TextAnchor.MiddleCenter;
	}

	/// <summary>
	/// Sprites are loaded from a Resources sheet whose path is the ID without its last two
	/// characters, so "sword_01" loads "ITEM/sword_" and then picks the sprite named "sword_01". An
	/// ID that is null or shorter than two characters, or a name missing from the sheet, throws and
	/// returns null, since IndexOf gives -1.
	/// </summary>
	public Sprite getSprite(string nameOfSprite)
	{
		try {
			//charaName_state_NUMSEQUENCE
			string fullNAME = nameOfSprite.Remove(nameOfSprite.Length - 2);

			Sprite[] _spritesStore = Resources.LoadAll<Sprite> ("ITEM/"+fullNAME);
			string[] name = new string[_spritesStore.Length];
			for (int i = 0; i < name.Length; i++) {
				name [i] = _spritesStore [i].name;
			}

			return _spritesStore[Array.IndexOf(name, nameOfSprite)];

		} catch (Exception) {
			return null;
		}
	}//fim getSprite

	void Awake()
	{
		controllerAudio ();
	}

	/// <summary>
	/// Mute follows the sound setting, and onBuy calls this again so that a setting changed after
	/// Awake is applied.
	/// </summary>
	public void controllerAudio()
	{
		if(SettingsController.Instance.isSoundsEnabled()) {
			mAudio.mute = false;
		}
		else {
			mAudio.mute = true;
		}
	}


	/////////////////////////////////////
	//BUY

	public void onBuy()
	{
		controllerAudio ();

		// A bought item is equipped at once. Otherwise enough Score opens the confirmation panel,
		// and too little opens the coin purchase panel, with any error from that call ignored.
		if(mItemSet.STATE == true) {
			setITEM();
			mAudio.Play();
		}
		else {
			if(DataGameNinjaKnight.Instance.Score >=  price) {
				ExecutorSingleton.Instance.marketGRID.setItemMarket(this);
				ExecutorSingleton.Instance.marketGRID.openPanelSureBUY();
		}
		else {
			try{
					ControllerGOLD.getPanelCoins().openPanelPURCHASE();
			}catch(Exception) {
			}
		}
		}
	}

	//called on BUY ITEM TO SAVE IT AND RESET THE GOLD
	public void okBUY() {
		// The price is deducted before updateITEM, so OLDSCORE records the score after the
		// purchase.
		DataGameNinjaKnight.Instance.removeSCORE (price);
		updateITEM(mItemSet);

		try {
			ControllerGOLD.Instance().updateScore();
		}catch(Exception) {
		}
		setITEM();
		mAudio.Play();
	}//end OK BUY
	
	//OK BUY
	public void updateITEM(ItemSet ITEM) {
		
		string name = ITEM.Name;
		// Saves the item under its Name through SecureDataMarket and counts one more bought item
		// for achievements.
		SecureDataMarket.onUpdateITEM(name, ITEM);
		ControllPrisoners.Instance.OLDSCORE = DataGameNinjaKnight.Instance.Score;


		//ACHIEVEMENTS
		DataGameNinjaKnight.Instance.ITEMS_BOUGHT++;
		DataGameNinjaKnight.Instance.updateStringData ();
		GameManagerData.getInstance ().onIncrementalItems ();
	}//end updateITEM

	
	
	public void setITEM() {
		// The previously equipped entry is switched off before this one is marked equipped.
		ItemCheckIsEquipped.Instance ().switchItemEquipped ();
		setEquippedStartedItem ();

		ItemCheckIsEquipped.Instance ().setEquipped (this, mItemSet.Type, mItemSet.Name);
		//troca o Item na lista do Jogador
		for(int i = 0; i < DataGameNinjaKnight.Instance.ITEMS.Count; i++) {
			// Only the first entry of the same Type is replaced, and if no entry has that Type the
			// list stays unchanged.
			if(DataGameNinjaKnight.Instance.ITEMS[i].Type.Equals(mItemSet.Type)) {
				DataGameNinjaKnight.Instance.ITEMS[i] = mItemSet;
				break;
			}
		}



		propertyText.text = Equipped;
		buttonITEMSPRITE.color = TRANSPARENT;


		
		// Types 1, 2, 3, 5, 7 and 8 go to PlayerPerson slots, and any other Type adds nothing
		// there.
		switch(mItemSet.Type) {
		case 1:
			PlayerPerson.Instance.addHelm(mItemSet);
			break;
			
		case 2:
			
			PlayerPerson.Instance.addArmour(mItemSet);
			break;
		
		case 3:
			PlayerPerson.Instance.addHands(mItemSet);
			break;
			
		case 5:
			
			PlayerPerson.Instance.addShoes(mItemSet);
			break;
			
		case 7:
			
			PlayerPerson.Instance.addWeapons(mItemSet);
			break;


		case 8:
			
			PlayerPerson.Instance.addTomb(mItemSet);
			break;

			default:
			break;
		}
	}//END SetITEM

}//end Class

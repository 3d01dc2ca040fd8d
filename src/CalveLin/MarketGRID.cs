/*
 * Fills a shop grid with the market items of one category and marks the player's equipped item in
 * that category as selected. A category is a numeric Type, and the button handlers map the toggles
 * to Types 7, 2, 1, 3, 5 and 8. getList rebuilds only when the Type changes, while updateMarket
 * always rebuilds the current Type. A rebuild clears the grid, instantiates itemPrefab for each
 * MARKET entry of that Type and copies the entry named like the equipped item into the matching
 * ITEMS slot. A purchase runs through setItemMarket and then onBuyItem.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System;
using System.Xml.Serialization;

namespace CalveLin
{
    public class MarketGRID : MonoBehaviour
    {
        public Text LABEL_BUY_SURE;
        public GameObject panelSureBUY;
        public AudioSource mAudio;

        public GameObject MY_COINS_SCORE;
        /// <summary>
        /// Static copy of MY_COINS_SCORE, filled in Start so getMY_COINS_SCORE works without an
        /// instance. It stays null until some MarketGRID has started.
        /// </summary>
        public static GameObject panelMY_COINS_SCORE;

        public int MaxButtonNumber = 8;

        // Containing Grid
        public GameObject itemPrefab;
        public GameObject CONTENT;
        public GameObject MarketPanel, SelectWorldPanel;

        // Type of abilities
        private int myTYPE = 0;
        private List<ItemSet> listItemType;

        /// <summary>
        /// Indices 0 to 5 belong to getWeapons, getArmours, getHelm, getArms, getLegs and
        /// getGraves, in that order.
        /// </summary>
        public Toggle[] itemsToggle;
        public Color unSelectColorItem;
        public RectTransform Content;
        public ToggleGroup toggleGroup;
        private ItemMarket itemMarket;


        public void openPanelSureBUY()
        {
            panelSureBUY.SetActive(true);
        }
        public void closePanelSureBUY()
        {
            panelSureBUY.SetActive(false);
        }

        void Start()
        {
            ExecutorSingleton.Instance.setMarketGRID(this);
            panelMY_COINS_SCORE = MY_COINS_SCORE;
        }

        public void updateMarket()
        {
            refreshAfterUpdate();
        }

        void Awake()
        {
            if (mAudio != null)
            {
                if (!SettingsController.Instance.isSoundsEnabled())
                {
                    mAudio.mute = true;
                }
                else
                {
                    mAudio.mute = false;
                }
            }
        }
        public void controllerAudio()
        {
            if (!SettingsController.Instance.isSoundsEnabled())
            {
                mAudio.mute = true;
            }
            else
            {
                mAudio.mute = false;
            }
        }
        /// <summary>
        /// Unlike getList, this rebuilds even when the Type is unchanged, so the current list can
        /// be redrawn after the data changes.
        /// </summary>
        private void refreshAfterUpdate()
        {
            onRefreshList();
            string str = "";
            // Any Type without a getter compares item names against "0". An unequipped slot yields
            // a null str, and Equals(null) matches no name.
            switch (myTYPE)
            {
                case 1: { str = PlayerPerson.Instance.getHelm()?.Name; break; }//HELM
                case 2: { str = PlayerPerson.Instance.getArmour()?.Name; break; }//ARMOR
                case 3: { str = PlayerPerson.Instance.getHands()?.Name; break; }//HANDS
                case 5: { str = PlayerPerson.Instance.getShoes()?.Name; break; }//SHOES
                case 7: { str = PlayerPerson.Instance.getWeapon()?.Name; break; }//WEAPON
                case 8: { str = PlayerPerson.Instance.getTomb()?.Name; break; }
                default: { str = "0"; break; }
            }
			Debug.Log("myTYPE = " + myTYPE);

            for (int i = 0; i < DataGameNinjaKnight.Instance.MARKET.Count; i++)
            {
				if (DataGameNinjaKnight.Instance.MARKET [i].Type == myTYPE) {
					GameObject item = Instantiate (itemPrefab);
					item.GetComponent<ItemMarket> ().onPopulateItem (DataGameNinjaKnight.Instance.MARKET [i]);
					// SetParent keeps world scale by default, so localScale is reset to one to fit
					// the grid's layout.
					item.transform.SetParent (CONTENT.transform);
					item.transform.localScale = Vector3.one;
					if (DataGameNinjaKnight.Instance.MARKET [i].Name.Equals (str)) {
						for (int j = 0; j < DataGameNinjaKnight.Instance.ITEMS.Count; j++) {
							// This compares against the market item's name while getList compares
							// against str; both are equal inside this branch.
							if (DataGameNinjaKnight.Instance.ITEMS [j].Name.Equals (DataGameNinjaKnight.Instance.MARKET [i].Name)) {
								// The owned entry is replaced by the market entry of the same
								// name, and the search stops at the first match.
								DataGameNinjaKnight.Instance.ITEMS [j] = DataGameNinjaKnight.Instance.MARKET [i];
								item.GetComponent<ItemMarket> ().setEquippedStartedItem ();
								item.GetComponent<Toggle> ().isOn = true;
								break;
							}
						}
					}
				}
            }

        }

        public static GameObject getMY_COINS_SCORE()
        {
            return panelMY_COINS_SCORE;
        }

        public void OpenMARKET()
        {
            controllerAudio();
            mAudio.Play();
            SelectWorldPanel.SetActive(false);
            MarketPanel.SetActive(true);
            // Selects the first category toggle when none is on, so the market never opens with
            // nothing chosen.
            if (!toggleGroup.AnyTogglesOn())
            {
                itemsToggle[0].isOn = true;
            }
            GameManagerData.getInstance().onIncrementalMarket();
            //Set incremental market
        }

        /// <summary>
        /// Selected category text turns white and unselected text uses unSelectColorItem.
        /// </summary>
        public void onChangeValue(Toggle toggle)
        {
            controllerAudio();
            if (toggle.isOn)
            {
                toggle.gameObject.GetComponentInChildren<Text>().color = Color.white;
            }
            else
            {
                toggle.gameObject.GetComponentInChildren<Text>().color = unSelectColorItem;
            }
        }
        public void getWeapons()
        {
            // onChangeValue reads the toggle's current isOn value, so the text color follows
            // whatever state the toggle already has.
            onChangeValue(itemsToggle[0]);
            getList(7);
            mAudio.Play();
        }
        public void getArmours()
        {
            onChangeValue(itemsToggle[1]);
            getList(2);
            mAudio.Play();
        }
        public void getHelm()
        {
            onChangeValue(itemsToggle[2]);
            getList(1);
            mAudio.Play();
        }
        public void getArms()
        {
            onChangeValue(itemsToggle[3]);
            getList(3);
            controllerAudio();
            mAudio.Play();

        }
        public void getLegs()
        {
            onChangeValue(itemsToggle[4]);
            getList(5);
            mAudio.Play();
        }
        public void getGraves()
        {
            onChangeValue(itemsToggle[5]);
            getList(8);
            mAudio.Play();
        }
        public void getList(int Type)
        {
            // When the list has been scrolled sideways, the content is moved back to a fixed start
            // position before any rebuild.
            if (Content.localPosition.x != 0)
            {
                Content.position = new Vector3(0, -3, 0);
                Content.anchoredPosition = new Vector2(0, -4.5f);
            }
            // Pressing the category already shown does nothing beyond that position reset.
            if (!Type.Equals(myTYPE))
            {
                myTYPE = Type;
                onRefreshList();
                string str = "";
                switch (myTYPE)
                {
                    case 1: { str = PlayerPerson.Instance.getHelm()?.Name; break; }//HELM
                    case 2: { str = PlayerPerson.Instance.getArmour()?.Name; break; }//ARMOR
                    case 3: { str = PlayerPerson.Instance.getHands()?.Name; break; }//HANDS
                    case 5: { str = PlayerPerson.Instance.getShoes()?.Name; break; }//SHOES
                    case 7: { str = PlayerPerson.Instance.getWeapon()?.Name; break; }//WEAPON
                    case 8: { str = PlayerPerson.Instance.getTomb()?.Name; break; }
                    default: { str = "0"; break; }
                }

                for (int i = 0; i < DataGameNinjaKnight.Instance.MARKET.Count; i++)
                {
					if (DataGameNinjaKnight.Instance.MARKET [i].Type == myTYPE) {
						GameObject item = Instantiate (itemPrefab);
						item.GetComponent<ItemMarket> ().onPopulateItem (DataGameNinjaKnight.Instance.MARKET [i]);
						item.transform.SetParent (CONTENT.transform);
						item.transform.localScale = Vector3.one;
						if (DataGameNinjaKnight.Instance.MARKET [i].Name.Equals (str)) {
							for (int j = 0; j < DataGameNinjaKnight.Instance.ITEMS.Count; j++) {
								if (DataGameNinjaKnight.Instance.ITEMS [j].Name.Equals (str)) {
									DataGameNinjaKnight.Instance.ITEMS [j] = DataGameNinjaKnight.Instance.MARKET [i];
									item.GetComponent<ItemMarket> ().setEquippedStartedItem ();
									item.GetComponent<Toggle> ().isOn = true;

									break;
								}
							}
						}
					}
                }
            }
        }

        /// <summary>
        /// Destroy takes effect at the end of the frame, so childCount and GetChild(i) stay valid
        /// during the loop and every child present at the start is removed.
        /// </summary>
        private void onRefreshList()
        {
            int index = CONTENT.transform.childCount;
            if (index != 0)
            {
                for (int i = 0; i < index; i++)
                {
                    Destroy(CONTENT.transform.GetChild(i).gameObject);
                }
            }
        }
        /// <summary>
        /// Must run before onBuyItem, which acts on the item stored here. For example, an item
        /// labelled Sword gives "Want to buy Sword?".
        /// </summary>
        public void setItemMarket(ItemMarket itemMarket)
        {
            this.itemMarket = itemMarket;
            LABEL_BUY_SURE.text = "Want to buy " + itemMarket.LABELNAME.text + "?";
        }
        /// <summary>
        /// Confirms the purchase of the stored item and hides the confirmation panel.
        /// </summary>
        public void onBuyItem()
        {
            itemMarket.okBUY();
            panelSureBUY.SetActive(false);
        }
    }

}

/*
 * Runs the loading screen shown before the main controller. Start either hands this object to
 * DataGameNinjaKnight.init or goes straight to continueGame, while Updating animates the status
 * text. Both reader callbacks clear Constants.startGame. onUpdateReader first installs the
 * received worlds and market, and both callbacks then reach continueToGame. That coroutine fixes
 * item names, equips owned items on PlayerPerson by type, may add the "Z001_0" market entry, then
 * swaps canvases and later runs the bronze, silver and gold checks.
 */
using UnityEngine;
using System.Collections;
using CalveLin;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.Purchasing;

public class InitDataController : MonoBehaviour, DataReaderInterface {

	public GameObject ControllMain;
	
	public GameObject CanvasControllerMain;

	private List<LevelInWorld> listWorldLevels;

	private List<ItemSet> listItemSet;
	
	public Text textUpdating;

	private string textToShow = "Starting";

	void Start () { 
		if (Constants.startGame) {
			DataGameNinjaKnight.Instance.init (this, null);
		} else {
			continueGame ();
		}


		// Started by name, so the string must match the coroutine method exactly.
		StartCoroutine ("Updating");

	}

	/// <summary>
	/// Three cycles of four 0.25 s steps, about 3 s in all; textToShow is reread at each step, so
	/// text set by the other coroutines appears within a quarter second.
	/// </summary>
	IEnumerator Updating(){
		for(int i =0;i<3;i++){
			yield return new WaitForSeconds (0.25f);
			textUpdating.text = textToShow;
			yield return new WaitForSeconds (0.25f);
			textUpdating.text = textToShow + ".";
			yield return new WaitForSeconds (0.25f);
			textUpdating.text = textToShow + "..";
			yield return new WaitForSeconds (0.25f);
			textUpdating.text = textToShow + "...";

		}
	}

	public void onDataReader ()
	{
		Constants.startGame = false;
		StartCoroutine ("continueToGame");
	}

	public void onUpdateReader (List<LevelInWorld> listWorldLevels, List<ItemSet> listItemSet)
	{
		this.listWorldLevels = listWorldLevels;
		this.listItemSet = listItemSet;
		Constants.startGame = false;
		StartCoroutine ("continueUpdateWorld");
	}

	IEnumerator continueUpdateWorld(){
		textToShow = "Updating data";
		yield return new WaitForSeconds (1f);

		// Replaces the singleton's lists before continueToGame reads MARKET.
		DataGameNinjaKnight.Instance.WORLDS = listWorldLevels;
		DataGameNinjaKnight.Instance.MARKET = listItemSet;
		SettingsController.Instance.setMusicEnabled (DataGameNinjaKnight.Instance.MUSIC);
		SettingsController.Instance.setSoundsEnabled (DataGameNinjaKnight.Instance.SOUNDFX);

		yield return new WaitForSeconds (1f);
		StartCoroutine ("continueToGame");

	}
	
	IEnumerator continueToGame(){
		textToShow = "Reading data";
		yield return new WaitForSeconds (.5f);
		SettingsController.Instance.setMusicEnabled (DataGameNinjaKnight.Instance.MUSIC);
		SettingsController.Instance.setSoundsEnabled (DataGameNinjaKnight.Instance.SOUNDFX);

		// Renames only the first matching entry, first in MARKET and then in ITEMS.
		for(int h=0;h<DataGameNinjaKnight.Instance.MARKET.Count;h++)
			if(DataGameNinjaKnight.Instance.MARKET[h].Name == "B019_FallenKnight_8"){
				DataGameNinjaKnight.Instance.MARKET[h].Name = "B010_FallenKnight_8";
				break;
			}
		
		for(int h=0;h<DataGameNinjaKnight.Instance.ITEMS.Count;h++)
			if(DataGameNinjaKnight.Instance.ITEMS[h].Name == "B019_FallenKnight_8"){
				DataGameNinjaKnight.Instance.ITEMS[h].Name = "B010_FallenKnight_8";
				break;
			}

		List<ItemSet> items = DataGameNinjaKnight.Instance.ITEMS;
		for(int h = 0;h<items.Count;h++){
			// An item without an ID is swapped for the market entry of the same name; the inner
			// loop has no break, so the last match wins.
			if(items[h].ID_Item == null){
				for(int f=0;f<DataGameNinjaKnight.Instance.MARKET.Count;f++){
					if(items[h].Name.Equals(DataGameNinjaKnight.Instance.MARKET[f].Name)){
						items[h] = DataGameNinjaKnight.Instance.MARKET[f];
					}
				}
			}
			// Types 4, 6 and any other code fall to default and are not equipped.
			switch(items[h].Type){
				case 1:
					PlayerPerson.Instance.addHelm(items[h]);
					break;
				case 2:
					PlayerPerson.Instance.addArmour(items[h]);
					break;
				case 3:
					PlayerPerson.Instance.addHands(items[h]);
					break;
				case 5: 
					PlayerPerson.Instance.addShoes(items[h]);
					break;
				case 7:
					PlayerPerson.Instance.addWeapons(items[h]);
					break;
				case 8:
					PlayerPerson.Instance.addTomb(items[h]);
					break;
			default: 
				break;
			}
		}
		bool isUpdateTombs = false;
		// With exactly five owned items, the "Z001_0" entry is marked STATE true, added and
		// equipped; any other count skips this.
		if(items.Count==5){
			for(int h=0;h<DataGameNinjaKnight.Instance.MARKET.Count;h++){
				if(DataGameNinjaKnight.Instance.MARKET[h].Name.Equals("Z001_0")){
					ItemSet temp = DataGameNinjaKnight.Instance.MARKET[h];
					temp.STATE = true;
					items.Add(temp);
					PlayerPerson.Instance.addTomb(temp);
					isUpdateTombs = true;
					break;
				}
			}
		}else{
			isUpdateTombs = true;
		}

		// Reached only with five items and no "Z001_0" entry in MARKET: the market is extended,
		// then the same search runs once more.
		if (!isUpdateTombs) {
			SecureDataMarket.addNewObjectsInMarket(DataGameNinjaKnight.Instance.MARKET);
			
			if(items.Count==5){
				for(int h=0;h<DataGameNinjaKnight.Instance.MARKET.Count;h++){
					if(DataGameNinjaKnight.Instance.MARKET[h].Name.Equals("Z001_0")){
						ItemSet temp = DataGameNinjaKnight.Instance.MARKET[h];
						temp.STATE = true;
						items.Add(temp);
						PlayerPerson.Instance.addTomb(temp);
						isUpdateTombs = true;
						break;
					}
				}
			}
		}

		DataGameNinjaKnight.Instance.updateStringData ();
		yield return new WaitForSeconds (2f);
		textToShow = "Starting";
		yield return new WaitForSeconds (0.5f);
		continueGame ();
	}


	private void continueGame(){
		CanvasControllerMain.SetActive (false);
		ControllMain.SetActive(true);
		controllAchievementITEMS ();
	}

	public void controllAchievementITEMS(){
		
		GameManagerData.getInstance ();
		StartCoroutine ("controllerAchievement");
		
	}

	/// <summary>
	/// Waits 2 s after the main controller is shown, then runs the checks in bronze, silver, gold
	/// order.
	/// </summary>
	IEnumerator controllerAchievement(){
		yield return new WaitForSeconds (2f);
		GameManagerData.getInstance ().controllIncremental_Bronze ();
		GameManagerData.getInstance ().controllIncremental_Silver ();
		GameManagerData.getInstance ().controllIncremental_Gold ();
	}

}

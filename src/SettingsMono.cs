/*
 * Drives a settings screen whose button handlers play a click sound, open or hide panels, open
 * external pages, pass music and sound choices to SettingsController, and start cloud save, cloud
 * load and local file deletion through GameManagerData. It is passed as the DataReaderInterface to
 * those cloud calls and receives onDataReader and onUpdateReader. These run a chain of timed
 * coroutines: install the downloaded worlds and market, reapply the audio settings, and rebuild
 * the player's equipment from DataGameNinjaKnight. The chain then refreshes the gold, market and
 * world views, schedules achievement checks and resets the toggles. Coroutines are started by
 * method name, so renaming one means renaming its string too.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using CalveLin;
using UnityEngine.SceneManagement;

public class SettingsMono : MonoBehaviour,DataReaderInterface
{

	public GameObject PanelSettings;
	public GameObject panelLoading;
	public GameObject PanelINFO;
	public Toggle soundsToggle;
	public Toggle musicToggle;
	public Image _BackgroundMusic;
	public Sprite _BackgroundActiveMusic;
	public Image _BackgroundSound;
	public Sprite _BackgroundActiveSound;
	public Sprite InactiveMusic;
	public Sprite InactiveSound;
	public Text musicToggleTEXT;
	public Text soundToggleTEXT;
	public GameObject panelDescription;
	public Text descriptionText;
	public MainManagerCanvas mainManager;
	public AudioSource mAudio;
	public GameObject popUpDELETE;
	public Color white;
	public Color grey;
	/// <summary>
	/// Hold the lists given to onUpdateReader until continueUpdateWorld copies them into
	/// DataGameNinjaKnight one second later.
	/// </summary>
	private List<LevelInWorld> listWorldLevels;
	private List<ItemSet> listItemSet;
	// Use this for initialization
	void Start () {
	
		musicToggle.isOn = CalveLin.SettingsController.Instance.isMusicEnabled();
		soundsToggle.isOn = CalveLin.SettingsController.Instance.isSoundsEnabled();
	}


	/// <summary>
	/// Sets the toggles from the stored settings before the first frame; Start repeats the same
	/// reads.
	/// </summary>
	void Awake () {
		musicToggle.isOn = CalveLin.SettingsController.Instance.isMusicEnabled();
		soundsToggle.isOn = CalveLin.SettingsController.Instance.isSoundsEnabled();
	
	}

	/// <summary>
	/// Click-sound gate used by most handlers; it reads the on-screen sound toggle, not
	/// SettingsController, so it follows whatever the toggle shows right now.
	/// </summary>
	public void playAudio(){
		if(soundsToggle.isOn){
			mAudio.Play();
		}
	}

	public void openInfo(){
		playAudio();
		PanelINFO.SetActive(true);
	}

	public void WELVERA(){
		Application.OpenURL("https://plus.google.com/u/0/+SampleDeveloper");
	}
	
	public void ZENMEREN(){
		Application.OpenURL("https://dribbble.com/sampledesigner");
	}

	public void closeInfo(){
		playAudio();
		PanelINFO.SetActive(false);
	}

	public void onMusicEnabed(){

		playAudio();
		// The setting is saved first; the sprite, label and colour below only mirror the toggle
		// and never read the setting back.
		CalveLin.SettingsController.Instance.setMusicEnabled(musicToggle.isOn);
		if (musicToggle.isOn) {
			_BackgroundMusic.sprite=_BackgroundActiveMusic;
			musicToggleTEXT.text = "Music ON";
			musicToggleTEXT.color=white;
		} else {
			_BackgroundMusic.sprite=InactiveMusic;
			musicToggleTEXT.text = "Music OFF";
			musicToggleTEXT.color=grey;
		}
	}
	public void onSoundsEnabed(){
		// Unlike the music handler, the click plays only in the on branch; playAudio checks
		// soundsToggle.isOn, so it would be silent in the off branch anyway.
		CalveLin.SettingsController.Instance.setSoundsEnabled(soundsToggle.isOn);

		if (soundsToggle.isOn) {
			_BackgroundSound.sprite=_BackgroundActiveSound;
			soundToggleTEXT.text = "Sound FX ON";
			soundToggleTEXT.color =white;
			playAudio();
		} else {
			_BackgroundSound.sprite=InactiveSound;
			soundToggleTEXT.text = "Sound FX OFF";
			soundToggleTEXT.color=grey;
		}
	}
	public void onShowAchievement(){
		playAudio ();
		// Achievements open only for an authenticated user; otherwise the description panel shows
		// "Not Logged".
		if (GameManagerData.getInstance ().Authenticated) {
			GameManagerData.getInstance ().showAchievementUI ();
		}else{
			openPanelDescription("Not Logged");
		}
	}

	public void onUploadDataToCloud(){
		playAudio ();
		// This class never hides the loading panel; the callback chain ends with
		// mainManager.closeAllPanel. The save receives this object as its reader argument.
		panelLoading.SetActive (true);
		GameManagerData.getInstance ().saveFile(this);
	}
	
	public void onDownloadDataFromCloud(){
		playAudio ();

		// This object fills both parameters of LoadFromCloud, and no loading panel is shown here.
		GameManagerData.getInstance ().LoadFromCloud(this,this);
	}
	
	public void onShowLeaderboard(){
		playAudio ();
		if (GameManagerData.getInstance ().Authenticated) {
			GameManagerData.getInstance ().showLeaderboard ();
		}else{
			openPanelDescription("Not Logged");
		}
	}
	
	public void onShowLeaderboardMultiplayer(){
		playAudio ();
		if (GameManagerData.getInstance ().Authenticated) {
			GameManagerData.getInstance ().showLeaderboardMultiplayer ();
		}else{
			openPanelDescription("Not Logged");
		}
	}
	
	public void onDeleteFile(){
		playAudio ();
		popUpDELETE.SetActive (true);
	}
	

	public void onRateThisApp(){
		playAudio ();
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.samplegame");
	}
	
	public void goToFacebookPage(){
		playAudio ();
		Application.OpenURL("http://facebook.com/samplestudio");
	}
	
	public void okDeleteNow(){
		playAudio ();
		// After deleting the save, startGame is set and the popup hidden; reloadScene then waits
		// 0.5 s and loads build index 0, the first scene in the build.
		CalveLin.SecureDataGame.deleteFile ();
		Constants.startGame = true;
		popUpDELETE.SetActive (false);
		StartCoroutine ("reloadScene");
		
	}

	public void dismissPopUp(){
		playAudio ();
		popUpDELETE.SetActive (false);
	}
	
	IEnumerator reloadScene()
	{
		yield return new WaitForSeconds (0.5f);
		SceneManager.LoadScene (0);
	}

	/// <summary>
	/// Re-reads the audio settings into the toggles and closes all panels through mainManager;
	/// continueGame calls it as the last step of the reader chain.
	/// </summary>
	public void uploadSettingsFromCloud(){

		musicToggle.isOn = CalveLin.SettingsController.Instance.isMusicEnabled();
		soundsToggle.isOn = CalveLin.SettingsController.Instance.isSoundsEnabled();
		mainManager.closeAllPanel ();

	}
	public void openPanelDescription(string description){
		panelDescription.SetActive (true);
		// Layer -1 plays the first state named FadeIn, and normalized time 0 restarts it even if
		// the panel is already showing.
		panelDescription.GetComponent<Animator> ().Play ("FadeIn", -1, 0f);
		descriptionText.text = description;
	}

	public void closeSettings(){
		mainManager.closeSettings ();
	}

	/// <summary>
	/// Reader callback that goes straight to continueToGame, skipping the world and market install
	/// done by onUpdateReader.
	/// </summary>
	public void onDataReader(){
		StartCoroutine("continueToGame");
	}

	public void onUpdateReader(List<LevelInWorld> listWorldLevels,List<ItemSet> listItemSet){
		this.listWorldLevels = listWorldLevels;
		this.listItemSet = listItemSet;
		StartCoroutine ("continueUpdateWorld"); 

	}
	
	IEnumerator continueUpdateWorld(){
		yield return new WaitForSeconds(1f);

		// After a one-second wait the downloaded lists replace WORLDS and MARKET, and the audio
		// settings are reapplied from the MUSIC and SOUNDFX flags before another second passes.
		DataGameNinjaKnight.Instance.WORLDS=this.listWorldLevels;
		DataGameNinjaKnight.Instance.MARKET=this.listItemSet;

		CalveLin.SettingsController.Instance.setMusicEnabled(DataGameNinjaKnight.Instance.MUSIC);
		CalveLin.SettingsController.Instance.setSoundsEnabled(DataGameNinjaKnight.Instance.SOUNDFX);
		
		yield return new WaitForSeconds(1f);
		StartCoroutine("continueToGame");

	}
	IEnumerator continueToGame(){
		yield return new WaitForSeconds(0.5f);

		CalveLin.SettingsController.Instance.setMusicEnabled(DataGameNinjaKnight.Instance.MUSIC);
		CalveLin.SettingsController.Instance.setSoundsEnabled(DataGameNinjaKnight.Instance.SOUNDFX);
		
		// ITEMS is the owned-item list. Entries without an ID_Item are swapped for the MARKET
		// entry with the same Name, and the last match wins because the inner loop does not stop.
		List<ItemSet> items=DataGameNinjaKnight.Instance.ITEMS;
		
		//----ADD TO LIST SHOP THE ITEMS------
		for(int a=0;a<items.Count;a++){
			
			//-----UPDATE THE OBJECT FROM THE MARKET-------
			if(items[a].ID_Item==null){
				for(int b=0;b<DataGameNinjaKnight.Instance.MARKET.Count;b++){
					if(items[a].Name.Equals(DataGameNinjaKnight.Instance.MARKET[b].Name)){
						items[a]=DataGameNinjaKnight.Instance.MARKET[b];
					}
				}
			}
			
			// Each item goes to PlayerPerson by Type: 1 helm, 2 armour, 3 hands, 5 shoes, 7
			// weapons, 8 tomb. Any other Type stays in ITEMS but is not equipped.
			switch(items[a].Type){
			case 1://new Helm
				PlayerPerson.Instance.addHelm(items[a]);
				break;
			case 2://armour
				PlayerPerson.Instance.addArmour(items[a]);
				break;
			case 3://hand
				PlayerPerson.Instance.addHands(items[a]);
				break;
			case 5://shoes
				PlayerPerson.Instance.addShoes(items[a]);
				break;
			case 7://weapon
				PlayerPerson.Instance.addWeapons(items[a]);
				break;
			case 8:
				PlayerPerson.Instance.addTomb(items[a]);
				break;
			}
			
			
			
		}
		
		bool isUpdateTombs=false;
		
		// With exactly five owned items, the MARKET entry named Z001_0 is marked STATE true,
		// appended to ITEMS and added as a tomb; any other count is treated as already done.
		if(items.Count==5){
			for(int d=0;d<DataGameNinjaKnight.Instance.MARKET.Count;d++){
				if(DataGameNinjaKnight.Instance.MARKET[d].Name.Equals("Z001_0")){
					ItemSet it=DataGameNinjaKnight.Instance.MARKET[d];
					it.STATE=true;
					items.Add(it);
					PlayerPerson.Instance.addTomb(it);
					isUpdateTombs=true;
					break;
				}
			}
		}else{
			
			isUpdateTombs=true;
		}
		
		// Reached only when five items were owned and MARKET had no Z001_0: addNewObjectsInMarket
		// runs on MARKET and the same search is tried once more.
		if(!isUpdateTombs){
			SecureDataMarket.addNewObjectsInMarket(DataGameNinjaKnight.Instance.MARKET);
			
			if(items.Count==5){
				for(int d=0;d<DataGameNinjaKnight.Instance.MARKET.Count;d++){
					if(DataGameNinjaKnight.Instance.MARKET[d].Name.Equals("Z001_0")){
						ItemSet it=DataGameNinjaKnight.Instance.MARKET[d];
						it.STATE=true;
						items.Add(it);
						PlayerPerson.Instance.addTomb(it);
						isUpdateTombs=true;
						break;
					}
				}
			}
		}
		
		
		DataGameNinjaKnight.Instance.updateStringData();
		
		yield return new WaitForSeconds(0.2f);
		continueGame();

		
	}
	
	/// <summary>
	/// Each refresh runs only if its controller exists, so the chain also finishes in scenes
	/// without a gold counter, market grid or world-data controller.
	/// </summary>
	void continueGame(){
		
		if(ControllerGOLD.Instance()!=null){
			ControllerGOLD.Instance().updateScore();
		}
		
		if(ExecutorSingleton.Instance.marketGRID!=null){
			ExecutorSingleton.Instance.marketGRID.updateMarket();
		}
		
		if(ExecutorSingleton.Instance.controllerWorldData!=null){
			ExecutorSingleton.Instance.controllerWorldData.updateControllerWorldData();
		}
		controllAchievementITEMS ();
		uploadSettingsFromCloud ();
		
	}

	public void controllAchievementITEMS(){
		GameManagerData.getInstance ();

		StartCoroutine ("controllerAchievement");

	}


	/// <summary>
	/// The three achievement checks run two seconds after scheduling, in bronze, silver, gold
	/// order.
	/// </summary>
	IEnumerator controllerAchievement(){
		yield return new WaitForSeconds(2f);
		GameManagerData.getInstance ().controllIncremental_Bronze ();
		GameManagerData.getInstance ().controllIncremental_Silver ();
		GameManagerData.getInstance ().controllIncremental_Gold ();
	}
}

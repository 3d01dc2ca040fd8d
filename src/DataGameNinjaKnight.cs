/// <summary>
/// Holds one player's saved progress as a lazily created singleton. It stores level, score,
/// counters, prisoners, world and item lists, and sound settings, and saves them all with Unity's
/// JsonUtility to one fixed file. init takes cloud data or that file, loads it into a new object
/// and replaces the singleton, or writes a first save when there is no data. The on... counters
/// call incremental achievement methods on GameManagerData, and the two updateStringData methods
/// sync the prisoner count with ControllPrisoners before writing the file.
/// </summary>
public class DataGameNinjaKnight {


	//PUBLIC ATTRIBUTES
	public int Level;
    public float Score;
	public int N_ENEMIES;
	public int N_VASES;
	public int N_HEALTH;
	public int ITEMS_BOUGHT;
	public int PRISONERS;
	/// <summary>
	/// Cycle positions for the three incremental counters; being private without SerializeField,
	/// JsonUtility leaves them out of the saved JSON.
	/// </summary>
	private int actualCC_Health;
	private int actualCC_Enemies;
	private int actualCC_Vases;
	public int KILLS;
	


	//CONSTRUCTOR

	public DataGameNinjaKnight () {
	}

	//PRIVATE ATTRIBUTES
	static DataGameNinjaKnight  _instance;

	

	//ATTRIBUTES

	[UnityEngine.SerializeField]
	public System.Collections.Generic.List<LevelInWorld> WORLDS;

	[UnityEngine.SerializeField]
	public System.Collections.Generic.List<ItemSet> MARKET;

	//INVENTORY
	[UnityEngine.SerializeField]
	public System.Collections.Generic.List<ItemSet> ITEMS;

	public float VERSION_APP = 2;

	//Music and Sound
	public bool MUSIC = true;
	public bool SOUNDFX = true;





	//signleton refrenced
	public static DataGameNinjaKnight Instance {

		get {

			if (_instance == null) {

				_instance = new DataGameNinjaKnight ();

			}

			return _instance;

		}

	}

	/// <summary>
	/// Reads the cloud string when dataCloud is non-null, otherwise the save file. The loaded
	/// object replaces _instance instead of filling this one, so callers must read Instance
	/// afterwards.
	/// </summary>
	public void init(DataReaderInterface mDataReaderInterface, string dataCloud){

		string data;

		if (dataCloud == null) {
			data = CalveLin.GameControllerData.readStringFromFile ("CHhTR1p4V0jhQUIDEQgBPQ88UNNJKNTqgPSxBLu0A2Q87NjKtnD1L82L3.png");
		} else {
			data = dataCloud;
		}

		if (data != null) {


			// When this call returns true the file is read again before loading, so the loaded
			// state comes from the file's current contents instead of the earlier string.
			if (CalveLin.DataGameController.updateWorldsAndDataInNewVersion (this,data,mDataReaderInterface)) {
				data = CalveLin.GameControllerData.readStringFromFile ("CHhTR1p4V0jhQUIDEQgBPQ88UNNJKNTqgPSxBLu0A2Q87NjKtnD1L82L3.png");
				_instance = loadData (data);
			} else {
				_instance = loadData (data);
				CalveLin.DataGameController.readData (_instance,mDataReaderInterface);
			}
		} else {

			// With no data at all, start from defaults and write the first save.
			_instance = new DataGameNinjaKnight ();
			CalveLin.DataGameController.createFirstFileJSON (_instance,mDataReaderInterface);
			ControllPrisoners.Instance.init ();

			_instance.updateStringDataNoSCORE();
		}
		ControllPrisoners.Instance.init ();
	}

	public void addMARKETitems(ItemSet itemSet){

		if (MARKET == null) {
			MARKET = new System.Collections.Generic.List<ItemSet>();
		}

		MARKET.Add (itemSet);
	}

	public void addITEMS(ItemSet itemSet){

		if (ITEMS == null) {
			ITEMS = new System.Collections.Generic.List<ItemSet>();
		}

		ITEMS.Add (itemSet);
	}


	public void controlIFSAVE()
	{
		// The two thresholds are checked separately, so at 81 or more both unlocks run; exceptions
		// are swallowed so the save still goes ahead.
		if (PRISONERS >= 30) {
			try {

				GameManagerData.getInstance ().unlockAchievement30prisonersrescued ();

			} catch (System.Exception) {

			}
		}

		if (PRISONERS >= 81) {
			try {

				GameManagerData.getInstance ().unlockAchievementALLprisonersrescued ();

			} catch (System.Exception) {

			}
		}

	}

	public void updateStringDataNoSCORE()
	{

		MUSIC = CalveLin.SettingsController.Instance.isMusicEnabled ();
		SOUNDFX = CalveLin.SettingsController.Instance.isSoundsEnabled ();
		// Takes the prisoner count from ControllPrisoners, the opposite direction to
		// updateStringData.
		PRISONERS  = ControllPrisoners.Instance.OLD_NUMBER_FREE_PRISONERS;

		try {

			GameManagerData.getInstance().onLeaderboardSuccess();

		} catch (System.Exception e) {
			UnityEngine.Debug.Log("-99 "+e.Message);
		}


		saveDataToString();
	}


	public void onFreePrison(){
		PRISONERS += 1;

	}

	public void updateStringData()
	{
		controlIFSAVE();

		MUSIC = CalveLin.SettingsController.Instance.isMusicEnabled ();
		SOUNDFX = CalveLin.SettingsController.Instance.isSoundsEnabled ();
		// Pushes this object's prisoner count and score into ControllPrisoners before saving.
		ControllPrisoners.Instance.OLD_NUMBER_FREE_PRISONERS = PRISONERS;
		ControllPrisoners.Instance.OLDSCORE = Score;

		try {

			GameManagerData.getInstance().onLeaderboardSuccess();

		} catch (System.Exception e) {
			UnityEngine.Debug.Log("-99 "+e.Message);
		}


		saveDataToString();
	}

	public void onEnemyKill(){
		N_ENEMIES ++;
		// The call runs when the new count leaves remainder 24: N_ENEMIES becoming 24 gives 24 %
		// 25 = 24, plus one is 25, so it fires at 24, 49, 74 and so on.
		actualCC_Enemies = N_ENEMIES % 25;
		actualCC_Enemies ++;
		if (actualCC_Enemies == 25) {
			GameManagerData.getInstance ().onIncrementalEnemies ();
		}
	}

	public void onVasesBreak(){
		N_VASES ++;
		actualCC_Vases = N_VASES % 25;
		actualCC_Vases ++;
		if (actualCC_Vases == 25) {
			GameManagerData.getInstance ().onIncrementalVases ();
		}
	}

	public void onGetHealth(){
		N_HEALTH ++;
		// Same pattern with period 3: it fires when N_HEALTH reaches 2, 5, 8 and so on.
		actualCC_Health = N_HEALTH % 3;
		actualCC_Health ++;
		if (actualCC_Health == 3) {
			GameManagerData.getInstance ().onIncrementalSushiEater ();
		}
	}

	public void addSCORE(float value){
		Score += value;
	}

	public void removeSCORE(float value){
		Score -= value;
	}


	void saveDataToString(){

	
		// Overwrites the fixed save file with the whole object as JSON; only public and
		// SerializeField instance fields are written.
		CalveLin.GameControllerData.writeStringToFile(
			UnityEngine.JsonUtility.ToJson(this), "CHhTR1p4V0jhQUIDEQgBPQ88UNNJKNTqgPSxBLu0A2Q87NjKtnD1L82L3.png");
	}

	public DataGameNinjaKnight loadData(string jsonString)
	{
		// Returns a new object and leaves this one unchanged.
		return UnityEngine.JsonUtility.FromJson<DataGameNinjaKnight>(jsonString);
	}



	public void updateStringDataFromCLOUD(string data, DataReaderInterface mDataReaderInterface){
		// Stores the cloud string as the save file, then runs init through its non-null dataCloud
		// branch.
		CalveLin.GameControllerData.writeStringToFile(data, "CHhTR1p4V0jhQUIDEQgBPQ88UNNJKNTqgPSxBLu0A2Q87NjKtnD1L82L3.png");
		init (mDataReaderInterface, data);
	}
}

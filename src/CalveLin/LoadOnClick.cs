/*
 * Drives the in-level menus and scene changes: the end-of-level results panel, moving to the next
 * level, restarting, quitting to the main menu and the quit confirmation panel. It registers
 * itself with ExecutorSingleton and hands scene loads to ExecutorSingleton.Instance.loadingSCRIPT.
 * When that call throws, it loads through SceneManager directly. Time.timeScale is shared state:
 * the results and quit panels freeze the game, and goToNextLevel and Quit set it back to 1 before
 * their delayed coroutines start. Score and prisoner counts that saveAllData copies into
 * ControllPrisoners are what ReLoadScene and Quit restore while flagLevelCompleted is false.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace CalveLin
{
    public class LoadOnClick : MonoBehaviour
    {
        public AsyncOperation asyncProgress;
        public float progress;
        public GameObject PLAYER;
        public AudioSource mAudio;
        public GameObject DontDestroy;
        public GameObject PanelEndLevel;
        /// <summary>
        /// Holds the current scene's build index, which waitAndGO and saveAllData both fill in
        /// before using it.
        /// </summary>
        private int NextLevel;
        private PlayerHealth pHealth;
        public GameObject prison1, prison2, prison3;
        public Sprite prisonLock, prisonUnlock1, prisonUnlock2, prisonUnlock3;
        public Text textCoins, textEnemy;
        private string PanelEndLevel_FadeIn = "PanelEndLevel_FadeIn";
        /// <summary>
        /// Holds the last started coroutine. openPopUpLevel can then stop a pending one before
        /// starting a new freeze, and goToNextLevel and Quit reuse the same slot.
        /// </summary>
        IEnumerator animationPANEL;
        public GameObject PANEL_QUIT;
        /// <summary>
        /// When true, Escape does not open the pause option even when a player is present.
        /// </summary>
        public bool flagClickBack = false;
        /// <summary>
        /// Set when the results panel opens and cleared by waitAndGO and waitAndExit. While it is
        /// false, ReLoadScene and Quit roll the score and prisoner count back.
        /// </summary>
        public bool flagLevelCompleted = false;


        /// <summary>
        /// Lets the results panel fade in for a quarter second before freezing the game.
        /// WaitForSeconds counts scaled time, so this wait only finishes while timeScale is above
        /// 0.
        /// </summary>
        IEnumerator timeScaleToZero()
        {
            yield return new WaitForSeconds(0.25f);
            Time.timeScale = 0f;
            
        }
        void Start()
        {
            // timeScale is global and survives scene loads, so a 0 left by a frozen panel in the
            // previous scene is cleared here.
            Time.timeScale = 1;
            PLAYER = ExecutorSingleton.Instance.TARGET;
            ExecutorSingleton.Instance.setLoadOnClick(this);
            if (mAudio == null)
            {
                mAudio = this.GetComponent<AudioSource>();
            }

        }

        void Awake()
        {

            // Mute follows the sound setting, also for an AudioSource on this object.
            if (mAudio == null)
            {
                mAudio = this.GetComponent<AudioSource>();
            }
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
		
        /// <summary>
        /// The steps run in this order: mark the level completed, show the panel and restart its
        /// fade, schedule the freeze, hide the touch controls, swap the prisoner icons, fill the
        /// counters, and only then save.
        /// </summary>
        public void openPopUpLevel()
        {
            flagLevelCompleted = true;
            PanelEndLevel.SetActive(true);
            // Plays the fade-in on every layer (-1) from normalized time 0, so a reopened panel
            // restarts its animation from the first frame.
            PanelEndLevel.GetComponent<Animator>().Play(PanelEndLevel_FadeIn, -1, 0f);
            // Both branches start a fresh freeze coroutine; the first one also stops whatever
            // coroutine animationPANEL still holds, so an earlier pending freeze or transition
            // does not run alongside it.
            if (animationPANEL != null) 
            {
                StopCoroutine(animationPANEL);
                animationPANEL = timeScaleToZero();
                StartCoroutine(animationPANEL);
            }
            else
            {
                animationPANEL = timeScaleToZero();
                StartCoroutine(animationPANEL);
            }

            ExecutorSingleton.Instance.PLAYER2D.TCKCANVAS.gameObject.SetActive(false);

            // Each of the three prisoner flags swaps its own icon; a cage whose flag is false
            // keeps the sprite it had in the scene.
            if (ExecutorSingleton.Instance.mStaticLevelValue.prisoners1)
                prison1.GetComponent<Image>().sprite = prisonUnlock1;
            if (ExecutorSingleton.Instance.mStaticLevelValue.prisoners2)
                prison2.GetComponent<Image>().sprite = prisonUnlock2;
            if (ExecutorSingleton.Instance.mStaticLevelValue.prisoners3)
                prison3.GetComponent<Image>().sprite = prisonUnlock3;
            textCoins.text = ExecutorSingleton.Instance.mStaticLevelValue.levelCoinsEarned.ToString();
            textEnemy.text = ExecutorSingleton.Instance.mStaticLevelValue.levelEnemyKilled.ToString();
            // Prisoner data is saved first, then saveAllData snapshots the score and updates the
            // level reached.
            ExecutorSingleton.Instance.mStaticLevelValue.saveDataPrisoners();
            saveAllData();

        }

        /// <summary>
        /// timeScale must be 1 before waitAndGO starts, because its WaitForSeconds counts scaled
        /// time and would never finish while the results panel keeps the game frozen.
        /// </summary>
        public void goToNextLevel()
        {
            if (PLAYER == null)
            {
                PLAYER = ExecutorSingleton.Instance.TARGET;
                
            }

            if (PLAYER != null)
            {
                // waitAndGO later uses the health component cached here; it is only fetched when a
                // player was found.
                pHealth = PLAYER.GetComponent<PlayerHealth>();
                ExecutorSingleton.Instance.PLAYER2D.TCKCANVAS.gameObject.SetActive(false);
            }
            Time.timeScale = 1;


            animationPANEL = waitAndGO();
            StartCoroutine(animationPANEL);
        }

        public void LoadMainMenu()
        {
            ExecutorSingleton.Instance.loadingSCRIPT.onProgress(0,false);// 0 = main menu
        }

        /// <summary>
        /// If the level was not completed, the score and freed-prisoner count go back to the values
        /// held in ControllPrisoners, which drops progress from the abandoned attempt. The
        /// carried-over player object is then destroyed before the reload.
        /// </summary>
        public void ReLoadScene()
        {
            if (!flagLevelCompleted)
            {
                DataGameNinjaKnight.Instance.Score = ControllPrisoners.Instance.OLDSCORE;
                DataGameNinjaKnight.Instance.PRISONERS = ControllPrisoners.Instance.OLD_NUMBER_FREE_PRISONERS;
            }
            mAudio.Play();
            Destroy(DontDestroy);

            // If the loading-screen call throws, for example when no loading script is registered,
            // the same build index is loaded directly without a progress bar.
            try{
                ExecutorSingleton.Instance.loadingSCRIPT.onProgress(SceneManager.GetActiveScene().buildIndex,false);
            }catch (System.Exception){
                SceneManager.LoadSceneAsync(SceneManager.GetActiveScene().buildIndex);
            }
        }
		
		/// <summary>
		/// LoadingUI calls this when the requested scene index lies past the build list.
		/// </summary>
		public void destroyPlayer(){
			Destroy(DontDestroy);
		}

        /// <summary>
        /// Unfreezes time first so the 0.8 second wait in waitAndExit can elapse. Enemies and touch
        /// controls are switched off while the click sound plays.
        /// </summary>
        public void Quit()
        {
            Time.timeScale = 1;
            if (!flagLevelCompleted)
            {
                DataGameNinjaKnight.Instance.Score = ControllPrisoners.Instance.OLDSCORE;
                DataGameNinjaKnight.Instance.PRISONERS = ControllPrisoners.Instance.OLD_NUMBER_FREE_PRISONERS;
            }

            if(ExecutorSingleton.Instance.allEnemyControllerObject != null){
                ExecutorSingleton.Instance.allEnemyControllerObject.SetActive(false);
            }

            PLAYER = ExecutorSingleton.Instance.TARGET;
			if (PLAYER != null) {
				PLAYER.GetComponent<ControllerPlayer2D> ().TCKCANVAS.gameObject.SetActive (false);
			}

            mAudio.Play();
            animationPANEL = waitAndExit();
            StartCoroutine(animationPANEL);

        }

        /// <summary>
        /// Input is polled in Update, so no frame's key press is missed, but not while timeScale is
        /// 0, so Escape is not read while the quit panel or results panel has the game frozen.
        /// </summary>
        void Update()
        {
            if (Time.timeScale > 0 && Input.GetKeyDown(KeyCode.Escape))
            {
                if (PLAYER != null)
                {
                    if (!flagClickBack)
                    {
                        ExecutorSingleton.Instance.menuOption.PauseOption(); //COLPITO L'OPZIONE ON/OFF PAUSA
                    }
                }
                else
                {
                    // Without a player, Escape opens the quit confirmation panel, which also
                    // freezes time.
                    onQuit();
                }
            }
            // The player is made after this script starts, and it is the object carried across
            // scenes that a restart or quit removes.
            if (PLAYER == null)
            {
                PLAYER = ExecutorSingleton.Instance.TARGET;
            }
            if (DontDestroy == null)
            {
                DontDestroy = PLAYER;
            }
            // Re-registers on any frame where the singleton's reference is null.
            if (ExecutorSingleton.Instance.loadOnClick == null)
            {
                ExecutorSingleton.Instance.setLoadOnClick(this);
            }


        }

        /// <summary>
        /// Freezing time here also stops the Escape check in Update until closePanelQUIT sets
        /// timeScale back to 1.
        /// </summary>
        public void onQuit()
        {
            PANEL_QUIT.SetActive(true);
            Time.timeScale = 0;
        }

        public void closePanelQUIT()
        {
            Time.timeScale = 1;
            PANEL_QUIT.SetActive(false);
        }

        public void onQUITApplication()
        {
            Application.Quit();
        }

        public void onDeleteFileData()
        {
            SecureDataGame.deleteFile();
        }

        /// <summary>
        /// After 0.8 seconds it clears the completed flag, calls updateStringDataNoSCORE, destroys
        /// the carried player and loads build index 0. It goes straight to SceneManager if the
        /// loading-screen call throws.
        /// </summary>
        IEnumerator waitAndExit()
        {
            yield return new WaitForSeconds(0.8f);
            flagLevelCompleted = false;
            DataGameNinjaKnight.Instance.updateStringDataNoSCORE();
            Destroy(DontDestroy);
            try{
                ExecutorSingleton.Instance.loadingSCRIPT.onProgress(0,false);
            }catch (System.Exception){
                SceneManager.LoadSceneAsync(0);
            }   
            
            
        }
        /// <summary>
        /// Example: finishing the scene at build index 4 requests index 5. When the request lies
        /// past the last built scene, LoadingUI goes to index 0 instead.
        /// </summary>
        IEnumerator waitAndGO()
        {

            yield return new WaitForSeconds(0.5f);
            NextLevel = SceneManager.GetActiveScene().buildIndex;
            flagLevelCompleted = false;
            if (PLAYER != null)
            {
                pHealth.AddEnergy(20000);
                ExecutorSingleton.Instance.PLAYER2D.TCKCANVAS.gameObject.SetActive(false);
            }

            PanelEndLevel.SetActive(false);


            int level = NextLevel + 1;
            try{
                ExecutorSingleton.Instance.loadingSCRIPT.onProgress(level,false);
            }catch (System.Exception){
                SceneManager.LoadScene(level);
            }
            
        }
        /// <summary>
        /// Snapshots the current score and prisoner count into ControllPrisoners for a later
        /// rollback. It then raises the stored Level to the current build index only when that
        /// index is higher: finishing index 7 with Level 5 stores 7, while replaying index 3 leaves
        /// 7.
        /// </summary>
        public void saveAllData()
        {
            
            
            ControllPrisoners.Instance.OLDSCORE = DataGameNinjaKnight.Instance.Score;
            ControllPrisoners.Instance.OLD_NUMBER_FREE_PRISONERS = DataGameNinjaKnight.Instance.PRISONERS;


            NextLevel = SceneManager.GetActiveScene().buildIndex;

            int mLevel = DataGameNinjaKnight.Instance.Level;
            print("NextLevel = " + NextLevel);
            print("mLevel = " + mLevel);

            if (NextLevel > mLevel)
            {
                DataGameNinjaKnight.Instance.Level = NextLevel;
                print("DataGameNinjaKnight.Instance.Level = " + DataGameNinjaKnight.Instance.Level);
            }
            DataGameNinjaKnight.Instance.updateStringData();
        }
		/// <summary>
		/// Loads a scene by name through the string overload of onProgress, which does no
		/// build-index bounds check.
		/// </summary>
		public void loadDUELROOM(){
			string mLevel = "MULTIPLAYER_SELECT";
			ExecutorSingleton.Instance.loadingSCRIPT.onProgress(mLevel);
		}

    }

    
}

using UnityEngine;
using VideoAnim;

namespace CalveLin
{
	/// <summary>
	/// Where the scripts of a scene find each other: each registers itself here when it starts.
	/// </summary>
	public class ExecutorSingleton
	{
		static ExecutorSingleton _instance;

		public GameObject TARGET;
		public ControllerPlayer2D PLAYER2D;
		public PlayerHealth playerHP;
		public LoadingUI loadingSCRIPT;
		public LoadOnClick loadOnClick;
		public MenuOption menuOption;
		public StaticLevelValue mStaticLevelValue;
		public MarketGRID marketGRID;
		public ControllerWorldData controllerWorldData;
		public MainManagerCanvas mMainManagerCanvas;
		public ScoreManager scoreManager;
		public GameObject SCORE;
		public Canvas CANVAS_ENEMY_HEALTH;
		public GameObject allEnemyControllerObject;
		public VideoAnimationInterface videoAnimationInterface;

		public static ExecutorSingleton Instance {
			get {
				if (_instance == null) {
					_instance = new ExecutorSingleton ();
				}
				return _instance;
			}
		}

		/// <summary>
		/// The player object, with its controller and health.
		/// </summary>
		public void setTarget(GameObject player) {
			TARGET = player;
			PLAYER2D = player.GetComponent<ControllerPlayer2D> ();
			playerHP = player.GetComponent<PlayerHealth> ();
		}

		public void setLoadingUIScript(LoadingUI loadingUI) { loadingSCRIPT = loadingUI; }

		public void setLoadOnClick(LoadOnClick loadOnClick) { this.loadOnClick = loadOnClick; }

		public void setMenuOption(MenuOption menuOption) { this.menuOption = menuOption; }

		public void setStaticLevelValue(StaticLevelValue staticLevelValue) { mStaticLevelValue = staticLevelValue; }

		public void setMarketGRID(MarketGRID marketGRID) { this.marketGRID = marketGRID; }

		public void setControllerWorldData(ControllerWorldData controllerWorldData) { this.controllerWorldData = controllerWorldData; }

		public void setSCORE(GameObject score) { SCORE = score; }

		public void setAllEnemyControllerObject(GameObject allEnemy) { allEnemyControllerObject = allEnemy; }

		public void setVideoAnimationInterface(VideoAnimationInterface videoAnimation) { videoAnimationInterface = videoAnimation; }

		/// <summary>
		/// The score text of the scene's ScoreManager, when none has registered yet.
		/// </summary>
		public void loadScoreObject() {
			ScoreManager manager = Object.FindObjectOfType<ScoreManager> ();
			if (manager != null && manager.Score != null) {
				SCORE = manager.Score.gameObject;
			}
		}

		/// <summary>
		/// Adds to the saved score and to the coins earned in this level, and shows the new score
		/// as ScoreManager does.
		/// </summary>
		public void addScore(int value) {
			DataGameNinjaKnight.Instance.addSCORE (value);
			if (mStaticLevelValue != null) {
				mStaticLevelValue.levelCoinsEarned += value;
			}
			if (SCORE != null) {
				float score = DataGameNinjaKnight.Instance.Score;
				SCORE.GetComponent<UnityEngine.UI.Text> ().text = score == 0 ? "0" : string.Format ("{0:0,0}", score);
			}
		}
	}
}

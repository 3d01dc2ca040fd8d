/*
 * Runs a two-player Photon match. Once this client's join and the counter RPCs bring counter to 2,
 * it spawns the local player's prefab at the master or guest spawn point and starts a two-minute
 * clock in Update. When the clock reaches zero or STOP_GAME is set, it sends OnFinishMATCH to all
 * clients, which freezes and hides the players, fills the end panel from the kill texts, awards
 * coins and score, and after five seconds destroys the score objects. Players register through
 * addPlayerScoreManager, and OnFinishMATCH and DestroyPlayers walk that scores list. Separate
 * countdowns in Update disconnect and load the multiplayer select screen.
 */
using UnityEngine;
using System.Collections;
using ExitGames.Client.Photon;
using UnityEngine.UI;
using System.Linq;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using CalveLin;
public class OnJoinedInstantiate : Photon.PunBehaviour {
	
	
	
	public Transform[] SpawnPosition;
	public GameObject[] PrefabsToInstantiate;
	
	/// <summary>
	/// Set once the spawn has run, so onStartPlay is called at most once per instance.
	/// </summary>
	private bool isInRoom = false;
	/// <summary>
	/// Raised by this client's OnJoinedRoom and by each counterIncremental RPC it receives; Update
	/// starts play on a frame where it reads exactly 2.
	/// </summary>
	public int counter = 0;
	
	public PhotonView m_PhotonView;
	
	public Text TIMER_MATCH;
	
	public Text BONUS_COINS_1;
	public Text BONUS_COINS_2;
	
	public Text Text_Player_Left;
	
	private bool startingTime = false;
	
	public List<ScoreMultiplayerController> scores;
	
	public static OnJoinedInstantiate Instance;
	
	
	public Image whiteMaster;
	public Image whiteGuest;
	
	public Image COIN_MASTER;
	public Image COIN_GUEST;
	
	public Text endKillMaster;
	
	public Text endDiedMaster;
	
	public Text endKillGuest;
	
	public Text endDiedGuest;
	
	public Text name_1;
	
	public Text name_2;
	
	public GameObject PanelEND;
	
	public bool END_GAME = false;
	
	public GameObject platformMoving;
	
	public PhotonView playerView;
	
	public ScrollRect scrollView;
	
	public GameObject MASTER;
	
	public GameObject GUEST;
	
	public Text END_TITLE_TEXT;
	
	public bool STOP_GAME = false;

	private bool matchFinished = false;
	
	public SingleTextureAutoParallax[] mSingleTextureAutoParallax;
	public SingleTextureParallax[] mSingleTextureParallax;
	
	public GameObject[] players;
	
	public  float PositionOffset = 2f;
    //max 2 minutes
    private float timeLeft = 120f;
    /// <summary>
    /// Seconds allowed with fewer than two Player-tagged objects before leaving for the select
    /// screen.
    /// </summary>
    private float timeForBackNoPlayers = 6f;
    /// <summary>
    /// Seconds allowed after STOP_GAME, while END_GAME is still false, before leaving for the
    /// select screen.
    /// </summary>
    private float timeForBackAfterStop = 10f;
    public void Start() {
		// Sent to all clients, so every client in the room, this one included, adds one to its
		// counter.
		m_PhotonView.RPC("counterIncremental", PhotonTargets.All);
		Instance = this;
	}
	
	[PunRPC]
	public void counterIncremental()
	{
		counter++;
	}
	
	private void Update()
	{    
        if(PhotonNetwork.connected == true)
		{
			if(!isInRoom && counter == 2)
			{
			    Debug.Log("Counter = 2!");
				isInRoom = true;
				// Fires once: isInRoom blocks later frames even though counter stays at 2.
				onStartPlay();
			}
		
			if(startingTime)
			{
				 // Clamped at zero. Example: timeLeft 75.4 gives minutes 1 and seconds floor(15.4)
				 // = 15, shown as "1:15".
				 timeLeft = Mathf.Max(timeLeft - Time.deltaTime, 0f);
				 int minutes = Mathf.FloorToInt(timeLeft / 60F);
				 int seconds = Mathf.FloorToInt(timeLeft - minutes * 60);
				 string niceTime = string.Format("{0:D1}:{1:D2}", minutes, seconds);
				 this.TIMER_MATCH.text = niceTime;
				 
				// A player leaving sets STOP_GAME, so this ends a running match at once. Clearing
				// startingTime keeps the RPC from being sent again on later frames.
				if(timeLeft <= 0.0f || STOP_GAME)
				{
					
					startingTime = false;
					END_GAME = true;
					 m_PhotonView.RPC("OnFinishMATCH", PhotonTargets.All, null);
					Debug.Log("FINISHED!! and STOP ALL!!");	
				}
			}
		}
		
		// The scene is searched again only while fewer than two players are known, so the lookup
		// stops once both exist.
		if(players.Length < 2)
		{
			players = GameObject.FindGameObjectsWithTag("Player");
		}
		
		
		// Neither this branch nor the one below runs once END_GAME is set, so a finished match
		// does not trigger them.
		if(players.Length < 2 && !END_GAME)
		{
			timeForBackNoPlayers -= Time.deltaTime;
			
			if(timeForBackNoPlayers <= 0.0f)
			{
				STOP_GAME = true;
				END_GAME = true;
				
				if(PhotonNetwork.connected)
				   PhotonNetwork.Disconnect();
				
				ExecutorSingleton.Instance.loadingSCRIPT.onProgress("MULTIPLAYER_SELECT");
				
				Debug.Log("1 - FINISHED!! and STOP ALL!!");	
			}
		}
		
		// Reached only when the timer branch has not already set END_GAME, for example when
		// STOP_GAME is set before the match clock started.
		if(STOP_GAME && !END_GAME)
		{
			timeForBackAfterStop -= Time.deltaTime;
			
			if(timeForBackAfterStop <= 0.0f)
			{
				STOP_GAME = true;
				END_GAME = true;
				
				if(PhotonNetwork.connected)
				   PhotonNetwork.Disconnect();
				
				ExecutorSingleton.Instance.loadingSCRIPT.onProgress("MULTIPLAYER_SELECT");
				
				Debug.Log("2 - FINISHED!! and STOP ALL!!");	
			}
		}
	}
	
	
	
	//called when instantiate player
	public void addPlayerScoreManager(ScoreMultiplayerController scorePlayer)
	{
		scores.Add(scorePlayer);
	}
	
	
	private void onStartTimerMatch()
	{
	    // Matches the starting 120 seconds of timeLeft until the first Update overwrites it.
	    TIMER_MATCH.text = "2:00";
		startingTime = true;
	}
	
	
	/// <summary>
	/// Only the first prefab is used. The master client spawns at SpawnPosition[0] and the other
	/// client at SpawnPosition[1], then the clock starts.
	/// </summary>
	private void onStartPlay()
	{
		//MASTER
        if(PhotonNetwork.isMasterClient)
          PhotonNetwork.Instantiate(PrefabsToInstantiate[0].name, SpawnPosition[0].position, SpawnPosition[0].rotation, 0);
        else
		  PhotonNetwork.Instantiate(PrefabsToInstantiate[0].name, SpawnPosition[1].position, SpawnPosition[1].rotation, 0);
		
		this.onStartTimerMatch();
	}
	
	//called in all the clients when a client joins the room.
	public override void OnJoinedRoom()
	{
		// Counts this client's own join toward the 2 that Update waits for.
		counter++;
	}
	
	
	//called in all the clients when a client joins the room.
	public override void OnPhotonPlayerConnected(PhotonPlayer other)
	{
		    Debug.Log("OnPhotonPlayerConnected() " + other.NickName); // not seen if you're the player connecting
		
		if (PhotonNetwork.isMasterClient)
		{
			Debug.Log("******** Im the master " + other.NickName);	// called before OnPhotonPlayerDisconnected
		}
		else
		{
			Debug.Log("******** Im the second " + other.NickName);
		}
	}
	
	//called in all the clients when a client leaves the room. 
    //not called for yourself when you leave a room. 
    //At the time of this callback, the player will have left 
	//the room and you won't get any information about the room 
	//for PhotonNetwork.room.
	public override void OnPhotonPlayerDisconnected(PhotonPlayer other)
	{
		Debug.Log("OnPhotonPlayerDisconnected: " + other);// seen when other disconnects
		
		if (PhotonNetwork.isMasterClient)
		{
			Debug.Log("******** Im the master and " + other.NickName + " left the game");
		}
		else
		{
			Debug.Log("******** Im the guest and " + other.NickName + " left the game");
		}
		
		
		// Closes and hides the room so no one joins the half-empty match, makes the remaining
		// player master, and sets STOP_GAME so Update ends the match with the stopped titles and
		// no win bonus.
		PhotonNetwork.room.IsOpen = false;
		PhotonNetwork.SetMasterClient(PhotonNetwork.player);
		PhotonNetwork.room.IsVisible = false;
		STOP_GAME = true;
		Text_Player_Left.gameObject.SetActive (true);
		Text_Player_Left.text = other.NickName + " left the game!";
	}
	
	[PunRPC]
	public void OnFinishMATCH()
	{
		Debug.Log("****** OnFinishMATCH() ******");
		// Each client's clock sends this call to all, so it runs once, on the first to arrive.
		if(matchFinished)
		{
			return;
		}
		matchFinished = true;
		
		
		for(int k = 0; k < mSingleTextureAutoParallax.Length; k++)
		{
			// Swaps each manual parallax for its automatic one, using the auto array's length as
			// the count for both arrays.
			mSingleTextureParallax[k].enabled = false;
			mSingleTextureAutoParallax[k].enabled = true;
		}
		
		
		PhotonNetwork.room.IsOpen = false;
		END_GAME = true;
		
		try
		{
			Destroy(platformMoving);
		}
		catch(System.Exception EX)
		{
			Debug.Log("Exception " + EX.Message);
		}
		
		// For every registered player: mark dead, hide the first child, and move to (15, 30) with
		// zero gravity. The local player's view is kept in playerView for the end-screen buttons,
		// and its camera GUI is turned off.
		for( int x = 0; x < scores.Count; x++)
		{
			if(scores[x] != null)
			{
				//disable player
				scores[x].player.flagDeath = true;
				
				scores[x].player.transform.GetChild(0).gameObject.SetActive(false);
				
				if(scores[x].player.m_PhotonView.isMine)
				{
					playerView = scores[x].player.m_PhotonView;
					scores[x].player.cameraGui.enabled = false;
				}
				
				
				
				if(scores[x].player.mPlayerHealthMultiplayer.healthPanel != null)
				  scores[x].player.mPlayerHealthMultiplayer.healthPanel.SetActive(false);
				  
				scores[x].player.transform.position = new Vector2(15f, 30f);
				scores[x].player.rigidBody.gravityScale = 0.0000f;
				
				PanelEND.GetComponent<CanvasGroup>().alpha = 1f;
				
			    try
			    {
					if(scores[x].player.m_PhotonView.isMine)
					{
						if(scores[x].player.mPlayerHealthMultiplayer.UIPlayer != null)
						   scores[x].player.mPlayerHealthMultiplayer.UIPlayer.GetComponent<CanvasGroup>().alpha = 0;
						
					    try
					    {
						    // The compound assignment adds this match's kills to the stored total
						    // and passes the new total to the leaderboard.
						    long killsTotal = DataGameNinjaKnight.Instance.KILLS += scores[x].scoreKills;
							
							GameManagerData.getInstance().onLeaderboardSuccessMultiplayer(killsTotal);
					    }
						catch(System.Exception ex)
						{
						 Debug.Log("-99 " + ex.Message);
						}
			        }
			    }
		        catch(System.Exception ex)
		        {
		         Debug.Log("-98 " + ex.Message);
		        }
				
				//move to death area
				
				try
				{
					this.transform.position = new Vector2(15f, 30f);
				}
				catch(System.Exception ex)
		        {
		         Debug.Log("-99 " + ex.Message);
		        }
			}
		}
		
		
		//Set data
		try
		{
			
			int bonusCOINS = 250;
			
			string titleLost = "DEFEAT";
			
			string titleWin = "VICTORY";
			
			string titleDraw = "DRAW";
			
			
			// A stopped match gives no 250-coin bonus and shows the same title for every result.
			if(STOP_GAME)
			{
				bonusCOINS = 0;
				titleLost = "MATCH ENDED";
			
			    titleWin = "MATCH ENDED";
			
			    titleDraw = "MATCH ENDED";			
			}
			
			int RES = 0;
			
			int killsGuest = 0;
			
			int killsMaster = 0;
			
			// The winner is decided from the end-panel kill texts; text that does not parse counts
			// as 0.
			int.TryParse(endKillGuest.text, out killsGuest);
			
			int.TryParse(endKillMaster.text, out killsMaster);
			
			
			// Example: guest has 3 kills, master has 1, match not stopped: bonusGuest = 3*25 + 250
			// = 325, bonusMaster = 25, the guest row moves to the top and the title is DEFEAT.
			if(killsGuest > killsMaster)
			{
				 changePosition(GUEST);
				 whiteGuest.enabled = true;
				 
				 END_TITLE_TEXT.text = titleLost;
				 
				 int bonusGuest = killsGuest * 25 + bonusCOINS;
				
				 int bonusMaster = killsMaster * 25;
				 
				 RES = bonusMaster;
				 
				 BONUS_COINS_2.text = "+ " + bonusGuest + "!";
				 
				 BONUS_COINS_1.text = "+ " + bonusMaster + "!";
				 
				 // A zero reward hides that side's coin text and icon.
				 if(bonusGuest == 0)
				 {
					 BONUS_COINS_2.enabled = false;
				     COIN_GUEST.enabled = false;
				 }
				 if(bonusMaster == 0)
				 {
					 BONUS_COINS_1.enabled = false;
				     COIN_MASTER.enabled = false;
				 }
				 
			}
			else if(killsMaster > killsGuest)
			{
				 changePosition(MASTER);
				 whiteMaster.enabled = true;
				 
				 END_TITLE_TEXT.text = titleWin;
				 
				 int bonusGuest = killsGuest * 25;
				
				 int bonusMaster = killsMaster * 25 + bonusCOINS;
				 
				 RES = bonusMaster;
				 
				 BONUS_COINS_2.text = "+ " + bonusGuest + "!";
				 
				 BONUS_COINS_1.text = "+ " + bonusMaster + "!";
				 
				 if(bonusGuest == 0)
				 {
					 BONUS_COINS_2.enabled = false;
				     COIN_GUEST.enabled = false;
				 }
				 if(bonusMaster == 0)
				 {
					 BONUS_COINS_1.enabled = false;
				     COIN_MASTER.enabled = false;
				 }
			}
			else
			{
				// On a draw neither side gets the 250 bonus, and no row is moved or highlighted.
				END_TITLE_TEXT.text = titleDraw;
				
				int bonusGuest = killsGuest * 25;
				
				int bonusMaster = killsMaster * 25;
				
				RES = bonusMaster;
				
				BONUS_COINS_2.text = "+ " + bonusGuest + "!";
				
				BONUS_COINS_1.text = "+ " + bonusMaster + "!";

				if(bonusGuest == 0)
				{
					BONUS_COINS_2.enabled = false;
				    COIN_GUEST.enabled = false;
				}
				if(bonusMaster == 0)
				{
					BONUS_COINS_1.enabled = false;
				    COIN_MASTER.enabled = false;
				}
			}
			
			// In every branch RES is the master's reward, and it is added to this client's score.
			DataGameNinjaKnight.Instance.Score += RES;

			
			DataGameNinjaKnight.Instance.updateStringData();
			
		}
		catch(System.Exception error)
		{
			Debug.Log("Exception -- " + error.Message);
		}
		
		// Started by name, so it can be stopped with StopCoroutine using the same string.
		StartCoroutine("DestroyPlayers");
	}
	
	/// <summary>
	/// Moves this object and the main camera to (15, 30) before and after a five-second wait. It
	/// then destroys the GameObjects of the first two registered score controllers, skipping null
	/// or missing entries.
	/// </summary>
	IEnumerator DestroyPlayers()
	{
			this.transform.position = new Vector2(15f, 30f);
		//camera player main
			Camera.main.transform.position = new Vector2(15f, 30f);
		
			yield return new WaitForSeconds(5.0f);	
			this.transform.position = new Vector2(15f, 30f);
		//camera player main
			Camera.main.transform.position = new Vector2(15f, 30f);
			
			if(scores.Count > 0 && scores[0] != null)
			{
				Object.Destroy(scores[0].gameObject);
			}
			
			if(scores.Count > 1 && scores[1] != null)
			{
				Object.Destroy(scores[1].gameObject);
			}
	}
	
	
	public void onLoadingMAIN()
	{
		END_GAME = true;
		
		// Hides the end panel, disconnects if still connected, and opens the loading screen only
		// when its UI isn't already showing. playerView must be set by then; OnFinishMATCH assigns
		// it for the local player.
		PanelEND.GetComponent<CanvasGroup>().alpha = 0f;
		
		try
		{

		  if(PhotonNetwork.connected)
		  {
			  PhotonNetwork.Disconnect();
		  }
		
	    }
		catch(System.Exception EX)
		{
			Debug.Log(string.Empty + EX.Message);
		}
		

		if(playerView.isMine)
		{
			if(!CalveLin.ExecutorSingleton.Instance.loadingSCRIPT.loadingUI.activeSelf)
			  CalveLin.ExecutorSingleton.Instance.loadingSCRIPT.onProgress(0, false);
		}
		else
		{
			if(!CalveLin.ExecutorSingleton.Instance.loadingSCRIPT.loadingUI.activeSelf)
			  CalveLin.ExecutorSingleton.Instance.loadingSCRIPT.onProgress(0, false);
		}
		
		
	}
	
	public void onReLoadingMULTIPLAYER()
	{
		END_GAME = true;
		
		// Same steps as onLoadingMAIN, but the loading target is MULTIPLAYER_SELECT.
		PanelEND.GetComponent<CanvasGroup>().alpha = 0f;
		
		try
		{

		  if(PhotonNetwork.connected)
		  {
			  PhotonNetwork.Disconnect();
		  }
		
	    }
		catch(System.Exception EX)
		{
			Debug.Log(string.Empty + EX.Message);
		}
		

		if(playerView.isMine)
		{
			if(!CalveLin.ExecutorSingleton.Instance.loadingSCRIPT.loadingUI.activeSelf)
			  CalveLin.ExecutorSingleton.Instance.loadingSCRIPT.onProgress("MULTIPLAYER_SELECT");
		}
		else
		{
			if(!CalveLin.ExecutorSingleton.Instance.loadingSCRIPT.loadingUI.activeSelf)
			  CalveLin.ExecutorSingleton.Instance.loadingSCRIPT.onProgress("MULTIPLAYER_SELECT");
		}
	}
	
	
	private void changePosition(GameObject gridPlayer)
	{
		// Reparenting into the scroll content and moving to first sibling puts the winner's row at
		// the top of the list.
		gridPlayer.transform.SetParent(scrollView.content.transform);
		
		gridPlayer.transform.SetAsFirstSibling();
	}
	
}

/*
 * Tracks and shows kill and death counts for a networked player using Photon player scores. Start
 * runs for the locally owned player: it finds the UI Text objects by name, resets its score to
 * zero and registers with OnJoinedInstantiate. FixedUpdate re-registers the player if it is
 * missing and refreshes the counts each physics step. The local player's kills are its own score
 * and its deaths are the first other player's score; a remote copy reads them the other way round.
 */
using UnityEngine;
using UnityEngine.UI;
using CalveLin;

public class ScoreMultiplayerController : Photon.MonoBehaviour
{
	public Text TextKILLS, TextDIEDS, respawnKill, respawnDied;
	public Text endKillMaster, endDiedMaster, endKillGuest, endDiedGuest;
	public Controller2DMultiplayer player;
	public PlayerHealthMultiplayer playerHP;


	public int scoreKills;
	public int scoreDieds;

	void Start()
	{
		if (player == null)
			player = GetComponent<Controller2DMultiplayer>();
		if (playerHP == null)
			playerHP = GetComponent<PlayerHealthMultiplayer>();


		if (player.m_PhotonView.isMine)
		{
			TextKILLS = GameObject.Find("TextKILLS").GetComponent<Text>();
			TextDIEDS = GameObject.Find("TextDIEDS").GetComponent<Text>();
			respawnKill = GameObject.Find("respawnKill").GetComponent<Text>();
			respawnDied = GameObject.Find("respawnDied").GetComponent<Text>();
			respawnKill = GameObject.Find("respawnKill").GetComponent<Text>();
			respawnDied = GameObject.Find("respawnDied").GetComponent<Text>();
			endKillMaster = GameObject.Find("endKillMaster").GetComponent<Text>();
			endKillGuest = GameObject.Find("endKillGuest").GetComponent<Text>();

            PhotonNetwork.player.SetScore(0);
		}

        OnJoinedInstantiate.Instance.addPlayerScoreManager(this);
	}

	/// <summary>
	/// Only the owning client increments and displays the death count. On the local player, the
	/// next FixedUpdate overwrites scoreDieds with the other player's score when one is present.
	/// </summary>
	[PunRPC]
	public void addDead()
	{
		if (player.m_PhotonView.isMine)
		{
			scoreDieds++;
			TextDIEDS.text = "" + scoreDieds;
			respawnDied.text = "" + scoreDieds;
		}
	}

	void FixedUpdate()
	{
        if (OnJoinedInstantiate.Instance.scores.Contains(this) == false)
        {
            OnJoinedInstantiate.Instance.addPlayerScoreManager(this);
        }
        
		if (!player.m_PhotonView.isMine)//REMOTE
		{
			if (PhotonNetwork.otherPlayers.Length > 0)
				scoreKills = PhotonNetwork.otherPlayers[0].GetScore();
			scoreDieds = PhotonNetwork.player.GetScore();
		}

		//LOCAL
		if (player.m_PhotonView.isMine)
		{
			// Missing Text references are looked up again by name. GameObject.Find returns only
			// active objects, so an inactive label here would fail.
			if (TextKILLS == null)
			{
				TextKILLS = GameObject.Find("TextKILLS").GetComponent<Text>();
			}

			if (TextDIEDS == null)
			{
				TextDIEDS = GameObject.Find("TextDIEDS").GetComponent<Text>();
			}

			if (respawnKill == null)
			{
				respawnKill = GameObject.Find("respawnKill").GetComponent<Text>();
			}

			if (respawnDied == null)
			{
				respawnDied = GameObject.Find("respawnDied").GetComponent<Text>();
			}

			if (endKillMaster == null)
			{
				endKillMaster = GameObject.Find("endKillMaster").GetComponent<Text>();
			}

			if (endKillGuest == null)
			{
				endKillGuest = GameObject.Find("endKillGuest").GetComponent<Text>();
			}

			scoreKills = PhotonNetwork.player.GetScore();
			try
			{
				// The length check avoids indexing an empty player list when alone in the room. In
				// that case scoreDieds keeps its last value.
				if (PhotonNetwork.otherPlayers.Length > 0
					&& PhotonNetwork.otherPlayers[0] != null)
				{
					scoreDieds = PhotonNetwork.otherPlayers[0].GetScore();
				}
			}
			catch (System.Exception e)
			{
				Debug.Log("Exception " + e.Message);
			}

			TextKILLS.text = "" + scoreKills;
			respawnKill.text = "" + scoreKills;

			// The master end label gets this player's kills, and the guest end label gets the
			// deaths read above.
			endKillMaster.text = "" + scoreKills;
			endKillGuest.text = "" + scoreDieds;



		}
	}
}

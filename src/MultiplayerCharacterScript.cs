/*
 * Signs in to Google Play Games, creates a quick match against one opponent and, once the room
 * connects, spawns the local player prefab and tells peers to spawn a copy. From then on, Update
 * sends the local player's first child position to all peers as colon-separated text.
 * OnRealTimeMessageReceived ignores the player's own messages. It spawns a remote copy named after
 * the sender's participant id, and later finds that copy by name when a position message arrives.
 */
using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.Multiplayer;
using System;
using System.Globalization;
using System.Text;

public class MultiplayerCharacterScript : MonoBehaviour, RealTimeMultiplayerListener
{
    public Transform prefab;
    public Transform player;
    public Transform spawner;
    public Transform spawner2;

    public Controller2DMultiplayer TARGET;
    /// <summary>
    /// Not read anywhere in this class.
    /// </summary>
    float sendRate = 15.0f;

    bool isAuth;
    float timer;
    bool isRoomSetuped;

    bool connected;

    void Start()
    {
        Authenticate();
    }

    void Update()
    {
        // Sends only after OnRoomConnected has spawned the local player. At 30 fps (0.033 s
        // frames) the timer goes negative one frame after a send, so messages go out every other
        // frame, about 15 per second.
        if (player != null)
            if (timer > 0)
                timer -= Time.deltaTime;
            else
            {
                timer = 0.025f;
                bool isReliable = true;      //если true нельзя потерять информацию (из-за сети)
                // Numbers are written in the invariant culture, so a comma decimal separator can't
                // split them on the receiver side.
                string msg = "Position:" + player.GetChild(0).position.x.ToString(CultureInfo.InvariantCulture) + ":" + player.GetChild(0).position.y.ToString(CultureInfo.InvariantCulture) + ":" + player.GetChild(0).position.z.ToString(CultureInfo.InvariantCulture);

                // Encoding.Default on both ends keeps the bytes readable by the receiver.
                byte[] bytes = Encoding.Default.GetBytes(msg);
                PlayGamesPlatform.Instance.RealTime.SendMessageToAll(isReliable, bytes);
            }


    }

    void Authenticate()
    {
        // Create client configuration
        PlayGamesClientConfiguration config = new
            PlayGamesClientConfiguration.Builder()
            .Build();
        PlayGamesPlatform.InitializeInstance(config);
        // Enable debugging output (recommended)
        PlayGamesPlatform.DebugLogEnabled = true;
        // Initialize and activate the platform
        PlayGamesPlatform.Activate();
        // Authentication is asynchronous. The match is requested only from the success callback.
        PlayGamesPlatform.Instance.Authenticate(success =>
        {
            if (success)
            {
                UnityEngine.Debug.Log("success");
                isAuth = true;
                CreateQuickGame();
            }
            else
            {
                isAuth = false;
                Debug.Log("failure");
            }
        });

    }

    void CreateQuickGame()
    {
        UnityEngine.Debug.Log("success");
        // Minimum 1 and maximum 1 opponents, variant 0, with this object receiving the room
        // callbacks.
        PlayGamesPlatform.Instance.RealTime.CreateQuickGame(1, 1, 0, this);
    }

    public void OnRoomSetupProgress(float percent)
    {
        // The waiting room opens once, when setup reaches 20 percent.
        if (percent >= 20f && !isRoomSetuped)
        {
            isRoomSetuped = true;
            UnityEngine.Debug.Log("Currently finding a match...");
            PlayGamesPlatform.Instance.RealTime.ShowWaitingRoomUI();
        }
    }

    public void OnRoomConnected(bool success)
    {
        if (success)
        {
            connected = true;
            // The spawned object takes the player's own participant id as its name, which peers
            // also use to name their copies.
            player = Instantiate(prefab, spawner.position, spawner.rotation);

            player.name = PlayGamesPlatform.Instance.RealTime.GetSelf().ParticipantId;

            bool isReliable = true;
            // Produces "Instantiate:0:1:2". The receiver reads only the first part.
            string msg = "Instantiate" + ":" + 0 + ":" + 1 + ":" + 2;
            byte[] bytes = Encoding.Default.GetBytes(msg);
            PlayGamesPlatform.Instance.RealTime.SendMessageToAll(isReliable, bytes);
        }
        else
        {
            connected = false;
            // A failed connection immediately requests a new quick match.
            CreateQuickGame();
        }
    }

    public void OnLeftRoom()
    {
        connected = false;
    }

    public void OnParticipantLeft(Participant participant)
    {
    }

    public void OnPeersConnected(string[] participantIds)
    {
    }

    public void OnPeersDisconnected(string[] participantIds)
    {
    }

    public void OnRealTimeMessageReceived(bool isReliable, string senderId, byte[] data)
    {
        if (!PlayGamesPlatform.Instance.RealTime.GetSelf().ParticipantId.Equals(senderId))
        {
            string command = Encoding.Default.GetString(data);
            // "Position:1.5:-2:0" splits into four parts, and RemoveEmptyEntries drops empty
            // pieces between doubled colons.
            string[] parts = command.Split(new[] { ":" }, StringSplitOptions.RemoveEmptyEntries);

            if (parts[0].Contains("Instantiate"))
            {
                Transform go = Instantiate(prefab, spawner.position, spawner.rotation);
                go.name = senderId;

                // Disables the first grandchild of the remote copy.
                go.GetChild(0).GetChild(0).gameObject.SetActive(false);
            }
            else if (parts[0].Contains("Position"))
            {
                // GameObject.Find returns null when no object has that name; the message is then
                // dropped by the null check below.
                Transform go = GameObject.Find(senderId)?.transform.GetChild(0).transform;

                if (go == null)
                {
                    return;
                }

                // Reads x and y with the invariant culture to match the sender. The z part is not
                // read.
                Vector2 position = new Vector2(Convert.ToSingle(parts[1], CultureInfo.InvariantCulture), Convert.ToSingle(parts[2], CultureInfo.InvariantCulture));
            }
        }
    }
}

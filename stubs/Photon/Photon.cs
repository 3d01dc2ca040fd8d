// Stand-in for Photon PUN, the online game service, in one process: a room holding the local
// player (the master client) and one stand-in peer. RPCs run on this process's copies of the target
// view; PhotonNetwork.Instantiate makes the prefab that Resources.Load finds, and leaving the room
// removes what it made. The peer's own player object stands where it was made and does nothing by
// itself.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Photon
{
    public class MonoBehaviour : UnityEngine.MonoBehaviour
    {
        public PhotonView photonView { get { return GetComponent<PhotonView>(); } }
    }

    public class PunBehaviour : MonoBehaviour
    {
        public virtual void OnJoinedRoom() { }
        public virtual void OnLeftRoom() { }
        public virtual void OnPhotonPlayerConnected(PhotonPlayer newPlayer) { }
        public virtual void OnPhotonPlayerDisconnected(PhotonPlayer otherPlayer) { }
        public virtual void OnDisconnectedFromPhoton() { }
    }
}

[AttributeUsage(AttributeTargets.Method)]
public class PunRPC : Attribute { }

public enum PhotonTargets { All, MasterClient, AllBuffered }

public interface IPunObservable
{
    void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info);
}

public class PhotonPlayer
{
    int score;
    public int ID { get; private set; }
    public string NickName { get; set; }
    public bool IsLocal { get; private set; }
    public PhotonPlayer(bool isLocal, int id, string name) { IsLocal = isLocal; ID = id; NickName = name; }
    public int GetScore() { return score; }
    public void SetScore(int s) { score = s; }
    public override string ToString() { return NickName; }
}

public class Room
{
    public bool IsOpen = true;
    public bool IsVisible = true;
}

public class PhotonStream
{
    readonly List<object> data;
    int read;
    public bool isWriting { get; private set; }
    public PhotonStream(bool write, List<object> data) { isWriting = write; this.data = data; }
    public void SendNext(object o) { data.Add(o); }
    public object ReceiveNext() { return data[read++]; }
}

public struct PhotonMessageInfo
{
    public PhotonPlayer sender;
    public PhotonView photonView;
}

public class PhotonView : Photon.MonoBehaviour
{
    static int nextId = 1;
    public int viewID;
    public PhotonPlayer owner;
    public List<Component> ObservedComponents = new List<Component>();
    public int ownerId { get { return owner != null ? owner.ID : 0; } }
    public bool isMine { get { return owner == null || owner.IsLocal; } }

    void Awake() { if (viewID == 0) viewID = nextId++; }

    public void RPC(string methodName, PhotonTargets target, params object[] parameters)
    {
        if (target == PhotonTargets.MasterClient && !PhotonNetwork.isMasterClient) return;
        PhotonNetwork.RunRpc(this, methodName, parameters ?? new object[0]);
    }
}

public static class PhotonNetwork
{
    static PhotonPlayer local = new PhotonPlayer(true, 1, "Player");
    static PhotonPlayer peer;
    static PhotonPlayer master;
    public static bool connected { get; private set; }
    public static Room room { get; private set; }
    public static PhotonPlayer player { get { return local; } }
    public static PhotonPlayer masterClient { get { return master; } }
    public static bool isMasterClient { get { return connected && master == local; } }
    public static PhotonPlayer[] otherPlayers { get { return peer != null ? new[] { peer } : new PhotonPlayer[0]; } }
    public static PhotonPlayer[] playerList { get { return peer != null ? new[] { local, peer } : new[] { local }; } }
    /// <summary>Whose player the next Instantiate makes: the stand-in peer's when it makes its own.</summary>
    static PhotonPlayer instantiating;

    public static void Reset()
    {
        local = new PhotonPlayer(true, 1, "Player");
        peer = master = null; connected = false; room = null; instantiating = null;
    }

    /// <summary>The scene's connect step: join the stand-in's room as master, as OnJoinedRoom tells the scripts.</summary>
    public static void JoinStandInRoom(string nickName)
    {
        local.NickName = nickName;
        connected = true;
        room = new Room();
        master = local;
        Broadcast("OnJoinedRoom");
    }

    /// <summary>The stand-in peer joins, and makes its own player from the prefab at the position given.</summary>
    public static GameObject PeerJoins(string nickName, string prefab, Vector3 position)
    {
        peer = new PhotonPlayer(false, 2, nickName);
        Broadcast("OnPhotonPlayerConnected", peer);
        instantiating = peer;
        try { return Instantiate(prefab, position, Quaternion.identity, 0); }
        finally { instantiating = null; }
    }

    /// <summary>The stand-in peer leaves the room: its objects go and the scripts are told.</summary>
    public static void PeerLeaves()
    {
        PhotonPlayer gone = peer;
        if (gone == null) return;
        peer = null;
        RemoveObjects(gone);
        Broadcast("OnPhotonPlayerDisconnected", gone);
    }

    /// <summary>Removes the objects that PhotonNetwork.Instantiate made for that player, or for anyone (null).</summary>
    static void RemoveObjects(PhotonPlayer of)
    {
        foreach (GameObject go in Engine.AllObjects())
        {
            PhotonView v = go.GetComponent<PhotonView>();
            if (v != null && v.owner != null && (of == null || v.owner == of) && !go.destroyed) UnityEngine.Object.DestroyImmediate(go);
        }
    }

    /// <summary>
    /// What the peer's copies receive. The stand-in peer plays with what the local player has: each
    /// observed script of a peer's view reads what the same script of the local player's copy writes.
    /// </summary>
    public static void SendPeerState()
    {
        List<PhotonView> views = new List<PhotonView>();
        foreach (GameObject go in Engine.AllActive()) views.AddRange(go.GetComponents<PhotonView>());
        foreach (PhotonView v in views)
        {
            if (v.isMine) continue;
            foreach (Component c in v.ObservedComponents)
            {
                PhotonView mine = views.Find(o => o.isMine && o.GetComponent(c.GetType()) != null);
                if (!(c is IPunObservable reader) || mine == null) continue;
                List<object> data = new List<object>();
                ((IPunObservable)mine.GetComponent(c.GetType())).OnPhotonSerializeView(new PhotonStream(true, data), new PhotonMessageInfo { sender = local, photonView = mine });
                if (data.Count > 0) reader.OnPhotonSerializeView(new PhotonStream(false, data), new PhotonMessageInfo { sender = v.owner, photonView = v });
            }
        }
    }

    static void Broadcast(string message, params object[] args)
    {
        foreach (GameObject go in Engine.AllActive())
            foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
                if (mb is Photon.PunBehaviour) Engine.Call(mb, message, args);
    }

    /// <summary>Runs the [PunRPC] methods of that name on the view's scripts.</summary>
    internal static void RunRpc(PhotonView view, string method, object[] args)
    {
        foreach (MonoBehaviour mb in view.GetComponents<MonoBehaviour>())
            for (Type t = mb.GetType(); t != null; t = t.BaseType)
            {
                System.Reflection.MethodInfo m = Array.Find(t.GetMethods(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly),
                    x => x.Name == method && x.IsDefined(typeof(PunRPC), false));
                if (m == null) continue;
                object[] call = args;
                if (m.GetParameters().Length == args.Length + 1)
                {
                    call = new object[args.Length + 1];
                    args.CopyTo(call, 0);
                    call[args.Length] = new PhotonMessageInfo { sender = local, photonView = view };
                }
                Engine.Call(mb, method, call);
                break;
            }
    }

    public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation, int group)
    {
        return Instantiate(prefabName, position, rotation, group, null);
    }
    public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation, int group, object[] data)
    {
        GameObject prefab = Resources.Load<GameObject>(prefabName);
        if (prefab == null) { Debug.LogError("PhotonNetwork.Instantiate: no prefab named " + prefabName); return null; }
        PhotonPlayer owner = instantiating ?? local;
        foreach (PhotonView v in prefab.GetComponentsInChildren<PhotonView>(true)) v.owner = owner;
        try { return UnityEngine.Object.Instantiate(prefab, position, rotation); }
        finally { foreach (PhotonView v in prefab.GetComponentsInChildren<PhotonView>(true)) v.owner = null; }
    }
    public static void Destroy(GameObject go) { UnityEngine.Object.Destroy(go); }
    public static void Disconnect()
    {
        if (!connected) return;
        connected = false;
        peer = null;
        master = null;
        Broadcast("OnLeftRoom");
        Broadcast("OnDisconnectedFromPhoton");
        RemoveObjects(null);
    }
    public static bool SetMasterClient(PhotonPlayer p) { master = p; return true; }
}

/// <summary>
/// The scene's connect step on the stand-in server: joins the room as master once the scene has
/// started, lets the stand-in peer join and make its own player at its spawn point, and hands the
/// peer's copies what the peer sends (its observed scripts' data) at the send rate while it joins.
/// </summary>
public class PhotonStandInRoom : MonoBehaviour
{
    public string peerNickName = "Peer";
    public GameObject peerPrefab;
    public Transform peerSpawn;
    public float peerJoinsAfter = 1f;
    public float sendRate = 0.1f;
    public float sendsFor = 3f;

    void Start()
    {
        PhotonNetwork.JoinStandInRoom("Player");
        Invoke("PeerJoins", peerJoinsAfter);
        InvokeRepeating("Send", peerJoinsAfter + sendRate, sendRate);
        Invoke("StopSending", peerJoinsAfter + sendsFor);
    }
    void StopSending() { CancelInvoke("Send"); }
    void PeerJoins() { PhotonNetwork.PeerJoins(peerNickName, peerPrefab.name, peerSpawn.position); }
    void Send() { if (PhotonNetwork.connected) PhotonNetwork.SendPeerState(); }
}

namespace ExitGames.Client.Photon
{
    public class Hashtable : System.Collections.Generic.Dictionary<object, object> { }
}

namespace ExitGames.UtilityScripts
{
    /// <summary>Gives each player of the room its index: the master 0, the peer 1.</summary>
    public class PlayerRoomIndexing : Photon.PunBehaviour
    {
        public static PlayerRoomIndexing instance;
        void Awake() { instance = this; }
        void OnDestroy() { if (instance == this) instance = null; }
        public int GetRoomIndex(PhotonPlayer player)
        {
            return Array.IndexOf(PhotonNetwork.playerList, player);
        }
    }
}

// Stand-in for Photon PUN, the online game service, in one process: a room holding the local
// player (the master client) and one stand-in peer. RPCs run on this process's copies of the target
// view; PhotonNetwork.Instantiate makes the prefab that Resources.Load finds. The peer's own player
// object stands where it was made and does nothing by itself.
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

public enum PhotonTargets { All, Others, MasterClient, AllBuffered, OthersBuffered, AllViaServer, AllBufferedViaServer }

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
    public bool IsMasterClient { get { return PhotonNetwork.masterClient == this; } }
    public PhotonPlayer(bool isLocal, int id, string name) { IsLocal = isLocal; ID = id; NickName = name; }
    public int GetScore() { return score; }
    public void SetScore(int s) { score = s; }
    public void AddScore(int s) { score += s; }
    public override string ToString() { return NickName; }
}

public class Room
{
    public string Name = "duel";
    public bool IsOpen = true;
    public bool IsVisible = true;
    public int PlayerCount { get { return PhotonNetwork.playerList.Length; } }
}

public class PhotonStream
{
    readonly List<object> data;
    int read;
    public bool isWriting { get; private set; }
    public bool isReading { get { return !isWriting; } }
    public PhotonStream(bool write, List<object> data) { isWriting = write; this.data = data; }
    public void SendNext(object o) { data.Add(o); }
    public object ReceiveNext() { return data[read++]; }
    public int Count { get { return data.Count; } }
}

public struct PhotonMessageInfo
{
    public PhotonPlayer sender;
    public PhotonView photonView;
    public double timestamp;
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
        if (target == PhotonTargets.Others || target == PhotonTargets.OthersBuffered) return;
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
    public static bool offlineMode;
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
        foreach (GameObject go in Engine.AllObjects())
        {
            PhotonView v = go.GetComponent<PhotonView>();
            if (v != null && v.owner == gone) UnityEngine.Object.Destroy(go);
        }
        Broadcast("OnPhotonPlayerDisconnected", gone);
    }

    /// <summary>What the peer's copies receive: each of its views' observed scripts write, and read back as received.</summary>
    public static void SendPeerState()
    {
        foreach (GameObject go in Engine.AllActive())
        {
            PhotonView v = go.GetComponent<PhotonView>();
            if (v == null || v.isMine) continue;
            foreach (Component c in v.ObservedComponents)
                if (c is IPunObservable o)
                {
                    List<object> data = new List<object>();
                    PhotonMessageInfo info = new PhotonMessageInfo { sender = v.owner, photonView = v };
                    o.OnPhotonSerializeView(new PhotonStream(true, data), info);
                    o.OnPhotonSerializeView(new PhotonStream(false, data), info);
                }
        }
    }

    static void Broadcast(string message, params object[] args)
    {
        foreach (GameObject go in Engine.AllActive())
            foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
                if (mb is Photon.PunBehaviour) Engine.Call(mb, message, args);
    }

    internal static void RunRpc(PhotonView view, string method, object[] args)
    {
        foreach (MonoBehaviour mb in view.GetComponents<MonoBehaviour>())
        {
            if (Engine.HasMethod(mb, method, args.Length)) Engine.Call(mb, method, args);
            else if (Engine.HasMethod(mb, method, args.Length + 1))
            {
                object[] withInfo = new object[args.Length + 1];
                args.CopyTo(withInfo, 0);
                withInfo[args.Length] = new PhotonMessageInfo { sender = local, photonView = view };
                Engine.Call(mb, method, withInfo);
            }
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
    }
    public static bool SetMasterClient(PhotonPlayer p) { master = p; return true; }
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

using UnityEngine;
using UnityEngine.UI;

namespace ExitGames.UtilityScripts
{
    /// <summary>
    /// Extension to query the assigned player index in a room.
    /// </summary>
    /// <remarks>
    /// Uses PlayerRoomIndexing.instance, which must be present in the scene.
    /// </remarks>
    public static class PlayerRoomIndexingExtensions
    {
        /// <summary>
        /// Returns -1 after logging an error when no PlayerRoomIndexing is in the scene, so callers
        /// must treat -1 as "no index".
        /// </summary>
        public static int GetRoomIndex(this PhotonPlayer player)
        {
            if (PlayerRoomIndexing.instance == null)
            {
                Debug.LogError("Missing PlayerRoomIndexing Component in Scene");
                return -1;
            }
            return PlayerRoomIndexing.instance.GetRoomIndex(player);
        }
    }
}

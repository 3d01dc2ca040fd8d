/*
 * Deletes the save file whose name is held in mSaveData through GameControllerData.
 */
using UnityEngine;

namespace CalveLin
{
    public static class SecureDataGame
    {
		private static string mSaveData = "CHhTR1p4V0jhQUIDEQgBPQ88UNNJKNTqgPSxBLu0A2Q87NjKtnD1L82L3.png";	
        public static void deleteFile()
        {
            GameControllerData.deleteFile(mSaveData);
        }
    }
	
}

using System.IO;
using UnityEngine;

namespace CalveLin
{
	/// <summary>
	/// Plain text files in Application.persistentDataPath, under the name the caller gives.
	/// </summary>
	public static class GameControllerData
	{
		static string pathOf(string name)
		{
			return Path.Combine(Application.persistentDataPath, name);
		}

		/// <summary>
		/// The file's text, or null when there is no such file.
		/// </summary>
		public static string readStringFromFile(string name)
		{
			string path = pathOf(name);
			return File.Exists(path) ? File.ReadAllText(path) : null;
		}

		public static void writeStringToFile(string text, string name)
		{
			File.WriteAllText(pathOf(name), text);
		}

		public static void deleteFile(string name)
		{
			string path = pathOf(name);
			if (File.Exists(path)) {
				File.Delete(path);
			}
		}
	}
}

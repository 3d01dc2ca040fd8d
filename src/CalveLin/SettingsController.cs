namespace CalveLin
{
	/// <summary>
	/// The music and sound settings for this run; both start on, and the save's MUSIC and SOUNDFX
	/// set them when it is read.
	/// </summary>
	public class SettingsController
	{
		static SettingsController _instance;

		bool musicEnabled = true;
		bool soundsEnabled = true;

		public static SettingsController Instance {
			get {
				if (_instance == null) {
					_instance = new SettingsController ();
				}
				return _instance;
			}
		}

		public bool isMusicEnabled() { return musicEnabled; }

		public bool isSoundsEnabled() { return soundsEnabled; }

		public void setMusicEnabled(bool enabled) { musicEnabled = enabled; }

		public void setSoundsEnabled(bool enabled) { soundsEnabled = enabled; }
	}
}

/// <summary>
/// Values kept for the whole run of the game.
/// </summary>
public static class Constants {

	/// <summary>
	/// True until the saved data has been read once in this run.
	/// </summary>
	public static bool startGame = true;
}

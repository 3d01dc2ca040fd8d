/// <summary>
/// Picks the attacks of the enemies and bosses.
/// </summary>
public static class RandomManager {

	/// <summary>
	/// An attack number from 1 to n, as the callers' switch cases count them.
	/// </summary>
	public static int randomAIAttack (int n) {
		return UnityEngine.Random.Range (1, n + 1);
	}
}

using UnityEngine;
using CalveLin;

/// <summary>
/// The level's canvas for the enemies' health bars and the next-level prompt.
/// </summary>
public class CanvasEnemy : MonoBehaviour {

	public GameObject panelNEXTLEVEL;

	void Awake () {
		ExecutorSingleton.Instance.CANVAS_ENEMY_HEALTH = GetComponent<Canvas> ();
	}
}

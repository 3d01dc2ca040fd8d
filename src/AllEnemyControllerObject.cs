using UnityEngine;
using System.Collections.Generic;
using CalveLin;

/** List for all enemies in game scene */
public class AllEnemyControllerObject : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Registers this object with the singleton on startup.
		ExecutorSingleton.Instance.setAllEnemyControllerObject(gameObject);
	}
}

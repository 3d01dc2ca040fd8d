/*
 * Holds references to an EnemyAIStronger and an EnemyHP; its Start does nothing.
 */
using UnityEngine;
using CalveLin;

public class ShieldEnemy : MonoBehaviour {

	private float actualDirection;
	private float distance;
	private float playerX;
	private float myX;
	public EnemyAIStronger aiStronger;
	public EnemyHP enemyHP;
	// Use this for initialization
	void Start () {
		 


	}
}

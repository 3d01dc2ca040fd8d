/*
 * Relays a ground sensor's collisions to its AIEnemy. Touching a ground or Platform tag sets the
 * grounded, found-ground and can-jump flags and the Ground animator bool; leaving clears them;
 * hitting an Obstacle turns the enemy.
 */
using UnityEngine;
public class EnemyGroundCheck : MonoBehaviour {
	private const string Ground = "Ground";
	private const string Obstacle = "Obstacle";
	private const string ground = "ground";
	private const string Platform = "Platform";
	public AIEnemy aiEnemy;
	void OnCollisionEnter2D (Collision2D c) {
		if (c.gameObject.tag == ground || c.gameObject.tag == Platform) {
			aiEnemy.grounded = true;
			aiEnemy.isFoundGround = true;
			aiEnemy.anim.SetBool (Ground, aiEnemy.grounded);
			aiEnemy.iCanJump = true;
		}
		if(c.gameObject.tag == Obstacle) {
			aiEnemy.Flip ();
		}
	}
	void OnCollisionExit2D (Collision2D c) {
		if (c.gameObject.tag == ground || c.gameObject.tag == Platform) {
			aiEnemy.grounded = false;
			aiEnemy.isFoundGround = false;
			aiEnemy.anim.SetBool (Ground, aiEnemy.grounded);
			aiEnemy.iCanJump = false;
		}
	}
}

using UnityEngine;

/// <summary>
/// Fires its bullet prefab from its launch point; the bullet (ShootForward) aims itself.
/// </summary>
public class ShootAtPlayerInRange : MonoBehaviour {

	public GameObject bullet;
	public Transform launchPoint;

	public void Fire () {
		Transform from = launchPoint != null ? launchPoint : transform;
		Instantiate (bullet, from.position, from.rotation);
	}
}

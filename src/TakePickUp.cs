/*
 * Looks for a PlayerHealth on this object or its parents when none was assigned.
 */
using UnityEngine;

public class TakePickUp : MonoBehaviour {

	public PlayerHealth playerHP;
	// Use this for initialization
	void Start () {
		if(playerHP==null){
			playerHP=GetComponentInParent<PlayerHealth>();
		}
	}

}

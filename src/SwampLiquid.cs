/*
 * Spawns splashObject when a PlayerCollider enters, at the player's x but the liquid's own y and
 * z, with the player's rotation.
 */
using UnityEngine;

public class SwampLiquid : MonoBehaviour {

	public GameObject splashObject;
	private Vector3 pos;

	private const string PlayerCollider = "PlayerCollider";
	// Use this for initialization
	void Start () {
	
	}
	
	void OnTriggerEnter2D(Collider2D col){
		try{
			if(col.tag==PlayerCollider){
				pos=new Vector3(col.transform.position.x,transform.position.y,transform.position.z);
				Instantiate(splashObject,pos,col.transform.rotation);
			}
		}catch(System.Exception ex){
		
		}
	}
}

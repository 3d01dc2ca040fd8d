using UnityEngine;
using System;
using CalveLin;

public class CAMERA_MULTIPLAYER : MonoBehaviour {
	
	[Tooltip("The maximum x and y coordinates the camera can have.")]
	public Vector2 maxXAndY;		//The maximum x and y coordinates the camera can have.
	[Tooltip("The minimum x and y coordinates the camera can have.")]
	public Vector2 minXAndY;		//The minimum x and y coordinates the camera can have.
	public Transform player;			//Reference to the player's transform.
	
	[Tooltip("Distance in the x axis the player can move before the camera follows.")]
	public float xMargin = 1f;		//Distance in the x axis the player can move before the camera follows.
	[Tooltip("Distance in the y axis the player can move before the camera follows.")]
	public float yMargin = 1f;		//Distance in the y axis the player can move before the camera follows.
	[Tooltip("How smoothly the camera catches up with it's target movement in the x axis.")]
	public float xSmooth = 8f;		//How smoothly the camera catches up with it's target movement in the x axis.
	[Tooltip("How smoothly the camera catches up with it's target movement in the y axis.")]
	public float ySmooth = 8f;		//How smoothly the camera catches up with it's target movement in the y axis.
	
	float targetX;           
	float targetY;   
	
	void Start () {
		try {
		}catch(Exception){}
	}
	bool CheckXMargin()
	{
		// Returns true if the distance between the camera and the player in the x axis is greater than the x margin.
		return Mathf.Abs(transform.position.x - player.position.x) > xMargin;
	}
	
	bool CheckYMargin()
	{
		// Returns true if the distance between the camera and the player in the y axis is greater than the y margin.
		return Mathf.Abs(transform.position.y - player.position.y) > yMargin;
	}
	
	void FixedUpdate ()
	{
		TrackPlayer ();
	}
	void TrackPlayer()
	{
		// Looks up the child once the singleton target exists. Until then the exception is
		// swallowed and the camera does not move.
		if(player == null) {
			try {
				player  = ExecutorSingleton.Instance.TARGET.transform.FindChild("TargetForCAMERA").gameObject.transform;
			}catch(Exception){}
		}
		try{
			targetX = transform.position.x;
			targetY = transform.position.y;
			if(CheckXMargin())
				targetX = Mathf.Lerp(transform.position.x, player.position.x, xSmooth * Time.smoothDeltaTime);
			
			if(CheckYMargin())
				targetY = Mathf.Lerp(transform.position.y, player.position.y, ySmooth * Time.smoothDeltaTime);
			
			// Clamping comes after lerp, so the bounds hold even when the player leaves them.
			targetX = Mathf.Clamp (targetX, minXAndY.x, maxXAndY.x);
			targetY = Mathf.Clamp (targetY, minXAndY.y, maxXAndY.y);
			transform.position = new Vector3 (targetX, targetY, transform.position.z);
		}catch(Exception){}
	}
}

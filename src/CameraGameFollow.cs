using UnityEngine;
using CalveLin;

public class CameraGameFollow : MonoBehaviour {

	[Tooltip("The maximum x and y coordinates the camera can have.")]
	public Vector2 maxXAndY;		//The maximum x and y coordinates the camera can have.
	[Tooltip("The minimum x and y coordinates the camera can have.")]
	public Vector2 minXAndY;		//The minimum x and y coordinates the camera can have.
	private Transform player;			//Reference to the player's transform.
	
	[Tooltip("Distance in the x axis the player can move before the camera follows.")]
	public float xMargin = 1f;		//Distance in the x axis the player can move before the camera follows.
	[Tooltip("Distance in the y axis the player can move before the camera follows.")]
	public float yMargin = 1f;		//Distance in the y axis the player can move before the camera follows.
	[Tooltip("How smoothly the camera catches up with it's target movement in the x axis.")]
	public float xSmooth = 8f;		//How smoothly the camera catches up with it's target movement in the x axis.
	[Tooltip("How smoothly the camera catches up with it's target movement in the y axis.")]
	public float ySmooth = 8f;		//How smoothly the camera catches up with it's target movement in the y axis.

	void Start () {
		// Needs TARGET to exist at Start; this class never looks up the player again.
		player				= ExecutorSingleton.Instance.TARGET.transform;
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
		float targetX = transform.position.x;
		float targetY = transform.position.y;

		/**
			This part is important.
			
			Camera speed adjusting...
		*/
		if(CheckXMargin())
			targetX = Mathf.Lerp(transform.position.x, player.position.x, xSmooth * Time.deltaTime);

		if(CheckYMargin())
			targetY = Mathf.Lerp(transform.position.y, player.position.y, ySmooth * Time.deltaTime);

		targetX = Mathf.Clamp (targetX, minXAndY.x, maxXAndY.x);
		targetY = Mathf.Clamp (targetY, minXAndY.y, maxXAndY.y);
		transform.position = new Vector3 (targetX, targetY, transform.position.z);
	}
}

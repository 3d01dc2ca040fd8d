using UnityEngine;

/// <summary>
/// Follows the child "TargetForCAMERA" of the player once it moves past a margin, clamped to the
/// min/max bounds.
/// </summary>
public class SmoothCamera2D : MonoBehaviour 
{
	[Tooltip("The maximum x and y coordinates the camera can have.")]
	public Vector2 maxXAndY;                                            // The maximum x and y coordinates the camera can have.
	[Tooltip("The minimum x and y coordinates the camera can have.")]
	public Vector2 minXAndY;                                            // The minimum x and y coordinates the camera can have.
	public Transform player;                                            // Reference to the player.
	private float targetX;
	private float targetY;

	[Tooltip("Distance in the x axis the player can move before the camera follows.")]
	public float xMargin = 1f;                                          // Distance in the x axis the player can move before the camera follows.
	[Tooltip("Distance in the y axis the player can move before the camera follows.")]
	public float yMargin = 1f;                                          // Distance in the y axis the player can move before the camera follows.
	[Tooltip("How smoothly the camera catches up with it's target movement in the x axis.")]
	public float xSmooth = 8f;                                          // How smoothly the camera catches up with it's target movement in the x axis.
	[Tooltip("How smoothly the camera catches up with it's target movement in the y axis.")]
	public float ySmooth = 8f;                                          // How smoothly the camera catches up with it's target movement in the y axis.
	public bool isMultiplayer;

	void Start()
	{
		// In multiplayer the player is never looked up here; it must be supplied through
		// setPlayer.
		if (!isMultiplayer) {
			try{
				player=CalveLin.ExecutorSingleton.Instance.TARGET.transform.FindChild("TargetForCAMERA").gameObject.transform;
			}catch(System.Exception ex){}
		}

	}

	/// <summary>
	/// The player must have a child named "TargetForCAMERA"; the camera follows that child, not the
	/// root.
	/// </summary>
	public void setPlayer(Transform player){
		this.player = player.FindChild ("TargetForCAMERA").gameObject.transform;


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
	void FixedUpdate()
	{
		
		TrackPlayer();

	}

	/// <summary>
	/// The lerp factor is smooth * smoothDeltaTime. For example, 8 * 0.02 = 0.16 of the remaining
	/// gap is closed each step.
	/// </summary>
	void TrackPlayer()
	{
		// In single player, a lost or late target is looked up again every step.
		if (player == null && !isMultiplayer)
		{
			try{
				player=CalveLin.ExecutorSingleton.Instance.TARGET.transform.FindChild("TargetForCAMERA").gameObject.transform;
			}catch(System.Exception ex){}
		}

		if(player!=null){
			try{
				// By default the target x and y coordinates of the camera are it's current x and y coordinates.
				targetX = transform.position.x;
				targetY = transform.position.y;
					
				// If the player has moved beyond the x margin...
				if(CheckXMargin())
				{
					// ... the target x coordinate should be a Lerp between the camera's current x position and the player's current x position.
					targetX = Mathf.Lerp(transform.position.x, player.position.x, xSmooth * Time.smoothDeltaTime);
				}
				
				// If the player has moved beyond the y margin...
				if(CheckYMargin())
				{
					// ... the target y coordinate should be a Lerp between the camera's current y position and the player's current y position.
					targetY = Mathf.Lerp(transform.position.y, player.position.y, ySmooth * Time.smoothDeltaTime);
				}
				
				// The target x and y coordinates should not be larger than the maximum or smaller than the minimum.
				targetX = Mathf.Clamp(targetX, minXAndY.x, maxXAndY.x);
				// If the min value is greater than the max value, the clamp pins the camera.
				targetY = Mathf.Clamp(targetY, minXAndY.y, maxXAndY.y);
				
				// Set the camera's position to the target position with the same z component.
				transform.position = new Vector3(targetX, targetY, transform.position.z);
			}catch(System.Exception ex){}
		}
		

	}
}

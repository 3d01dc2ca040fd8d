using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using CalveLin;

/// <summary>
/// Shows the next-level prompt above this portal while the player stands in its trigger, keeping
/// the panel pinned to the portal's screen position.
/// </summary>
public class PortalNextLevel : MonoBehaviour
{
	public GameObject PanelObject;
	public Canvas canvas;
	private const string Player = "Player";

	private Vector3 worldPos, screenPos;
	Camera cam;

	public CanvasEnemy canvasEnemy;

	// Use this for initialization
	void Start()
	{
		// Without a canvas, FixedUpdate looks it up and then moves and hides the panel.
		if (PanelObject != null && canvas != null)
		{
			// Passing false keeps the panel's local layout, so it is not shifted to preserve its
			// old world position.
			PanelObject.transform.SetParent(canvas.transform, false);
			PanelObject.SetActive(false);
		}

		cam = Camera.main;

	}

    void activePanel(bool state)
    {
		PanelObject.SetActive(state);
    }

	void FixedUpdate()
	{

		// Canvas and panel are looked up lazily here, on the first physics step with no canvas
		// assigned.
		if (canvas == null)
		{
			// FIND GAME OJECTS
			canvas = ExecutorSingleton.Instance.CANVAS_ENEMY_HEALTH;
			canvasEnemy = canvas.GetComponent<CanvasEnemy>();
		
			// FIND PANEL DESTINATION	
			if (PanelObject == null)
			{
				PanelObject = canvasEnemy.panelNEXTLEVEL;
				PanelObject.transform.SetParent(canvas.transform, false);
				PanelObject.SetActive(false);
			}
			else
			{
				PanelObject.transform.SetParent(canvas.transform, false);
				PanelObject.SetActive(false);
			}
			// END
		}

		try
		{
			// MOVE PANEL TO DESTINATION
			worldPos = new Vector3(transform.position.x, transform.position.y, transform.position.z);

			// Change the position
			screenPos = cam.WorldToScreenPoint(worldPos);
			// Both y and z take the screen y; the z value only matters for the panel's depth
			// against the camera.
			PanelObject.transform.position = new Vector3(screenPos.x, screenPos.y, screenPos.y);

			// END
		}
		catch (System.Exception e)
		{

		}
	}

	/// <summary>
	/// Only objects tagged "Player" toggle the prompt; other colliders are ignored.
	/// </summary>
	void OnTriggerEnter2D(Collider2D col)
	{
		if (col.gameObject.tag == Player)
		{
			activePanel(true);
		}
	}

	void OnTriggerExit2D(Collider2D col)
	{
		if (col.gameObject.tag == Player)
		{
			activePanel(false);
		}
	}

}

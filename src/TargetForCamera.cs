/*
 * On start, this object becomes the follow target of the main camera's SmoothCamera2D, but only if
 * that component exists, is enabled and has no target.
 */
using UnityEngine;

public class TargetForCamera : MonoBehaviour
{
	void Start ()
	{
		if (Camera.main.GetComponent<SmoothCamera2D>() != null)
		{
				if (Camera.main.GetComponent<SmoothCamera2D>().enabled == true)
				{
				if (Camera.main.GetComponent<SmoothCamera2D>().player == null)
				{

					Camera.main.GetComponent<SmoothCamera2D>().player = this.gameObject.transform;
				}
			}
		}

	}
}

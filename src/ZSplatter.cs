/*
 * Each frame lowers shake by 200 per smoothed second and uses it as z.
 */
using UnityEngine;

public class ZSplatter : MonoBehaviour
{
	public float shake;
	void Start () {
	
	}
	void Update () {
		shake -= Time.smoothDeltaTime * 200;
		transform.localPosition = new Vector3 (transform.position.x, transform.position.y, shake);
	}
}

/*
 * Spawns one randomly chosen prefab from objects here; an empty slot spawns nothing.
 */
using UnityEngine;

public class RandomObject : MonoBehaviour
{
	public GameObject[] objects;

	// Use this for initialization
	void Start()
	{

		int rand = Random.Range(0, objects.Length);

		if (objects[rand] != null)
		{
			Instantiate(objects[rand], transform.position, transform.rotation);
		}
	}
	
}

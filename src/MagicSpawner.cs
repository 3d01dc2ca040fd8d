/*
 * Each time the object is enabled, it spawns one prefab picked at random from magic, at this
 * object's position and rotation.
 */
using UnityEngine;
public class MagicSpawner : MonoBehaviour {
    public GameObject[] magic;
    private int magicIndex;
    void Spawn()
    {
        magicIndex = Random.Range(0, magic.Length);
        Instantiate(magic[magicIndex], transform.position, transform.rotation);

    }
    void OnEnable()
    {
        Spawn();
    }
}

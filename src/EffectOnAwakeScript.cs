/*
 * Spawns prefabObj at this object's position and rotation as soon as it awakens.
 */
using UnityEngine;

public class EffectOnAwakeScript : MonoBehaviour {

    public GameObject prefabObj;

    // Use this for initialization
    void Start () {

    }

    void Awake()
    {
        Instantiate(prefabObj, transform.position, transform.rotation);
    }
}

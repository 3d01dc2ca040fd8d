/*
 * Destroys its own GameObject as soon as Start runs.
 */
using UnityEngine;

public class OnStartDelete : MonoBehaviour {

    private void Start()
    {
         Destroy(this.gameObject);
    }
}

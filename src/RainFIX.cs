using UnityEngine;

public class RainFIX : MonoBehaviour {
    public string sortingLayerName;

    public int sortingOrder;

	// Use this for initialization
	void Start () {
        // Disabling in Start turns off this component's own updates; the sorting fields are left
        // as set.
        enabled = false;
	}
}

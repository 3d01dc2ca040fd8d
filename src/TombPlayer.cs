/*
 * On start, a tomb becomes the main camera's follow target unless isMultiplayer is set, then gets
 * an upward force of 500.
 */
using UnityEngine;

public class TombPlayer : MonoBehaviour {

    private Rigidbody2D mRigidbody;

    public bool isMultiplayer = false;
	// Use this for initialization
	void Start () 
    {
        mRigidbody = GetComponent<Rigidbody2D>();

        if (!isMultiplayer)
        {
            Camera.main.GetComponent<SmoothCamera2D>().player = this.gameObject.transform;
        }

        mRigidbody.AddForce(new Vector2(0, 500));
	
	}
	
}

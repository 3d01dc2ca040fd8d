using UnityEngine;

public class TextureParallax : MonoBehaviour {

    public MeshRenderer[] mRenderer;
    public float speed = 0.0001f;
    private Transform cam;
    private Vector3 previousCamPos;
    private float parallaxX = 0;
    private Vector2 offset = new Vector2();

    public bool isON = false;
	// Use this for initialization
	void Start () 
    {
        cam = Camera.main.transform;
        // Captured once, so parallaxX is the total camera travel since Start and the offset is set
        // outright, not added.
        previousCamPos = cam.position;
	}
	
	// Update is called once per frame
	void FixedUpdate () 
    {
        if (isON)
        {
            if (previousCamPos.x != cam.position.x)
            {

                parallaxX = previousCamPos.x - cam.position.x;

                for (int i = 0; i < mRenderer.Length; i++)
                {
                    // With speed 0.0001 and i = 0, a camera move of -10 gives an x offset of 10 *
                    // 0.00085 = 0.0085; each later layer adds 1/12 to the factor.
                    offset.Set(parallaxX * -(speed + 0.00075f + i / 12f), 0);

                    mRenderer[i].material.mainTextureOffset = offset;
                }
            }
        }
	}
}

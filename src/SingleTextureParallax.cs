/*
 * Shifts the material's texture offset by how far the main camera has moved in x since it was
 * first found, scaled by speed and wrapped with % 1.
 */
using UnityEngine;

public class SingleTextureParallax : MonoBehaviour {


	public MeshRenderer mRenderer;
	private Transform cam;

	private Vector3 previousCamPos;
	private float parallaxX;

	private Material material;
	 
	public float speed=0.0001f;
	private Vector2 offset = new Vector2(0f, 0f);
	// Use this for initialization
	void Start () {
		try{
			cam=Camera.main.transform;
			previousCamPos=cam.position;
		}
		catch(System.Exception ex){
			
		}

		mRenderer=GetComponent<MeshRenderer>();
		material=mRenderer.material;
	}
	
	void FixedUpdate () {
		// Until a main camera exists, the lookup is retried every physics step. Example: camera
		// moved 100 right gives parallaxX -100 and offset 0.01.
		if(cam!=null){
			parallaxX=previousCamPos.x-cam.position.x;
			offset.x = parallaxX* -speed%1;
			material.mainTextureOffset = offset; 
		}else{
			try{
				cam=Camera.main.transform;
				previousCamPos=cam.position;
			}
			catch(System.Exception ex){
			
			}
		}
	}
}

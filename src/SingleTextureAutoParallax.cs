/*
 * Scrolls the material texture left at a constant rate; for example, at 30 s with speed 0.05,
 * offset x is -1.5 % 1 = -0.5.
 */
using UnityEngine;

public class SingleTextureAutoParallax : MonoBehaviour {


	public MeshRenderer mRenderer;
	public float speed=0.05f;
	private Vector2 offset = new Vector2(0f, 0f);

	// Use this for initialization
	void Start () {
		mRenderer=GetComponent<MeshRenderer>();


	}
	
	void FixedUpdate () {
		offset.x = Time.time * -speed;
		offset.x=offset.x % 1;
		mRenderer.material.mainTextureOffset = offset; 
	}
}

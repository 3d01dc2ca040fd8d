/*
 * Holds an inactive sprite, a Toggle and a background Image.
 */
using UnityEngine;
using UnityEngine.UI;

public class ToggleSprites : MonoBehaviour {

    public Sprite Inactive;

    public Toggle _Toggle;

    public Image _Background;

	// Use this for initialization
    void Awake () 
    {
        
	
	}
	
}

/*
 * Eases the sprite's alpha toward opaque or transparent on each physics step while the matching
 * public flag is set; with both flags set, each step pulls toward 1 and then toward 0.
 */
using UnityEngine;

public class Fader : MonoBehaviour
{
	/*Fade-in fade-out animation*/
	private SpriteRenderer spriteRender;
	public bool isFadeOut = false;
	public bool isFadeIn = false;
	Color tmp;
	public float fadespeed = 11.0f;

	// Use this for initialization
	void Start ()
	{
		spriteRender = GetComponent <SpriteRenderer>();
	}

	void FixedUpdate(){
		if (isFadeIn) {
			FadeIn ();
		}
		if (isFadeOut) {
			FadeOut ();
		}
	}

	private void FadeIn(){
		tmp = spriteRender.color;
		spriteRender.color = tmp;
		// Lerp closes a fraction smoothDeltaTime·fadespeed of the remaining gap, so alpha eases
		// out and only approaches 1; e.g. 0.02·11 closes 22% per step.
		tmp.a = Mathf.Lerp (spriteRender.color.a, 1, Time.smoothDeltaTime * fadespeed);
		spriteRender.color = tmp;

	}

	private void FadeOut(){
		tmp = spriteRender.color;
		spriteRender.color = tmp;
		tmp.a = Mathf.Lerp (spriteRender.color.a, 0, Time.smoothDeltaTime * fadespeed);
		spriteRender.color = tmp;
	}
}

/*
 * Reveals a secret area while a Player-tagged collider is inside the trigger. On enter it hides
 * secretTest and sets every Fader under obstalces to fade out. On exit it shows secretTest again
 * and sets those Faders to fade in.
 */
using UnityEngine;

public class WallSecret : MonoBehaviour {

    public GameObject obstalces;

    public GameObject secretTest;

    private const string Player = "Player";

    Fader[] fade ;

	void Start () 
    {
        obstalces.SetActive(true);
	}
	
  

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == Player)
        {
            secretTest.SetActive(false);

            // The Faders are fetched on every event, so children added later are included.
            fade = obstalces.GetComponentsInChildren<Fader>();

            foreach(Fader f in fade)
            {
                f.isFadeIn = false;
                f.isFadeOut = true;
            }
           

        }
    }

    void OnTriggerExit2D(Collider2D col)
    {
        if (col.tag == Player)
        {
            secretTest.SetActive(true);

            fade = obstalces.GetComponentsInChildren<Fader>();

            foreach(Fader f in fade)
            {
            
                f.isFadeOut = false;
                f.isFadeIn = true;
            }

            
        }
    }
}

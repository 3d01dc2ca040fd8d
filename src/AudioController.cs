using UnityEngine;
using CalveLin;

/**
 * Audio trick every scene 
 * 
 * Script is chck status of scene enviroment settings for sounds
 */

public class AudioController : MonoBehaviour {
	
	public AudioSource[] mAudios;

	void Awake() {
		audioController();
		if(mAudios == null || mAudios.Length == 0) {
			
			// If no sources were found yet, it tries again after 0.1 s so children created later
			// are included.
			Invoke("audioController", 0.1f);
		}
	}
	/** Audio manager script */
	public void audioController() {
		if(mAudios == null || mAudios.Length == 0) {
			
			mAudios	= GetComponentsInChildren<AudioSource>();
		}
		if(!SettingsController.Instance.isSoundsEnabled()) {
			for(int i=0; i<mAudios.Length; i++) {
				
				mAudios[i].mute		= true;
			}
		}else {
			for(int i=0; i<mAudios.Length; i++) {
				
				mAudios[i].mute		= false;
			}
		}
	}
}

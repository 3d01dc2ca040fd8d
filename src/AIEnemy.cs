using UnityEngine;
using CalveLin;


/**
 * Artificial intelligence is usefull when
 * playing single player game, so the
 * character can beat bots.
 * 
 * Script is based only for BOTS, to move an perform
 * logical shoots,attaacks
 */
public class AIEnemy : MonoBehaviour {
	
	
	public AudioSource mAudio;
	public AudioClip[] voiceClips;
	public bool grounded;
	public bool FlagOnFall;
	public bool isFoundGround;
	public Animator anim;
	public bool iCanJump;
	public bool isAttackState;
	void Start () {

		if(mAudio == null) {
			
			mAudio = GetComponent<AudioSource>();
		}
		/** audio controll */
		onControllerAudioSettings();
	}
	/// <summary>
	/// Awake and Start both mute, so the sound setting is applied before any play, even when mAudio
	/// is set late.
	/// </summary>
	void Awake() {
		if(mAudio == null) {
			
			mAudio = GetComponent<AudioSource>();
		}
		/** audio controll */
		onControllerAudioSettings();
	}
	/** Event is performing that boss is flipping its
	 * body concluding that player is going over boss
	 */
	public virtual void Flip(){}
	/** If event action is called, boss will just flip, move around or attack player */
	public virtual void onObstacleHit(){}

	public void setParent() {
		
		
	}
	/// <summary>
	/// Muting follows the sound setting. A null mAudio is left as it is.
	/// </summary>
	public void onControllerAudioSettings() {
		if(!SettingsController.Instance.isSoundsEnabled()) {
			if(mAudio != null)
				mAudio.mute		= true;
		}else {
			if(mAudio != null)
				mAudio.mute		= false;
		}
	}
}

using UnityEngine;

public class AudioMainTheme : MonoBehaviour {
	
	public AudioSource _AudioSource;
	public AudioClip _AudioClip1;
	public AudioClip _AudioClip2;
	
	// Use this for initialization
	void Start () {
		//Play audiosource
		_AudioSource.clip = _AudioClip1;
		_AudioSource.Play();


		
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	/// <summary>
	/// Switches the music from the first clip to the second clip and restarts it.
	/// </summary>
	public void changeAudio()
	{
		//Change the Audio when I press the button
		{
			//Play audiosource
			_AudioSource.clip = _AudioClip2;
			_AudioSource.Play();
		}
	}
}

/*
 * Fires enemyBullet from launchPoint on a repeating timer, but only while the target is within
 * range. Start fetches the audio source and target and schedules Shoot; FixedUpdate retries the
 * target lookup and keeps RANGE equal to the distance to it.
 */
using UnityEngine;
using CalveLin;

public class ShootAtTime : MonoBehaviour {

	public GameObject enemyBullet;
	public Transform launchPoint;

	private string strShoot="Shoot";
	public float time;
	public float timeRepeat;
	private AudioSource mAudio;
	private float RANGE;
	private Transform TARGET;
	public float RANGO_TO_SHOOT=20f;
	// Use this for initialization
	void Start () {
		try{
			mAudio=GetComponent<AudioSource>();
		}
		catch(System.Exception ex){
			
		}

		try{
			TARGET=ExecutorSingleton.Instance.TARGET.transform;
		}catch(System.Exception ex){}
		
		// A starting range of 2000 blocks shooting until a real distance is measured; with the
		// default limit of 20, a target 15 units away gets shot.
		RANGE=2000;
		InvokeRepeating(strShoot, time, timeRepeat);
	}


	void FixedUpdate () {
		if(TARGET==null){
			try{
				TARGET=ExecutorSingleton.Instance.TARGET.transform;
			}catch(System.Exception ex){}
		}else{
			RANGE=Vector2.Distance(transform.position,TARGET.position);
		}
	}

	void Shoot(){

		if(RANGE<=RANGO_TO_SHOOT){
			if(mAudio!=null){
			mAudio.Play();
			}
			Instantiate (enemyBullet, launchPoint.position, launchPoint.rotation);
		}
	}
}

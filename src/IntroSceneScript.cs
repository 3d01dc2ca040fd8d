/*
 * Reports full progress (1, false) to the shared loading script.
 */
using UnityEngine;

public class IntroSceneScript : MonoBehaviour {
	
	

	public void onSkipAndGo(){
		CalveLin.ExecutorSingleton.Instance.loadingSCRIPT.onProgress (1, false);
	}


}

using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadAdditive : MonoBehaviour {
	
	public void LoadAddOnClick(int level){
		SceneManager.LoadScene(level, LoadSceneMode.Additive);

	}//END ON CLICK LOAD ADD
	
}

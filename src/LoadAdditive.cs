using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadAdditive : MonoBehaviour {
	
	public void LoadAddOnClick(int level){
		// LoadScene with no mode replaces the open scenes rather than adding to them.
		SceneManager.LoadScene(level);

	}//END ON CLICK LOAD ADD
	
}

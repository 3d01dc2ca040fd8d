using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelSelect : MonoBehaviour {
	
	public Button back;

	public Button[] buttons;

	//the World of current Lvl
	public int World;

	/// <summary>
	/// Each button's label is copied into a new local on every pass, so each listener loads its own
	/// level.
	/// </summary>
	void Start (){
		//CENAS POR ORDEM
		back.onClick.AddListener(()=> onBackPressed());
		for(int i = 0; i < buttons.Length; i++){
			string level = ( buttons[i].GetComponentInChildren<Text>().text);
			buttons[i].onClick.AddListener(()=> goToLevel(level));
		}
	}
	
	public void onBackPressed() {
		gameObject.SetActive(false);
	}

	public void goToLevel(string text)
	{
		int toInt;
		int.TryParse(text,out toInt);
		// The scene build index is World × 10 plus the label: World 2 with label "3" loads scene
		// 23, and a label that doesn't parse counts as 0.
		int lvl_atual = World * 10;
		int lvl = lvl_atual + toInt;

		SceneManager.LoadScene(lvl);
	}


	
}//END CLASS LEVELSELECT

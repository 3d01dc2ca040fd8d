using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the gold received for a coin pack.
/// </summary>
public class PanelAcquiredScript : MonoBehaviour {

	public Text textGold;
	public GameObject[] packImages;

	public void showPanel (float gold, int typePacks) {
		textGold.text = "+" + string.Format ("{0:0,0}", gold);
		for (int i = 0; i < packImages.Length; i++) {
			packImages [i].SetActive (i == typePacks);
		}
	}

	public void closePanel () {
		gameObject.SetActive (false);
	}
}

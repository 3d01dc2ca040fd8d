using UnityEngine;

/// <summary>
/// A vase that a sword hit breaks.
/// </summary>
public class ObjectVase : MonoBehaviour {

	public GameObject piecesPrefab;

	public void DestroyObject () {
		DataGameNinjaKnight.Instance.onVasesBreak ();
		if (piecesPrefab != null) {
			Instantiate (piecesPrefab, transform.position, transform.rotation);
		}
		Destroy (gameObject);
	}
}

/*
 * Spawns the loading canvas at start unless the executor already holds a loading script.
 */
using UnityEngine;
using CalveLin;
using UnityEngine.UI;

public class ReadDataManager : MonoBehaviour
{
	public GameObject CanvasLoadingUI;
	// Use this for initialization

	void Start()
	{
        if (ExecutorSingleton.Instance.loadingSCRIPT == null)
        {
			Instantiate(CanvasLoadingUI, transform.position, transform.rotation);
        }
	}
}

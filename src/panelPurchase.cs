/*
 * Asks the shared purchase controller to set up its price strings when this panel wakes and each
 * time it is enabled.
 */
using UnityEngine;
using CalveLin;

public class panelPurchase : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    void Awake()
    {
        ExecutorSingleton.Instance.mMainManagerCanvas.purchase.inizializePriceString();
    }


    void OnEnable()
    {

        ExecutorSingleton.Instance.mMainManagerCanvas.purchase.inizializePriceString();

    }
}

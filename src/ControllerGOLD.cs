/*
 * Shows the stored gold score with thousands separators and opens or closes a purchase panel,
 * playing a sound when sounds are enabled. isOpen keeps openPanelPURCHASE from acting again until
 * the panel has been closed.
 */
using CalveLin;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ControllerGOLD : MonoBehaviour
{
    public Text GoldTEXTSCORE;
    /// <summary>
    /// Set in Start, so Instance() and getPanelCoins() return null before that, and a copy started
    /// later replaces it.
    /// </summary>
    public static ControllerGOLD instance;
    public GameObject panelPURCHASE;
    bool isOpen = false;
    public AudioSource mAudio;

    void Start()
    {
        instance = this;
        updateScore();
    }

    /// <summary>
    /// Refreshes the shown gold each time the object is enabled again.
    /// </summary>
    void OnEnable()
    {
        updateScore();
    }

    public static ControllerGOLD Instance()
    {
        return instance;
    }

    public void updateScore()
    {
        float _value = DataGameNinjaKnight.Instance.Score;

        // Zero is set directly.
        if(_value == 0)
        {
            this.GoldTEXTSCORE.text = "0";
        }
        else
        {
            // Adds thousands separators, so 12345 shows as "12,345" and 5 as "5".
            this.GoldTEXTSCORE.text = string.Format("{0:#,0}", _value);
        }
    }

    public void openPanelPURCHASE()
    {
        if (!isOpen)
        {
            isOpen = true;
            playAudio();
            panelPURCHASE.SetActive(true);
        }
    }

    public void closePanelPurchase()
    {
        playAudio();
        panelPURCHASE.SetActive(false);
        isOpen = false;
    }

    /// <summary>
    /// Like closePanelPurchase, but the panel hides 0.3 s after the sound starts; it must be run
    /// with StartCoroutine.
    /// </summary>
    IEnumerator PanelPurchaseFALSE()
    {
        playAudio();
        yield return new WaitForSeconds(0.3f);
        panelPURCHASE.SetActive(false);
        isOpen = false;
    }

    public void playAudio()
    {     
        if (CalveLin.SettingsController.Instance.isSoundsEnabled())
        {
            mAudio.Play();
        }
    }

    public static ControllerGOLD getPanelCoins()
    {
        return instance;
    }
}

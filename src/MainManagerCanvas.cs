/*
 * Drives the main menu canvas, switching between the title screen, world selection, each world's
 * level panel, the market, settings, purchase and reward panels, with a click sound on most
 * changes. Worlds 2 and 3 are gated on the saved Level at 10 and 20, both when the world buttons
 * are drawn and when they are pressed. numberPanelWorld remembers which world panel was opened, so
 * the shared back button can close it. The component registers itself in ExecutorSingleton as
 * mMainManagerCanvas.
 */
using UnityEngine;
using UnityEngine.UI;
using CalveLin;

public class MainManagerCanvas : MonoBehaviour
{

    public GameObject PANEL_ControllerGOLD;
    public GameObject PanelSettings;
    public GameObject FrontLogo;
    public GameObject Continue;
    public GameObject PanelSelectWorld;
    public GameObject PanelWorld1;
    public GameObject PanelWorld2;
    public GameObject PanelWorld3;
    private int numberPanelWorld;
    public PurchaseScript purchase;
    public GameObject mPanelAcquiredScriptObject;
    public PanelAcquiredScript mPanelAcquiredScript;
    public AudioSource mAudio;
    public GameObject panelPurchase, panelMARKET,panelNeedMoreCoins;
    public ControllerWorldData controllerWorldData1, controllerWorldData2, controllerWorldData3;
    public Image BlockWorld2, BlockWorld3;
    public Sprite World2, World3, World2locked, World3locked;
    void Start()
    {
        ExecutorSingleton.Instance.mMainManagerCanvas = this;
        if (mAudio == null)
        {
            mAudio = this.GetComponent<AudioSource>();
        }

        PanelSelectWorld.SetActive(false);
        FrontLogo.SetActive(true);
        Continue.SetActive(true);
    }

    void Awake()
    {
        // Awake fills the slot only when it is empty; Start then overwrites it unconditionally.
        if (ExecutorSingleton.Instance.mMainManagerCanvas == null)
        {
            ExecutorSingleton.Instance.mMainManagerCanvas = this;
        }
        controllerAudio();

        // The reward panel stays hidden until openPanelAcquired shows it.
        mPanelAcquiredScriptObject.SetActive(false);
    }

    /// <summary>
    /// Reads the sound setting on each call, so a change made in settings applies to the next
    /// button press.
    /// </summary>
    public void controllerAudio()
    {
        if (mAudio != null)
        {
            if (!SettingsController.Instance.isSoundsEnabled())
            {
                mAudio.mute = true;
            }
            else
            {
                mAudio.mute = false;
            }
        }

    }
    public void openSettings()
    {
        mAudio.Play();
        PanelSettings.SetActive(true);
    }

    public void closeSettings()
    {
        controllerAudio();
        mAudio.Play();
        DataGameNinjaKnight.Instance.updateStringDataNoSCORE();
        PanelSettings.SetActive(false);
    }
    public void tapSTART()
    {
        controllerAudio();
        mAudio.Play();
        PanelSelectWorld.SetActive(true);
        FrontLogo.SetActive(false);
        Continue.SetActive(false);
        PANEL_ControllerGOLD.SetActive(true);
        int level = DataGameNinjaKnight.Instance.Level;

        // Example: Level 15 shows world 2 unlocked with its label, and world 3 locked with its
        // label hidden.
        if (level >= 10)
        {
            BlockWorld2.sprite = World2;
            BlockWorld2.GetComponentInChildren<Text>().enabled = true;
        }
        else
        {
            BlockWorld2.sprite = World2locked;
            BlockWorld2.GetComponentInChildren<Text>().enabled = false;
        }
        if (level >= 20)
        {
            BlockWorld3.sprite = World3;
            BlockWorld3.GetComponentInChildren<Text>().enabled = true;
        }
        else
        {
            BlockWorld3.sprite = World3locked;
            BlockWorld3.GetComponentInChildren<Text>().enabled = false;
        }
    }

    /*
        this open the panel to purchase crys with real money
    */
    public void openPanelPurchase()
    {
        // Hides the not-enough-coins panel if it is showing, so the purchase panel takes its
        // place.
        if (panelNeedMoreCoins.activeSelf){
            panelNeedMoreCoins.SetActive(false);
        }
        panelPurchase.SetActive(true);
        purchase.inizializePriceString();
    }

    /*
        Button: Back
        this method close a particular panel
    */
    public void closePanelSelectWorld()
    {
        mAudio.Play();
        PanelSelectWorld.SetActive(false);
        FrontLogo.SetActive(true);
        Continue.SetActive(true);
        PANEL_ControllerGOLD.SetActive(false);
    }

    /*
        Button: Back
    */
    public void closePanelMarket()
    {
        mAudio.Play();
        panelMARKET.SetActive(false);
        PanelSelectWorld.SetActive(true);
        DataGameNinjaKnight.Instance.updateStringData();
    }


    public void closeWorldsLevels()
    {
        mAudio.Play();
        // Only the remembered world's panel is hidden. Before any world has been opened,
        // numberPanelWorld is 0 and no case applies.
        switch (numberPanelWorld)
        {
            case 1: { PanelWorld1.SetActive(false); break; }
            case 2: { PanelWorld2.SetActive(false); break; }
            case 3: { PanelWorld3.SetActive(false); break; }
        }
        PanelSelectWorld.SetActive(true);
    }
    public void openLevelsWORLD1()
    {
        numberPanelWorld = 1;
        mAudio.Play();
        PanelSelectWorld.SetActive(false);
        PanelWorld1.SetActive(true);
        // Each controllerWorldData gets the zero-based world index, 0 to 2 for worlds 1 to 3.
        controllerWorldData1.getList(0);
    }
    public void openLevelsWORLD2()
    {
        numberPanelWorld = 2;
        // Uses the same Level gate as tapSTART. Below it nothing opens and no sound plays, though
        // numberPanelWorld is already set.
        if (DataGameNinjaKnight.Instance.Level >= 10)
        {
            mAudio.Play();
            PanelSelectWorld.SetActive(false);
            PanelWorld2.SetActive(true);
            controllerWorldData2.getList(1);
        }
    }
    public void openLevelsWORLD3()
    {
        numberPanelWorld = 3;
        if (DataGameNinjaKnight.Instance.Level >= 20)
        {
            mAudio.Play();
            PanelSelectWorld.SetActive(false);
            PanelWorld3.SetActive(true);
            controllerWorldData3.getList(2);
        }
    }

    /*
        Button: Back
        this method close the panel of acquired rewards
    */
    public void closePanelAcquired()
    {
        mPanelAcquiredScript.closePanel();
    }

    public void openPanelAcquired(float gold, int typePacks)
    {

        // The panel object is activated before showPanel receives the gold amount and pack type.
        mPanelAcquiredScriptObject.SetActive(true);
        mPanelAcquiredScript.showPanel(gold, typePacks);
    }

    /// <summary>
    /// Hides settings and the market, then returns to the title screen through
    /// closePanelSelectWorld, which also plays the click sound.
    /// </summary>
    public void closeAllPanel(){
		PanelSettings.SetActive(false);
        panelMARKET.SetActive(false);
		closePanelSelectWorld();
	}

    /// <summary>
    /// Adds 350000 to the score and sets Level to exactly 12, which passes the world 2 gate but not
    /// world 3's. A saved Level of 25 would drop to 12. It then refreshes the gold display and
    /// calls updateStringData.
    /// </summary>
    public void moneyPLUS(){
        DataGameNinjaKnight.Instance.addSCORE(350000f);
        DataGameNinjaKnight.Instance.Level = 12;
        ControllerGOLD.Instance().updateScore();
        DataGameNinjaKnight.Instance.updateStringData();
    }
}

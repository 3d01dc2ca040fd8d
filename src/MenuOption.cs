/*
 * Runs the in-game pause menu, the death panel, the player lock during cutscenes and the prisoner
 * icons of the current level. Start and FixedUpdate register this component with ExecutorSingleton
 * and cache the player's ControllerPlayer2D, and other scripts reach it there: ObjectForVideo
 * calls onAnimation through ExecutorSingleton.Instance.menuOption. Every panel transition runs as
 * a coroutine kept in one shared handle, so a new transition stops the one still pending. Pausing
 * fades the panel in and then sets Time.timeScale to 0. Resuming sets it back to 1 before fading
 * out. Both also duck or restore the music and hide or show the touch controls and the enemy
 * health canvas.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using UnityEngine.UI;

using System;
using CalveLin;
using VideoAnim;

public class MenuOption : MonoBehaviour
{
    public GameObject ResumeButton;
    public GameObject PanelMenuOption;
    public GameObject PanelDIE;


    /// <summary>
    /// Music source found in Start through the object named by MusicTheme. Pausing lowers its
    /// volume to 0.15 and resuming sets it to 0.25.
    /// </summary>
    private AudioSource mAudio;
    private GameObject PLAYER;
    /// <summary>
    /// This object's own AudioSource, played on both pause and resume.
    /// </summary>
    private AudioSource audioSource;
    public GameObject SkipButton;
    /// <summary>
    /// Shake on the main camera, cleared and disabled while paused.
    /// </summary>
    private CameraShake camShake;
    private ControllerPlayer2D player; 
    private VideoAnimationInterface videoAnimationInterface;

    public GameObject MiniPrison1;
    public GameObject MiniPrison2;
    public GameObject MiniPrison3;

    public GameObject Panel_PRISON_UI;
    public Sprite prisonLock;
    public Sprite prisonUnlock1;
    public Sprite prisonUnlock2;
    public Sprite prisonUnlock3;
    public Text textLEVEL;

    #region Strings for panel animation
    /// <summary>
    /// Animator state names, always played from normalized time 0 on the default layer (-1).
    /// </summary>
    string PanelMenuOption_FadeOut = "PanelMenuOption_FadeOut";
    string PanelMenuOption_FadeIn = "PanelMenuOption_FadeIn";
    string PanelDIE_FadeIn = "PanelDIE_FadeIn";
    #endregion

    #region Strings for texts 
    string CEMETERY_LEVEL = "Cemetery - Level ";
    string WINTER_LEVEL = "Winterland - Level ";
    string FOREST_LEVEL = "Forest - Level ";
    string Speed = "Speed";
    string idle = "idle";
    string MusicTheme = "MusicTheme";
    #endregion



    /// <summary>
    /// Handle of whichever panel coroutine ran last. A pause, resume or death stops it before
    /// starting its own coroutine, so a death cancels a fade-in that has not yet frozen time.
    /// </summary>
    IEnumerator animationPANEL;

    public bool isFlagPause; //защита  от двойного нажатия на кнопку паузы 

    public bool isMultiplayerSession; //проверка на множественную игру, при которой нельзя ставить игру на паузу (а это будет еще несколько половинчатый вариант)

    void Start()
    {
        // TARGET may still be null here; PauseOption looks it up again, and FixedUpdate sets the
        // cached player that onAnimation and onSTOPAnimation use once it is made.
        PLAYER = ExecutorSingleton.Instance.TARGET; //устроен так, чтоб брать значение игрока 
        if (PLAYER != null)
        {
            player = ExecutorSingleton.Instance.TARGET.GetComponent<ControllerPlayer2D>();
            ExecutorSingleton.Instance.setMenuOption(this);
        }

        if (mAudio == null)
        {
            GameObject musicObject = GameObject.Find(MusicTheme);
            if (musicObject != null)
            {
                mAudio = musicObject.GetComponent<AudioSource>();
            }
        }
        if (SkipButton != null)
        {
            SkipButton.SetActive(false);
        }
        try
        {
            // Camera.main is null when no camera is tagged MainCamera, and the exception this
            // raises is caught here.
            camShake = Camera.main.GetComponent<CameraShake>();
        }
        catch (Exception e)
        {

        }
        audioSource = GetComponent<AudioSource>();
    }

    void FixedUpdate()
    {
        // Registers again whenever the singleton's reference is empty, for example after it was
        // cleared.
        if (ExecutorSingleton.Instance.menuOption == null)
        {
            ExecutorSingleton.Instance.setMenuOption(this);
        }
        // The player is made after this script starts, when the level is entered without one.
        if (player == null && ExecutorSingleton.Instance.TARGET != null)
        {
            player = ExecutorSingleton.Instance.TARGET.GetComponent<ControllerPlayer2D>();
        }
    }

    //кинстылялль для телефона, пауза при сворачивании на андроиде
    void OnApplicationPause(bool pauseStatus)
    {
        // Auto-pauses only when the app goes to the background, no pause is already in progress,
        // the loading screen is hidden and this is not a multiplayer session.
        if (pauseStatus && !isFlagPause && !ExecutorSingleton.Instance.loadingSCRIPT.loadingUI.activeSelf && !isMultiplayerSession)
        {
            PauseOption();
        }
    }

    #region DIE
    public void onDiePlayer()    //работа при смерти игрока 
    {
        if (PanelMenuOption.activeSelf)
        {
            PanelMenuOption.SetActive(false);
        }
        // The death panel replaces any pending pause or resume animation.
        if (animationPANEL != null)
        {
            StopCoroutine(animationPANEL);
            animationPANEL = PanelDIETRUE();
            StartCoroutine(animationPANEL);
        }
        else
        {
            animationPANEL = PanelDIETRUE();
            StartCoroutine(animationPANEL);
        }

    }
    IEnumerator PanelDIETRUE()
    {
        // WaitForSeconds counts scaled time, so the 0.6 s delay runs on the game clock.
        yield return new WaitForSeconds(0.6f);
        PanelDIE.gameObject.SetActive(true);
        PanelDIE.GetComponent<Animator>().Play(PanelDIE_FadeIn, -1, 0);
    }
    #endregion

    #region PanelInOption
    public void PauseOption()
    {
        // Stays true until the fade-out in PanelMenuOptionFALSE finishes, which blocks
        // OnApplicationPause from pausing a second time.
        isFlagPause = true;
        // Shares the pause state with loadOnClick. ResumeOption clears the flag again.
        ExecutorSingleton.Instance.loadOnClick.flagClickBack = true;

        int mLevel = 0;

        //распределение между номерами сцены уровней
        if (SceneManager.GetActiveScene().buildIndex > 10 && SceneManager.GetActiveScene().buildIndex <= 20)
        {
            mLevel = SceneManager.GetActiveScene().buildIndex - 10;

            textLEVEL.text = CEMETERY_LEVEL.Insert(CEMETERY_LEVEL.Length, mLevel.ToString());
        }
        else if (SceneManager.GetActiveScene().buildIndex > 20 && SceneManager.GetActiveScene().buildIndex <= 30)
        {
            mLevel = SceneManager.GetActiveScene().buildIndex - 20;

            textLEVEL.text = WINTER_LEVEL.Insert(WINTER_LEVEL.Length, mLevel.ToString());
        }
        else
        {
            // Any other index is shown as a forest level with the raw build index. Index 5 gives
            // "Forest - Level 5".
            mLevel = SceneManager.GetActiveScene().buildIndex;
            if (textLEVEL != null)
            {
                textLEVEL.text = FOREST_LEVEL.Insert(FOREST_LEVEL.Length, mLevel.ToString());
            }
        }

        if (PanelMenuOption != null)
        {
            if (animationPANEL != null)
            {
                StopCoroutine(animationPANEL);
                animationPANEL = PanelMenuOptionTRUE();
                StartCoroutine(animationPANEL);
            }
            else
            {
                animationPANEL = PanelMenuOptionTRUE();
                StartCoroutine(animationPANEL);
            }

        }

        if (ExecutorSingleton.Instance.CANVAS_ENEMY_HEALTH != null)
        {
            ExecutorSingleton.Instance.CANVAS_ENEMY_HEALTH.gameObject.SetActive(false);
        }

        try
        {
            if (camShake == null)
            {
                camShake = Camera.main.GetComponent<CameraShake>();
            }
            camShake.shake = 0;
            camShake.enabled = false;
        }
        catch (Exception e)
        {

        }
        audioSource.Play();
        if (mAudio != null)
        {
            mAudio.volume = 0.15f;
        }

        // PLAYER may still be null from Start if the player was spawned later.
        if (PLAYER == null)
        {
            PLAYER = ExecutorSingleton.Instance.TARGET;
        }
        if (PLAYER != null)
            if (PLAYER.GetComponent<ControllerPlayer2D>().isActiveAndEnabled)
            {
                //делаем невидимыми кнопки управления
                try
                {
                    PLAYER.GetComponent<ControllerPlayer2D>().TCKCANVAS.gameObject.SetActive(false);
                }
                catch (Exception e)
                {

                }
            }

    }
    /// <summary>
    /// Fades the panel out and waits 0.2 s of scaled time, so ResumeOption must set timeScale back
    /// to 1 first or the wait would never end. Only then are the Resume button shown and
    /// isFlagPause cleared.
    /// </summary>
    IEnumerator PanelMenuOptionFALSE()
    {

        PanelMenuOption.GetComponent<Animator>().Play(PanelMenuOption_FadeOut, -1, 0);

        yield return new WaitForSeconds(0.2f);
        ResumeButton.SetActive(true);
        PanelMenuOption.SetActive(false);
        isFlagPause = false;
    }
    /// <summary>
    /// Shows the panel at once but freezes the game only after the 0.2 s fade-in. The wait runs
    /// while timeScale is still 1, so the fade can play. Multiplayer sessions are never frozen.
    /// </summary>
    IEnumerator PanelMenuOptionTRUE()
    {
        PanelMenuOption.SetActive(true);
        ResumeButton.SetActive(false);
        
        PanelMenuOption.GetComponent<Animator>().Play(PanelMenuOption_FadeIn, -1, 0);
        

        yield return new WaitForSeconds(0.2f); // подождать заданное время
        if (!isMultiplayerSession)
        {
            Time.timeScale = 0; //замораживание игры (дефолт )
        }
        
    }
    #endregion

    #region RESUME
    /// <summary>
    /// Reverses PauseOption. timeScale goes to 1 before the fade-out coroutine starts, which lets
    /// its scaled wait run.
    /// </summary>
    public void ResumeOption()
    {
        ExecutorSingleton.Instance.loadOnClick.flagClickBack = false;

        if (!isMultiplayerSession) {
            Time.timeScale = 1;
        }
        audioSource.Play();
        if (PanelMenuOption != null)
        {
            if (animationPANEL != null)
            {
                StopCoroutine(animationPANEL);
                animationPANEL = PanelMenuOptionFALSE();
                StartCoroutine(animationPANEL);
            }
            else
            {
                animationPANEL = PanelMenuOptionFALSE();
                StartCoroutine(animationPANEL);
            }
        }

        if (ExecutorSingleton.Instance.CANVAS_ENEMY_HEALTH != null)
        {
            ExecutorSingleton.Instance.CANVAS_ENEMY_HEALTH.gameObject.SetActive(true);
        }

        if (mAudio != null)
        {
            mAudio.volume = 0.25f;
        }


        if (PLAYER != null)
            if (PLAYER.GetComponent<ControllerPlayer2D>().isActiveAndEnabled)
            {
                try
                {
                    PLAYER.GetComponent<ControllerPlayer2D>().TCKCANVAS.gameObject.SetActive(true);
                }
                catch (Exception e)
                {

                }
            }

    }
    #endregion

    #region CUTSCENE
    /// <summary>
    /// Stops the running cutscene through the singleton's video interface, then gives control back
    /// to the player as onSTOPAnimation does.
    /// </summary>
    public void onSkipAnimation()
    {
        videoAnimationInterface = ExecutorSingleton.Instance.videoAnimationInterface;
        videoAnimationInterface.InterruptAnimation();

        onSTOPAnimation();
    }
    /// <summary>
    /// Locks the player for a cutscene. It zeroes velocity, forces the idle animation with Speed 0,
    /// marks the player grounded, resets the pad input, hides the touch controls and disables the
    /// controller. player must already be set by Start or FixedUpdate.
    /// </summary>
    public void onAnimation()
    {
        if (SkipButton != null)
        {
            SkipButton.SetActive(true);
        }

        if (player.isActiveAndEnabled)
            try
            {
                player.TCKCANVAS.gameObject.SetActive(false); //делаем невидимыми кнопки управления
            }
            catch (Exception e)
            {

            }
        player.rigidBody.velocity = new Vector2(0f, 0f);
        player.anim.SetFloat(Speed, 0);
        player.anim.Play(idle);
        player.grounded = true;
        player.PAD.ControlReset();


        player.TCKCANVAS.gameObject.SetActive(false);
        // With the controller disabled, its Update and FixedUpdate stop running, so no input moves
        // the player until onSTOPAnimation enables it again.
        player.enabled = false;
    }
    /// <summary>
    /// Undoes onAnimation. It shows the controls, zeroes movement again, resets the pad and
    /// re-enables the controller.
    /// </summary>
    public void onSTOPAnimation()
    {
        if (SkipButton != null)
        {
            SkipButton.SetActive(false);
        }

        player.TCKCANVAS.gameObject.SetActive(true);

        player.rigidBody.velocity = new Vector2(0f, 0f);
        player.anim.SetFloat(Speed, 0);
        player.anim.Play(idle);
        player.PAD.ControlReset();
        player.enabled = true;
    }
    #endregion

    #region Prison 
    /// <summary>
    /// Each of the three prisoner flags picks its own unlock sprite when set, or the shared lock
    /// sprite when not.
    /// </summary>
    public void onFreePrison()
    {
        if (ExecutorSingleton.Instance.mStaticLevelValue.prisoners1)
        {
            MiniPrison1.GetComponent<Image>().sprite = prisonUnlock1;
        }
        else
        {
            MiniPrison1.GetComponent<Image>().sprite = prisonLock;
        }
        if (ExecutorSingleton.Instance.mStaticLevelValue.prisoners2)
        {
            MiniPrison2.GetComponent<Image>().sprite = prisonUnlock2;
        }
        else
        {
            MiniPrison2.GetComponent<Image>().sprite = prisonLock;
        }
        if (ExecutorSingleton.Instance.mStaticLevelValue.prisoners3)
        {
            MiniPrison3.GetComponent<Image>().sprite = prisonUnlock3;
        }
        else
        {
            MiniPrison3.GetComponent<Image>().sprite = prisonLock;
        }
    }
    #endregion
}

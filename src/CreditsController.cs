/*
 * Takes over the shared player for the credits scene and holds it in a fixed pose: idle3
 * animation, the HEAD sprite, eyes and load button hidden, touch controls hidden and x scale kept
 * at 1. Setup runs from Start when the player already exists, otherwise from the first FixedUpdate
 * that finds one.
 */
using CalveLin;
using UnityEngine;

public class CreditsController : MonoBehaviour
{
 

    public ControllerPlayer2D PLAYER;
    public PlayerManager playerManager;
    public Sprite HEAD;

    // Use this for initialization
    void Start()
    {
        if (ExecutorSingleton.Instance.PLAYER2D != null)
        {
            PLAYER = ExecutorSingleton.Instance.PLAYER2D;
            playerManager = PLAYER.GetComponent<PlayerManager>();
            onStart();
        }
    }

    void FixedUpdate()
    {
        if (ExecutorSingleton.Instance.PLAYER2D != null)
        {
            if (PLAYER == null)
            {
                PLAYER = ExecutorSingleton.Instance.PLAYER2D;
                PLAYER.transform.localScale = new Vector3(1, PLAYER.transform.localScale.y, PLAYER.transform.localScale.z);
                playerManager = PLAYER.GetComponent<PlayerManager>();
                onStart();
            }
            else
            {
                // Checked on every physics step, so anything that flips the player during the
                // credits is undone.
                if (PLAYER.transform.localScale.x != 1)
                {
                    PLAYER.transform.localScale = new Vector3(1, PLAYER.transform.localScale.y, PLAYER.transform.localScale.z);
                }
            }

            // The touch canvas is hidden again each step if anything reactivates it.
            if (PLAYER.TCKCANVAS.gameObject.activeSelf)
            {
                PLAYER.TCKCANVAS.gameObject.SetActive(false);
            }

        }

      

    }

    void onStart()
    {
        PLAYER.anim.Play("idle3");
        ExecutorSingleton.Instance.loadOnClick.gameObject.SetActive(false);

        playerManager.HEAD.sprite = HEAD;
        playerManager.EYES.SetActive(false);

        if (PLAYER.TCKCANVAS.gameObject.activeSelf)
        {
            PLAYER.PAD.ControlReset();
            PLAYER.TCKCANVAS.gameObject.SetActive(false);
        }
    }
   
   
}

/*
 * Shows the saved score and a temporary score-plus indicator. Start registers this manager and its
 * Text with ExecutorSingleton where none is set, then writes DataGameNinjaKnight's score into the
 * Text. showScorePlus, called by PrisonHealth after adding score, shows plusSCORE for 1.5 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using CalveLin;
using System;


public class ScoreManager : MonoBehaviour
{
	public Text Score;
    public GameObject plusSCORE;

	// Use this for initialization
	void Start()
	{

		if (Score != null)
		{
			ExecutorSingleton.Instance.setSCORE(Score.gameObject);
		}

		if(ExecutorSingleton.Instance.scoreManager == null)
		{
			ExecutorSingleton.Instance.scoreManager = this;
		}

        LoadDataGame();
	}

    void LoadDataGame()
    {
        try
        {
            if (ExecutorSingleton.Instance.SCORE == null)
            {
                ExecutorSingleton.Instance.SCORE = Score.gameObject;
            }

            if (ExecutorSingleton.Instance.scoreManager == null)
            {
                ExecutorSingleton.Instance.scoreManager = this;
            }

            var score = DataGameNinjaKnight.Instance.Score;

            // Zero is set directly because the "0,0" format would pad it to "00".
            if (score == 0)
            {
                Score.text = "0";
            }
            else
            {
                Score.text = string.Format("{0:0,0}", score);
            }

        }
        catch (System.Exception e)
        {

        }
    }

    IEnumerator coroutineShow;
    public void showScorePlus()
    {
        // Stopping the running coroutine first means a new call restarts the 1.5 second timer,
        // rather than letting an earlier run hide the indicator early.
        if (coroutineShow != null)
        {
            StopCoroutine(coroutineShow);
            coroutineShow = showSCORE_PLUS();
            StartCoroutine(coroutineShow);
        }
        else
        {
            coroutineShow = showSCORE_PLUS();
            StartCoroutine(coroutineShow);
        }
    }

    IEnumerator showSCORE_PLUS()
    {
        plusSCORE.SetActive(true);
        yield return new WaitForSeconds(1.5f);
        plusSCORE.SetActive(false);
    }
}

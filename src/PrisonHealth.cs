/*
 * A breakable prison holding one numbered prisoner. On the first physics step after the level
 * value object exists, FixedUpdate checks the saved world progress for this scene. If that
 * prisoner was already freed, it reports the release and destroys the prison. Otherwise
 * updateHealth subtracts each hit's damage from an energy of 65. The first hit that brings energy
 * to zero or below frees the prisoner, adds 350 score, saves progress and destroys the object.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using CalveLin;

public class PrisonHealth : MonoBehaviour
{
	public int numberPrisoner;

	private float energy = 65f;
    public float Y = 1.2f;

	public AudioSource mAudio;
	public GameObject prefabDestroy;
	public CameraShake camShake;

    public GameObject impactEffect;
    public GameObject HearthEffect;

    private Vector3 pos;

    private Vector3 posImpact;

    private float x;
    private float y;

	private int scene, finalScene;
	private List<LevelInWorld> worlds;
	private bool isSavedStateRead;

    Camera cam;

	// Use this for initialization
	void Start()
	{

		scene = SceneManager.GetActiveScene().buildIndex;
		// Saved worlds are indexed one below the build index, so build index 3 reads worlds[2].
		finalScene = (scene) - 1;

		camShake = Camera.main.GetComponent<CameraShake>();

        pos = new Vector3(transform.position.x, transform.position.y + Y, transform.position.z);

		worlds = DataGameNinjaKnight.Instance.WORLDS;

        cam = Camera.main;

		if (mAudio == null)
		{
			mAudio = GetComponent<AudioSource>();
		}

	}

	/// <summary>
	/// Awake runs before Start, so the AudioSource is looked up here too, letting its mute state
	/// follow the sound setting before any hit plays it.
	/// </summary>
	void Awake()
	{
		if (mAudio == null)
		{
			mAudio = GetComponent<AudioSource>();
		}
		if (mAudio != null)
		{
			if (SettingsController.Instance.isSoundsEnabled())
			{
				mAudio.mute = false;
			}
			else
			{
				mAudio.mute = true;
			}
		}
	}

	void FixedUpdate()
	{

        // isSavedStateRead makes the saved check run once. It is cleared again if the menu call
        // below throws, so the whole check repeats on the next physics step.
        if (ExecutorSingleton.Instance.mStaticLevelValue != null && !isSavedStateRead)
		{
			isSavedStateRead = true;
			// numberPrisoner values 0, 1 and 2 map to the prison1, prison2 and prison3 flags. Any
			// other value skips the saved check.
			switch (numberPrisoner)
			{
				case 0:
					if (worlds[finalScene].prison1 == true)
					{
						ExecutorSingleton.Instance.mStaticLevelValue.onFreePrisoners(numberPrisoner);
						Object.Destroy(gameObject, 0.4f);
					}

					break;
				case 1:

					if (worlds[finalScene].prison2 == true)
					{
						ExecutorSingleton.Instance.mStaticLevelValue.onFreePrisoners(numberPrisoner);
						Object.Destroy(gameObject, 0.4f);
					}

					break;
				case 2:

					if (worlds[finalScene].prison3 == true)
					{
						ExecutorSingleton.Instance.mStaticLevelValue.onFreePrisoners(numberPrisoner);
						Object.Destroy(gameObject, 0.4f);
					}

					break;
			}

			try
			{
				ExecutorSingleton.Instance.menuOption.onFreePrison();
			}
			catch (System.Exception e)
			{
                isSavedStateRead = false;
			}
			
		}

	}



	/// <summary>
	/// Called once per hit. Every hit plays the sound, shakes the camera and may spawn an impact
	/// effect, even after the prisoner is freed.
	/// </summary>
	public void updateHealth(float damage, GameObject _impactEffect)
	{
		mAudio.Play();
		if (camShake == null)
		{
			camShake = cam.GetComponent<CameraShake>();		
		}

		camShake.enabled = true;
		camShake.shake = 0.4f;

		if (_impactEffect != null)
		{
            // The impact effect lands at a random offset of 0 to 2.4 units right and up from the
            // prison's position.
            x = Random.Range(0.0f, 2.4f);
            y = Random.Range(0.0f, 2.4f);
            posImpact = new Vector3(transform.position.x + x, transform.position.y + y, transform.position.z);
			Instantiate(_impactEffect, posImpact, transform.rotation);
		}

		energy = energy - damage;

        // Only the first lethal hit frees the prisoner; flagAddFree is set below.
        if (energy <= 0f && !flagAddFree)
		{

			ExecutorSingleton.Instance.mStaticLevelValue.onFreePrisoners(numberPrisoner);
			ExecutorSingleton.Instance.menuOption.onFreePrison();
			Instantiate(prefabDestroy, transform.position, transform.rotation);

            if (HearthEffect != null)
            {
                Instantiate(HearthEffect, pos, transform.rotation);
            }


            // The guard keeps score and saved progress from being added twice.
            if (flagAddFree == false)
            {
                flagAddFree = true;

                try
                {
                    ExecutorSingleton.Instance.addScore(350);
                }
                catch (System.Exception e)
                {
                    
                }
                
                ExecutorSingleton.Instance.scoreManager.showScorePlus();

                DataGameNinjaKnight.Instance.onFreePrison();
                ExecutorSingleton.Instance.PLAYER2D.freePrisonVoice();
            }

			// The prison is removed 0.2 seconds later, so a hit arriving in between still runs but
			// frees nothing.
			Object.Destroy(gameObject, 0.2f);
		}

	}
    /// <summary>
    /// Becomes true on the first lethal hit, which keeps the release, score and save from running
    /// again.
    /// </summary>
    private bool flagAddFree = false;
}

/*
 * Short-lived effect: Awake plays its sound when sounds are enabled, Start can shake the main
 * camera and spawn a souls prefab, and the first physics step schedules its own destruction after
 * destroyTime seconds.
 */
using CalveLin;
using UnityEngine;


public class DeadTimeDestroyPrefab : MonoBehaviour
{
    public float destroyTime = 4f;

    public AudioSource mAudio;
    public CameraShake camShake;

    public bool isShakeCamera = true;
    public bool isDestroy = true;
    public GameObject prefabSouls;

    void Start()
    {
        if (isShakeCamera)
        {
            camShake = Camera.main.GetComponent<CameraShake>();
            camShake.shake = 0.7f;
            camShake.enabled = true;
        }

        if (prefabSouls != null)
        {
            Instantiate(prefabSouls, transform.position, transform.rotation);
        }

    }

    void Awake()
    {
        if (mAudio != null)
        {
            if (SettingsController.Instance.isSoundsEnabled())
            {
                mAudio.Play();
            }
        }
    }



    void FixedUpdate()
    {
        if (isDestroy)
        {
            // Clearing the flag first stops Destroy being scheduled again; if isDestroy starts
            // false, this script never removes the object.
            isDestroy = false;
            Destroy(this.gameObject, destroyTime);
        }
    }
}

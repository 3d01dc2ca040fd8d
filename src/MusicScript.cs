/*
 * Mutes or unmutes one AudioSource to follow the music setting in SettingsController. FixedUpdate
 * applies the setting again every physics step, so a change made during play takes effect at once.
 */
using CalveLin;
using UnityEngine;

public class MusicScript : MonoBehaviour {

    public AudioSource audioComponent;

    // Use this for initialization
    void Start()
    {
        if (audioComponent == null)
        {
            audioComponent = GetComponent<AudioSource>();
        }

        if (!SettingsController.Instance.isMusicEnabled() && audioComponent != null)
        {
            audioComponent.mute = true;
        }
    }

    /// <summary>
    /// Awake runs before Start, so audioComponent may still be unassigned. An exception from that
    /// is caught.
    /// </summary>
    private void Awake()
    {
        if (!SettingsController.Instance.isMusicEnabled())
        {
            try
            {
                audioComponent.mute = true;
            }
            catch (System.Exception e)
            {
            }

        }
        else if (audioComponent != null && !audioComponent.isPlaying)
        {
            try
            {
                audioComponent.mute = false;
            } catch (System.Exception e)
            {
            }
        }
    }

    /// <summary>
    /// Re-evaluated every physics step and needs audioComponent to be set.
    /// </summary>
    private void FixedUpdate()
    {
        if (!SettingsController.Instance.isMusicEnabled())
        {
            audioComponent.mute = true;
        }
        else
        {
            audioComponent.mute = false;
        }

    }
}

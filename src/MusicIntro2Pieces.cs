using UnityEngine;
using CalveLin;

/// <summary>
/// Plays an intro piece that is not looped, then starts the looped part once the intro finishes,
/// muting both when music is off.
/// </summary>
public class MusicIntro2Pieces : MonoBehaviour {

    public AudioSource audioComponent1; //просто для фоновой музыки (вырезанный 2 кусок)
    public AudioSource audioComponent2; //вырезанный первый кусок (не входит в луп)

    // Use this for initialization
    void Start()
    {
        // If either field is empty, both fall back to the same AudioSource on this object.
        if (audioComponent1==null)
        {
            audioComponent1 = GetComponent<AudioSource>();
        }
        if (audioComponent2 == null)
        {
            audioComponent2 = GetComponent<AudioSource>();
        }

        if (!SettingsController.Instance.isMusicEnabled())
        {
            if (audioComponent1 != null)
            {
                audioComponent1.mute = true;
            }
            if (audioComponent2 != null)
            {
                audioComponent2.mute = true;
            }
        }
    }

    public bool flagMusic; //флаг для того, чтобы в начале включалась первая часть музыки (из-за того, что вторая уже включена)

    /// <summary>
    /// Runs before Start, so the fields must already be set in the Inspector; the catch covers them
    /// being empty.
    /// </summary>
    private void Awake()
    {
        if (!SettingsController.Instance.isMusicEnabled())
        {
            try
            {
                audioComponent1.mute = true;
                audioComponent2.mute = true;
            }
            catch (System.Exception e)
            {
            }

        }
        else if (audioComponent1 != null && !audioComponent1.isPlaying)
        {
            try
            {
                audioComponent1.mute = false;
                audioComponent2.mute = false;
            }
            catch (System.Exception e)
            {
            }
        }
    }
    

    /// <summary>
    /// Mute state is reapplied every physics step, so a change in settings takes effect while
    /// playing.
    /// </summary>
    private void FixedUpdate()
    {
        //Работа с музычкой, выключение со звуком, включение и работа 2 частей для музыкального луп'а 
        if (!SettingsController.Instance.isMusicEnabled())
        {
            audioComponent1.mute = true;
        }
        else
        {
            audioComponent1.mute = false;
        }
        if (!SettingsController.Instance.isMusicEnabled())
        {
            audioComponent2.mute = true;
        }
        else
        {
            audioComponent2.mute = false;
        }
        // Starts the looped part only once, the first time audioComponent1 is not playing.
        if (!flagMusic && !audioComponent1.isPlaying)
        {
            audioComponent2.Play();
            flagMusic = true;
        }
    }
}

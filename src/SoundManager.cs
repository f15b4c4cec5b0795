/*
 * Only the first instance survives scene loads. Its Awake adds a looping music source and an
 * effects source, gives missing "BGM" and "SFX" prefs a default of 1, and sets the volumes from
 * them. Both play calls look a clip up by name, and an unknown name logs a warning and plays
 * nothing.
 */
using UnityEngine;

/// <summary>
/// Plays the music and sound effects by clip name, kept across scenes. The "BGM" and "SFX" prefs
/// (flipped by NavigationManager.ToggleSound) set the speakers' volumes and start on.
/// </summary>
public class SoundManager : MonoBehaviour
{
    public static SoundManager instance;
    public static AudioSource speakerBGM, speakerSFX;

    public AudioClip[] audioClips;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else if (instance != this)
        {
            Destroy(gameObject);
            // Returning here keeps a duplicate from adding sources and overwriting the static
            // speakers.
            return;
        }

        speakerBGM = gameObject.AddComponent<AudioSource>();
        speakerBGM.loop = true;
        speakerSFX = gameObject.AddComponent<AudioSource>();

        if (!PrefsManager.FindKey("BGM"))
            PrefsManager.UpdateInt("BGM", 1);
        if (!PrefsManager.FindKey("SFX"))
            PrefsManager.UpdateInt("SFX", 1);

        // The pref is used as the volume itself: 1 plays at full volume and 0 is silent.
        speakerBGM.volume = PrefsManager.GetInt("BGM");
        // Effects play at 0.7 when the pref is 1 and are muted otherwise.
        speakerSFX.volume = PrefsManager.GetInt("SFX") == 1 ? 0.7f : 0;
    }

    void Start()
    {
        PlayBGM("BGM");
    }

    public void PlaySFX(string clipName)
    {
        AudioClip clip = FindClip(clipName);
        if (clip != null)
            speakerSFX.PlayOneShot(clip);
    }

    public void PlayBGM(string clipName)
    {
        AudioClip clip = FindClip(clipName);
        if (clip != null)
        {
            speakerBGM.clip = clip;
            speakerBGM.Play();
        }
    }

    AudioClip FindClip(string clipName)
    {
        // The first clip with a matching name wins, and empty slots are skipped.
        foreach (AudioClip clip in audioClips)
        {
            if (clip != null && clip.name == clipName)
                return clip;
        }
        Debug.LogWarning("No sound named " + clipName);
        return null;
    }
}

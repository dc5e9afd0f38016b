/*
 * A singleton sound player that plays a clip once through the AudioSource added in Awake, so calls
 * must come after Awake. GetPlayByName plays the first clip in clips with that name, and GetPlay
 * instead plays at a world position.
 */
using UnityEngine;

/// <summary>
/// Plays sounds once; a null clip or an unknown name plays nothing.
/// </summary>
public class AudioManager : MonoSingleton<AudioManager>
{
    public AudioClip[] clips = new AudioClip[0];

    private AudioSource source;

    protected override void Awake()
    {
        base.Awake();
        source = gameObject.AddComponent<AudioSource>();
    }

    public void GetPlayByAudioClip(AudioClip clip)
    {
        if (clip != null)
        {
            source.PlayOneShot(clip);
        }
    }

    public void GetPlay(AudioClip clip, Vector3 position)
    {
        if (clip != null)
        {
            AudioSource.PlayClipAtPoint(clip, position);
        }
    }

    public void GetPlayByName(string name)
    {
        foreach (var clip in clips)
        {
            if (clip.name == name)
            {
                GetPlayByAudioClip(clip);
                return;
            }
        }
    }
}

/*
 * Holds every AudioSource on its persistent object and plays one by index; a clip already playing
 * past 0.1 seconds is rewound to 0.02 seconds instead of being restarted.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class SfxManager : MonoBehaviour {
    public static SfxManager instance;

    private AudioSource[] source;

    void Start ()
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
            source = GetComponents<AudioSource>();
        }
    }

    public void StartSound(int index)
    {
        if (source[index].isPlaying)
        {
            if (source[index].time >= 0.1f)
            {
                source[index].time = 0.02f;
            }
        }
        else
        {
            source[index].Play();
        }
    }
}

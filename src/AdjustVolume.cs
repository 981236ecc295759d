/*
 * Each frame copies the saved volume settings from PlayerData onto this object's audio sources, so
 * slider changes apply immediately.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class AdjustVolume : MonoBehaviour
{
    public int mode; //0 - bgm, 1 - sfx

    void Update()
    {
        if (mode == 0)
        {
            GetComponent<AudioSource>().volume = PlayerData.bgmVolume;
        } else
        {
            // Any nonzero mode sets every source on this object, while mode 0 sets only the first.
            AudioSource[] _audio = GetComponents<AudioSource>();
            foreach (AudioSource a in _audio)
            {
                a.volume = PlayerData.sfxVolume;
            }
        }

    }
}

using UnityEngine;
using UnityEngine.UI;

public class VolumeManager : MonoBehaviour
{
    /// <summary>
    /// Mode 0 writes bgmVolume; any other value writes sfxVolume.
    /// </summary>
    public int mode;

    public void ChangeVolume()
    {
        //슬라이더 UI의 값이 변화할 때마다 현재 볼륨에 맞게 플레이어 정보를 설정합니다.
        if (mode == 0)
        {
            PlayerData.bgmVolume = GetComponent<Slider>().value;
        }
        else
        {
            PlayerData.sfxVolume = GetComponent<Slider>().value;
        }
    }
}

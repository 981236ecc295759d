/*
 * Sets Unity's target frame rate to 60 when the object wakes.
 */
using UnityEngine;

public class FrameRateManager : MonoBehaviour
{
    
    private void Awake()
    {
        Application.targetFrameRate = 60;
    }
}

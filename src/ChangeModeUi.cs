using UnityEngine;
using UnityEngine.EventSystems;

public class ChangeModeUi : MonoBehaviour
{
    public static bool isDrilling;
    public static bool canChange = true;

    /// <summary>
    /// A new scene starts in walk mode with mode changes allowed again.
    /// </summary>
    private void Start()
    {
        isDrilling = false;
        canChange = true;
    }

    public void ChangeDrillMode(BaseEventData ev)
    {
        if (canChange && LandManager.instance.isValidGround())
        {
            isDrilling = true;
        }
    }

    public void ChangeWalkMode(BaseEventData ev = null)
    {
        isDrilling = false;
    }
}

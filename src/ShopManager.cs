/*
 * Holds a multicast delegate that the shop buttons subscribe to, so one call refreshes them all.
 */
using UnityEngine;

public class ShopManager : MonoBehaviour
{
    public shopButtonDelegate UpdateStatus;

    public delegate void shopButtonDelegate();

    public void CallUpdateStatus()
    {
        UpdateStatus();
    }
}

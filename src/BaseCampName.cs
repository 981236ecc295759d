using UnityEngine;

/// <summary>
/// Keeps a screen-space label over a base camp object.
/// </summary>
public class BaseCampName : MonoBehaviour
{
    public GameObject parentObject;

    private void Update()
    {
        transform.position = Camera.main.WorldToScreenPoint(parentObject.transform.position);
    }
}

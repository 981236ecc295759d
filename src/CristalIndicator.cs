/*
 * Mirrors the current crystal count into this Text every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class CristalIndicator : MonoBehaviour
{
    private void Update()
    {
        GetComponent<Text>().text = PlayerData.cristal.ToString();
    }
}

/*
 * Sets the player's costume sprite and records its id and colour in PlayerData. On Start it
 * restores the costume already held there.
 */
using UnityEngine;

public class SetPlayerCostume : MonoBehaviour
{
    private void Start()
    {
        SetCostume(PlayerData.currentCostumeId, PlayerData.currentCostumeColor);
    }

    /// <summary>
    /// The sprite is Resources "Costumes/<id>/<colour>".
    /// </summary>
    public void SetCostume(int id, string color)
    {
        PlayerData.currentCostumeId = id;
        PlayerData.currentCostumeColor = color;
        GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Costumes/" + id + "/" + color);
    }
}

using System.Collections;
using UnityEngine;

public class LandOilIndicator : MonoBehaviour
{
    /// <summary>
    /// The child SpriteRenderer that draws the oil over the tile.
    /// </summary>
    public GameObject oilObject;

    /// <summary>
    /// Oil level n uses the sprite "Oils/(n-1)", as the stage select buttons do.
    /// </summary>
    public void SetOilLevel(int level)
    {
        int oil = level > 0 ? level : -level;
        oilObject.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Oils/" + (oil - 1));
        oilObject.SetActive(true);
    }

    /// <summary>
    /// Hides the oil, and fades out the white flash LandScript raises when the oil runs out.
    /// </summary>
    public void DestroyOilTile()
    {
        oilObject.SetActive(false);
        StartCoroutine(FadeFlashCoroutine());
    }

    IEnumerator FadeFlashCoroutine()
    {
        SpriteRenderer flash = GameObject.Find("flashWhite").GetComponent<SpriteRenderer>();
        Color col = flash.color;

        while (col.a > 0)
        {
            col.a -= 1.4f * Time.deltaTime;
            flash.color = col;
            yield return null;
        }
    }
}

/*
 * Runs in the editor too, stacking the children in a column 200 units apart at a fixed x and
 * resizing this rect's height to fit them.
 */
using UnityEngine;

[ExecuteInEditMode]
public class AlignShopListEditor : MonoBehaviour
{
    void Update()
    {
        Vector2 _mySize = GetComponent<RectTransform>().sizeDelta;
        _mySize.y = transform.childCount * 200;
        GetComponent<RectTransform>().sizeDelta = _mySize;

        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).localPosition = new Vector2(716, -100 - 200 * i);

        }
    }
}

/*
 * Lays the given UI objects out edge to edge in a horizontal row centered on this object, using
 * their rect widths, once at start or every frame when forUpdate is set.
 */
using UnityEngine;

public class AlignHorizontalLayout : MonoBehaviour
{
    public GameObject[] objects;

    public bool forUpdate;

    void Start()
    {
        AlignObjects();
    }

    private void Update()
    {
        if (forUpdate)
        {
            AlignObjects();
        }
    }

    void AlignObjects()
    {
        float _allSum = 0f;

        for (int i = 0; i < objects.Length; i++)
        {
            _allSum += objects[i].GetComponent<RectTransform>().sizeDelta.x;
        }

        float _tsum = 0f;

        for (int i = 0; i < objects.Length; i++)
        {
            // Adding half a width before and after each placement centers each object: widths 100
            // and 200 give a total of 300 and x positions of -100 and 50.
            _tsum += objects[i].GetComponent<RectTransform>().sizeDelta.x / 2;
            objects[i].transform.localPosition = new Vector2(-_allSum / 2f + _tsum, 0);
            _tsum += objects[i].GetComponent<RectTransform>().sizeDelta.x / 2;
        }
    }
}

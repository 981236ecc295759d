/*
 * Makes the category tabs behave like radio buttons. A touch shows the list matching this button's
 * categoryId, hides the others and swaps the tab sprites. The tab with id 0 selects itself at
 * start.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class CategoryButtonScript : MonoBehaviour
{
    public int categoryId;
    public Sprite originSprite;
    public Sprite selectedSprite;
    public GameObject[] CategoryLists;

    GameObject[] CategoryButtons;

    private void Start()
    {
        // Tabs are the children of the object named Category, taken in the same order as
        // CategoryLists.
        CategoryButtons = new GameObject[GameObject.Find("Category").transform.childCount];
        for (int i = 0; i < GameObject.Find("Category").transform.childCount; i++)
        {
            CategoryButtons[i] = GameObject.Find("Category").transform.GetChild(i).gameObject;
        }

        // The inspector value is replaced by whatever sprite the Image shows at start.
        originSprite = GetComponent<Image>().sprite;

        if (categoryId == 0)
        {
            GetButtonTouched(null);
        }
    }

    public void GetButtonTouched(BaseEventData ev)
    {
        for (int i = 0; i < CategoryLists.Length; i++)
        {
            if (categoryId != i)
            {
                CategoryLists[i].SetActive(false);
                CategoryButtons[i].GetComponent<Image>().sprite = originSprite;
            }
            else
            {
                CategoryLists[i].SetActive(true);
                CategoryButtons[i].GetComponent<Image>().sprite = selectedSprite;
            }
        }
    }

}

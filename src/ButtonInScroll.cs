/*
 * Acts as a tap-only button inside a scroll view. On release it measures how far the pointer moved
 * since the press and raycasts the UI at the release point. It invokes touchFunction only for a
 * short movement whose topmost hit is this object.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ButtonInScroll : MonoBehaviour
{
    private GraphicRaycaster gr;
    private PointerEventData ped;
    
    Vector2 touchLocation;
    Vector2 endLocation;

    public UnityEvent touchFunction;

    void Awake()
    {
        // Expects the root canvas to carry the GraphicRaycaster, and the same pointer data object
        // is reused on every release.
        gr = transform.root.GetComponent<GraphicRaycaster>();
        ped = new PointerEventData(null);
    }

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            touchLocation = Input.mousePosition;
        }
        if (Input.GetMouseButtonUp(0))
        {
            endLocation = Input.mousePosition;
            float moveDistance = Mathf.Sqrt(Mathf.Pow(touchLocation.x - endLocation.x, 2) + Mathf.Pow(touchLocation.y - endLocation.y, 2));

            ped.position = Input.mousePosition;
            List<RaycastResult> results = new List<RaycastResult>();
            gr.Raycast(ped, results);
            
            // Up to 10 pixels of travel counts as a tap, so a drag that scrolls the view does not
            // fire the button.
            if (moveDistance <= 10)
            {
                if (results.Count > 0 && results[0].gameObject == this.gameObject)
                {
                    if (touchFunction != null)
                    {
                        touchFunction.Invoke();
                    }
                }
            }
        }
    }
}

/*
 * Turns mouse presses into map-cell destinations for the player and, while drilling mode is on,
 * drills the cell under the player every frame. A press sets the destination at once and starts a
 * 0.2-second timer; a held button updates the destination only after that timer ends, and never
 * while drilling. Presses in two fixed pixel regions are ignored. Static canTouch gates all of
 * this and is set back to true on every scene load.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class TouchManager : MonoBehaviour
{
    public GameObject player;
    public GameObject landHpBar;
    public GameObject oilCountMask;
    public GameObject oilCountObject;
    public GameObject oilEffect;
    public GameObject destinationMarker;
    public static TouchManager instance;
    public GameObject drilingParticle;


    public Vector2 currentPosition;
    Coroutine isClicked;

    public static bool canTouch = true;

    public float leftXBoundary = 500;
    public float leftYBoundary = 700;

    void OnLevelWasLoaded(int level)
    {
        TouchManager.canTouch = true;
    }

    void Awake()
    {
        player = GameObject.Find("player");
        // Replaces the prefab reference with a clone, kept hidden at scale zero until the first
        // destination.
        destinationMarker = Instantiate(destinationMarker);
        destinationMarker.transform.localScale = new Vector2(0, 0);
        instance = this;

    }

    public void HideDestinationMarker()
    {
        destinationMarker.transform.localScale = new Vector2(0, 0);
    }

    void Update()
    {
        if (!canTouch)
            return;

        if (ChangeModeUi.isDrilling)
            Dril();

        if (Input.GetMouseButtonDown(0))
        {
            // The timer starts before the region checks, so even an ignored press delays the hold
            // branch by 0.2 seconds; the early returns also skip the hold branch for that frame.
            isClicked = StartCoroutine(CursorClick());
            Vector2 posTouch = Input.mousePosition;
            if (posTouch.x > 1580 && posTouch.y < 311)
            {
                return;
            }

            if (posTouch.x < leftXBoundary && posTouch.y < leftYBoundary)
            {
                return;
            }

            // Example with world point (3.2, 2.0) and mapSize 10: x becomes 3.7 and cell 3, y
            // becomes 2.78 and cell 2, so the destination is (3, 2 * 0.72 + 0.6 = 2.04).
            Vector3 touch = Camera.main.ScreenToWorldPoint(new Vector3(posTouch.x, posTouch.y, 0));
            touch.x += 0.5f;
            touch.y = touch.y / 0.72f;
            int mapSize = Camera.main.GetComponent<LandManager>().mapSize;

            touch.x = Mathf.Min((mapSize - 1), touch.x);
            touch.y = Mathf.Min((mapSize - 1), touch.y);
            touch.x = Mathf.Max(0, touch.x);
            touch.y = Mathf.Max(0, touch.y);

            posTouch.x = (int)touch.x;
            posTouch.y = (int)touch.y * 0.72f + 0.6f;

            currentPosition.x = (int)touch.x;
            currentPosition.y = (int)touch.y;

            player.GetComponent<PlayerMoveManager>().SetDestination(posTouch);
            // Assigning a Vector2 sets z to 0, so the marker ends at z -6 here and at z -1 in the
            // hold branch.
            destinationMarker.transform.position = posTouch - new Vector2(0, 0.3f);
            destinationMarker.transform.position -= new Vector3(0, 0, 6);
            destinationMarker.transform.localScale = new Vector2(1, 1);
        }
        if (Input.GetMouseButton(0) && !(ChangeModeUi.isDrilling) && isClicked == null)
        {
            Vector2 posTouch = Input.mousePosition;

            if (posTouch.x > 1580 && posTouch.y < 311)
            {
                return;
            }

            if (posTouch.x < leftXBoundary && posTouch.y < leftYBoundary)
            {
                return;
            }

            Vector3 touch = Camera.main.ScreenToWorldPoint(new Vector3(posTouch.x, posTouch.y, 0));
            touch.x += 0.5f;
            touch.y /= 0.72f;
            int mapSize = Camera.main.GetComponent<LandManager>().mapSize;

            touch.x = Mathf.Min((mapSize - 1), touch.x);
            touch.y = Mathf.Min((mapSize - 1), touch.y);
            touch.x = Mathf.Max(0, touch.x);
            touch.y = Mathf.Max(0, touch.y);

            posTouch.x = (int)touch.x;
            posTouch.y = (int)touch.y * 0.72f + 0.6f;

            currentPosition.x = (int)touch.x;
            currentPosition.y = (int)touch.y;

            player.GetComponent<PlayerMoveManager>().SetDestination(posTouch);
            destinationMarker.transform.position = posTouch - new Vector2(0, 0.3f);

            destinationMarker.transform.position -= new Vector3(0, 0, 1);
            destinationMarker.transform.localScale = new Vector2(1, 1);

        }
    }

    IEnumerator CursorClick()
    {
        yield return new WaitForSeconds(0.2f);
        isClicked = null;
    }

    public void Dril()
    {
        // Drills at the player's own position rounded to the nearest cell, not at the last touched
        // cell; that cell must lie inside LandManager.mapArray.
        currentPosition = GameObject.Find("player").GetComponent<PlayerMoveManager>().currentPos;

        int x = Mathf.RoundToInt(currentPosition.x);
        int y = Mathf.RoundToInt(currentPosition.y);

        drilingParticle.GetComponent<ParticleSystem>().Emit(1);

        // One Dril call per frame while drilling; the returned value, floored at 0, becomes the HP
        // bar's x scale.
        float landHp = LandManager.mapArray[x, y].GetComponent<LandScript>().Dril(PlayerData.drilLevel + PlayerData.bonusDrilLevel);
        if (landHp < 0)
        {
            landHp = 0;
        }

        landHpBar.transform.GetChild(0).localScale = new Vector3(landHp, 1, 1);
    }
}

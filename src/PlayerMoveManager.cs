/*
 * Moves the player across the land grid after SetDestination, one cell per leg. Update slides the
 * transform toward the world position of nextCell at speed units per second, and each time it
 * lands exactly on that cell, GetNextCell picks the following one. Movement pauses while canMove
 * is false or drill mode is on, and it resumes from where it stopped. When no neighbour brings the
 * player nearer, Arrive ends the walk: in the base camp it runs the function of any portal under
 * the player, and in a cave it returns to scene 0 if the player stands on the rocket.
 */
using UnityEngine;

/// <summary>
/// Walks the player one grid cell at a time toward the tapped cell, first along x, then along y,
/// and stops short of any cell that is not walkable.
/// </summary>
public class PlayerMoveManager : MonoBehaviour
{
    public Vector2 currentPos;
    public bool canMove = true;
    public float speed = 4f;

    private Vector2 destination;
    private Vector2 nextCell;
    private bool isMoving;

    private void Start()
    {
        // currentPos holds the rounded grid cell of the transform, and Arrive compares it with the
        // portal and rocket cells.
        currentPos = GetCell(transform.position);
    }

    public void SetDestination(Vector2 worldPosition)
    {
        // While walking, the cell being entered is finished first.
        if (!isMoving)
        {
            nextCell = GetCell(transform.position);
        }
        // A new tap only replaces the goal; nextCell is kept, so the path is worked out again from
        // that cell once it is reached.
        destination = GetCell(worldPosition);
        isMoving = true;
    }

    private void Update()
    {
        // isMoving stays true while paused, so the walk carries on once canMove is set again and
        // drilling ends.
        if (!isMoving || !canMove || ChangeModeUi.isDrilling)
        {
            return;
        }

        Vector3 target = LandManager.instance.GetWorldPositionFromXY(nextCell);
        Vector3 position = transform.position;
        float step = speed * Time.deltaTime;
        position.x = Approach(position.x, target.x, step);
        position.y = Approach(position.y, target.y, step);
        transform.position = position;
        // GetCell rounds, so currentPos switches to the next cell once the transform passes the
        // halfway point.
        currentPos = GetCell(position);

        // Exact equality holds because Approach clamps to the target: 1.9 with a step of 0.2
        // toward 2 gives 2, not 2.1.
        if (position.x == target.x && position.y == target.y)
        {
            Vector2 cell = GetNextCell();
            // The same cell means the destination is reached or both steps are blocked, and either
            // way the walk ends there.
            if (cell == nextCell)
            {
                Arrive();
            }
            else
            {
                nextCell = cell;
            }
        }
    }

    private Vector2 GetCell(Vector3 worldPosition)
    {
        Vector3 grid = LandManager.instance.GetGridPositionFromWorld(worldPosition);
        return new Vector2(Mathf.RoundToInt(grid.x), Mathf.RoundToInt(grid.y));
    }

    /// <summary>
    /// The neighbour of nextCell one step nearer the destination, or nextCell itself when the
    /// destination is reached or both steps are blocked.
    /// </summary>
    private Vector2 GetNextCell()
    {
        int x = (int)nextCell.x;
        int y = (int)nextCell.y;
        int dx = destination.x > x ? 1 : (destination.x < x ? -1 : 0);
        int dy = destination.y > y ? 1 : (destination.y < y ? -1 : 0);

        // From (1,1) to (3,3) over blank tiles, the path is (2,1), (3,1), (3,2), (3,3); a blocked
        // x step falls back to y.
        if (dx != 0 && LandManager.instance.GetTileIsBlank(x + dx, y))
        {
            return new Vector2(x + dx, y);
        }
        if (dy != 0 && LandManager.instance.GetTileIsBlank(x, y + dy))
        {
            return new Vector2(x, y + dy);
        }
        return nextCell;
    }

    private float Approach(float from, float to, float step)
    {
        if (from < to)
        {
            return Mathf.Min(from + step, to);
        }
        return Mathf.Max(from - step, to);
    }

    private void Arrive()
    {
        isMoving = false;
        TouchManager.instance.HideDestinationMarker();

        LandManager land = LandManager.instance;
        if (PlayerData.currentStage == 0)
        {
            BasecampObjects basecamp = land.GetComponent<BasecampObjects>();
            for (int i = 0; i < land.portalPosition.Length; i++)
            {
                // Every portal whose cell matches runs its function, and null entries are skipped.
                if (currentPos == land.portalPosition[i] && basecamp.basecampFunctions[i] != null)
                {
                    basecamp.basecampFunctions[i]();
                }
            }
        }
        else if (currentPos == land.rocketPosition)
        {
            PlayerData.currentStage = 0;
            TransitionManager.instance.LoadSceneWithTransition(0, land.rocketPosition);
        }
    }
}

/*
 * Builds the tile grid each time the scene loads and answers grid queries for other scripts. Awake
 * branches on PlayerData.currentStage. Stage 0 is a fixed 9 by 9 base camp with six buildings,
 * carpets and localized labels, whose footprints are then marked unwalkable. Any other stage
 * generates a random walkable mask, places a rocket and possibly a chest, and spawns land tiles,
 * some carrying oil scaled by chapter. Walkability lives in the static mapBoolArray indexed x + y
 * * mapSize, tile objects in mapArray[x, y], and grid row y maps to world height y * 0.72 + 0.6.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LandManager : MonoBehaviour
{
    public Sprite[] LandImages;
    public int mapSize;
    public float earlyPercent = 0.33f;
    public int checkWallCount = 5;
    public int checkCount = 4;
    public int smootheness = 1;

    /// <summary>
    /// Both static arrays are rebuilt in every Awake; true in mapBoolArray marks a walkable cell.
    /// </summary>
    public static GameObject[,] mapArray;
    public static bool[] mapBoolArray;
    /// <summary>
    /// Grid cells chosen by MakeMapArray on generated stages; the oil and player placement loops
    /// skip these cells.
    /// </summary>
    public Vector2 rocketPosition;
    public Vector2 chestPosition;
    /// <summary>
    /// One grid cell per base camp building; on other stages every entry is (-1, -1), which matches
    /// no grid cell.
    /// </summary>
    public Vector2[] portalPosition;


    public GameObject rocketPrefab;
    public GameObject rocketObject;

    public GameObject chestPrefab;
    public GameObject chestObject;

    public GameObject[] lands;

    public GameObject carpetPrefab;

    public Font baseCampFont;

    public static LandManager instance;

    //움직일 수 있는 칸인지 판단하는 함수 
    public bool isValidGround()
    {
        // Rounds the player's PlayerMoveManager position to the nearest cell. Unlike
        // GetTileIsBlank there is no bounds test, so callers must keep the position on the grid.
        Vector2 playerPos = GameObject.Find("player").GetComponent<PlayerMoveManager>().currentPos;
        int locX = Mathf.RoundToInt(playerPos.x);
        int locY = Mathf.RoundToInt(playerPos.y);
        return mapBoolArray[locX + locY * mapSize];
    }

    private void Awake()
    {
        // Forces a 1920 by 1080 full-screen resolution before the map is built.
        Screen.SetResolution(1920, 1080, true);

        // The first LandManager becomes instance; a later one neither replaces it nor is
        // destroyed.
        if(instance == null)
        {
            instance = this;
        }

        // Read through GetComponent, so BasecampObjects must sit on the same GameObject as this
        // script.
        portalPosition = new Vector2[GetComponent<BasecampObjects>().basecampObjects.Length];

        if (PlayerData.currentStage == 0)
        {
            mapSize = 9;


            // 포탈 0
            portalPosition[0] = new Vector2(4, 7);
            // Each building is spawned one row above its portal cell and 1 unit nearer in z, and
            // the instance replaces the prefab in basecampObjects.
            GetComponent<BasecampObjects>().basecampObjects[0]
                = Instantiate(GetComponent<BasecampObjects>().basecampObjects[0],
                GetWorldPositionFromXY(portalPosition[0] + new Vector2(0, 1)) - new Vector3(0, 0, 1), Quaternion.identity);

            // 포탈 1
            portalPosition[1] = new Vector2(1, 5);
            GetComponent<BasecampObjects>().basecampObjects[1]
                = Instantiate(GetComponent<BasecampObjects>().basecampObjects[1],
                GetWorldPositionFromXY(portalPosition[1] + new Vector2(0, 1)) - new Vector3(0, 0, 1), Quaternion.identity);

            // 포탈 2
            portalPosition[2] = new Vector2(4, 2);
            // Building 2 instead sits two rows below its portal, with the oil decoration a further
            // 3 units down.
            GetComponent<BasecampObjects>().basecampObjects[2]
                = Instantiate(GetComponent<BasecampObjects>().basecampObjects[2],
                GetWorldPositionFromXY(portalPosition[2] + new Vector2(0, -2)) - new Vector3(0, 0.1f, 1), Quaternion.identity);

            Instantiate(GetComponent<BasecampObjects>().oilDecoration,
                GetWorldPositionFromXY(portalPosition[2] + new Vector2(0, -2)) - new Vector3(0, 3, 1), Quaternion.identity);

            // 포탈 3
            portalPosition[3] = new Vector2(7, 5);
            GetComponent<BasecampObjects>().basecampObjects[3]
                = Instantiate(GetComponent<BasecampObjects>().basecampObjects[3],
                GetWorldPositionFromXY(portalPosition[3] + new Vector2(0, 1)) - new Vector3(0, -0.15f, 1), Quaternion.identity);

            // 포탈 4
            portalPosition[4] = new Vector2(1, 2);
            GetComponent<BasecampObjects>().basecampObjects[4]
                = Instantiate(GetComponent<BasecampObjects>().basecampObjects[4],
                GetWorldPositionFromXY(portalPosition[4] + new Vector2(0, 1)) - new Vector3(0, 0, 1), Quaternion.identity);

            // 포탈 5
            portalPosition[5] = new Vector2(7, 2);
            GetComponent<BasecampObjects>().basecampObjects[5]
                = Instantiate(GetComponent<BasecampObjects>().basecampObjects[5],
                GetWorldPositionFromXY(portalPosition[5] + new Vector2(0, 1)) - new Vector3(0, 0, 1), Quaternion.identity);

            // Every building except index 5 gets a carpet one row-height below its portal cell and
            // a text label on the Canvas.
            for (int i = 0; i < portalPosition.Length; i++)
            {
                if (i == 5)
                {
                    continue;
                }
                GameObject _effect = Instantiate(carpetPrefab,
                GetWorldPositionFromXY(portalPosition[i]) - new Vector3(0, 0.72f, 0), Quaternion.identity);
                var _pos = _effect.transform.position;
                // Carpet z is pinned to -1 instead of the -2 the world conversion gives.
                _pos.z = -1;
                _effect.transform.position = _pos;

                GameObject textObject = new GameObject();
                textObject.transform.SetParent(GameObject.Find("Canvas").transform);
                textObject.AddComponent<Text>().verticalOverflow = VerticalWrapMode.Overflow;
                textObject.GetComponent<Text>().horizontalOverflow = HorizontalWrapMode.Overflow;

                GameObject tempObject = GetComponent<BasecampObjects>().basecampObjects[i];
                // Instantiate names copies "<prefab>(Clone)", so stripping that suffix yields the
                // prefab name, which becomes the localization term. If the name lacks the suffix,
                // Substring throws.
                textObject.AddComponent<I2.Loc.Localize>().SetTerm(tempObject.name.Substring(0, tempObject.name.IndexOf("(Clone)")));
                textObject.AddComponent<BaseCampName>().parentObject = tempObject;
                textObject.transform.localScale
                        = new Vector2(1f, 1f);
                textObject.GetComponent<Text>().font = baseCampFont;
                textObject.GetComponent<Text>().fontSize = 45;
                textObject.GetComponent<Text>().alignment = TextAnchor.MiddleCenter;
                textObject.GetComponent<Text>().color = Color.black;
                textObject.AddComponent<Outline>().effectColor = Color.white;
                textObject.GetComponent<Outline>().effectDistance = new Vector2(3, 3);
                // Moves the label to the top of the Canvas child list, so it draws before, and
                // thus under, the other UI.
                textObject.transform.SetAsFirstSibling();
            }
        }
        else
        {
            for (int i = 0; i < portalPosition.Length; i++)
            {
                portalPosition[i] = new Vector2(-1, -1);
            }
        }
        // 맵 scale
        mapArray = new GameObject[mapSize, mapSize];

        // Stage 0 starts fully walkable. Other stages use the generated mask, whose creation also
        // sets rocketPosition and chestPosition before the oil loop reads them.
        if (PlayerData.currentStage == 0)
        {
            mapBoolArray = MakeMapBaseCamp();

            for (int i = 0; i < mapSize; i++)
            {
                for (int j = 0; j < mapSize; j++)
                {

                    // Row i is drawn at height i * 0.72 - 0.1 with z = i, so higher rows sit
                    // further back.
                    mapArray[j, i]
                        = Instantiate(lands[0],
                    new Vector3(j, (i * 0.72f) - 0.1f, i), Quaternion.identity);
                }
            }
            


            // Blocks a 3 by 2 footprint per building: columns x-1 to x+1, and two rows starting
            // one above the portal, or two below it for building 2. For portal 0 at (4, 7) the
            // rows are 8 and 9; row 9 is off the 9-row grid and skipped, leaving cells 3 to 5 of
            // row 8 unwalkable. Portal cells themselves stay walkable.
            for (int i = 0; i < portalPosition.Length; i++)
            {
                int tempX = (int)portalPosition[i].x;
                int tempY = (int)portalPosition[i].y;

                if (i != 2)
                {
                    tempY += 1;
                }
                else
                {
                    tempY -= 2;
                }

                for (int x = 0; x < 3; x++)
                {
                    for (int y = 0; y < 2; y++)
                    {
                        if (tempY + y >= mapSize)
                        {
                            continue;
                        }
                        else if (tempX + x > mapSize)
                        {
                            continue;
                        }
                        else
                        {
                            mapBoolArray[(tempX - 1) + x + ((tempY + y) * mapSize)] = false;
                        }
                    }
                }
            }
        }
        else
        {
            mapBoolArray = MakeMapCellularAutomata();
            int tier;
            // Oil magnitude is the chapter number plus one, so chapter 0 gives 1.
            tier = PlayerData.currentChapter + 1;
            int[] percent = new int[6] { 10, 12, 15, 20, 25, 40 };
            int[] randomRange = new int[3];
            int percentIndex = 0;
            // Folds the six percent weights into three buckets by their relative position. With
            // the values here, randomRange becomes {10, 27, 85}, read as parts of 1000.
            for (int i = 0; i < randomRange.Length; i++)
            {
                randomRange[i] = 0;
                while ((float)percentIndex / (percent.Length - 1) <= (float)i / (randomRange.Length - 1))
                {
                    randomRange[i] += percent[percentIndex++];
                }
            }



            for (int i = 0; i < mapSize; i++)
            {
                for (int j = 0; j < mapSize; j++)
                {
                    // Unwalkable cells get no tile object, so their mapArray entry stays null.
                    if (!mapBoolArray[j + i * mapSize])
                    {
                        continue;
                    }

                    // Draws 0 to 999 and counts down from 1000. Draws 991 to 999 give -tier, 964
                    // to 990 and 879 to 963 give +tier, and anything lower leaves the tile plain.
                    // That is about 0.9 % and 11.2 % of walkable cells.
                    int randomNumber = Random.Range(0, 1000);
                    int oilLevel = 0;
                    // Rocket and chest cells never carry oil.
                    if (new Vector2(j, i) != rocketPosition
                        && new Vector2(j, i) != chestPosition)
                    {
                        int temp = 1000;
                        for (int k = 0; k < randomRange.Length; k++)
                        {
                            temp -= randomRange[k];
                            if (randomNumber > temp)
                            {
                                if (k > 0)
                                {
                                    oilLevel = tier;
                                }
                                else
                                {
                                    oilLevel = -tier;
                                }
                                break;
                            }
                        }
                    }
                    // lands[1] is used for oil tiles and lands[0] for plain ones; only oil tiles
                    // receive their level through LandScript.
                    int tempInt = oilLevel == 0 ? 0 : 1;
                    mapArray[j, i]
                        = Instantiate(lands[tempInt],
                    new Vector3(j, (i * 0.72f) - 0.1f, i), Quaternion.identity);
                    if (oilLevel != 0)
                    {
                        mapArray[j, i].GetComponent<LandScript>().SetOilLevel(oilLevel);
                    }
                }
            }
        }

        // 플레이어 위치 초기 설정
        if (PlayerData.currentStage == 0)
        {
            // The base camp always starts the player at cell (4, 4), which no building footprint
            // covers.
            GameObject.Find("player").transform.position 
                = GetWorldPositionFromXY(new Vector2(4f, 4) );
            GameObject.Find("player").GetComponent<TouchManager>().currentPosition = new Vector2(4f, 4);
        }
        else
        {
            // Scans rows from the bottom, left to right, and puts the player on the first walkable
            // cell that is neither rocket nor chest; the return ends Awake there. If no cell
            // qualifies, the player is left where it was.
            for (int i = 0; i < mapSize; i++)
            {
                for (int j = 0; j < mapSize; j++)
                {
                    if(mapBoolArray[j + (i * mapSize)] && rocketPosition != new Vector2(j,i) && chestPosition != new Vector2(j,i))
                    {
                        // Same mapping as GetWorldPositionFromXY, written inline.
                        GameObject.Find("player").transform.position = new Vector3(j, i * 0.72f + 0.6f, -2);
                        GameObject.Find("player").GetComponent<TouchManager>().currentPosition 
                    = new Vector2(j, i);
                        return;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Inverts GetWorldPositionFromXY on the y axis only: x passes through and z is set to -2.
    /// World y 2.04 gives (2.04 - 0.6) / 0.72 = 2.
    /// </summary>
    public Vector3 GetGridPositionFromWorld(Vector3 position)
    {
        Vector3 temp = new Vector3();

	temp.x = position.x;
	temp.y = (position.y - 0.6f)/ 0.72f ;
	temp.z = -2;
        return temp;
    }
    /// <summary>
    /// Cell (4, 4) maps to world (4, 3.48, -2); fractions are kept, so positions between cells
    /// convert too.
    /// </summary>
    public Vector3 GetWorldPositionFromXY(Vector3 position)
    {
        return new Vector3(position.x, position.y* 0.72f + 0.6f, -2);
    }
    /// <summary>
    /// Returns the walkable flag for a cell and false for any cell outside the grid, so callers may
    /// probe neighbours past the edge.
    /// </summary>
    public bool GetTileIsBlank(int locX, int locY)
    {
        if (locX >= mapSize|| locX < 0 || locY >= mapSize || locY < 0)
        {
            return false;
        }
        else
        {
            return mapBoolArray[locX + locY * mapSize];
        }
    }

    private void Update()
    {
        // R reloads the active scene, which reruns Awake and builds a fresh random map.
        if (Input.GetKeyDown(KeyCode.R))
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        }
    }

    /// <summary>
    /// Base camp mask: every cell walkable until Awake cuts out the building footprints.
    /// </summary>
    bool[] MakeMapBaseCamp()
    {
        bool[] tempArray = new bool[mapSize * mapSize];

        for (int i = 0; i < mapSize * mapSize; i++)
        {
            tempArray[i] = true;
        }

        return tempArray;
    }
    /// <summary>
    /// Passes the Inspector values: checkWallCount becomes the neighbour threshold and checkCount
    /// the number of automaton passes.
    /// </summary>
    bool[] MakeMapCellularAutomata()
    {
        return MakeMapArray(earlyPercent, checkWallCount, checkCount);
    }
    bool[] MakeMapArray(float wallPercent, int wallCount, int checkCount)
    {
        int size = mapSize * mapSize;

        bool[] tempMap = new bool[size];
        // Truncated count of starting walls: a 10 by 10 map with 0.33 starts with 33 unwalkable
        // cells.
        int wallNumber = (int)(size * wallPercent);

        for (int i = 0; i < size; i++)
        {
            if (i < wallNumber)
            {
                tempMap[i] = false;
            }
            else
            {
                tempMap[i] = true;
            }
        }


        // Shuffle Walls
        bool temp = false;
        int randomIndex = 0;
        // Fisher-Yates shuffle. Random.Range with int bounds excludes the max, so each cell swaps
        // with one at or after it, giving a uniform random layout.
        for (int e = 0; e < size; e++)
        {
            randomIndex = Random.Range(e, size);
            temp = tempMap[e];
            tempMap[e] = tempMap[randomIndex];
            tempMap[randomIndex] = temp;
        }

        // Run CA Smoothing X number of times
        for (int n = 0; n < checkCount; n++)
        {
            // Each pass turns a cell into wall when the walls in its 3 by 3 block, itself
            // included, plus one per grid side it touches, reach wallCount. Cells update in place,
            // so later cells see this pass's earlier changes, and no cell is ever opened here.
            for (int e = 0; e < size; e++)
            {
                int edgedetection = 0;
                int mapXIndexStart = -1;
                int mapXIndexEnd = 1;
                int mapYIndexStart = -1;
                int mapYIndexEnd = 1;
                //Checks for Left and Right Edge
                if (e % mapSize == 0)
                {
                    mapXIndexStart = 0;
                    edgedetection++;
                }
                if (e % mapSize == (mapSize - 1))
                {
                    mapXIndexEnd = 0;
                    edgedetection++;
                }
                if (e < mapSize)
                {
                    mapYIndexStart = 0;
                    edgedetection++;
                }
                if (e > size - mapSize - 1)
                {
                    mapYIndexEnd = 0;
                    edgedetection++;
                }

                // A corner cell starts at 2 and an edge cell at 1, so border cells close more
                // easily.
                int aliveCount = edgedetection;
                for (int x = mapXIndexStart; x <= mapXIndexEnd; x++)
                {
                    for (int y = mapYIndexStart; y <= mapYIndexEnd; y++)
                    {
                       

                        if (tempMap[e + (y * mapSize) + x] == false)
                            aliveCount++;
                    }
                }



                if ( aliveCount >= wallCount)
                {
                    tempMap[e] = false;
                }

            }
        }

        // Opens a cell when both vertical neighbours are walkable, or failing that both horizontal
        // ones. At a border the missing side's offset is 0, so the cell itself stands in for it.
        // Runs smootheness times.
        for(int e = 0; e < smootheness; e++)
        {
            for (int i = 0; i < size; i++)
            {
                
                int edgedetection = 0;
                int mapXIndexStart = -1;
                int mapXIndexEnd = 1;
                int mapYIndexStart = -1;
                int mapYIndexEnd = 1;
                //Checks for Left and Right Edge
                if (i % mapSize == 0)
                {
                    mapXIndexStart = 0;
                    edgedetection++;
                }
                if (i % mapSize == (mapSize - 1))
                {
                    mapXIndexEnd = 0;
                    edgedetection++;
                }
                if (i < mapSize)
                {
                    mapYIndexStart = 0;
                    edgedetection++;
                }
                if (i > size - mapSize - 1)
                {
                    mapYIndexEnd = 0;
                    edgedetection++;
                }
                if(tempMap[i + mapYIndexStart  * mapSize] && tempMap[i + mapYIndexEnd  * mapSize])
                {
                    tempMap[i] = true;
                    continue;
                }
                if(tempMap[i + mapXIndexStart] && tempMap[i + mapXIndexEnd])
                {
                    tempMap[i] = true;
                }
            }
        }





        // The rocket cell is random and forced walkable, so the rocket never stands on a wall.
        rocketPosition.x = Random.Range(0, mapSize);
        rocketPosition.y = Random.Range(0, mapSize);

        if(tempMap[(int)rocketPosition.x + (int)rocketPosition.y * mapSize] == false)
        {
            tempMap[(int)rocketPosition.x + (int)rocketPosition.y * mapSize] = true;
        }

        rocketObject = Instantiate(rocketPrefab, GetWorldPositionFromXY(rocketPosition), Quaternion.identity);

        while (true)
        {
            // Values 2 to 4 of 0..4 mean no chest (3 in 5). Otherwise the chest goes on a random
            // cell, which is forced walkable.
            int random = Random.Range(0, 5);
            if(random > 1)
            {
                // (-1, -1) matches no cell, so the later rocket and chest skips only exclude the
                // rocket.
                chestPosition.x = -1;
                chestPosition.y = -1;
            }
            else
            {
                chestPosition.x = Random.Range(0, mapSize);
                chestPosition.y = Random.Range(0, mapSize);

                // A chest drawn on the rocket cell returns to the top of the loop, rerolling both
                // the chance and the cell.
                if(rocketPosition == chestPosition)
                {
                    continue;
                }

                if(tempMap[ (int)chestPosition.x + (int)chestPosition.y * mapSize] == false)
                {
                    tempMap[ (int)chestPosition.x + (int)chestPosition.y * mapSize] = true;
                }
                // The chest sprite sits 0.2 below its cell's world position.
                chestObject = Instantiate(chestPrefab, GetWorldPositionFromXY(chestPosition) - new Vector3(0, 0.2f, 0), Quaternion.identity);
            }
            break;
        }
        return tempMap;
    }
}

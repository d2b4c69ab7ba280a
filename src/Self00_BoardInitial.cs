/*
 * Keeps a 10 by 10 placement board for dragged ships. It builds the visible cells, records in
 * shipStore which ship holds each cell, and turns a position into a cell by flooring its offset
 * from boardLL divided by blockLength. While a ship is dragged, place_able paints a green or red
 * preview; place_request or replace_request then claims cells, reset_request frees them, and
 * auto_Place picks a random free spot. In base mode Start turns saved cells into fixed "Com"
 * obstacles. save_Board collects the ID, position and face of each placed ship, destroys the ships
 * and passes the arrays to Self03_Data.
 */
using UnityEngine;

/**
 * Class Sample for controlling ship position and save all the inform of board
 * Functions    :  Save all the inform
 *              :  place the ship that player dragging
 *              :  Return ship model and position ,rotaion
 * */
public class Self00_BoardInitial : MonoBehaviour
{

    public GameObject butBack;
    /** Variable */
    public GameObject blockType;    //The visualizer for block

    /// <summary>
    /// Indexed [x, y], column then row, each 0 to 9. A ship is stored in every cell it covers, and
    /// base-mode obstacle cells hold their own block object instead of a ship.
    /// </summary>
    private GameObject[,] shipStore = new GameObject[10, 10];   //All ships now in the board / null when no ship
    /// <summary>
    /// Same [x, y] indexing as shipStore. It is filled in Start, so the colouring methods need
    /// Start to have run.
    /// </summary>
    private GameObject[,] blockStore = new GameObject[10, 10];  //All Block in the board
    private RectTransform boardRect;    //Rectangle of the board
    private float blockLength;  //correspond to the size to each block 
    /// <summary>
    /// The board's anchoredPosition minus half its width and height. Every position-to-cell
    /// conversion subtracts this before dividing by blockLength, which is the block height used for
    /// both axes.
    /// </summary>
    private Vector2 boardLL;    //The left-lower-corner of the board

    /** Color setting*/
    private Color noColor = new Color(0.2f, 0.2f, 0.2f, 1f); //The color for ship
    /// <summary>
    /// errorColor and rightColor are the red and green preview tints painted by color_on.
    /// </summary>
    private Color errorColor = new Color(1f, 0f, 0, 1f); //For indication
    private Color rightColor = new Color(0f, 1f, 0f, 1f); //For indication
    private Color defColor = new Color(1f, 1f, 1f, 1f); //For block reset

    /** General */
    void Awake()
    {
        //Get the info of blockLength and Rectangle of the board
        blockLength = blockType.GetComponent<RectTransform>().rect.height;    //use RectTransform
        boardRect = this.GetComponent<RectTransform>();                     //Set the Rect as the Rect of the board
        // Awake runs before Start, so blockLength and boardLL are ready when Start lays out the
        // blocks.
        boardLL = new Vector2(boardRect.anchoredPosition.x - boardRect.rect.width / 2
                                , boardRect.anchoredPosition.y - boardRect.rect.height / 2);
    }

	void Start () {

        if (Self08_GameInformation.IsOnline)
        {
            //online
        }
        else
        {
            butBack.SetActive(true);
        }
        //Generate blocks to make board more clear
        GameObject aBlock;
        int i = 0, j = 0;
        for (i = 0; i < 10; i++)
        {
            for (j = 0; j < 10; j++)
            {
                // Each block is centred in its cell. With blockLength 50, block (2, 3) gets
                // anchoredPosition (125, 175) as a child of the board.
                aBlock = Instantiate(blockType);
                aBlock.transform.SetParent(this.transform);

                //Posit the blocks
                aBlock.GetComponent<RectTransform>().anchoredPosition = new Vector2(blockLength / 2 + i * blockLength, blockLength / 2 + j * blockLength);
                aBlock.transform.localScale = Vector3.one;

                blockStore[i, j] = aBlock;
            }
        }
        // Each dePos entry becomes a fixed obstacle. Its x and y are truncated to ints and must
        // fall in 0 to 9.
        if (Self08_GameInformation.IsBaseMode) {
            Vector2[] saveds = Self08_GameInformation.dePos;
            for (int i2 = 0; i2 < saveds.Length; i2++) {
                i = (int)saveds[i2].x;
                j = (int)saveds[i2].y;
                // The block itself becomes the occupant, so ship_detect sees the cell as taken.
                // The "Com" tag makes color_reset, color_on and save_Board leave it alone.
                shipStore[i, j] = blockStore[i,j];
                shipStore[i,j].tag = "Com";
                shipStore[i,j].GetComponent<UnityEngine.UI.Image>().color = noColor;
                foreach (Transform child in shipStore[i, j].transform) {
                    child.gameObject.SetActive(true);
                }
            }
        }
    }


    /** Public Functions */
    /*    Ship Re-Posite     */
    //Mouse Point,StatusOff,Face of the ship,XSize,YSize,ShipNow
    public bool place_request(Vector2 mousePos, Vector2 catchOff, int face, int xSize, int ySize, GameObject actShip)
    {
        // Returns true only when the footprint fits inside the board and overlaps no occupied
        // cell. In that case place_ship claims the cells and snaps the ship.
        int judgeX = 0, judgeY = 0;
        Vector2 basicVec = actShip.GetComponent<Con00_DragShape>().get_ref(mousePos - catchOff);

        // With boardLL.x -250 and blockLength 50, a reference x of -130 gives floor(120 / 50) = 2,
        // so column 2. Anything left of boardLL gives a negative column, which is rejected below.
        judgeX = (int)Mathf.Floor((basicVec.x - boardLL.x) / blockLength);
        judgeY = (int)Mathf.Floor((basicVec.y - boardLL.y) / blockLength);

        color_reset(); //Reset the color when put

        if (judgeX <= 9 && judgeX >= 0 && judgeY <= 9 && judgeY >= 0)
        {
            // An odd face lays the ship xSize wide and ySize tall, and an even face swaps them. A
            // negative odd face gives -1 here and reaches the log.
            if (face % 2 == 1)
            {
                // The footprint must end by index 9. xSize 3 at column 7 covers 7 to 9 and passes;
                // at column 8 it fails and false is returned.
                if (judgeX + xSize <= 10 && judgeY + ySize <= 10)
                {
                    return place_ship(judgeX, judgeY, judgeX + xSize - 1, judgeY + ySize - 1, mousePos, catchOff, actShip);
                }
            }
            else if (face % 2 == 0)
            {
                if (judgeX + ySize <= 10 && judgeY + xSize <= 10)
                {
                    return place_ship(judgeX, judgeY, judgeX + ySize - 1, judgeY + xSize - 1, mousePos, catchOff, actShip);
                }
            }
            else
            {
                Debug.Log("Error : place_request() in " + this.gameObject);
            }
        }
        else
        {
            Debug.Log("Status out of range ");
        }
        return false;
    }
    /// <summary>
    /// Ignores face and always lays xSize across and ySize up. The while loop repeats full scans
    /// until a placement succeeds, so at least one free xSize by ySize area must exist for it to
    /// return.
    /// </summary>
    public bool auto_Place(int xSize, int ySize, GameObject actShip)
    {
        bool placed = false;
        while (!placed)
        {
            // i and j range up to 10 - xSize and 10 - ySize; auto_Put takes exclusive max bounds, so
            // the last column and row are tried.
            for (int i = 0; i <= 10 - xSize; i++)
            {
                for (int j = 0; j <= 10 - ySize; j++)
                {
                    // Random.Range(0, 100) yields 0 to 99. At origin (0, 0) a spot is tried with a
                    // 4% chance (96 to 99); at (5, 5) the threshold falls to 90 and the chance
                    // rises to 9%.
                    if (Random.Range(0, 100) > 95 - i * j * 0.2f && auto_Put(i, j, i + xSize, j + ySize, actShip))
                    {
                        placed = true;
                        // Centres the ship over its footprint. With boardLL (-250, -250),
                        // blockLength 50 and a 3 by 1 ship at (2, 4), the position is (-75, -25).
                        // Setting i and j to 10 ends both loops.
                        actShip.GetComponent<RectTransform>().anchoredPosition = new Vector2(boardLL.x + blockLength * i + blockLength * xSize / 2, boardLL.y + blockLength * j + blockLength * ySize / 2);
                        i = 10;
                        j = 10;
                    }
                }
            }
        }
        return true;
    }

    private bool auto_Put(int minX, int minY, int maxX, int maxY, GameObject actShip)
    {
        // The whole half-open range is checked before anything is written, so a failed try leaves
        // shipStore unchanged.
        for (int i = minX; i < maxX; i++)
        {
            for (int j = minY; j < maxY; j++)
            {
                if (shipStore[i, j] != null)
                {
                    return false;
                }
            }
        }
        for (int i = minX; i < maxX; i++)
        {
            for (int j = minY; j < maxY; j++)
            {
                if (shipStore[i, j] == null)
                {
                    shipStore[i, j] = actShip;
                }
            }
        }
        return true;
    }
    /// <summary>
    /// Preview only. When the footprint overruns the far edges, the preview is cleared; when the
    /// point is off the board, the current colours stay as they are.
    /// </summary>
    public void place_able(Vector2 basicVec, int face, int xSize, int ySize)
    {
        int judgeX = 0, judgeY = 0;

        judgeX = (int)Mathf.Floor((basicVec.x - boardLL.x) / blockLength);
        judgeY = (int)Mathf.Floor((basicVec.y - boardLL.y) / blockLength);

        if (judgeX <= 9 && judgeX >= 0 && judgeY <= 9 && judgeY >= 0)
        {
            if (face % 2 == 1)
            {
                if (judgeX + xSize <= 10 && judgeY + ySize <= 10)
                {
                    color_on(judgeX, judgeY, judgeX + xSize - 1, judgeY + ySize - 1);
                }
                else
                {
                    color_reset();
                }
            }
            else if (face % 2 == 0)
            {
                if (judgeX + ySize <= 10 && judgeY + xSize <= 10)
                {
                    color_on(judgeX, judgeY, judgeX + ySize - 1, judgeY + xSize - 1);
                }
                else
                {
                    color_reset();
                }
            }
            else
            {
                Debug.Log("Error : place_able() in " + this.gameObject);
            }
        }
        else
        {
            //Not on the board
        }
    }
    //Mouse Pos,Face of the ship,XSize,YSize,ShipNow
    public void replace_request(Vector2 basicVec, int face, int xSize, int ySize, GameObject actShip)
    {
        // Claims the footprint without checking for other ships and without moving actShip, so
        // cells of any other ship in that range are overwritten.
        int judgeX = 0, judgeY = 0;

        judgeX = (int)Mathf.Floor((basicVec.x - boardLL.x) / blockLength);
        judgeY = (int)Mathf.Floor((basicVec.y - boardLL.y) / blockLength);

        color_reset(); //Reset the color when put

        if (judgeX <= 9 && judgeX >= 0 && judgeY <= 9 && judgeY >= 0)
        {
            if (face % 2 == 1)
            {
                if (judgeX + xSize <= 10 && judgeY + ySize <= 10)
                {
                    replace_ship(judgeX, judgeY, judgeX + xSize - 1, judgeY + ySize - 1, actShip);
                }
            }
            else if (face % 2 == 0)
            {
                if (judgeX + ySize <= 10 && judgeY + xSize <= 10)
                {
                    replace_ship(judgeX, judgeY, judgeX + ySize - 1, judgeY + xSize - 1, actShip);
                }
            }
            else
            {
                Debug.Log("Error : place_request() in " + this.gameObject);
            }
        }
        else
        {
            Debug.Log("Status out of range ");
        }
    }
    //For de-posite ship
    public void reset_request(GameObject actShip)
    {
        // Call this before re-placing the same ship, because the ship_detect overload used by
        // place_ship would otherwise count the ship's own old cells as occupied.
        for (int i = 0; i <= 9; i++)
        {
            for (int j = 0; j <= 9; j++)
            {
                if (shipStore[i, j] == actShip)
                {
                    shipStore[i, j] = null;
                }
            }
        }
    }


    /*	opreation	*/
    /********************/
    public float get_blockLength()
    {
        return blockLength;
    }
    public void color_reset()
    {
        for (int i = 0; i <= 9; i++)
        {
            for (int j = 0; j <= 9; j++)
            {
                if (blockStore[i, j].tag != "Com")
                {
                    blockStore[i, j].GetComponent<UnityEngine.UI.Image>().color = defColor;
                }
            }
        }
    }
    public void save_Board()
    {
        // z gets one entry per ship, so the board may hold no more than shipNum player ships.
        int[] shipD = new int[Self08_GameInformation.shipNum];
        Vector2[] posd = new Vector2[Self08_GameInformation.shipNum];
        int[] faceD = new int[Self08_GameInformation.shipNum];
        int z = 0;
        // Scans row by row. After DestroyImmediate, Unity's == null is true for the ship's other
        // cells, so each ship is recorded once, at its lowest row and leftmost column.
        for (int j = 0; j <= 9; j++)
        {
            for (int i = 0; i <= 9; i++)
            {
                if (shipStore[i, j] != null && shipStore[i, j].tag != "Com")
                {
                    // Reparenting first means the saved anchoredPosition is taken in the board's
                    // frame.
                    shipStore[i,j].transform.SetParent(transform);
                    shipD[z] = shipStore[i, j].GetComponent<Con01_Ship>().get_ID();
                    posd[z] = shipStore[i, j].GetComponent<RectTransform>().anchoredPosition;
                    faceD[z] = shipStore[i, j].GetComponent<Con00_DragShape>().get_Face();
                    z++;
                    DestroyImmediate(shipStore[i, j]);
                }
            }
        }
        GameObject.Find("Data").GetComponent<Self03_Data>().set_ShipData(shipD, posd, faceD);
    }
    /********************/

    /** Private Functions */
    /*	Place Control	*/
    private bool place_ship(int minX, int minY, int maxX, int maxY, Vector2 mousePos, Vector2 catchOff, GameObject actShip)
    {
        // On any clash, both shipStore and the ship stay unchanged and false is returned.
        if (ship_detect(minX, minY, maxX, maxY) == false)
        {
            for (int i = 0; i <= 9; i++)
            {
                for (int j = 0; j <= 9; j++)
                {
                    if (i >= minX && j >= minY && i <= maxX && j <= maxY)
                    {
                        shipStore[i, j] = actShip;
                    }
                }
            }
            // The snap uses the cell under the raw pointer, not the reference point. The ship's
            // position becomes that cell's centre minus catchOff, which keeps the player's grab
            // offset.
            int judgeX = (int)Mathf.Floor((mousePos.x - boardLL.x) / blockLength);
            int judgeY = (int)Mathf.Floor((mousePos.y - boardLL.y) / blockLength);
            actShip.GetComponent<RectTransform>().anchoredPosition = new Vector2(blockLength / 2 + boardLL.x + blockLength * judgeX - catchOff.x, blockLength / 2 + boardLL.y + blockLength * judgeY - catchOff.y);
        }
        else
        {
            return false;
        }
        return true;
    }
    private void replace_ship(int minX, int minY, int maxX, int maxY, GameObject actShip)
    {
        for (int i = 0; i <= 9; i++)
        {
            for (int j = 0; j <= 9; j++)
            {
                if (i >= minX && j >= minY && i <= maxX && j <= maxY)
                {
                    shipStore[i, j] = actShip;
                }
            }
        }
    }

    //For ship moving only
    /*	Color control	*/
    private void color_on(int minX, int minY, int maxX, int maxY)
    {
        // Only the inclusive footprint is tinted: green when it is free, red when any cell is
        // taken. All other non-"Com" blocks go back to white, so only one preview shows at a time.
        if (ship_detect(minX, minY, maxX, maxY) == false)
        {
            for (int i = 0; i <= 9; i++)
            {
                for (int j = 0; j <= 9; j++)
                {
                    if (blockStore[i, j].tag != "Com")
                    { //Only change color for port block

                        if (i >= minX && j >= minY && i <= maxX && j <= maxY)
                        {
                            blockStore[i, j].GetComponent<UnityEngine.UI.Image>().color = rightColor;
                        }
                        else
                        {
                            blockStore[i, j].GetComponent<UnityEngine.UI.Image>().color = defColor;
                        }
                    }
                }
            }
        }
        else
        {
            for (int i = 0; i <= 9; i++)
            {
                for (int j = 0; j <= 9; j++)
                {
                    if (blockStore[i, j].tag != "Com")
                    { //Only change color for port block

                        if (i >= minX && j >= minY && i <= maxX && j <= maxY)
                        {
                            blockStore[i, j].GetComponent<UnityEngine.UI.Image>().color = errorColor;
                        }
                        else
                        {
                            blockStore[i, j].GetComponent<UnityEngine.UI.Image>().color = defColor;
                        }
                    }
                }
            }
        }
    }


    /* Detect function */
    //需求狀態，x1,y1,x2,y2
    private bool ship_detect(int minX, int minY, int maxX, int maxY)
    {
        for (int i = minX; i <= maxX; i++)
        {
            for (int j = minY; j <= maxY; j++)
            {
                // Unity's bool conversion is false for null and for destroyed objects, so cells of
                // destroyed ships read as empty.
                if (shipStore[i, j])
                {
                    return true;
                }
            }
        }
        return false;
    }
    private bool ship_detect(int minX, int minY, int maxX, int maxY, GameObject actShip)
    {
        for (int i = minX; i <= maxX; i++)
        {
            for (int j = minY; j <= maxY; j++)
            {
                if (shipStore[i, j] && shipStore[i, j] != actShip)
                {
                    return true;
                }
            }
        }
        return false;
    }
}

/*
 * Builds an eight-by-eight checkers board of cell and checker objects and answers move questions
 * about it from what those objects report. Start loads prefabs and sprites, then lays out the
 * cells and starting pieces, and Update switches each cell's click collider on or off by
 * occupancy. Every square is found by a name built from its two coordinates, so the 1-based
 * coordinates ranging 1 to 8 shared by cells and checkers are the common key. The shared state is
 * MoveOrder, which says whose turn it is, and ifAtLeastOneCanTake, which WhichCanTake raises and
 * CheckMoves reads to suppress plain steps when a capture exists. Move lists come back as rows of
 * x,y pairs in which 0,0 means "no move".
 */
using UnityEngine;

public class Board : MonoBehaviour
{
    /// <summary>
    /// Filled in Start from the object named AudioController, so a scene without that object makes
    /// Start throw after the board is already built.
    /// </summary>
    public AudioSource AudioSource;
    [SerializeField] public AudioClip click;
    public GameObject Cell;
    public GameObject Checker;
    public Sprite BlackCellSprite;
    public Sprite WhiteCellSprite;
    public Sprite WhiteCheckerSprite;
    public Sprite BlackCheckerSprite;
    /// <summary>
    /// Highlighted variants of the black and white cell sprites; HighlightCells swaps these in and
    /// ResetCellSprites swaps the plain ones back.
    /// </summary>
    public Sprite SBCellSprite;
    public Sprite SWCellSprite;
    /// <summary>
    /// Sprites given to a checker by TransformChecker once it is promoted.
    /// </summary>
    public Sprite W_KingCheckerSprite;
    public Sprite B_KingCheckerSprite;
    /// <summary>
    /// Only read here: SelectChecker resets highlights when it is non-null, but it is never
    /// assigned in this class, so the caller must store the chosen checker in it.
    /// </summary>
    public GameObject SelectedChecker;
    /// <summary>
    /// Public move buffer for callers; IfCanTake declares a local of the same name and so never
    /// writes to this field.
    /// </summary>
    public int [,] CurrentMoves;
    /// <summary>
    /// Set true by WhichCanTake and never set false in this class, so the caller must clear it at
    /// the start of each turn before calling WhichCanTake again.
    /// </summary>
    public bool ifAtLeastOneCanTake;
    /// <summary>
    /// Colour whose turn it is, 'w' or 'b', starting with white; SelectChecker, WhichCanTake and
    /// CheckKingMoves compare against it, but nothing here switches it.
    /// </summary>
    public char MoveOrder = 'w';
    
    // Start is called before the first frame update
    void Start()
    { 
        // The out arguments write straight into the fields, replacing anything assigned in the
        // inspector; this must run before ConstructBoard, which reads the Cell and Checker
        // prefabs.
        FindPrefabs(out Cell, out Checker, out BlackCellSprite, out WhiteCellSprite, out WhiteCheckerSprite, out BlackCheckerSprite,out SBCellSprite, out SWCellSprite, out W_KingCheckerSprite, out B_KingCheckerSprite);
        ConstructBoard();
        // Looked up after the board is built, so the board exists even if this lookup fails.
        AudioSource = GameObject.Find("AudioController").GetComponent<AudioSource>();

    }
    void Update()
    {
        // Runs every frame, costing 64 name lookups per frame, so collider state always follows
        // the current piece positions.
        ManageColliders();
    }
    
    /// <summary>
    /// Loads each asset by its path under a Resources folder; a missing asset leaves its field
    /// null, which shows up later as a missing sprite or a failed GetComponent.
    /// </summary>
    private void FindPrefabs 
        (out GameObject Cell, out GameObject Checker, out Sprite BlackCellSprite, 
            out Sprite WhiteCellSprite, out Sprite WhiteCheckerSprite, out Sprite BlackCheckerSprite, out Sprite SBCellSprite, out Sprite SWCellSprite,
            out Sprite W_KingCheckerSprite, out Sprite B_KingCheckerSprite)
    {
        // The prefab's component is used only to call its creation methods in ConstructBoard.
        Cell = Resources.Load<GameObject>("Prefabs/Cell");
        Checker = Resources.Load<GameObject>("Prefabs/Checker");
        BlackCellSprite = Resources.Load<Sprite>("Sprites/BlackCellSprite");
        WhiteCellSprite = Resources.Load<Sprite>("Sprites/WhiteCellSprite");
        BlackCheckerSprite = Resources.Load<Sprite>("Sprites/BCheckerSprite");
        WhiteCheckerSprite = Resources.Load<Sprite>("Sprites/WCheckerSprite");
        SBCellSprite = Resources.Load<Sprite>("Sprites/SBCellSprite");
        SWCellSprite = Resources.Load<Sprite>("Sprites/SWCellSprite");
        W_KingCheckerSprite = Resources.Load<Sprite>("Sprites/W_OPCheckerSprite");
        B_KingCheckerSprite = Resources.Load<Sprite>("Sprites/B_OPCheckerSprite");
    }
    /// <summary>
    /// Calls the creation methods on the prefab's own components, passing this board, a colour
    /// char, a world position and the grid coordinates; building the actual objects is left to
    /// those methods.
    /// </summary>
    private void ConstructBoard()
    {
        Cell CellComponent = Cell.GetComponent<Cell>();
        Checker CheckerComponent = Checker.GetComponent<Checker>();
        
        // A cell whose coordinate sum is even gets 'b' and an odd one gets 'w', e.g. (1,1) sums to
        // 2 and is 'b' while (2,1) sums to 3 and is 'w'.
        for (int YCoord = 1; YCoord<=8; YCoord++)
        {
            for (int XCoord = 1; XCoord <= 8; XCoord++)
            {
                if ((XCoord+YCoord)%2==0)
                {
                    // Squares are 1.28 world units apart, so (3,2) sits at (3.84, 2.56); z is 0
                    // here and 1 for checkers.
                    CellComponent.CreateCell(this,'b', new Vector3((float)(1.28*XCoord), (float)(1.28*YCoord), 0), XCoord,YCoord);
                }
                else if ((XCoord+YCoord)%2==1)
                {
                    CellComponent.CreateCell(this,'w', new Vector3((float)(1.28*XCoord), (float)(1.28*(YCoord)), 0), XCoord,YCoord);
                }
            }
        }

        // Pieces stand only on even-sum ('b') cells, four per row: rows 1 to 3 give white its 12
        // and rows 6 to 8 give black its 12, leaving rows 4 and 5 empty.
        for (int y = 1; y <= 8; y++)
        {
            for (int x = 1; x <= 8; x++)
            {
                // For example (1,1) sums to 2 and is in row 1, so it gets a white checker; (2,1)
                // sums to 3 and stays empty.
                if ((x+y)%2==0 && y<4)
                {
                    CheckerComponent.CreateChecker(this, 'w', new Vector3((float)(1.28*x), (float)(1.28*y), 1), x, y);
                }
                else if ((x+y)%2==0 && y>5)
                {
                    CheckerComponent.CreateChecker(this, 'b', new Vector3((float)(1.28*x), (float)(1.28*y), 1), x, y);
                }
            }
        }
    }

    /// <summary>
    /// Returns the checker at (x,y) only if its colour matches MoveOrder, otherwise null, so
    /// callers can ignore clicks on the opponent's pieces.
    /// </summary>
    public GameObject SelectChecker(int x, int y)
    {
        if (SelectedChecker!=null)
        {
            // Clears any highlighting left from the previous selection before a new one is made.
            ResetCellSprites();
        }
        GameObject ChosenChecker = GameObject.Find($"{x}{y}Checker");
        // The name lookup assumes a checker stands on (x,y); an empty square gives a null object
        // here and GetComponent on it throws.
        if (ChosenChecker.GetComponent<Checker>().ColorProp==MoveOrder)
        {
            return ChosenChecker;
        }
        else
            return null;
    }
    

    /// <summary>
    /// Finds where a regular piece can go and returns a 4x2 array, one row per diagonal: 0
    /// up-right, 1 down-left, 2 down-right, 3 up-left. A row holds either the target x,y or 0,0 for
    /// none, which is safe because real coordinates start at 1. Forward steps are added only while
    /// ifAtLeastOneCanTake is false, and jumps are added in all four directions, including
    /// backward, whatever that flag says.
    /// </summary>
    public int [,] CheckMoves(GameObject checker)
    {
        // Starts every direction at 0,0 so a direction that finds nothing stays "no move".
        int [,] moves = new int [4,2]
        {
        {0,0},
        {0,0},
        {0,0},
        {0,0},
        };
        
        Checker CheckerComponent = checker.GetComponent<Checker>();
        int x = CheckerComponent.xProp;
        int y = CheckerComponent.yProp;

        // White moves up the board (y+1), so only the two upward diagonals may take a plain step.
        if (CheckerComponent.TypeProp == "Regular" && CheckerComponent.ColorProp == 'w')
        {
            //Up-right
            if (x + 1 >= 1 && x + 1 <= 8 && y + 1 >= 1 && y + 1 <= 8)
            {
                GameObject CellObj = GameObject.Find($"{x + 1}{y + 1}Cell");
                Cell CellComponent = CellObj.GetComponent<Cell>();
                // A plain step is allowed only when no piece of the side to move can capture; e.g.
                // white at (3,3) with (4,4) empty and no forced capture gets row 0 = (4,4).
                if (!CellComponent.isOccupiedProp && !ifAtLeastOneCanTake)
                {
                    moves[0, 0] = x + 1;
                    moves[0, 1] = y + 1;
                }
                else if (CellComponent.isOccupiedProp)
                {
                    GameObject CheckerOnTheCell = CellComponent.CheckerProp;
                    // A jump needs an opposing piece on the adjacent diagonal and a landing square
                    // two steps away still inside 1 to 8; e.g. white at (3,3), black on (4,4) and
                    // (5,5) empty gives row 0 = (5,5).
                    if (CheckerOnTheCell != null && CheckerOnTheCell.GetComponent<Checker>().ColorProp != CheckerComponent.ColorProp && x + 2 >= 1 &&
                        x + 2 <= 8 && y + 2 >= 1 && y + 2 <= 8)
                    {
                        GameObject DestroyingCell = GameObject.Find($"{x + 2}{y + 2}Cell");
                        Cell DestroyingCellComponent = DestroyingCell.GetComponent<Cell>();
                        if (!DestroyingCellComponent.isOccupiedProp)
                        {
                            moves[0, 0] = x + 2;
                            moves[0, 1] = y + 2;
                        }
                        else
                        {
                            // An occupied landing square leaves the row at 0,0, the same as the
                            // value it started with.
                            moves[0, 0] = 0;
                            moves[0, 1] = 0;
                        }
                    }
                }
            }
            //Up-left
            if (x - 1 >= 1 && x - 1 <= 8 && y + 1 >= 1 && y + 1 <= 8)
            {
                GameObject CellObj = GameObject.Find($"{x - 1}{y + 1}Cell");
                Cell CellComponent = CellObj.GetComponent<Cell>();
                if (!CellComponent.isOccupiedProp && !ifAtLeastOneCanTake)
                {
                    moves[3, 0] = x - 1;
                    moves[3, 1] = y + 1;
                }
                else if (CellComponent.isOccupiedProp)
                {
                    GameObject CheckerOnTheCell = CellComponent.CheckerProp;
                    if (CheckerOnTheCell != null && CheckerOnTheCell.GetComponent<Checker>().ColorProp != CheckerComponent.ColorProp && x - 2 >= 1 &&
                        x - 2 <= 8 && y + 2 >= 1 && y + 2 <= 8)
                    {
                        GameObject DestroyingCell = GameObject.Find($"{x - 2}{y + 2}Cell");
                        Cell DestroyingCellComponent = DestroyingCell.GetComponent<Cell>();
                        if (!DestroyingCellComponent.isOccupiedProp)
                        {
                            moves[3, 0] = x - 2;
                            moves[3, 1] = y + 2;
                        }
                        else
                        {
                            moves[3, 0] = 0;
                            moves[3, 1] = 0;
                        }
                    }
                }
            }
            //Down-left
            if (x - 1 >= 1 && x - 1 <= 8 && y - 1 >= 1 && y - 1 <= 8)
            {
                GameObject CellObj = GameObject.Find($"{x - 1}{y - 1}Cell");
                Cell CellComponent = CellObj.GetComponent<Cell>();
                // Backward diagonals never allow a plain step for a regular piece; they are
                // checked only for a jump over an opposing piece.
                if (CellComponent.isOccupiedProp)
                {
                    GameObject CheckerOnTheCell = CellComponent.CheckerProp;
                    if (CheckerOnTheCell != null && CheckerOnTheCell.GetComponent<Checker>().ColorProp != CheckerComponent.ColorProp && x - 2 >= 1 && x - 2 <= 8 &&
                        y - 2 >= 1 && y - 2 <= 8)
                    {
                        GameObject DestroyingCellObject = GameObject.Find($"{x - 2}{y - 2}Cell");
                        Cell DestroyingCellObjectComponent = DestroyingCellObject.GetComponent<Cell>();
                        if (!DestroyingCellObjectComponent.isOccupiedProp)
                        {
                            
                            moves[1, 0] = x - 2;
                            moves[1, 1] = y - 2;
                        }
                        else
                        {
                            moves[1, 0] = 0;
                            moves[1, 1] = 0;
                        }
                    }
                }
            }

            //Down-right
            if (x + 1 >= 1 && x + 1 <= 8 && y - 1 >= 1 && y - 1 <= 8)
            {
                GameObject CellObj = GameObject.Find($"{x + 1}{y - 1}Cell");
                Cell CellComponent = CellObj.GetComponent<Cell>();
                if (CellComponent.isOccupiedProp)
                {
                    GameObject CheckerOnTheCell = CellComponent.CheckerProp;
                    if (CheckerOnTheCell != null && CheckerOnTheCell.GetComponent<Checker>().ColorProp != CheckerComponent.ColorProp && x + 2 >= 1 && x + 2 <= 8 &&
                        y - 2 >= 1 && y - 2 <= 8)
                    {
                        GameObject DestroyingCellObject = GameObject.Find($"{x + 2}{y - 2}Cell");
                        Cell DestroyingCellObjectComponent = DestroyingCellObject.GetComponent<Cell>();
                        if (!DestroyingCellObjectComponent.isOccupiedProp)
                        {
                            moves[2, 0] = x + 2;
                            moves[2, 1] = y - 2;
                        }
                        else
                        {
                            moves[2, 0] = 0;
                            moves[2, 1] = 0;
                        }
                    }
                }
            }
        }
        // Black mirrors white: it moves down the board (y-1), so only the downward diagonals allow
        // plain steps, and the upward ones allow jumps only.
        if (CheckerComponent.TypeProp == "Regular" && CheckerComponent.ColorProp == 'b')
        {
            //Down-left
            if (x - 1 >= 1 && x - 1 <= 8 && y - 1 >= 1 && y - 1 <= 8)
            {
                GameObject CellObj = GameObject.Find($"{x - 1}{y - 1}Cell");
                Cell CellComponent = CellObj.GetComponent<Cell>();
                // For example black at (4,6) with (3,5) empty and no forced capture gets row 1 =
                // (3,5).
                if (!CellComponent.isOccupiedProp && !ifAtLeastOneCanTake)
                {
                    moves[1, 0] = x - 1;
                    moves[1, 1] = y - 1;
                }
                else if (CellComponent.isOccupiedProp)
                {
                    GameObject CheckerOnTheCell = CellComponent.CheckerProp;
                    if (CheckerOnTheCell != null && CheckerOnTheCell.GetComponent<Checker>().ColorProp != CheckerComponent.ColorProp && x - 2 >= 1 &&
                        x - 2 <= 8 && y - 2 >= 1 && y - 2 <= 8)
                    {
                        GameObject DestroyingCell = GameObject.Find($"{x - 2}{y - 2}Cell");
                        Cell DestroyingCellComponent = DestroyingCell.GetComponent<Cell>();
                        if (!DestroyingCellComponent.isOccupiedProp)
                        {
                            moves[1, 0] = x - 2;
                            moves[1, 1] = y - 2;
                        }
                        else
                        {
                            moves[1, 0] = 0;
                            moves[1, 1] = 0;
                        }
                    }
                }
            }
            //Down-right
            if (x + 1 >= 1 && x + 1 <= 8 && y - 1 >= 1 && y - 1 <= 8)
            {
                GameObject CellObj = GameObject.Find($"{x + 1}{y - 1}Cell");
                Cell CellComponent = CellObj.GetComponent<Cell>();
                if (!CellComponent.isOccupiedProp && !ifAtLeastOneCanTake)
                {
                    moves[2, 0] = x + 1;
                    moves[2, 1] = y - 1;
                }
                else if (CellComponent.isOccupiedProp)
                {
                    GameObject CheckerOnTheCell = CellComponent.CheckerProp;
                    if (CheckerOnTheCell != null && CheckerOnTheCell.GetComponent<Checker>().ColorProp != CheckerComponent.ColorProp && x + 2 >= 1 &&
                        x + 2 <= 8 && y - 2 >= 1 && y - 2 <= 8)
                    {
                        GameObject DestroyingCell = GameObject.Find($"{x + 2}{y - 2}Cell");
                        Cell DestroyingCellComponent = DestroyingCell.GetComponent<Cell>();
                        if (!DestroyingCellComponent.isOccupiedProp)
                        {
                            moves[2, 0] = x + 2;
                            moves[2, 1] = y - 2;
                        }
                        else
                        {
                            moves[2, 0] = 0;
                            moves[2, 1] = 0;
                        }
                    }
                }
            }
            //Up-Right
            if (x + 1 >= 1 && x + 1 <= 8 && y + 1 >= 1 && y + 1 <= 8)
            {
                GameObject CellObj = GameObject.Find($"{x + 1}{y + 1}Cell");
                Cell CellComponent = CellObj.GetComponent<Cell>();
                // A backward jump for black; e.g. black at (4,4), white on (5,5) and (6,6) empty
                // gives row 0 = (6,6).
                if (CellComponent.isOccupiedProp)
                {
                    GameObject CheckerOnTheCell = CellComponent.CheckerProp;
                    if (CheckerOnTheCell != null && CheckerOnTheCell.GetComponent<Checker>().ColorProp != CheckerComponent.ColorProp && x + 2 >= 1 && x + 2 <= 8 &&
                        y + 2 >= 1 && y + 2 <= 8)
                    {
                        GameObject DestroyingCellObject = GameObject.Find($"{x + 2}{y + 2}Cell");
                        Cell DestroyingCellObjectComponent = DestroyingCellObject.GetComponent<Cell>();
                        if (!DestroyingCellObjectComponent.isOccupiedProp)
                            {
                                moves[0, 0] = x + 2;
                                moves[0, 1] = y + 2;
                            }
                            else
                            {
                                moves[0, 0] = 0;
                                moves[0, 1] = 0;
                            }
                    }
                }
            }

            //Up-left
            if (x - 1 >= 1 && x - 1 <= 8 && y + 1 >= 1 && y + 1 <= 8)
            {
                GameObject CellObj = GameObject.Find($"{x - 1}{y + 1}Cell");
                Cell CellComponent = CellObj.GetComponent<Cell>();
                if (CellComponent.isOccupiedProp)
                {
                    GameObject CheckerOnTheCell = CellComponent.CheckerProp;
                    if (CheckerOnTheCell != null && CheckerOnTheCell.GetComponent<Checker>().ColorProp != CheckerComponent.ColorProp && x - 2 >= 1 && x - 2 <= 8 &&
                        y + 2 >= 1 && y + 2 <= 8)
                    {
                        GameObject DestroyingCellObject = GameObject.Find($"{x - 2}{y + 2}Cell");
                        Cell DestroyingCellObjectComponent = DestroyingCellObject.GetComponent<Cell>();
                        if (!DestroyingCellObjectComponent.isOccupiedProp)
                        {
                            moves[3, 0] = x - 2;
                            moves[3, 1] = y + 2;
                        }
                        else
                        {
                            moves[3, 0] = 0;
                            moves[3, 1] = 0;
                        }
                    }
                }
            }
        }
        // Diagnostic output only; the returned array does not depend on it.
        Debug.Log($"This x:{CheckerComponent.xProp} y:{CheckerComponent.yProp}");
        for (int index =0; index<4;index++)
        {
            Debug.Log($"Possible move: {moves[index,0]}  {moves[index, 1]}");
        }
        Debug.Log($"if at least one can take"+ifAtLeastOneCanTake);
         // Checkers whose type is not "Regular", including kings, skip both branches and get all
         // four rows as 0,0; kings use CheckKingMoves instead.
         return moves;
    }
    /// <summary>
    /// Accepts any move array with x in column 0 and y in column 1, so it serves the 4-row output
    /// of CheckMoves and the 13-row Moves of CheckKingMoves alike.
    /// </summary>
    public void HighlightCells(int[,] moves)
    {
        for (int counter = 0; counter<moves.GetLength(0);counter++)
            {
                int x1 = moves[counter, 0];
                int y1 = moves[counter, 1];
                // Rows with a zero coordinate are empty slots and are skipped; the rest get the
                // highlighted sprite that matches the cell's own colour.
                if (x1 != 0 && y1 !=0)
                {
                    GameObject CellObject = GameObject.Find($"{x1}{y1}Cell");
                    Cell CellComponent = CellObject.GetComponent<Cell>();
                    var SCellRenderer = CellObject.GetComponent<SpriteRenderer>();
                    if (CellComponent.ColorProp=='w')
                    {
                        SCellRenderer.sprite = SWCellSprite;
                    }
                    else if (CellComponent.ColorProp=='b')
                    {
                        SCellRenderer.sprite = SBCellSprite;
                    }
                }
            }
    }
    /// <summary>
    /// Restores the plain sprite on all 64 cells, undoing any highlighting regardless of which
    /// cells it touched.
    /// </summary>
    public void ResetCellSprites()
    {
        for (int YCoord = 1; YCoord <= 8; YCoord++)
        {
            for (int XCoord = 1; XCoord <= 8; XCoord++)
            {
                GameObject CellObject = GameObject.Find($"{XCoord}{YCoord}Cell");
                Cell CellComponent = CellObject.GetComponent<Cell>();
                var CellRenderer = CellObject.GetComponent<SpriteRenderer>();
                if (CellComponent.ColorProp=='w')
                {
                    CellRenderer.sprite = WhiteCellSprite;
                }
                else if (CellComponent.ColorProp=='b')
                {
                    CellRenderer.sprite = BlackCellSprite;
                }
            }
        }

    }
    /// <summary>
    /// An occupied cell has its collider turned off, so a click on that square reaches the checker;
    /// an empty cell has it on, so it can be clicked as a move target.
    /// </summary>
    private void ManageColliders()
    {
        for (int YCoord = 1; YCoord <= 8; YCoord++)
        {
            for (int XCoord = 1; XCoord <= 8; XCoord++)
            {
                GameObject CellObject = GameObject.Find($"{XCoord}{YCoord}Cell");
                Cell CellComponent = CellObject.GetComponent<Cell>();
                var CellCollider = CellObject.GetComponent<BoxCollider2D>();
                // Tests whether the cell holds a checker object, not isOccupiedProp, so the two
                // must be kept in step by whatever moves pieces.
                if (CellComponent.CheckerProp!=null)
                {
                    CellCollider.enabled=false;
                }
                else
                {
                    CellCollider.enabled=true;
                }
            }
        }
    }

    /// <summary>
    /// Scans every square for pieces of the side to move and raises ifAtLeastOneCanTake if any of
    /// them can capture. Because IfCanTake also writes each piece's CanTakeProp, the call marks
    /// individually which pieces are able to take.
    /// </summary>
    public void WhichCanTake()
    {
        for (int Ycoord = 1; Ycoord<=8; Ycoord++)
        {
            for (int Xcoord = 1; Xcoord <= 8; Xcoord++)
            {
                GameObject CheckerObject = GameObject.Find($"{Xcoord}{Ycoord}Checker");
                if (CheckerObject != null && CheckerObject.GetComponent<Checker>().ColorProp == MoveOrder)
                {
                    if (IfCanTake(CheckerObject))
                    {
                        // Only ever sets the flag to true; with no capture available it keeps
                        // whatever value it already had.
                        ifAtLeastOneCanTake = true;
                    }
                }
            }
        }
    }
    /// <summary>
    /// Reports whether one checker has a capture available and stores the answer in its
    /// CanTakeProp. Returns false for null and for any type other than "Regular" or "King", and in
    /// that last case leaves CanTakeProp unchanged.
    /// </summary>
    public bool IfCanTake(GameObject checker)
    {
        bool ifCanTake = false;
        if (checker == null)
        {
            return false;
        }
        var CheckerComponent = checker.GetComponent<Checker>();
        if (CheckerComponent.TypeProp == "Regular")
        {
            int x = CheckerComponent.xProp;
            int y = CheckerComponent.yProp;
            // CheckMoves lists jumps whatever ifAtLeastOneCanTake says, so capture detection works
            // even after the flag has been raised earlier in the same scan.
            int[,] CurrentMoves = CheckMoves(checker);
            for (int counter = 0; counter < CurrentMoves.GetLength(0); counter++)
            {
                if (CurrentMoves[counter, 0] > 0 && CurrentMoves[counter, 1] > 0)
                {
                    // Plain steps differ by 1 on each axis and jumps by 2, so this tells them
                    // apart; e.g. a piece at (3,3) with entry (5,5) gives |5-3| = 2 on both axes,
                    // a capture.
                    if (Mathf.Abs(CurrentMoves[counter, 0] - x) == 2 && Mathf.Abs(CurrentMoves[counter, 1] - y) == 2)
                    {
                        ifCanTake = true;
                    }
                }
            }
            // Also set to false when nothing is found, which clears a stale true from an earlier
            // turn for this piece.
            CheckerComponent.CanTakeProp = ifCanTake;
            return ifCanTake;
        }
        else if (CheckerComponent.TypeProp == "King")
        {
            // For a king, any non-zero row of DestroyingMoves means at least one diagonal ends in
            // a capture.
            CheckKingMoves(checker, out int[,] CheckerCoordsToDestroy, out int [,] DestroyingMoves);
            for (int counter = 0; counter < DestroyingMoves.GetLength(0); counter++)
            {
                if (DestroyingMoves[counter, 0] > 0 && DestroyingMoves[counter, 1] > 0)
                {
                    ifCanTake = true;
                }
            }
            CheckerComponent.CanTakeProp = ifCanTake;
            return ifCanTake;
        }
        // Reached for unknown types only.
        return false;
    }
    /// <summary>
    /// Clears CanTakeProp on every checker of both colours; ResetCanTake, WhichCanTake and
    /// CheckKingMoves all read or write that flag, so it should be cleared before a fresh
    /// WhichCanTake scan.
    /// </summary>
    public void ResetCanTake()
    {
        for (int Ycoord = 1; Ycoord <= 8; Ycoord++)
        {
            for (int Xcoord = 1; Xcoord <= 8; Xcoord++)
            {
                GameObject CheckerObject = GameObject.Find($"{Xcoord}{Ycoord}Checker");
                if (CheckerObject != null)
                {
                    CheckerObject.GetComponent<Checker>().CanTakeProp = false;
                }
            }
        }
    }

    /// <summary>
    /// Promotes a checker that has reached the far row: y=8 for white, y=1 for black, setting its
    /// type to "King" and giving it the king sprite. Null is ignored, and calling it again on a
    /// king only sets the same values again.
    /// </summary>
    public void TransformChecker(GameObject checker)
    {
        if (checker != null)
        {
            var CheckerComponent = checker.GetComponent<Checker>();
            // Uses the checker's stored coordinates, so it must be called after those have been
            // updated for the move just made.
            if (CheckerComponent.ColorProp == 'w' && CheckerComponent.yProp == 8)
            {
                CheckerComponent.TypeProp = "King";
                CheckerComponent.GetComponent<SpriteRenderer>().sprite = W_KingCheckerSprite;
            }
            else if (CheckerComponent.ColorProp == 'b' && CheckerComponent.yProp == 1)
            {
                CheckerComponent.TypeProp = "King";
                CheckerComponent.GetComponent<SpriteRenderer>().sprite = B_KingCheckerSprite;
            }
        }
    }

    /// <summary>
    /// Walks all four diagonals from a king's square and returns every reachable square in Moves,
    /// filling rows in order with 0,0 after the last one. The out arrays give one row per diagonal:
    /// 0 up-right, 1 up-left, 2 down-right, 3 down-left, holding the landing square of a capture
    /// and the square of the piece it takes. With a null checker the returned array and both out
    /// arrays are null.
    /// </summary>
    public int[,] CheckKingMoves(GameObject checker, out int[,] CheckerCoordsToDestroy, out int[,] DestroyingMoves)
    {
        if (checker !=null)
        {
            // Each diagonal can record at most one capture, so one row per direction is enough; an
            // untouched row stays 0,0.
            CheckerCoordsToDestroy = new int[4,2]
            {
                {0,0},
                {0,0},
                {0,0},
                {0,0},
            };
            DestroyingMoves = new int[4,2]
            {
                {0,0},
                {0,0},
                {0,0},
                {0,0},
            };
            var CheckerComponent = checker.GetComponent<Checker>();
            int x = CheckerComponent.xProp;
            int y = CheckerComponent.yProp;
            // Thirteen is the largest total of diagonal squares on an 8x8 board; from (4,4) the
            // rays hold 4+3+3+3 = 13. A capture landing always lies on a square of its own ray, so
            // indexOfMove can never pass the array's end.
            int[,] Moves = new int[13,2];
                int indexOfMove =0;
                int a = x+1;
                int b = y+1;
                // Up-right ray: moves one square diagonally per pass until it leaves the board or
                // is stopped by an occupied square.
                while (a<=8 && b<=8)
                {
                    GameObject CellObj = GameObject.Find($"{a}{b}Cell");
                    if (CellObj !=null)
                    {
                        Cell CellComponent =  CellObj.GetComponent<Cell>();
                        // When this king is already flagged as able to take, empty squares are
                        // passed over without being listed, so Moves then holds only capture
                        // landings.
                        if (!CellComponent.isOccupiedProp && !CheckerComponent.CanTakeProp)
                        {
                            Moves[indexOfMove,0] = a;
                            Moves[indexOfMove,1] = b;
                            indexOfMove++;
                            a+=1;
                            b+=1;
                        }
                        else if (!CellComponent.isOccupiedProp && CheckerComponent.CanTakeProp)
                        {
                            a += 1;
                            b += 1;
                        }


                        // After stepping past an empty cell, CellComponent still refers to that
                        // empty cell, so this only fires when the current square is occupied and
                        // a,b were not advanced.
                        if (CellComponent.isOccupiedProp)
                        {
                            // The blocking piece is compared with MoveOrder, not with this king's
                            // colour, so the result is only meaningful when the king belongs to
                            // the side to move.
                            if (CellComponent.CheckerProp.GetComponent<Checker>().ColorProp != MoveOrder)
                            {
                                // A capture is possible only onto the single square directly
                                // beyond the blocking piece.
                                GameObject DestroyingCell = GameObject.Find($"{a + 1}{b + 1}Cell");
                                // Covers a landing name that finds no cell object, such as one
                                // past the board edge.
                                if (DestroyingCell !=null)
                                {
                                    if (!DestroyingCell.GetComponent<Cell>().isOccupiedProp)
                                    {
                                        Moves[indexOfMove, 0] = a + 1;
                                        Moves[indexOfMove, 1] = b + 1;
                                        indexOfMove++;
                                        // Records both where the king lands and which piece it
                                        // takes, so the caller can remove the piece at
                                        // CheckerCoordsToDestroy row 0.
                                        DestroyingMoves[0, 0] = a + 1;
                                        DestroyingMoves[0, 1] = b + 1;
                                        CheckerCoordsToDestroy[0, 0] = a;
                                        CheckerCoordsToDestroy[0, 1] = b;
                                        // Any occupied square ends the ray; a and b are pushed
                                        // outside the loop bounds so the while condition fails,
                                        // which also means no second capture is searched for
                                        // further along.
                                        a = 9;
                                        b = 9;
                                    }
                                    else
                                    {
                                        a = 9;
                                        b = 9;
                                    }
                                }
                                else
                                {
                                    a = 9;
                                    b = 9;
                                }
                            }
                            else
                            {
                                a = 9;
                                b = 9;
                            }
                        }
                    }
                }
                // Up-left ray: the same walk as above with x falling and y rising, written to row
                // 1 of the out arrays.
                a = x - 1;
                b = y + 1;
                while (a >= 1 && b <= 8 )
                {
                    GameObject CellObj = GameObject.Find($"{a}{b}Cell");
                    if (CellObj != null)
                    {
                        Cell CellComponent = CellObj.GetComponent<Cell>();
                        if (!CellComponent.isOccupiedProp && !CheckerComponent.CanTakeProp)
                        {
                            Moves[indexOfMove, 0] = a;
                            Moves[indexOfMove, 1] = b;
                            indexOfMove++;
                            a-=1;
                            b+=1;
                        }
                        else if (!CellComponent.isOccupiedProp && CheckerComponent.CanTakeProp)
                        {
                            a -= 1;
                            b += 1;
                        }


                        if (CellComponent.isOccupiedProp)
                        {
                            if (CellComponent.CheckerProp.GetComponent<Checker>().ColorProp != MoveOrder)
                            {
                                GameObject DestroyingCell = GameObject.Find($"{a - 1}{b + 1}Cell");
                                if (DestroyingCell !=null)
                                {
                                    if (!DestroyingCell.GetComponent<Cell>().isOccupiedProp)
                                    {
                                        Moves[indexOfMove, 0] = a - 1;
                                        Moves[indexOfMove, 1] = b + 1;
                                        indexOfMove++;
                                        DestroyingMoves[1, 0] = a - 1;
                                        DestroyingMoves[1, 1] = b + 1;
                                        CheckerCoordsToDestroy[1, 0] = a;
                                        CheckerCoordsToDestroy[1, 1] = b;
                                        // Setting a to 0 and b to 9 breaks both parts of this
                                        // loop's condition (a >= 1, b <= 8).
                                        a = 0;
                                        b = 9;
                                    }
                                    else
                                    {
                                        a = 0;
                                        b = 9;
                                    }
                                }
                                else
                                {
                                    a = 0;
                                    b = 9;
                                }
                            }
                            else
                            {
                                a = 0;
                                b =9;
                            }
                        }
                    }
                }
                // Down-right ray: x rising and y falling, written to row 2 of the out arrays; it
                // stops by setting a to 9 and b to 0.
                a = x+1;
                b = y -1;
                while (a <= 8 && b >=1 )
                {
                    GameObject CellObj = GameObject.Find($"{a}{b}Cell");
                    if (CellObj != null)
                    {
                        Cell CellComponent = CellObj.GetComponent<Cell>();
                        if (!CellComponent.isOccupiedProp && !CheckerComponent.CanTakeProp)
                        {
                            Moves[indexOfMove, 0] = a;
                            Moves[indexOfMove, 1] = b;
                            indexOfMove++;
                            a+=1;
                            b-=1;
                        }
                        else if (!CellComponent.isOccupiedProp && CheckerComponent.CanTakeProp)
                        {
                            a += 1;
                            b -= 1;
                        }


                        if (CellComponent.isOccupiedProp)
                        {
                            if (CellComponent.CheckerProp.GetComponent<Checker>().ColorProp != MoveOrder)
                            {
                                GameObject DestroyingCell = GameObject.Find($"{a + 1}{b - 1}Cell");
                                if (DestroyingCell !=null)
                                {
                                    if (!DestroyingCell.GetComponent<Cell>().isOccupiedProp)
                                    {
                                        Moves[indexOfMove, 0] = a + 1;
                                        Moves[indexOfMove, 1] = b - 1;
                                        indexOfMove++;
                                        DestroyingMoves[2, 0] = a + 1;
                                        DestroyingMoves[2, 1] = b - 1;
                                        CheckerCoordsToDestroy[2, 0] = a;
                                        CheckerCoordsToDestroy[2, 1] = b;
                                        a = 9;
                                        b = 0;
                                    }
                                    else
                                    {
                                        a = 9;
                                        b = 0;
                                    }
                                }
                                else
                                {
                                    a = 9;
                                    b = 0;
                                }
                            }
                            else
                            {
                                a = 9;
                                b = 0;
                            }
                        }
                    }
                }
                // Down-left ray: both coordinates falling, written to row 3 of the out arrays; it
                // stops by setting both to 0.
                a = x-1;
                b = y-1;
                while (a >= 1 && b >= 1)
                {
                    GameObject CellObj = GameObject.Find($"{a}{b}Cell");
                    if (CellObj != null)
                    {
                        Cell CellComponent = CellObj.GetComponent<Cell>();
                        if (!CellComponent.isOccupiedProp && !CheckerComponent.CanTakeProp)
                        {
                            Moves[indexOfMove, 0] = a;
                            Moves[indexOfMove, 1] = b;
                            indexOfMove++;
                            a-=1;
                            b-=1;
                        }
                        else if (!CellComponent.isOccupiedProp && CheckerComponent.CanTakeProp)
                        {
                            a -= 1;
                            b -= 1;
                        }


                        if (CellComponent.isOccupiedProp)
                        {
                            if (CellComponent.CheckerProp.GetComponent<Checker>().ColorProp != MoveOrder)
                            {
                                GameObject DestroyingCell = GameObject.Find($"{a - 1}{b - 1}Cell");
                                if (DestroyingCell !=null)
                                {
                                    if (!DestroyingCell.GetComponent<Cell>().isOccupiedProp)
                                    {
                                        Moves[indexOfMove, 0] = a - 1;
                                        Moves[indexOfMove, 1] = b - 1;
                                        indexOfMove++;
                                        DestroyingMoves[3, 0] = a - 1;
                                        DestroyingMoves[3, 1] = b - 1;
                                        CheckerCoordsToDestroy[3, 0] = a;
                                        CheckerCoordsToDestroy[3, 1] = b;
                                        a = 0;
                                        b = 0;
                                    }
                                    else
                                    {
                                        a = 0;
                                        b = 0;
                                    }
                                }
                                else
                                {
                                    a = 0;
                                    b = 0;
                                }
                            }
                            else
                            {
                                a = 0;
                                b = 0;
                            }
                        }
                    }
                }

                // Diagnostic output of all thirteen slots and the four capture rows; the results
                // do not depend on it.
                for (int index = 0; index < Moves.GetLength(0); index++)
                {
                    Debug.Log($"King moves: x:{Moves[index,0]} y:{Moves[index,1]}");
                }
                for (int index = 0; index < DestroyingMoves.GetLength(0); index++)
                {
                    Debug.Log($"Destroying move: x:{DestroyingMoves[index,0]} y:{DestroyingMoves[index,1]}");
                    Debug.Log($"Destroyed checker: x:{CheckerCoordsToDestroy[index,0]} y:{CheckerCoordsToDestroy[index,1]}");
                }

                return Moves;
        }
        else
        {
            // The out parameters must be assigned on every path, so they are set to null alongside
            // the null return.
            CheckerCoordsToDestroy = null;
            DestroyingMoves = null;
            return null;
        }
    }

    
}

/*
 * Each cell is a clone of a prefab that knows its square and colour. A click on a cell finishes a
 * move that Checker.OnMouseDown started, by checking this square against the moves stored on
 * Board. It removes any checker jumped over, moves the selected one here, and then lets Board
 * crown it, clear the highlights, pass the turn and recount which checkers must take.
 */
using UnityEngine;

public class Cell : MonoBehaviour
{
    private Board Board;
    private int X;
    private int Y;
    public char ColorProp { get; set; }
    public bool isOccupiedProp { get; set; }
    public GameObject CheckerProp { get; set; }

    /// <summary>
    /// Sets up the clone, not the prefab this is called on. Any colour other than 'w' gets the dark
    /// sprite.
    /// </summary>
    public void CreateCell(Board board, char color, Vector3 position, int x, int y)
    {
        GameObject CellObject = Instantiate(gameObject);
        CellObject.name = $"{x}{y}Cell";
        CellObject.transform.position = position;
        CellObject.GetComponent<SpriteRenderer>().sprite = color == 'w' ? board.WhiteCellSprite : board.BlackCellSprite;
        Cell CellComponent = CellObject.GetComponent<Cell>();
        CellComponent.Board = board;
        CellComponent.ColorProp = color;
        CellComponent.X = x;
        CellComponent.Y = y;
    }

    // A click on an empty cell moves the selected checker here if this is one of its moves
    void OnMouseDown()
    {
        GameObject SelectedChecker = Board.SelectedChecker;
        // A click with nothing selected, or on a square that is not among the stored moves,
        // changes nothing.
        if (SelectedChecker == null || IndexIn(Board.CurrentMoves) < 0)
        {
            return;
        }
        Checker CheckerComponent = SelectedChecker.GetComponent<Checker>();
        int OldX = CheckerComponent.xProp;
        int OldY = CheckerComponent.yProp;
        if (CheckerComponent.TypeProp == "King")
        {
            // King captures are worked out again here, since the stored moves don't say which
            // square captures or which checker it passes.
            Board.CheckKingMoves(SelectedChecker, out int[,] CheckerCoordsToDestroy, out int[,] DestroyingMoves);
            int index = IndexIn(DestroyingMoves);
            if (index >= 0)
            {
                Destroy(Free(CheckerCoordsToDestroy[index, 0], CheckerCoordsToDestroy[index, 1]));
            }
        }
        else if (Mathf.Abs(X - OldX) == 2)
        {
            // A plain checker moving two columns has jumped: from 3,3 to 5,5 the taken checker
            // stands on 4,4.
            Destroy(Free((X + OldX) / 2, (Y + OldY) / 2));
        }
        Free(OldX, OldY);
        CheckerComponent.PutOn(X, Y, new Vector3(transform.position.x, transform.position.y, 1));

        Board.AudioSource.PlayOneShot(Board.click, 1);
        Board.TransformChecker(SelectedChecker);
        Board.ResetCellSprites();
        Board.SelectedChecker = null;
        Board.MoveOrder = Board.MoveOrder == 'w' ? 'b' : 'w';
        Board.ResetCanTake();
        Board.ifAtLeastOneCanTake = false;
        Board.WhichCanTake();
    }

    /// <summary>
    /// Gives the row of this cell's square in a move table, taking the first match. It gives -1
    /// when the square is absent or the table is empty.
    /// </summary>
    private int IndexIn(int[,] moves)
    {
        for (int index = 0; index < moves.GetLength(0); index++)
        {
            if (moves[index, 0] == X && moves[index, 1] == Y)
            {
                return index;
            }
        }
        return -1;
    }

    // Takes the checker off the cell of square x y and gives it
    private static GameObject Free(int x, int y)
    {
        Cell CellComponent = GameObject.Find($"{x}{y}Cell").GetComponent<Cell>();
        GameObject CheckerObject = CellComponent.CheckerProp;
        CellComponent.isOccupiedProp = false;
        CellComponent.CheckerProp = null;
        return CheckerObject;
    }
}

/*
 * Each checker is a clone of a prefab that keeps its colour, square and kind in step with the cell
 * it stands on. Clicking a checker asks Board to select it and stores its moves for
 * Cell.OnMouseDown to check.
 */
using UnityEngine;

public class Checker : MonoBehaviour
{
    private Board Board;
    public char ColorProp { get; set; }
    public int xProp { get; set; }
    public int yProp { get; set; }
    public string TypeProp { get; set; } = "Regular";
    public bool CanTakeProp { get; set; }

    public void CreateChecker(Board board, char color, Vector3 position, int x, int y)
    {
        GameObject CheckerObject = Instantiate(gameObject);
        CheckerObject.GetComponent<SpriteRenderer>().sprite = color == 'w' ? board.WhiteCheckerSprite : board.BlackCheckerSprite;
        Checker CheckerComponent = CheckerObject.GetComponent<Checker>();
        CheckerComponent.Board = board;
        CheckerComponent.ColorProp = color;
        CheckerComponent.PutOn(x, y, position);
    }

    // Stands the checker on the cell of square x y
    public void PutOn(int x, int y, Vector3 position)
    {
        xProp = x;
        yProp = y;
        // The name carries the square, so name lookups such as GameObject.Find("44Checker") find
        // the checker after it moves.
        gameObject.name = $"{x}{y}Checker";
        transform.position = position;
        Cell CellComponent = GameObject.Find($"{x}{y}Cell").GetComponent<Cell>();
        CellComponent.isOccupiedProp = true;
        CellComponent.CheckerProp = gameObject;
    }

    // A click on a checker of the side to move selects it and highlights its moves
    void OnMouseDown()
    {
        // SelectChecker gives null for a checker of the side not to move, so no moves are stored
        // or highlighted.
        Board.SelectedChecker = Board.SelectChecker(xProp, yProp);
        if (Board.SelectedChecker != null)
        {
            Board.CurrentMoves = TypeProp == "King" ? Board.CheckKingMoves(gameObject, out _, out _) : Board.CheckMoves(gameObject);
            Board.HighlightCells(Board.CurrentMoves);
        }
    }
}

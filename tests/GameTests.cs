/*
 * Every test rebuilds the example's scene with Program.LoadScene, since the scene lives in static
 * state shared by all tests. It then types squares through Program.Input and reads the result from
 * Program.DrawBoard, from named objects or from the printed clip names. SetUp replaces the opening
 * position with a few chosen checkers.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// Each test loads the example's scene from an empty one and plays it by typed lines, as a player does
public class GameTests
{
    /// <summary>
    /// Looked up again on each use, because every LoadScene destroys the old Board and makes a new
    /// one.
    /// </summary>
    private static Board Board => GameObject.Find("Board").GetComponent<Board>();

    // The drawn row y, without its trailing blanks
    private static string Row(int y) => Program.DrawBoard().Split('\n')[8 - y].TrimEnd();

    /// <summary>
    /// Captures what the inputs print, such as the clip names that PlayOneShot writes, then
    /// restores the console.
    /// </summary>
    private static string Output(params string[] lines)
    {
        TextWriter standard = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        foreach (string line in lines)
        {
            Program.Input(line);
        }
        Console.SetOut(standard);
        return output.ToString().Trim();
    }

    // Only the given checkers stand on the board, white to move
    private static void SetUp(params (char color, int x, int y)[] checkers)
    {
        // Every checker is destroyed and unlinked from its cell, so that only the listed ones
        // remain.
        foreach (Cell cell in UnityEngine.Object.FindObjectsOfType<Cell>())
        {
            if (cell.CheckerProp != null)
            {
                UnityEngine.Object.Destroy(cell.CheckerProp);
                cell.CheckerProp = null;
                cell.isOccupiedProp = false;
            }
        }
        Checker prefab = Resources.Load<GameObject>("Prefabs/Checker").GetComponent<Checker>();
        foreach ((char color, int x, int y) in checkers)
        {
            prefab.CreateChecker(Board, color, new Vector3(1.28f * x, 1.28f * y, 1), x, y);
        }
        // An empty line is neither a square nor the button, so it only runs one frame over the new
        // position.
        Program.Input("");
    }

    [Fact]
    public void StartBuildsTheBoardWithTheCheckersOnTheDarkSquaresOfTheirThreeRows()
    {
        Program.LoadScene();
        for (int y = 1; y <= 8; y++)
        {
            for (int x = 1; x <= 8; x++)
            {
                // Dark squares have an even x + y, so 1,1 is dark and 2,1 is light. White starts
                // on rows 1 to 3 and black on rows 6 to 8.
                bool dark = (x + y) % 2 == 0;
                char color = !dark ? ' ' : y <= 3 ? 'w' : y >= 6 ? 'b' : ' ';
                GameObject cell = GameObject.Find($"{x}{y}Cell");
                GameObject checker = GameObject.Find($"{x}{y}Checker");
                Assert.Equal(dark ? 'b' : 'w', cell.GetComponent<Cell>().ColorProp);
                Assert.Equal(dark ? "BlackCellSprite" : "WhiteCellSprite", cell.GetComponent<SpriteRenderer>().sprite.name);
                Assert.Equal(color == ' ', checker == null);
                // A cell's collider is on exactly where it holds no checker, which is how
                // Program.Input picks between clicking the cell and clicking the checker.
                Assert.Equal(checker == null, cell.GetComponent<BoxCollider2D>().enabled);
                if (checker != null)
                {
                    Assert.Same(checker, cell.GetComponent<Cell>().CheckerProp);
                    Assert.Equal(color, checker.GetComponent<Checker>().ColorProp);
                    Assert.Equal(color == 'w' ? "WCheckerSprite" : "BCheckerSprite", checker.GetComponent<SpriteRenderer>().sprite.name);
                }
            }
        }
    }

    [Fact]
    public void TheButtonPlaysItsClick()
    {
        Program.LoadScene();
        Assert.Equal("ButtonClick", Output("button"));
    }

    [Fact]
    public void OnlyACheckerOfTheSideToMoveIsSelectedAndItsMovesHighlighted()
    {
        Program.LoadScene();
        Program.Input("3 3");
        // The checker on 3,3 may step to 2,4 or 4,4, the two stars of row 4.
        Assert.Equal("4  * * . .", Row(4));
        Program.Input("6 6");
        // 6,6 holds a black checker while white is to move, so nothing is selected and the
        // highlights are cleared.
        Assert.Null(Board.SelectedChecker);
        Assert.Equal("4  . . . .", Row(4));
        // With nothing selected, the click on the empty 4,4 returns early and row 3 keeps its four
        // white checkers.
        Program.Input("4 4");
        Assert.Equal("3 w w w w", Row(3));
    }

    [Fact]
    public void AMoveToAHighlightedCellMovesTheCheckerPlaysTheClickAndPassesTheTurn()
    {
        Program.LoadScene();
        // 5,5 is not a move of the checker on 3,3, so only the move to 4,4 plays a click.
        Assert.Equal("click", Output("3 3", "5 5", "4 4"));
        Assert.Equal("4  . w . .", Row(4));
        Assert.Equal("3 w . w w", Row(3));
        Assert.False(GameObject.Find("33Cell").GetComponent<Cell>().isOccupiedProp);
        Assert.Equal('b', Board.MoveOrder);
    }

    [Fact]
    public void AJumpTakesTheCheckerPassedAndWhileOneCanTakeNoPlainMoveIsOffered()
    {
        Program.LoadScene();
        // After 3,3 moves to 4,4 and 6,6 to 5,5, the white checker on 4,4 can take, so the checker
        // on 1,3 is offered no plain move.
        Output("3 3", "4 4", "6 6", "5 5", "1 3");
        Assert.DoesNotContain("*", Program.DrawBoard());
        Program.Input("4 4");
        // The only square offered to 4,4 is 6,6, behind the black checker on 5,5.
        Assert.Equal("6  b b * b", Row(6));
        Output("6 6");
        Assert.Equal("6  b b w b", Row(6));
        Assert.Equal("5 . . . .", Row(5));
        Assert.Null(GameObject.Find("55Checker"));
    }

    [Fact]
    public void ACheckerReachingTheFarRowIsCrowned()
    {
        Program.LoadScene();
        SetUp(('w', 1, 7));
        Output("1 7", "2 8");
        Assert.Equal("King", GameObject.Find("28Checker").GetComponent<Checker>().TypeProp);
        Assert.Equal("8  W . . .", Row(8));
    }

    [Fact]
    public void AKingMovesPastTheNextSquareAndTakesAtADistance()
    {
        Program.LoadScene();
        SetUp(('w', 8, 8), ('b', 5, 5));
        // Crowned directly, since the checker already stands on the far row.
        Board.TransformChecker(GameObject.Find("88Checker"));
        Program.Input("8 8");
        // The king may go to 7,7 or 6,6, or pass the black checker on 5,5 to land on 4,4.
        Assert.Equal("7 . . . *", Row(7));
        Assert.Equal("6  . . * .", Row(6));
        Assert.Equal("4  . * . .", Row(4));
        Output("4 4");
        Assert.Null(GameObject.Find("55Checker"));
        Assert.Equal("4  . W . .", Row(4));
    }
}

// The example does Unity's part, which is not rebuilt here: it holds the assets, builds the scene, runs frames,
// turns typed squares into clicks and draws the board as text. Debug.Log goes to standard error.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using UnityEngine;

public static class Program
{
    // The sprites, blank placeholders named as their files, and how the board is drawn from them
    private static readonly Dictionary<string, char> Sprites = new Dictionary<string, char>
    {
        ["BlackCellSprite"] = '.', ["WhiteCellSprite"] = ' ', ["SBCellSprite"] = '*', ["SWCellSprite"] = '*',
        ["WCheckerSprite"] = 'w', ["BCheckerSprite"] = 'b', ["W_OPCheckerSprite"] = 'W', ["B_OPCheckerSprite"] = 'B',
    };

    public static void Main()
    {
        LoadScene();
        Console.Write(DrawBoard());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Input(line);
            Console.Write(DrawBoard());
        }
    }

    // Loads the game's scene into an empty one, starts its scripts and runs the first frame
    public static void LoadScene()
    {
        // Starts each call from an empty scene; Resources.Add overwrites, so the assets may be
        // added again.
        foreach (GameObject obj in UnityEngine.Object.FindObjectsOfType<GameObject>())
        {
            UnityEngine.Object.Destroy(obj);
        }
        foreach (string name in Sprites.Keys)
        {
            Resources.Add($"Sprites/{name}", new Sprite { name = name });
        }
        // The prefabs are scene objects too, so they receive Update, but their names never match a
        // square's.
        GameObject cell = new GameObject("Cell");
        cell.AddComponent<SpriteRenderer>();
        cell.AddComponent<BoxCollider2D>();
        cell.AddComponent<Cell>();
        Resources.Add("Prefabs/Cell", cell);
        GameObject checker = new GameObject("Checker");
        checker.AddComponent<SpriteRenderer>();
        checker.AddComponent<Checker>();
        Resources.Add("Prefabs/Checker", checker);

        GameObject audio = new GameObject("AudioController");
        audio.AddComponent<AudioSource>();
        // The field is non-public, so only reflection can give it a clip.
        typeof(AudioController).GetField("ButtonClick", BindingFlags.Instance | BindingFlags.NonPublic)
            .SetValue(audio.AddComponent<AudioController>(), new AudioClip { name = "ButtonClick" });
        GameObject board = new GameObject("Board");
        board.AddComponent<Board>().click = new AudioClip { name = "click" };
        audio.SendMessage("Start");
        board.SendMessage("Start");
        RunFrame();
    }

    // "x y" clicks the square's cell where its collider is on, else the checker on it; "button" presses the UI button
    public static void Input(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (line.Trim() == "button")
        {
            GameObject.Find("AudioController").GetComponent<AudioController>().PlayButtonClick();
        }
        else if (words.Length == 2 && int.TryParse(words[0], out int x) && int.TryParse(words[1], out int y) && GameObject.Find($"{x}{y}Cell") is GameObject cell)
        {
            (cell.GetComponent<BoxCollider2D>().enabled ? cell : GameObject.Find($"{x}{y}Checker")).SendMessage("OnMouseDown");
        }
        // Every line, even an empty or unknown one, runs one frame.
        RunFrame();
    }

    private static void RunFrame()
    {
        // The snapshot is taken before any Update, so objects created in this frame get none.
        foreach (GameObject obj in UnityEngine.Object.FindObjectsOfType<GameObject>())
        {
            obj.SendMessage("Update");
        }
    }

    // Row 8 on top, each square drawn from the sprite of its checker, else of its cell
    public static string DrawBoard()
    {
        StringBuilder text = new StringBuilder();
        for (int y = 8; y >= 1; y--)
        {
            // The two-character label keeps the column numbers under their squares.
            text.Append($"{y} ");
            for (int x = 1; x <= 8; x++)
            {
                GameObject square = GameObject.Find($"{x}{y}Checker") ?? GameObject.Find($"{x}{y}Cell");
                text.Append(Sprites[square.GetComponent<SpriteRenderer>().sprite.name]);
            }
            text.AppendLine();
        }
        return text.AppendLine("  12345678").ToString();
    }
}

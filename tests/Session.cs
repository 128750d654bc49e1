using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The stand-in is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the example as its standard input would, from a fresh folder and so from fresh PlayerPrefs.
/// </summary>
static class Session
{
    public static void Start(int seed = 1)
    {
        Directory.SetCurrentDirectory(Directory.CreateTempSubdirectory().FullName);
        UnityEngine.Random.InitState(seed);
        Program.Start();
    }

    // What the lines print.
    public static string Run(params string[] lines)
    {
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        foreach (string line in lines)
        {
            Program.Execute(line);
        }
        return output.ToString();
    }

    public static string ToBoard()
    {
        return Run("wait 3.1", "MainMenu.OnGoScene 1", "wait 0.1", "MenuManager.PlayBtn", "wait 1");
    }

    public static string Scene => Run("show").Split('\n')[0];
    public static bool Shown(string name) => GameObject.Find(name) != null;
    public static string Piece => GameObject.Find("currentPiece").tag;

    public static PiecesCoordonates Slot(int number)
    {
        return GameObject.Find("place" + number).GetComponent<PiecesCoordonates>();
    }

    public static List<int> FreeSlots(string key)
    {
        List<int> free = new List<int>();
        for (int number = 1; number <= 6; number++)
        {
            if (!Slot(number).coordonatesChecker[key])
            {
                free.Add(number);
            }
        }
        return free;
    }

    // The current piece, or each half of a double, has the sprite "<tag>_<collection>".
    public static void AssertSkin(int collection)
    {
        Transform piece = GameObject.Find("currentPiece").transform;
        Transform[] halves = piece.childCount == 0 ? new[] { piece } : new[] { piece.GetChild(0), piece.GetChild(1) };
        foreach (Transform half in halves)
        {
            Assert.Equal(half.tag + "_" + collection, half.GetComponent<Image>().sprite.name);
        }
    }
}

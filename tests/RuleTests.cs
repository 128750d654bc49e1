using System.Linq;
using UnityEngine;
using Xunit;
using static Session;

/// <summary>
/// The rules that the jobs rest on: occupancy, clearing and the counts behind game over, and the
/// lock of game 5.
/// </summary>
public class RuleTests
{
    [Fact]
    public void SingleBlocksTheDoubleOverItAndDoubleTakesBothSingles()
    {
        Start();
        ToBoard();
        bool single = false, twin = false;
        for (int slot = 1; slot <= 6; slot++)
        {
            string key = Piece;
            GameObject[] prefabs = PiecesGenerator.instance.allPieces;
            Transform piece = prefabs.First(prefab => prefab.tag == key).transform;
            string[] expected = piece.childCount == 2
                ? new[] { key, piece.GetChild(0).tag, piece.GetChild(1).tag }
                : new[] { key, prefabs.First(prefab => prefab.transform.childCount == 2 && (prefab.transform.GetChild(0).tag == key || prefab.transform.GetChild(1).tag == key)).tag };
            single |= piece.childCount == 0;
            twin |= piece.childCount == 2;
            Run("ManagerGame.PlaceClicked place" + slot, "wait 1");
            Assert.Equal(expected.OrderBy(tag => tag), Slot(slot).coordonatesChecker.Where(pair => pair.Value).Select(pair => pair.Key).OrderBy(tag => tag));
        }
        Assert.True(single && twin);
        AssertCountsMatchSlots();
    }

    [Fact]
    public void FullSlotClearsAndGivesBackItsCounts()
    {
        Start();
        ToBoard();
        string output = "";
        for (int pieces = 0; !output.Contains("sound: completeOnePart"); pieces++)
        {
            Assert.True(pieces < 60);
            output = Run("ManagerGame.PlaceClicked place" + FreeSlots(Piece).First(), "wait 1");
        }
        Run("wait 0.1");
        Assert.Equal(0, GameObject.Find("place1").transform.childCount);
        Assert.DoesNotContain(true, Slot(1).coordonatesChecker.Values);
        Assert.True(GameObject.Find("place2").transform.childCount > 0);
        AssertCountsMatchSlots();
    }

    [Fact]
    public void Game5LocksOnlyWhileCommentAppearsAndRecord6IsZero()
    {
        Start();
        PlayerPrefs.SetString("TheRecordNumber", "0,0,0,0,0,0,1,0,0,0");
        Run("android CommentAppear 1", "wait 3.1");
        Assert.False(Shown("Game5Lock"));
        Run("MainMenu.OnGoScene 5", "wait 0.1");
        Assert.Equal("scene: scn_play", Scene);

        Start();
        Run("wait 3.1");
        Assert.False(Shown("Game5Lock"));
        Run("MainMenu.OnGoScene 5", "wait 0.1");
        Assert.Equal("scene: scn_play", Scene);
    }

    // Each shape's count, which game over reads, is the number of slots where that shape is taken.
    static void AssertCountsMatchSlots()
    {
        foreach (string key in Slot(1).coordonatesChecker.Keys)
        {
            Assert.Equal(Enumerable.Range(1, 6).Count(slot => Slot(slot).coordonatesChecker[key]), PlayerPrefs.GetInt(key));
        }
    }
}

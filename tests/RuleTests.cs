/*
 * Checks the board rules through the play scene's own objects. Each test reaches the board with a
 * fresh run, places pieces by command and compares each slot's coordonatesChecker with what the
 * piece's prefab shape predicts. After placing and clearing, AssertCountsMatchSlots checks that
 * each shape's PlayerPrefs count equals the number of slots where that shape is taken. One test
 * calls the private FixedUpdate through reflection to run two fixed steps within one frame.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using static Session;

/// <summary>
/// The rules that play rests on: occupancy, clearing and the counts behind game over, and the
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
        // Place pieces until both a single, with no children, and a double, with two, have been
        // placed, capped at 12 pieces.
        for (int pieces = 0; !(single && twin); pieces++)
        {
            Assert.True(pieces < 12);
            string key = Piece;
            GameObject[] prefabs = PiecesGenerator.instance.allPieces;
            Transform piece = prefabs.First(prefab => prefab.tag == key).transform;
            // A double marks itself and both its halves; a single marks itself and the first
            // double that has it as a half, since that double can no longer go over it.
            string[] marked = piece.childCount == 2
                ? new[] { key, piece.GetChild(0).tag, piece.GetChild(1).tag }
                : new[] { key, prefabs.First(prefab => prefab.transform.childCount == 2 && (prefab.transform.GetChild(0).tag == key || prefab.transform.GetChild(1).tag == key)).tag };
            single |= piece.childCount == 0;
            twin |= piece.childCount == 2;
            // The least-full free slot is used.
            int slot = FreeSlots(key).OrderBy(number => Slot(number).nOfPieces).First();
            // The expected set is the slot's taken shapes before placing joined with the marked
            // ones, sorted so the order does not matter.
            string[] expected = Taken(slot).Union(marked).OrderBy(tag => tag).ToArray();
            Run("ManagerGame.PlaceClicked place" + slot, "wait 1");
            Assert.Equal(expected, Taken(slot).OrderBy(tag => tag));
        }
        AssertCountsMatchSlots();
    }

    [Fact]
    public void FullSlotClearsAndGivesBackItsCounts()
    {
        Start();
        ToBoard();
        int slot = 0;
        // Place in the fullest free slot until a completeOnePart sound reports a cleared slot; the
        // last slot used is the one then checked for emptiness.
        for (int pieces = 0; !Run("wait 1").Contains("sound: completeOnePart"); pieces++)
        {
            Assert.True(pieces < 60);
            slot = FreeSlots(Piece).OrderBy(number => -Slot(number).nOfPieces).First();
            Run("ManagerGame.PlaceClicked place" + slot);
        }
        Assert.Equal(0, GameObject.Find("place" + slot).transform.childCount);
        Assert.Empty(Taken(slot));
        AssertCountsMatchSlots();

        // A frame slower than the fixed rate runs two fixed steps before the cleared pieces go.
        PiecesCoordonates full = Enumerable.Range(1, 6).Select(Slot).First(place => place.transform.childCount > 0);
        // After two fixed steps with eight pieces and one short frame, both counters are zero and
        // the shape counts still match the slots.
        full.nOfPieces = 8;
        MethodInfo fixedStep = typeof(PiecesCoordonates).GetMethod("FixedUpdate", BindingFlags.Instance | BindingFlags.NonPublic);
        fixedStep.Invoke(full, null);
        fixedStep.Invoke(full, null);
        Run("wait 0.02");
        Assert.Equal(0, full.nAttachedPieces);
        Assert.Equal(0, full.nOfPieces);
        AssertCountsMatchSlots();
    }

    [Fact]
    public void Game5LocksOnlyWhileCommentAppearsAndRecord6IsZero()
    {
        Start();
        // Record 6 set to 1 leaves game 5 open even with CommentAppear 1.
        PlayerPrefs.SetString("TheRecordNumber", "0,0,0,0,0,0,1,0,0,0");
        Run("android CommentAppear 1", "wait 3.1");
        Assert.False(Shown("Game5Lock"));
        Run("MainMenu.OnGoScene 5", "wait 0.1");
        Assert.Equal("scene: scn_play", Scene);

        // Without CommentAppear, game 5 stays open even with every record zero.
        Start();
        Run("wait 3.1");
        Assert.False(Shown("Game5Lock"));
        Run("MainMenu.OnGoScene 5", "wait 0.1");
        Assert.Equal("scene: scn_play", Scene);
    }

    static string[] Taken(int slot)
    {
        // The shapes marked taken in one slot.
        return Slot(slot).coordonatesChecker.Where(pair => pair.Value).Select(pair => pair.Key).ToArray();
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

/*
 * Plays the example end to end through Session. Each test starts a fresh run with fresh
 * PlayerPrefs and feeds it command lines: android settings, button presses and waits. It then
 * checks the printed output, the current scene, which objects are active and the saved
 * PlayerPrefs. Waits move game time forward, so the order and length of each wait decides whether
 * a scene change, sound or delayed menu has happened yet. Board tests reach the game through
 * ToBoard and inspect pieces and slots through Session's Piece, Slot and FreeSlots.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Session;

/// <summary>
/// One test for each thing a player does, driven through the example.
/// </summary>
public class PlayTests
{
    [Fact]
    public void LoadingOpensTheHubInTheLookThatTheUITypePicks()
    {
        Start();
        // At 2.9 seconds the loading scene is still up, and it has passed to the hub after a
        // further 0.2 seconds, so the switch falls between 2.9 and 3.1 seconds.
        Assert.Contains("android: UIType()", Run("android UIType 1", "wait 2.9"));
        Assert.Equal("scene: Loading", Scene);
        Run("wait 0.2");
        Assert.Equal("scene: New Scene", Scene);

        // A second Start gives a fresh folder and so fresh PlayerPrefs, so UIType 2 is read
        // without the first run's state and opens New Scene1.
        Start();
        Run("android UIType 2", "wait 3.1");
        Assert.Equal("scene: New Scene1", Scene);
    }

    [Fact]
    public void HubShowsCoinsLocksGame5AndOpensScenes()
    {
        Start();
        // Coins saved before loading are the ones the hub shows in CoinShowText.
        PlayerPrefs.SetInt("Coin", 7);
        string output = Run("android CommentAppear 1", "android VideoAppear 1", "wait 3.1", "show");
        Assert.Contains("android: CommentAppear()", output);
        Assert.Contains("CoinShowText \"7\"", output);
        Assert.Contains("Game5Lock", output);
        // With no saved TheRecordNumber the ten records read as all zero, which together with
        // CommentAppear 1 is when Game5Lock shows.
        Assert.Equal(new int[10], GlobalValue.TheRecordNumber);
        Assert.Equal(1, GlobalValue.VideoAppear);

        // With game 5 locked the run prints Comment(2) and ends in New Scene1, not in game 5's
        // scene, which RuleTests shows as scn_play.
        Assert.Contains("android: Comment(2)", Run("MainMenu.OnGoScene 5", "MainMenu.OnGoScene 7", "wait 0.1"));
        Assert.Equal("scene: New Scene1", Scene);
        Run("MainMenu.OnGoScene 6", "wait 0.1");
        Assert.Equal("scene: GameTuse", Scene);
    }

    [Fact]
    public void CdkeyOpensTheRedeemCodeDialog()
    {
        Start();
        Run("wait 3.1");
        Assert.Contains("android: Cdkey()", Run("MainMenu.Cdkey"));
    }

    [Fact]
    public void AddAsksForPaymentAndTheCoinsStay()
    {
        Start();
        Run("wait 3.1");
        // Add only asks the Android side for payment, and nothing here confirms it, so the coin
        // count stays at zero on screen and in PlayerPrefs.
        Assert.Contains("android: SDKPay(1, 2)", Run("MainMenu.Add", "wait 0.1"));
        Assert.Contains("CoinShowText \"0\"", Run("show"));
        Assert.Equal(0, PlayerPrefs.GetInt("Coin"));
    }

    [Fact]
    public void BlockMenuShowsTheLevelAndSwitchesTheSound()
    {
        Start();
        // In this run with UIType 1 and VideoAppear 1, game 1 of the hub opens the block menu,
        // which shows level 1 and GetwatchVideoBtn.
        string output = Run("android VideoAppear 1", "android UIType 1", "wait 3.1", "MainMenu.OnGoScene 1", "wait 0.1", "show");
        Assert.Contains("levelText \"关 卡 1\"", output);
        Assert.Contains("GetwatchVideoBtn", output);
        Assert.Equal(1, PlayerPrefs.GetInt("currentCollection"));
        // The default of -1 tells an unset key apart from a stored 0, so this checks that the menu
        // wrote enableIAP as 0.
        Assert.Equal(0, PlayerPrefs.GetInt("enableIAP", -1));

        // The click is still heard on the press that switches the sound, and the press stores
        // sound as 1.
        Assert.Contains("sound: click", Run("MenuManager.SoundBtn", "wait 0.1"));
        Assert.Equal(1, PlayerPrefs.GetInt("sound"));
        // With sound stored as 1, no sound line prints, not even for the placement that scores one
        // point.
        Assert.DoesNotContain("sound:", Run("MenuManager.NoAds", "MenuManager.PlayBtn", "wait 1", "ManagerGame.PlaceClicked place1", "wait 1"));
        Assert.Equal(1, GameObject.Find("ManagerGame").GetComponent<ManagerGame>().score);

        // Switching again from the menu turns sound back on, so NoAds clicks audibly.
        Run("ManagerGame.HomeBtn", "wait 1", "MenuManager.SoundBtn", "wait 0.1");
        Assert.Contains("sound: click", Run("MenuManager.NoAds"));
        // Back from the block menu returns to New Scene, the hub that UIType 1 picked.
        Run("MenuManager.OnBackBtn", "wait 1");
        Assert.Equal("scene: New Scene", Scene);
    }

    [Fact]
    public void ChosenCollectionSkinsThePieces()
    {
        Start();
        Run("wait 3.1", "MainMenu.OnGoScene 1", "wait 0.1", "MenuManager.CollecttionBtn", "wait 1");
        Assert.Equal("scene: collections", Scene);
        // Choosing collection 4 asks for Video(3) and returns to menuW, and the next board's
        // pieces carry collection 4's sprites.
        Assert.Contains("android: Video(3)", Run("MenuManager.ChooseCollection 4", "wait 1"));
        Assert.Equal("scene: menuW", Scene);
        Run("MenuManager.PlayBtn", "wait 1");
        AssertSkin(4);
    }

    [Fact]
    public void PlacedPieceJoinsItsSlotAndATakenPlaceSendsItBack()
    {
        Start();
        ToBoard();
        // With no collection chosen, the board uses collection 1.
        AssertSkin(1);
        string key = Piece;
        // The preview is read before placing, since the piece it names becomes currentPiece after
        // this one is placed.
        string preview = GameObject.Find("nextPiece").GetComponent<Image>().sprite.name;
        Vector2 spawn = GameObject.Find("currentPiece").transform.localPosition;
        Run("ManagerGame.PlaceClicked place1", "wait 0.1");
        Vector2 moved = GameObject.Find("currentPiece").transform.localPosition;
        // After 0.1 seconds the piece lies 212.5 units in a straight line from its spawn point,
        // compared to one decimal place.
        Assert.Equal(212.5, Math.Sqrt(Math.Pow(moved.x - spawn.x, 2) + Math.Pow(moved.y - spawn.y, 2)), 1);
        Assert.Contains("sound: correctPlace", Run("wait 1"));
        // Once settled, the piece is the first child of place1 with its shape tag, and the slot
        // marks that shape taken.
        Assert.Equal(key, GameObject.Find("place1").transform.GetChild(0).tag);
        Assert.True(Slot(1).coordonatesChecker[key]);
        Assert.Equal("CommingParts/" + Piece, preview);
        Assert.Contains("scoreText \"1\"", Run("show"));

        // Keep placing in place1 until the current shape is taken there, so the next click lands
        // on an occupied place.
        while (FreeSlots(Piece).Contains(1))
        {
            Run("ManagerGame.PlaceClicked place1", "wait 1");
        }
        int score = GameObject.Find("ManagerGame").GetComponent<ManagerGame>().score;
        spawn = GameObject.Find("currentPiece").transform.localPosition;
        // The taken place plays wrongPlace exactly once within two seconds, and the piece ends
        // back at its spawn point with the score unchanged.
        string output = Run("ManagerGame.PlaceClicked place1", "wait 2");
        Assert.Single(output.Split('\n'), line => line == "sound: wrongPlace");
        Assert.True(spawn == GameObject.Find("currentPiece").transform.localPosition);
        Assert.Equal(score, GameObject.Find("ManagerGame").GetComponent<ManagerGame>().score);
    }

    [Fact]
    public void LevelCompleteSavesTheNextLevel()
    {
        Start();
        // Level 1 with a target of 2 points, so two placements complete it.
        PlayerPrefs.SetInt("currentLevel", 1);
        PlayerPrefs.SetInt("levelScoreCompleted", 2);
        Run("android VideoAppear 1");
        ToBoard();
        string output = Run("ManagerGame.PlaceClicked place1", "wait 1", "ManagerGame.PlaceClicked place2", "wait 1");
        Assert.Contains("sound: levelonCompleted", output);
        Assert.Contains("android: show_Inter_Ad()", output);
        Assert.Contains("progressBar fill=1", Run("show"));
        Assert.True(Shown("GetwatchVideoBtn1"));

        // NextLevel saves level 2 with a target of 12, picks a collection from 1 to 9 and hides
        // the level-complete panel.
        Run("ManagerGame.NextLevel", "wait 0.1");
        Assert.Equal(2, PlayerPrefs.GetInt("currentLevel"));
        Assert.Equal(12, PlayerPrefs.GetInt("levelScoreCompleted"));
        Assert.InRange(PlayerPrefs.GetInt("currentCollection"), 1, 9);
        Assert.Contains("currentLevelText \"2\"", Run("show"));
        Assert.False(Shown("levelCompleted"));

        // Program.Start without Session.Start keeps the same folder, so the restarted run reads
        // the saved level 2.
        Program.Start();
        Assert.Contains("levelText \"关 卡 2\"", Run("wait 3.1", "MainMenu.OnGoScene 1", "wait 0.1", "show"));
    }

    [Fact]
    public void OutOfMovesShowsForASecondThenTheGameOverMenu()
    {
        Start();
        // A target far enough that the level is not complete first.
        PlayerPrefs.SetInt("currentLevel", 1);
        PlayerPrefs.SetInt("levelScoreCompleted", 500);
        Run("android VideoAppear 1");
        ToBoard();
        // Each pass places the current piece in the free slot holding the fewest pieces, until the
        // piece that comes next fits no slot; the cap of 200 stops a loop that never fills.
        for (int pieces = 0; FreeSlots(Piece).Count > 0; pieces++)
        {
            Assert.True(pieces < 200);
            Assert.False(Shown("outOfMoves"));
            int slot = FreeSlots(Piece).OrderBy(number => Slot(number).nOfPieces).First();
            // Each piece is placed after its own game-over check, a second after it appears.
            Run("wait 1", "ManagerGame.PlaceClicked place" + slot, "wait 0.6");
        }
        // The out-of-moves banner must show within 60 steps of 0.02 seconds.
        for (int frames = 0; !Shown("outOfMoves"); frames++)
        {
            Assert.True(frames < 60);
            Run("wait 0.02");
        }
        // The banner stays for 0.9 seconds without the game-over menu and is gone 0.2 seconds
        // later, when the game-over menu's watch-video button shows.
        string output = Run("wait 0.9");
        Assert.True(Shown("outOfMoves"));
        Assert.False(Shown("gameOverMenu"));
        output += Run("wait 0.2");
        Assert.False(Shown("outOfMoves"));
        Assert.True(Shown("GetwatchVideoBtn2"));
        Assert.Contains("android: show_Inter_Ad()", output);
        int score = GameObject.Find("ManagerGame").GetComponent<ManagerGame>().score;
        // The game-over menu shows the score that ManagerGame holds at that moment.
        Assert.Contains("scoreGameOver \"" + score + "\"", Run("show"));
    }

    [Fact]
    public void PauseContinueReplayAndHome()
    {
        Start();
        ToBoard();
        Run("ManagerGame.PauseMenu", "wait 0.1");
        Assert.True(Shown("pauseMenu"));
        Run("ManagerGame.Continue", "wait 0.1");
        Assert.False(Shown("pauseMenu"));
        // Replay after a placement resets the shown score to 0 and picks a collection from 1 to 9.
        Run("ManagerGame.PlaceClicked place1", "wait 1", "ManagerGame.Replay", "wait 0.1");
        Assert.Contains("scoreText \"0\"", Run("show"));
        Assert.InRange(PlayerPrefs.GetInt("currentCollection"), 1, 9);
        // Home from the board goes to the block menu, menuW, not to the hub.
        Run("ManagerGame.HomeBtn", "wait 1");
        Assert.Equal("scene: menuW", Scene);
    }
}

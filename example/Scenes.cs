// Builds each scene that the scripts load with just the objects that they find by name or hold
// in their public fields, as the scene files would set them. There are no scene files.
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    // The 12 piece tags, in the order PiecesCoordonates reads a slot's coordinates.
    static readonly string[] tags =
    {
        "top_part_left", "top_part_right", "middle_part_right", "middle_part_left",
        "bottom_part_left", "middle_part_right_second", "middle_part_left_second", "bottom_part_right",
        "two_pieces_top", "two_pieces_left", "two_pieces_bottom", "two_pieces_right",
    };
    // Where each part lies in a slot, by tag, as above.
    static readonly Vector2[] offsets =
    {
        new Vector2(-40, 90), new Vector2(40, 90), new Vector2(40, 30), new Vector2(-40, 30),
        new Vector2(-40, -90), new Vector2(40, -30), new Vector2(-40, -30), new Vector2(40, -90),
        new Vector2(0, 90), new Vector2(-40, 0), new Vector2(0, -90), new Vector2(40, 0),
    };
    // The two singles that each double (tags 8 to 11) covers, as indexes into tags.
    static readonly int[][] halves = { new[] { 0, 1 }, new[] { 3, 6 }, new[] { 4, 7 }, new[] { 2, 5 } };

    /// <summary>
    /// Set as Player.sceneBuilder, so it runs each time a scene loads, after the player has emptied
    /// its object lists; every GameObject made here therefore lands in the new scene.
    /// </summary>
    public static void Build(string name)
    {
        // A name that matches no case builds nothing, which leaves the scene empty.
        switch (name)
        {
            case "Loading":
                Camera();
                new GameObject("Loading").AddComponent<Loading>();
                break;
            // Both names build the same main menu.
            case "New Scene":
            case "New Scene1":
                Camera();
                // AddComponent on an active object runs the component's Awake at once, before the
                // fields below are set; Start comes with the next frame, when they are all in
                // place.
                MainMenu mainMenu = new GameObject("MainMenu").AddComponent<MainMenu>();
                mainMenu.CoinShowText = Label("CoinShowText", null);
                mainMenu.Game5Lock = Make("Game5Lock", null, false);
                break;
            case "menuW":
            case "collections":
                // Only the menu and board scenes put a Fading on the camera.
                Camera().AddComponent<Fading>();
                MenuManager menuManager = new GameObject("MenuManager").AddComponent<MenuManager>();
                menuManager.levelText = Label("levelText", null);
                menuManager.sound = Make("sound", null, true).AddComponent<Image>();
                menuManager.click = Resources.Load<AudioClip>("click");
                if (name == "menuW")
                {
                    // In collections this field stays null.
                    menuManager.GetwatchVideoBtn = Make("GetwatchVideoBtn", null, false);
                }
                break;
            case "mainW":
                Camera().AddComponent<Fading>();
                Board();
                break;
        }
    }

    static GameObject Camera()
    {
        // Each scene's camera carries a Service, so the Android bridge is there in every scene
        // built here.
        GameObject camera = new GameObject("Main Camera");
        camera.AddComponent<Service>();
        return camera;
    }

    static GameObject Make(string name, Transform parent, bool active)
    {
        GameObject gameObject = new GameObject(name);
        // A null parent makes a root object, and the host's show command walks the scene from its
        // roots.
        gameObject.transform.SetParent(parent);
        // An object made inactive stays in the object list, but Find, FindObjectOfType and the
        // frame's messages skip it while it or a parent is inactive.
        gameObject.SetActive(active);
        return gameObject;
    }

    static Text Label(string name, Transform parent)
    {
        return Make(name, parent, true).AddComponent<Text>();
    }

    static void Board()
    {
        // As in the menus, ManagerGame's Awake runs before these fields are filled.
        ManagerGame manager = new GameObject("ManagerGame").AddComponent<ManagerGame>();
        manager.scoreText = Label("scoreText", null);
        manager.currentLevelText = Label("currentLevelText", null);
        manager.nextLevelText = Label("nextLevelText", null);
        manager.progressBar = Make("progressBar", null, true).AddComponent<Image>();
        manager.nextPiece = Make("nextPiece", null, true).AddComponent<Image>();
        manager.outOfMoves = Make("outOfMoves", null, false);
        manager.pauseMenu = Make("pauseMenu", null, false);
        manager.levelCompleted = Make("levelCompleted", null, false);
        // Active itself but under the inactive levelCompleted, so it shows only once that menu is
        // turned on; the gameOverMenu children below work the same way.
        manager.GetwatchVideoBtn1 = Make("GetwatchVideoBtn1", manager.levelCompleted.transform, true);
        manager.gameOverMenu = Make("gameOverMenu", null, false);
        manager.scoreGameOver = Label("scoreGameOver", manager.gameOverMenu.transform);
        manager.GetwatchVideoBtn2 = Make("GetwatchVideoBtn2", manager.gameOverMenu.transform, true);
        manager.levelonCompleted = Resources.Load<AudioClip>("levelonCompleted");
        manager.correctPlace = Resources.Load<AudioClip>("correctPlace");
        manager.wrongPlace = Resources.Load<AudioClip>("wrongPlace");
        manager.click = Resources.Load<AudioClip>("click");
        manager.completeOnePart = Resources.Load<AudioClip>("completeOnePart");

        // The prefabs lie under an inactive object, so only their copies are in play. A double
        // holds the two singles that it covers.
        PiecesGenerator generator = new GameObject("PiecesGenerator").AddComponent<PiecesGenerator>();
        // Each prefab is active itself; Copy keeps that flag and leaves the copy a root, which is
        // why a copy is live while the prefab under this inactive parent is not.
        Transform prefabs = Make("prefabs", null, false).transform;
        generator.allPieces = new GameObject[tags.Length];
        generator.positionsOfPieces = new Vector2[tags.Length];
        for (int i = 0; i < tags.Length; i++)
        {
            GameObject piece = Make(tags[i], prefabs, true);
            piece.tag = tags[i];
            // Singles, tags 0 to 7, get an Image; doubles get none of their own, only the two
            // children.
            if (i < 8)
            {
                piece.AddComponent<Image>();
            }
            else
            {
                // For example i = 9 (two_pieces_left) takes halves[1] = {3, 6}, so its children
                // are middle_part_left and middle_part_left_second.
                foreach (int half in halves[i - 8])
                {
                    GameObject child = Make(tags[half], piece.transform, true);
                    child.tag = tags[half];
                    child.AddComponent<Image>();
                }
            }
            generator.allPieces[i] = piece;
            // The spawn position is the part's offset moved 700 down: top_part_left's (-40, 90)
            // becomes (-40, -610).
            generator.positionsOfPieces[i] = new Vector2(offsets[i].x, offsets[i].y - 700);
        }
        Make("pieceCurrent", null, true);

        // Six slots, two rows of three.
        for (int slot = 0; slot < 6; slot++)
        {
            GameObject place = Make("place" + (slot + 1), null, true);
            PiecesCoordonates coordonates = place.AddComponent<PiecesCoordonates>();
            coordonates.listCoordonates = new Vector2[tags.Length];
            for (int i = 0; i < tags.Length; i++)
            {
                // Columns are slot % 3 and rows slot / 3, 300 apart across and 350 down: slot 4 is
                // column 1, row 1, so top_part_left's (-40, 90) lands at (-40, 40), and slot 0
                // puts it at (-340, 390).
                coordonates.listCoordonates[i] = new Vector2(offsets[i].x - 300 + slot % 3 * 300, offsets[i].y + 300 - slot / 3 * 350);
            }
            place.AddComponent<Animator>();
        }
    }
}

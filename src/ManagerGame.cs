/*
 * Runs one round of a slot-filling puzzle. Each fixed step it redraws the level, score and
 * progress UI, and flies the piece named "currentPiece" toward the slot chosen through
 * PlaceClicked. On arrival the piece is either sent back or attached to that slot. Attaching
 * updates the slot's PiecesCoordonates occupancy map and, through CheckNumberOfEmptyParts, raises
 * PlayerPrefs counters per piece tag. PiecesGenerator reads those counters to raise gameOver, and
 * each slot lowers them again when it clears. PlaceClicked must run before FixedUpdate can move a
 * piece, because it sets currentPiece, key, namePlace and targetPos together.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ManagerGame : MonoBehaviour
{
    /// <summary>
    /// Each button is shown with its panel (level completed or game over) only when
    /// GlobalValue.VideoAppear is 1, and hidden otherwise.
    /// </summary>
    public GameObject GetwatchVideoBtn1;
    public GameObject GetwatchVideoBtn2;

    const float outOfMovesTime = 1f;


    [Header("Level state")]
    public int currentLevel;
    /// <summary>
    /// Target score for the level: the progress bar is score divided by this, so the level ends
    /// once score reaches it. It starts at 20 and grows by 10 per level.
    /// </summary>
    public int levelScoreCompleted;

    [Header("Objects")]
    public Text scoreText;
    public Text currentLevelText;
    public Text nextLevelText;
    public Text scoreGameOver;
    public Image progressBar;
    public Image nextPiece;
    public GameObject outOfMoves;
    public GameObject pauseMenu;
    public GameObject levelCompleted;
    public GameObject gameOverMenu;
    [Header("Sprites")]
    public Sprite spriteNextPiece;

    [Header("Sounds")]
    public AudioClip levelonCompleted;
    public AudioClip correctPlace;
    public AudioClip wrongPlace;
    public AudioClip click;
    public AudioClip completeOnePart;

    [HideInInspector]
    public bool gameOver;
    [HideInInspector]
    public int nOcuppiedParts;
    [HideInInspector]
    public int score;
    bool isPlaceClicked;
    Vector2 currentPos;
    Vector2 targetPos;
    public static ManagerGame instance { get; set; }
    /// <summary>
    /// currentPiece, key (the piece's tag) and namePlace (the chosen slot's object name) are set
    /// together by PlaceClicked and read in FixedUpdate. currentPiece returns to null once the
    /// piece is attached.
    /// </summary>
    public GameObject currentPiece;
    string key;
    string namePlace;
    float timer;
    AudioSource sounds;
    /// <summary>
    /// Lets a bounced piece play the wrong-place sound once per click, not on every fixed step it
    /// waits at its start position.
    /// </summary>
    bool playSound;
    bool islock = true;

    void Awake()
    {
        instance = this;
    }
    void Start()
    {
       
        islock = true;
        // Every sound goes through this one AudioSource, and each helper swaps its clip, so a new
        // sound cuts off the one playing.
        sounds = gameObject.AddComponent<AudioSource>();
        // PlayerPrefs returns 0 for a missing key, so a 0 here means nothing is saved, and level 1
        // with a target of 20 is used.
        if (PlayerPrefs.GetInt("currentLevel") != 0)
        {
            currentLevel = PlayerPrefs.GetInt("currentLevel");
            levelScoreCompleted = PlayerPrefs.GetInt("levelScoreCompleted");
           
        }
        else
        {
            currentLevel = 1;
            levelScoreCompleted = 20;
        }

    }

    void FixedUpdate()
    {
        // UI is rewritten every fixed step, so values changed by other scripts, such as
        // spriteNextPiece, show up without extra calls.
        currentLevelText.text = string.Empty + currentLevel;
        nextLevelText.text = string.Empty + (currentLevel + 1);
        scoreText.text = string.Empty + score;
        // The float cast avoids integer division. Example: score 15 of 20 fills 0.75; at 20 the
        // bar reaches 1 and the level-completed branch fires.
        progressBar.fillAmount = (float)score / levelScoreCompleted;
        nextPiece.sprite = spriteNextPiece;
        nextPiece.SetNativeSize();

        if (PlayerPrefs.GetInt("sound") == 0)
        {
            sounds.mute = false;
        }

        else
        {
            sounds.mute = true;
        }

        // fillAmount stays at 1 once reached, so the activeSelf check keeps the sound and ad from
        // repeating on later steps.
        if (progressBar.fillAmount >= 1f && !levelCompleted.gameObject.activeSelf)
        {
            sounds.clip = levelonCompleted;
            sounds.Play();
            CallShowAds();
            levelCompleted.SetActive(true);

            if (GlobalValue.VideoAppear == 1)
            {
                GetwatchVideoBtn1.SetActive(true);
            }

            else
            {
                GetwatchVideoBtn1.SetActive(false);
            }
        }
        // The out-of-moves panel stays for outOfMovesTime before the game-over panel below replaces it.
        // islock makes sure that panel is shown only once per scene.
        if (gameOver && timer < Time.time)
        {
            outOfMoves.SetActive(true);
            timer = Time.time + outOfMovesTime;
            gameOver = false;
        }
        else if (outOfMoves.gameObject.activeSelf && timer < Time.time && !levelCompleted.activeSelf && islock == true)
        {
            islock = false;
            outOfMoves.SetActive(false);
            scoreGameOver.text = string.Empty + score;
            CallShowAds();
            gameOverMenu.SetActive(true);
            if (GlobalValue.VideoAppear == 1)
            {
                GetwatchVideoBtn2.SetActive(true);
            }

            else
            {
                GetwatchVideoBtn2.SetActive(false);
            }
        }

        // currentPos is sampled before MovePiece, so arrival is seen on the step after the piece
        // lands. MoveTowards puts it exactly on target when it is within one step, so the equality
        // below is reached.
        if (currentPiece != null)
        {
            currentPos = currentPiece.GetComponent<RectTransform>().localPosition;
            MovePiece();

            if (currentPos == targetPos)
            {

                // A true entry means the spot is taken. The target becomes the spawn position, so
                // the piece flies back and stays there until another PlaceClicked picks a new
                // slot.
                if (GameObject.Find(namePlace).GetComponent<PiecesCoordonates>().coordonatesChecker[key])
                {
                    targetPos = PiecesGenerator.instance.startPosCurrentPiece;
                    if (playSound)
                    {
                        WrongPlace();
                        playSound = false;
                    }
                }
                else
                {

                    // Runs while namePlace still names this slot, because CheckNumberOfEmptyParts
                    // reads that slot's pair flags.
                    CorrectPlace();
                    CheckNumberOfEmptyParts(currentPiece);


                    // MovePiece and PlaceClicked find the active piece by the name "currentPiece",
                    // so the attached piece must stop matching before the next one spawns.
                    currentPiece.gameObject.name = "attached_piece";
                    currentPiece.gameObject.transform.SetParent(GameObject.Find(namePlace).transform);
                    currentPiece = null;


                    score++;
                    // Clearing this makes PiecesGenerator spawn the next piece on its next Update.
                    PiecesGenerator.instance.isNextPieceGenerated = false;

                    GameObject.Find(namePlace).GetComponent<PiecesCoordonates>().coordonatesChecker[key] = true;


                    // A single part also blocks the pair that would cover it. For example,
                    // "top_part_left" contains "top" and marks "two_pieces_top";
                    // "middle_part_right_second" falls to the middle/right test and marks
                    // "two_pieces_right".
                    if (key.Contains("top"))
                    {
                        GameObject.Find(namePlace).GetComponent<PiecesCoordonates>().coordonatesChecker["two_pieces_top"] = true;
                    }
                    else if (key.Contains("bottom"))
                    {
                        GameObject.Find(namePlace).GetComponent<PiecesCoordonates>().coordonatesChecker["two_pieces_bottom"] = true;
                    }

                    else if (key.Contains("middle") && key.Contains("left"))
                    {
                        GameObject.Find(namePlace).GetComponent<PiecesCoordonates>().coordonatesChecker["two_pieces_left"] = true;
                    }

                    else if (key.Contains("middle") && key.Contains("right"))
                    {
                        GameObject.Find(namePlace).GetComponent<PiecesCoordonates>().coordonatesChecker["two_pieces_right"] = true;
                    }

                    // A pair blocks both single spots it covers; for example, "two_pieces_right"
                    // marks "middle_part_right" and "middle_part_right_second".
                    if (key.Contains("two") && key.Contains("top"))
                    {
                        GameObject.Find(namePlace).GetComponent<PiecesCoordonates>().coordonatesChecker["top_part_left"] = true;
                        GameObject.Find(namePlace).GetComponent<PiecesCoordonates>().coordonatesChecker["top_part_right"] = true;
                    }
                    else if (key.Contains("two") && key.Contains("bottom"))
                    {

                        GameObject.Find(namePlace).GetComponent<PiecesCoordonates>().coordonatesChecker["bottom_part_left"] = true;
                        GameObject.Find(namePlace).GetComponent<PiecesCoordonates>().coordonatesChecker["bottom_part_right"] = true;
                    }
                    else if (key.Contains("two") && key.Contains("right"))
                    {

                        GameObject.Find(namePlace).GetComponent<PiecesCoordonates>().coordonatesChecker["middle_part_right_second"] = true;
                        GameObject.Find(namePlace).GetComponent<PiecesCoordonates>().coordonatesChecker["middle_part_right"] = true;
                    }
                    else if (key.Contains("two") && key.Contains("left"))
                    {
                        GameObject.Find(namePlace).GetComponent<PiecesCoordonates>().coordonatesChecker["middle_part_left_second"] = true;
                        GameObject.Find(namePlace).GetComponent<PiecesCoordonates>().coordonatesChecker["middle_part_left"] = true;
                    }

                }
            }
        }

        // Clears the "clicked" animator flag that PlaceClicked set, on the next fixed step.
        if (GameObject.Find(namePlace) != null)
        {
            GameObject.Find(namePlace).GetComponent<Animator>().SetBool("clicked", false);
        }
    }


    /// <summary>
    /// Moves at 2125 local units per second. Called from FixedUpdate, where Time.deltaTime is the
    /// fixed step, so at 0.02 s that is 42.5 units per step.
    /// </summary>
    public void MovePiece()
    {
        GameObject.Find("currentPiece").GetComponent<RectTransform>().localPosition =
            Vector2.MoveTowards(currentPos, targetPos, 2125 * Time.deltaTime);
    }

    /// <summary>
    /// Called with a slot's object name. It takes the spawned piece and its tag as the subject of
    /// the move, arms the one-shot wrong sound, and aims at the slot's coordinate for that tag. If
    /// the slot has no entry for the tag, targetPos keeps its old value.
    /// </summary>
    public void PlaceClicked(string name)
    {
        namePlace = name;
        key = GameObject.Find("currentPiece").tag;
        currentPiece = GameObject.Find("currentPiece");

        playSound = true;

        if (GameObject.Find(name).GetComponent<PiecesCoordonates>().coordonates.ContainsKey(key))
        {
            targetPos = GameObject.Find(name).GetComponent<PiecesCoordonates>().coordonates[key];
        }

        GameObject.Find(name).GetComponent<Animator>().SetBool("clicked", true);




    }
    /// <summary>
    /// Saves the new level and target before reloading, because Start reads them back. Example:
    /// level 1 with target 20 becomes level 2 with target 30.
    /// </summary>
    public void NextLevel()
    {
        Click();
        levelScoreCompleted += 10;
        currentLevel += 1;
        PlayerPrefs.SetInt("levelScoreCompleted", levelScoreCompleted);
        PlayerPrefs.SetInt("currentLevel", currentLevel);
        PlayerPrefs.Save();
        RandomSkin();
        SceneManager.LoadScene("mainW");

    }
    public void PauseMenu()
    {
        Click();

        pauseMenu.SetActive(true);
        Time.timeScale = 1;
    }

    /// <summary>
    /// Range with int bounds excludes the maximum, so the collection is 1 to 9; PiecesGenerator
    /// puts this number into sprite names.
    /// </summary>
    void RandomSkin()
    {
        int rand = UnityEngine.Random.Range(1, 10);
        PlayerPrefs.SetInt("currentCollection", rand);
        PlayerPrefs.Save();
    }
    /// <summary>
    /// Saved level and target are left as they are, so the same level restarts with a new random
    /// collection.
    /// </summary>
    public void Replay()
    {
        Click();
        Time.timeScale = 1;
        RandomSkin();
        SceneManager.LoadScene("mainW");
    }
    public void Continue()
    {
        Click();

        Time.timeScale = 1;
        pauseMenu.SetActive(false);
    }
    public void HomeBtn()
    {
        Click();

        StartCoroutine(ChangeLevel("menuW"));
    }

    /// <summary>
    /// Raises the PlayerPrefs counter for each tag the placed piece blocks. A pair counts its own
    /// tag and both child tags. A single part counts its tag and, the first time in this slot, the
    /// covering pair's tag.
    /// </summary>
    public void CheckNumberOfEmptyParts(GameObject clone)
    {
        if (clone.gameObject.tag.Contains("two"))
        {
            //two pieces
            nOcuppiedParts = PlayerPrefs.GetInt(clone.gameObject.tag);
            nOcuppiedParts += 1;
            PlayerPrefs.SetInt(clone.gameObject.tag, nOcuppiedParts);

            //top/bottom/left/right
            nOcuppiedParts = PlayerPrefs.GetInt(clone.gameObject.transform.GetChild(0).tag);
            nOcuppiedParts += 1;
            PlayerPrefs.SetInt(clone.gameObject.transform.GetChild(0).tag, nOcuppiedParts);

            nOcuppiedParts = PlayerPrefs.GetInt(clone.gameObject.transform.GetChild(1).tag);
            nOcuppiedParts += 1;
            PlayerPrefs.SetInt(clone.gameObject.transform.GetChild(1).tag, nOcuppiedParts);
        }
        else if (clone.gameObject.tag.Contains("bottom") && clone.gameObject.tag.Contains("part"))
        {
            nOcuppiedParts = PlayerPrefs.GetInt(clone.gameObject.tag);
            nOcuppiedParts += 1;
            PlayerPrefs.SetInt(clone.gameObject.tag, nOcuppiedParts);

            // The slot's flag stops a second bottom part in the same slot from counting the bottom
            // pair twice; PiecesCoordonates clears the flag when the slot empties.
            if (!GameObject.Find(namePlace).GetComponent<PiecesCoordonates>().twoBottom)
            {
                nOcuppiedParts = PlayerPrefs.GetInt("two_pieces_bottom");
                nOcuppiedParts += 1;
                PlayerPrefs.SetInt("two_pieces_bottom", nOcuppiedParts);

                GameObject.Find(namePlace).GetComponent<PiecesCoordonates>().twoBottom = true;
            }
        }
        else if (clone.gameObject.tag.Contains("middle") && clone.gameObject.tag.Contains("right"))
        {
            nOcuppiedParts = PlayerPrefs.GetInt(clone.gameObject.tag);
            nOcuppiedParts += 1;
            PlayerPrefs.SetInt(clone.gameObject.tag, nOcuppiedParts);

            if (!GameObject.Find(namePlace).GetComponent<PiecesCoordonates>().twoRight)
            {
                nOcuppiedParts = PlayerPrefs.GetInt("two_pieces_right");
                nOcuppiedParts += 1;
                PlayerPrefs.SetInt("two_pieces_right", nOcuppiedParts);

                GameObject.Find(namePlace).GetComponent<PiecesCoordonates>().twoRight = true;
            }

        }
        else if (clone.gameObject.tag.Contains("middle") && clone.gameObject.tag.Contains("left"))
        {
            nOcuppiedParts = PlayerPrefs.GetInt(clone.gameObject.tag);
            nOcuppiedParts += 1;
            PlayerPrefs.SetInt(clone.gameObject.tag, nOcuppiedParts);

            if (!GameObject.Find(namePlace).GetComponent<PiecesCoordonates>().twoLeft)
            {
                nOcuppiedParts = PlayerPrefs.GetInt("two_pieces_left");
                nOcuppiedParts += 1;
                PlayerPrefs.SetInt("two_pieces_left", nOcuppiedParts);

                GameObject.Find(namePlace).GetComponent<PiecesCoordonates>().twoLeft = true;
            }

        }
        else if (clone.gameObject.tag.Contains("top") && clone.gameObject.tag.Contains("part"))
        {
            nOcuppiedParts = PlayerPrefs.GetInt(clone.gameObject.tag);
            nOcuppiedParts += 1;
            PlayerPrefs.SetInt(clone.gameObject.tag, nOcuppiedParts);

            if (!GameObject.Find(namePlace).GetComponent<PiecesCoordonates>().twoTop)
            {
                nOcuppiedParts = PlayerPrefs.GetInt("two_pieces_top");
                nOcuppiedParts += 1;
                PlayerPrefs.SetInt("two_pieces_top", nOcuppiedParts);
                GameObject.Find(namePlace).GetComponent<PiecesCoordonates>().twoTop = true;
            }
        }
        PlayerPrefs.Save();
    }

    void CorrectPlace()
    {
        sounds.clip = correctPlace;
        sounds.Play();
    }

    void WrongPlace()
    {
        sounds.clip = wrongPlace;
        sounds.Play();
    }

    void Click()
    {
        sounds.clip = click;
        sounds.Play();
    }

    public void CompleteOnePlace()
    {
        sounds.clip = completeOnePart;
        sounds.Play();
    }
    /// <summary>
    /// Starts a fade on the Main Camera's Fading component, waits the duration BeginFade returns,
    /// then loads the scene.
    /// </summary>
    public IEnumerator ChangeLevel(string levelName)
    {
        float fadeTime = GameObject.Find("Main Camera").GetComponent<Fading>().BeginFade(1);
        yield return new WaitForSeconds(fadeTime);
        SceneManager.LoadScene(levelName);
    }

    /// <summary>
    /// Calls show_Inter_Ad on the current Android activity through JNI; the using declarations
    /// release both Java references when the method returns.
    /// </summary>
    private void CallShowAds()
    {
        using AndroidJavaClass up = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        using AndroidJavaObject activity = up.GetStatic<AndroidJavaObject>("currentActivity");
        activity.Call("show_Inter_Ad");
    }




}

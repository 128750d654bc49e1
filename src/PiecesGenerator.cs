/*
 * Spawns the piece the player places next and previews the one after it. When ManagerGame clears
 * isNextPieceGenerated, Update spawns a prefab under "pieceCurrent" and names it "currentPiece".
 * It skins the piece with the current collection and hands the following pick to ManagerGame as
 * the next-piece sprite. One second later it sets gameOver if the PlayerPrefs counter for the new
 * piece's tag has reached 6.
 */
using UnityEngine;
using UnityEngine.UI;

public class PiecesGenerator : MonoBehaviour {

    public GameObject[] allPieces;
    /// <summary>
    /// Parallel to allPieces: the spawn position for the prefab at the same index, so it needs at
    /// least as many entries.
    /// </summary>
    public Vector2[] positionsOfPieces;
    public static PiecesGenerator instance { get; set; }
    
    public bool isNextPieceGenerated;

    public Vector2 startPosCurrentPiece;
    public GameObject clone;

    int lastGeneratedPiece;
    bool isFirstPiece;
    int nextRand;
    int rand;
    void Awake()
    {
        instance = this;
    }

    void Start () {
        isFirstPiece = true;
	}
	
	void Update ()
    {
        if (!isNextPieceGenerated)
        {
            GeneratePieces();
            isNextPieceGenerated = true;
        }



    }

    void GeneratePieces()
    {
        // Only the first pick is random here; later ones reuse the pick already shown as the next
        // piece, so the preview matches what spawns.
        if (isFirstPiece == true)
        {
            rand = UnityEngine.Random.Range(0, allPieces.Length);
            isFirstPiece = false;
        }
        else
        {
            rand = nextRand;
        }

        clone = Instantiate(allPieces[rand]);
        clone.transform.SetParent(GameObject.Find("pieceCurrent").transform);

        clone.GetComponent<RectTransform>().localPosition = positionsOfPieces[rand];
        clone.gameObject.name = "currentPiece";
        clone.gameObject.transform.localScale = new Vector3(1, 1, 1);


        
        if (!clone.gameObject.tag.Contains("two"))
        {
            // Sprite names are the tag, an underscore and the collection number, such as
            // "top_part_left_3"; a pair skins its two children from their own tags.
            clone.gameObject.GetComponent<Image>().sprite = Resources.Load<Sprite>(clone.gameObject.tag + "_" + 
                PlayerPrefs.GetInt("currentCollection"));
        }
        else
        {
            clone.gameObject.transform.GetChild(0).GetComponent<Image>().sprite =
                Resources.Load<Sprite>(clone.gameObject.transform.GetChild(0).gameObject.tag + 
                "_" + PlayerPrefs.GetInt("currentCollection"));
            clone.gameObject.transform.GetChild(1).GetComponent<Image>().sprite =
                Resources.Load<Sprite>(clone.gameObject.transform.GetChild(1).gameObject.tag + 
                "_" + PlayerPrefs.GetInt("currentCollection"));
        }
        startPosCurrentPiece = positionsOfPieces[rand];        
        lastGeneratedPiece = rand;
            
        nextRand = UnityEngine.Random.Range(0, allPieces.Length);
        ManagerGame.instance.spriteNextPiece = Resources.Load<Sprite>("CommingParts/" + allPieces[nextRand].tag);

        Invoke(nameof(ISGameOver), 1f);
    }

    void ISGameOver()
    {
        // Reads the counter CheckNumberOfEmptyParts keeps for this tag; at 6 or more, ManagerGame
        // starts its out-of-moves sequence.
        int nOcuppiedParts = PlayerPrefs.GetInt(clone.gameObject.tag);
        Debug.Log(nOcuppiedParts + "-nOcuppiedParts");

        if (nOcuppiedParts >= 6)
        {            
            ManagerGame.instance.gameOver = true;
        }
    }
}

/*
 * Belongs to one slot on the board. It maps each piece tag to the local position a piece of that
 * tag takes in the slot and tracks which spots are taken. ManagerGame reads and writes these maps
 * when it places a piece, and it sets the pair flags. FixedUpdate counts new children; once they
 * cover 8 parts, it undoes the PlayerPrefs counters and flags those placements raised, frees the
 * spots and destroys the pieces.
 */
using System.Collections.Generic;
using UnityEngine;

public class PiecesCoordonates : MonoBehaviour {

    /// <summary>
    /// Needs at least 12 entries. Start maps indexes 0 to 11 to tags in the order written there,
    /// which differs from the checker's order.
    /// </summary>
    public Vector2[] listCoordonates;

    public Dictionary<string, Vector2> coordonates;
    /// <summary>
    /// True while a spot is taken, including spots blocked by an overlapping piece.
    /// </summary>
    public Dictionary<string, bool> coordonatesChecker;

    bool check;
    /// <summary>
    /// nAttachedPieces counts children already seen; nOfPieces counts the parts they cover, with a
    /// pair counting 2.
    /// </summary>
    public int nAttachedPieces;
    public int nOfPieces;
    public static PiecesCoordonates instance { get; set; }

    /// <summary>
    /// Set by ManagerGame the first time a single part raises that pair's counter in this slot, so
    /// each slot raises each pair counter at most once. They are cleared here when the slot
    /// empties.
    /// </summary>
    public bool twoBottom;
    public bool twoTop;
    public bool twoLeft;
    public bool twoRight;
    int nOcuppiedParts;

    void Awake()
    {
        instance = this;
    }
    void Start () {

        coordonates = new Dictionary<string, Vector2>();
        coordonatesChecker = new Dictionary<string, bool>();

        coordonates.Add("top_part_left", listCoordonates[0]);
        coordonates.Add("top_part_right", listCoordonates[1]);
        coordonates.Add("middle_part_right", listCoordonates[2]);
        coordonates.Add("middle_part_left", listCoordonates[3]);
        coordonates.Add("bottom_part_left", listCoordonates[4]);
        coordonates.Add("middle_part_right_second", listCoordonates[5]);
        coordonates.Add("middle_part_left_second", listCoordonates[6]);
        coordonates.Add("bottom_part_right", listCoordonates[7]);
        coordonates.Add("two_pieces_top", listCoordonates[8]);
        coordonates.Add("two_pieces_left", listCoordonates[9]);
        coordonates.Add("two_pieces_bottom", listCoordonates[10]);
        coordonates.Add("two_pieces_right", listCoordonates[11]);


        coordonatesChecker.Add("top_part_left", false);
        coordonatesChecker.Add("top_part_right", false);
        coordonatesChecker.Add("middle_part_right", false);
        coordonatesChecker.Add("middle_part_left", false);
        coordonatesChecker.Add("bottom_part_right", false);
        coordonatesChecker.Add("middle_part_right_second", false);
        coordonatesChecker.Add("middle_part_left_second", false);
        coordonatesChecker.Add("bottom_part_left", false);

        coordonatesChecker.Add("two_pieces_top", false);
        coordonatesChecker.Add("two_pieces_left", false);
        coordonatesChecker.Add("two_pieces_bottom", false);
        coordonatesChecker.Add("two_pieces_right", false);

        // PlayerPrefs.GetInt returns 0 for a missing key, so deleting the shared counter keys
        // starts each scene with every count at 0. Each slot does this, with the same result.
        PlayerPrefs.DeleteKey("top_part_left");
        PlayerPrefs.DeleteKey("top_part_right");
        PlayerPrefs.DeleteKey("middle_part_right");
        PlayerPrefs.DeleteKey("middle_part_left");
        PlayerPrefs.DeleteKey("bottom_part_right");
        PlayerPrefs.DeleteKey("middle_part_right_second");
        PlayerPrefs.DeleteKey("middle_part_left_second");
        PlayerPrefs.DeleteKey("bottom_part_left");

        PlayerPrefs.DeleteKey("two_pieces_top");
        PlayerPrefs.DeleteKey("two_pieces_left");
        PlayerPrefs.DeleteKey("two_pieces_bottom");
        PlayerPrefs.DeleteKey("two_pieces_right");


    }
	
	void FixedUpdate () {


        // At most one new child is counted per fixed step. SetParent adds the attached piece as
        // the last child, so index nAttachedPieces is the newest one.
        if(transform.childCount > nAttachedPieces)
        {
            if(transform.GetChild(nAttachedPieces).tag.Contains("two"))
            {
                nAttachedPieces += 1;
                nOfPieces += 2;
            }
            else if(!transform.GetChild(nAttachedPieces).tag.Contains("two"))
            {
                nAttachedPieces += 1;
                nOfPieces += 1;
            }
        }

        // Example: pairs at top and bottom (2 + 2) plus four middle singles (4) reach 8 and clear
        // the slot.
        if(nOfPieces >= 8)
        {

            ManagerGame.instance.CompleteOnePlace();
           // Destroy takes effect at the end of the frame, so GetChild(i) still finds the same
           // children for the whole loop.
           for(int i = 0; i < transform.childCount; i++)
            {
                if (transform.GetChild(i).gameObject.tag.Contains("two"))
                {
                    nOcuppiedParts = PlayerPrefs.GetInt(transform.GetChild(i).gameObject.tag);
                    nOcuppiedParts -= 1;
                    PlayerPrefs.SetInt(transform.GetChild(i).gameObject.tag, nOcuppiedParts);

                    nOcuppiedParts = PlayerPrefs.GetInt(transform.GetChild(i).gameObject.transform.GetChild(0).gameObject.tag);
                    nOcuppiedParts -= 1;
                    PlayerPrefs.SetInt(transform.GetChild(i).gameObject.transform.GetChild(0).gameObject.tag, nOcuppiedParts);

                    nOcuppiedParts = PlayerPrefs.GetInt(transform.GetChild(i).gameObject.transform.GetChild(1).gameObject.tag);
                    nOcuppiedParts -= 1;
                    PlayerPrefs.SetInt(transform.GetChild(i).gameObject.transform.GetChild(1).gameObject.tag, nOcuppiedParts);


                    // A pair frees its own spot and both single spots it blocked, using its
                    // children's tags.
                    coordonatesChecker[transform.GetChild(i).gameObject.tag] = false;
                    coordonatesChecker[transform.GetChild(i).gameObject.transform.GetChild(0).gameObject.tag] = false;
                    coordonatesChecker[transform.GetChild(i).gameObject.transform.GetChild(1).gameObject.tag] = false;

                }
                else
                {
                    nOcuppiedParts = PlayerPrefs.GetInt(transform.GetChild(i).gameObject.tag);
                    nOcuppiedParts -= 1;
                    PlayerPrefs.SetInt(transform.GetChild(i).gameObject.tag, nOcuppiedParts);

                    coordonatesChecker[transform.GetChild(i).gameObject.tag] = false;

                    // The flag makes the covering pair's counter drop once per slot, matching the
                    // single raise in CheckNumberOfEmptyParts; the first matching child clears it.
                    if (transform.GetChild(i).gameObject.tag.Contains("bottom") && twoBottom == true)
                    {
                        nOcuppiedParts = PlayerPrefs.GetInt("two_pieces_bottom");
                        nOcuppiedParts -= 1;
                        PlayerPrefs.SetInt("two_pieces_bottom", nOcuppiedParts);
                        coordonatesChecker["two_pieces_bottom"] = false;
                        twoBottom = false;
                    }

                    else if (transform.GetChild(i).gameObject.tag.Contains("middle") && transform.GetChild(i).gameObject.tag.Contains("left") && twoLeft == true)
                    {
                        nOcuppiedParts = PlayerPrefs.GetInt("two_pieces_left");
                        nOcuppiedParts -= 1;
                        PlayerPrefs.SetInt("two_pieces_left", nOcuppiedParts);
                        coordonatesChecker["two_pieces_left"] = false;
                        twoLeft = false;

                    }
                    else if (transform.GetChild(i).gameObject.tag.Contains("middle") && transform.GetChild(i).gameObject.tag.Contains("right") && twoRight == true)
                    {
                        nOcuppiedParts = PlayerPrefs.GetInt("two_pieces_right");
                        nOcuppiedParts -= 1;
                        PlayerPrefs.SetInt("two_pieces_right", nOcuppiedParts);
                        coordonatesChecker["two_pieces_right"] = false;
                        twoRight = false;
                    }
                    else if (transform.GetChild(i).gameObject.tag.Contains("top") && twoTop == true)
                    {
                        nOcuppiedParts = PlayerPrefs.GetInt("two_pieces_top");
                        nOcuppiedParts -= 1;
                        PlayerPrefs.SetInt("two_pieces_top", nOcuppiedParts);
                        coordonatesChecker["two_pieces_top"] = false;
                        twoTop = false;
                    }

                }
                Destroy(transform.GetChild(i).gameObject);
            }
            // Detaching the cleared pieces now keeps a later fixed step of this frame from counting
            // them again; resetting both counters then lets the slot be filled again.
            transform.DetachChildren();
            nAttachedPieces = 0;
            nOfPieces = 0;
            PlayerPrefs.Save();
        }
	}
}

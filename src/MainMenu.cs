/*
 * Main menu that restores the saved record array and coin count, then routes button presses either
 * to scenes or to the Service component on "Main Camera". Update and OnGoScene share one rule:
 * when CommentAppear is 1 and record slot 6 is 0, Game5Lock is shown and index 5 calls
 * CallComment(2) instead of loading scn_play. Otherwise the lock is hidden and scn_play loads.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour
{
     private Service service;
     public Text CoinShowText;
     public GameObject Game5Lock;
     private int _Coin;
    // Use this for initialization
    void Start ()   
    {

       // Update and OnGoScene read index 6 of this array, so it needs at least seven entries
       // before either runs.
       GlobalValue.TheRecordNumber = PlayerPrefsExtend.GetIntArray("TheRecordNumber", 0, 10);
        service = GameObject.Find("Main Camera").GetComponent<Service>();
        _Coin = PlayerPrefs.GetInt("Coin", 0);
        CoinShowText.text = _Coin.ToString();
        if (Service.UnityEditor == false)
        {
            service.CallCheckAgain();
        }
    }
	
	// Update is called once per frame
	void Update ()
	{
        if (GlobalValue.CommentAppear == 1) {
            if (GlobalValue.TheRecordNumber[6] == 0)
            {
                Game5Lock.SetActive(true);
            }
            else
            {
                Game5Lock.SetActive (false);
            }
        } else {
            Game5Lock.SetActive (false);
        }
    }

	public void Cdkey()
	{
		service.CallCdkey ();
	}
    public void Add()
    {
        //sdk支付接口
        AndroidJavaClass pluginClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = pluginClass.GetStatic<AndroidJavaObject>("currentActivity");
        // Calls SDKPay(1, 2) on the current Android activity, so it is meant to run only in an
        // Android player.
        jo.Call("SDKPay", 1, 2);
    }

    /// <summary>
    /// Index 1 through 6 each pick a scene, and any other index does nothing.
    /// </summary>
    public void OnGoScene(int index)
    {
        switch (index)
        {
            case 1:
                SceneManager.LoadScene("menuW");
                break;
            case 2:
                SceneManager.LoadScene("PreLoad");
                break;
            case 3:
                SceneManager.LoadScene("QHome");
                break;
            case 4:
                SceneManager.LoadScene("scn_game");
                break;
            case 5:
                if (GlobalValue.CommentAppear == 1)
                {
                    if (GlobalValue.TheRecordNumber[6] == 0)
                    {
                        service.CallComment(2);
                    }
                    else
                    {
                        SceneManager.LoadScene("scn_play");
                    }
                }
                else
                {
                    SceneManager.LoadScene("scn_play");
                }
                break;
            case 6:
                SceneManager.LoadScene("GameTuse");
                break;
            
        }
    }
}

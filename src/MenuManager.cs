/*
 * Drives the menu and collection screens. Each button plays a click and fades into another scene
 * through ChangeLevel. Settings live in PlayerPrefs keys that the game scene also reads: sound,
 * currentCollection and currentLevel. Start fills in defaults for a first run and, in the scene
 * "menuW", sets the video button and calls the Service component on the Main Camera.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MenuManager : MonoBehaviour {

    [Header("Enable IAP")]
    public bool enableIAP;
    [Header("Game objects")]
    public Text levelText;
    public Image sound;

    [Header("Sprites")]
   
    [Header("Sounds")]
    public AudioClip click;
    AudioSource sounds;
    private Service service;
    public GameObject GetwatchVideoBtn;
    void Start ()
    {
      
        // GetwatchVideoBtn is only touched when the active scene is "menuW".
        if (GlobalValue.VideoAppear == 1)
        {
            if (SceneManager.GetActiveScene().name == "menuW")
            {
                GetwatchVideoBtn.SetActive(true);
            }

        }
        else
        {
            if (SceneManager.GetActiveScene().name == "menuW")
            {
                GetwatchVideoBtn.SetActive(false);
            }
        }

        service = GameObject.Find("Main Camera").GetComponent<Service>();
        int currentLevel = PlayerPrefs.GetInt("currentLevel");
        sounds = gameObject.AddComponent<AudioSource>();
        // 0 means no saved level; it is shown as 1, which matches ManagerGame's default.
        if (currentLevel == 0)
        {
            currentLevel = 1;
        }
        levelText.text = "关 卡 " + currentLevel;
      
        // Defaulting to 1 keeps PiecesGenerator from building sprite names with collection 0.
        if (PlayerPrefs.GetInt("currentCollection") == 0)
        {
            PlayerPrefs.SetInt("currentCollection", 1);
        }
        PlayerPrefs.Save();


        if (SceneManager.GetActiveScene().name == "menuW")
        {
            GameObject.Find("Main Camera").GetComponent<Service>().CallUIType();
        }
    }

    void Update()
    {
       

        // sounds is created in Start, which runs before the first Update. The enableIAP flag below
        // is written and saved every frame.
        if (PlayerPrefs.GetInt("sound") == 0)
        {
            sounds.mute = false;
        }
        else
        {
            sounds.mute = true;
        }

        if (enableIAP == true)
        {
            PlayerPrefs.SetInt("enableIAP", 1);
        }
        else
        {
            PlayerPrefs.SetInt("enableIAP", 0);
        }
        PlayerPrefs.Save();

        
    }

    public void PlayBtn()
    {
        Click();
        StartCoroutine(ChangeLevel("mainW"));
    }

    public void CollecttionBtn()
    {
        Click();
        StartCoroutine(ChangeLevel("collections"));
    }
    public void SoundBtn()
    {
        Click();
        // Toggles between 0 (sound on) and 1 (muted); each scene's per-frame check applies the
        // change right away.
        if (PlayerPrefs.GetInt("sound") == 0)
        {
            PlayerPrefs.SetInt("sound", 1);
        }
        else
        {
            PlayerPrefs.SetInt("sound", 0);
        }
        PlayerPrefs.Save();
    }

    public void ChooseCollection(int collectionNumber)
    {
        Click();
        service.CallVideo(3);
        // Saved before the fade, so the menu scene's Start sees the new collection.
        PlayerPrefs.SetInt("currentCollection", collectionNumber);
        PlayerPrefs.Save();
        StartCoroutine(ChangeLevel("menuW"));
    }

    public void BackButton()
    {
        Click();
        StartCoroutine(ChangeLevel("menuW"));
    }

    public void OnBackBtn()
    {
        Click();
        GameObject.Find("Main Camera").GetComponent<Service>().CallUIType();
        // Checked after CallUIType: 1 leads to "New Scene", any other value to "New Scene1".
        if (GlobalValue.UITypeAppear == 1)
        {
            StartCoroutine(ChangeLevel("New Scene"));
        }
        else
        {
            StartCoroutine(ChangeLevel("New Scene1"));
        }
    }

    void Click()
    {
        sounds.clip = click;
        sounds.Play();
    }

    public void NoAds()
    {
        sounds.clip = click;
        sounds.Play();
    }
    public IEnumerator ChangeLevel(string levelName)
    {
        float fadeTime = GameObject.Find("Main Camera").GetComponent<Fading>().BeginFade(1);
        yield return new WaitForSeconds(fadeTime);
        SceneManager.LoadScene(levelName);
    }


}

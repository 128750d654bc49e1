using UnityEngine;
using UnityEngine.SceneManagement;
public class Loading : MonoBehaviour
{


	// Use this for initialization
	void Start ()
	{
        GameObject.Find("Main Camera").GetComponent<Service>().CallUIType();
        // Waits 3 seconds after CallUIType; any UITypeAppear other than 1 opens New Scene1.
        Invoke("LoadScene",3f);
	}
    void LoadScene()
    {
        if (GlobalValue.UITypeAppear == 1)
        {
            SceneManager.LoadScene("New Scene");

        }
        else
        {
            SceneManager.LoadScene("New Scene1");
        }

    }
}

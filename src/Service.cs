using UnityEngine;

/// <summary>
/// The bridge to the Android activity: asks it for the switches in GlobalValue and opens its
/// redeem-code dialog, rating prompt and rewarded video.
/// </summary>
public class Service : MonoBehaviour
{
    public static bool UnityEditor;

    AndroidJavaObject Activity()
    {
        AndroidJavaClass up = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        return up.GetStatic<AndroidJavaObject>("currentActivity");
    }

    public void CallUIType()
    {
        GlobalValue.UITypeAppear = Activity().Call<int>("UIType");
    }

    public void CallCheckAgain()
    {
        GlobalValue.CommentAppear = Activity().Call<int>("CommentAppear");
        GlobalValue.VideoAppear = Activity().Call<int>("VideoAppear");
    }

    public void CallCdkey()
    {
        Activity().Call("Cdkey");
    }

    public void CallComment(int index)
    {
        Activity().Call("Comment", index);
    }

    public void CallVideo(int index)
    {
        Activity().Call("Video", index);
    }
}

using System;
using UnityEngine;

/// <summary>
/// The screen's fade: alpha runs toward 1 (black) or 0 (clear) over fadeTime seconds.
/// </summary>
public class Fading : MonoBehaviour
{
    public float fadeTime = 0.8f;
    public float alpha = 1;
    int fadeDirection = -1;

    void Update()
    {
        alpha = Math.Clamp(alpha + fadeDirection * Time.deltaTime / fadeTime, 0, 1);
    }

    /// <summary>
    /// Starts the fade (1: to black, -1: to clear) and returns how many seconds it takes.
    /// </summary>
    public float BeginFade(int direction)
    {
        fadeDirection = direction;
        return fadeTime;
    }
}

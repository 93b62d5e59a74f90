/*
 * Fades the screen in over time seconds, starting waitTime seconds after Start.
 */
using UnityEngine;

public class initFade : MonoBehaviour
{
    public float time;
    public float waitTime;

    void Start()
    {
        Invoke("Fade",waitTime);
    }

    public void Fade()
    {
        NeoFader.toBright(time);
    }
}

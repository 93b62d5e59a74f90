// Stand-in for the NeoFader package (a screen fader on the canvas): fades a full-screen black
// Image's alpha to 1 or 0 over a time in game seconds.
using UnityEngine;
using UnityEngine.UI;

public class NeoFader : MonoBehaviour
{
    /// <summary>The full-screen black image.</summary>
    public Image image;

    static NeoFader current;
    float target, speed;

    void Awake()
    {
        current = this;
        target = image.color.a;
    }

    public static void toBlack(float t) => current.Fade(1, t);
    public static void toBright(float t) => current.Fade(0, t);

    void Fade(float alpha, float t)
    {
        target = alpha;
        speed = t > 0 ? 1 / t : float.PositiveInfinity;
        if (t <= 0) SetAlpha(alpha);
    }

    void Update()
    {
        float a = image.color.a;
        if (a != target) SetAlpha(target > a ? Mathf.Clamp(a + speed * Time.deltaTime, 0, target) : Mathf.Clamp(a - speed * Time.deltaTime, target, 1));
    }

    void SetAlpha(float a)
    {
        Color c = image.color;
        c.a = a;
        image.color = c;
    }
}

/*
 * Fades a material in from transparent, adding 0.01 alpha every fadeTimeInterval seconds after
 * startTime, which is about 100 steps in all.
 */
using UnityEngine;

public class FadeInEffect : MonoBehaviour
{
    public float startTime;
    public float fadeTimeInterval;
    Color fadeColor;
    public bool ForceEnable = false;

    /// <summary>
    /// Static and shared by all instances: any Start sets it, and the first fade to finish clears
    /// it.
    /// </summary>
    public static bool fading = false;

    void Start()
    {
        fading = true;
        fadeColor = GetComponent<Renderer>().material.color;
        fadeColor.a = 0;
        GetComponent<Renderer>().material.color = fadeColor;
        InvokeRepeating("FadeIn", startTime, fadeTimeInterval);
    }

    void FadeIn()
    {
        fadeColor.a += 0.01f;
        if (fadeColor.a > 1.0f)
        {
            fading = false;
            fadeColor.a = 1;
            CancelInvoke("FadeIn");
        }
        GetComponent<Renderer>().material.color = fadeColor;


    }
}

/*
 * Mirrors the main texture on both axes at start by scaling it by -1.
 */
using UnityEngine;

public class flipTexture : MonoBehaviour
{
    // Use this for initialization
    public void Start()
    {
        GetComponent<Renderer>().material.SetTextureScale("_MainTex", new Vector2(-1, -1));
    }
}

/*
 * Component holding a title object and an aspect value; Start does nothing.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class fixtitle : MonoBehaviour
{
    public GameObject title;
    float iphonex_aspect = 0.46f;
    void Start()
    {
    }

}

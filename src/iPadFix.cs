using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds UI references; Start does nothing with them.
/// </summary>
public class iPadFix : MonoBehaviour {
    public Text scoreText;
    public Image labelOne;
	// Use this for initialization
	void Start () {
	}
}

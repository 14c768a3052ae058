using UnityEngine;

public class ChangeBackgroundToTheme : MonoBehaviour {
    public Texture[] backgrounds;

	// Use this for initialization
	void Awake () {
        // Set in Awake so the saved theme shows from the first frame. backgrounds needs an entry
        // for every stored theme id; the default is 0.
        GetComponent<Renderer>().material.mainTexture = backgrounds[PlayerPrefs.GetInt("CurrentTheme", 0)];
    }

	void Start () {
	}

	// Update is called once per frame
	void Update () {
	}
}

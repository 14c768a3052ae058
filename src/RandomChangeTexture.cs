using UnityEngine;

public class RandomChangeTexture : MonoBehaviour {

    public Texture[] textures;

    Renderer rend;

// Use this for initialization
void Start () {

        rend = GetComponent<Renderer>();
        // The integer Random.Range excludes the upper bound, giving 0 to Length-1; an empty array
        // throws.
        rend.material.mainTexture = textures[Random.Range(0,textures.Length)];
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

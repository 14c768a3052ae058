using UnityEngine;

public class changeMaterialLanguage : MonoBehaviour {

	public Material matChinese;
	// Use this for initialization
	void Start () {
		// Only for Simplified Chinese: swaps in matChinese and lowers the object 3 world units,
		// once at start.
		if (Application.systemLanguage == SystemLanguage.ChineseSimplified) {
			gameObject.GetComponent<Renderer>().materials[0]=matChinese;
			gameObject.GetComponent<Renderer> ().material = matChinese;
			Vector3 pos = gameObject.transform.position;
			pos.y = pos.y - 3;
			gameObject.transform.position = pos;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

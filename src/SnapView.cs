using UnityEngine;

/// <summary>
/// isSnapView is static, so one value is shared by every instance and scene.
/// </summary>
public class SnapView : MonoBehaviour {
    public static bool isSnapView = false;
    public GUISkin guiskin;
    public Texture textureWhiteBack;
    public Texture textureLogo, texturePause;

	// Use this for initialization
	void Start () {

	}

	// Update is called once per frame
	void Update () {
	 
	}
}

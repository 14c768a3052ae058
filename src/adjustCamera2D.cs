using UnityEngine;

public class adjustCamera2D : MonoBehaviour
{
    public GameObject obj;

    // Start is called before the first frame update
    void Start()
    {
        Vector3 scale = obj.transform.localScale;
        Camera cam = GetComponent<Camera>();
        // Rounding to two places lets the exact 0.75 check below also match aspects such as
        // 0.7501.
        float ratio = (float)System.Math.Round(cam.aspect, 2);
        Debug.Log("camera aspect : " + ratio);
        
        // iPad 4, 3, 2, iPad mini 이면 동작하지 않는다.
        if (ratio != 0.75f)
        {
            float screenRatio = (float)Screen.height / (float)Screen.width;
            Debug.Log("ar: " + screenRatio + " " + Screen.height);

            // 확대비율과 화면 세로 길이가 반비례 한다.
            screenRatio = screenRatio / 10 + 0.05f;
            screenRatio = 1 - screenRatio; // 이선을 기준으로 싸이즈가 증가하는게 아니라 감소하도록 계산한다.
            // Example: 1080 wide by 1920 high gives 1.778/10 + 0.05 = 0.228, so scale 0.772; z
            // keeps its value.
            scale.x = screenRatio;
            scale.y = screenRatio;

            obj.transform.localScale = scale;
            scale = obj.transform.localScale;
            Debug.Log("scale: " + scale);
        }

        obj.SetActive(true);
    }
}

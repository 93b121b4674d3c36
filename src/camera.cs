/*
 * Forces a 1080x2160 fullscreen resolution, fits the camera viewport to a centred 9:16 area and
 * clears the whole screen to a cream colour before each cull.
 */
using UnityEngine;

public class camera : MonoBehaviour
{
    Color color;
    void Awake()
    {
        Screen.SetResolution(1080, 2160, true);//가로, 세로, 풀스크린 여부
    }

    // Use this for initialization
    void Start()
    {
        Screen.SetResolution(1080, 2160, true);//가로, 세로, 풀스크린 여부

        Camera camera = GetComponent<Camera>();

        Rect rect = camera.rect;

        float scaleheight = ((float)Screen.width / Screen.height) / ((float)9 / 16); // (가로 / 세로)
        float scalewidth = 1f / scaleheight;

        // Example: 1080x2160 gives 0.5 / 0.5625 ≈ 0.889 < 1, so the height becomes 0.889 and y ≈
        // 0.056, leaving bars above and below.
        if (scaleheight < 1)
        {
            rect.height = scaleheight;
            rect.y = (1f - scaleheight) / 2f;
        }
        else
        {
            rect.width = scalewidth;
            rect.x = (1f - scalewidth) / 2f;
        }

        camera.rect = rect;
    }

    void OnPreCull()
    {
        GL.Clear(true, true, new Color(255f / 255f, 253f / 255f, 242f / 255f));
    }

}

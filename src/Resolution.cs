using UnityEngine;

public class Resolution : MonoBehaviour
{
    private void Start()
    {
        SetResolution();
    }
    /// <summary>
    /// The target is 1080 wide with the height taken from the device's aspect ratio. The camera is
    /// then letterboxed or pillarboxed to keep a 9:16 view.
    /// </summary>
    public void SetResolution()
    {
        int setWidth = 1080;
        int setHeight = 1920;

        int deviceWidth = Screen.width;
        int deviceHeight = Screen.height;

        Screen.SetResolution(setWidth, (int)(((float)deviceHeight / deviceWidth) * setWidth), true);
        // 핸드폰의 해상도를 바꾸어 준다.
        // 비율을 유지하여 현재 핸드폰 해상도의 가로 값만 바꾼 세로 값도 같이 구해준다.

        if ((float)setWidth / setHeight < (float)deviceWidth / deviceHeight)
        // 원래 개발하려는 게임의 비율이 핸드폰 해상도의 비율보다 작다면
        {
            // On a wider screen, for example 3:4, the width fraction is 0.5625 / 0.75 = 0.75,
            // leaving 0.125 on each side.
            float newWidth = ((float)setWidth / setHeight) / ((float)deviceWidth / deviceHeight);
            Camera.main.rect = new Rect((1f - newWidth) / 2f, 0f, newWidth, 1f);
        }
        else
        {
            float newHeight = ((float)deviceWidth / deviceHeight) / ((float)setWidth / setHeight);
            Camera.main.rect = new Rect(0f, (1f - newHeight) / 2f, 1f, newHeight);
        }
    }
}

/*
 * On the first load, lowers the full-screen resolution to a 640×960 design size, stretched to the
 * device's aspect ratio, when that size is narrower than the device. The computed size is kept in
 * fields, so later calls reuse it instead of recomputing it.
 */
using UnityEngine;

public class SetScreenWH : MonoBehaviour {

    private int scaleWidth = 0;
    private int scaleHeight = 0;

    void Awake( )
    {
        if (Singleton<Game>.Instance.isLoadingFirst)
        {
            setDesignContentScale();
        }
    }
	
    public void setDesignContentScale()
    {
        if (scaleWidth == 0 && scaleHeight == 0)
        {
            //获取设备分辨率  
            int width = Screen.currentResolution.width;
            int height = Screen.currentResolution.height;

            //计算自适应分辨率  
            int designWidth = 640;
            int designHeight = 960;

            float designRadio = (float)designWidth / (float)designHeight;
            float sceneRadio = (float)width / (float)height;

            // On a 1080×1920 device the ratio 0.5625 is below 0.667, so the height becomes
            // floor(640 / 0.5625) = 1137 and the size becomes 640×1137.
            if (designRadio < sceneRadio)
            {
                //适配宽度  
                designWidth = Mathf.FloorToInt((float)designHeight * sceneRadio);
            }
            else if (designRadio > sceneRadio)
            {
                //适配高度  
                designHeight = Mathf.FloorToInt((float)designWidth / sceneRadio);
            }

            //计算实际可以用的分辨率  
            float rate5 = (float)designWidth / (float)width;

            // The resolution changes only when the design width is below the device width; 640 /
            // 1080 ≈ 0.59 qualifies.
            if (rate5 < 1)
            {
                scaleWidth = designWidth;
                scaleHeight = designHeight;
            }

            GUIDebugger.AddDebugString("width = " + width + "    height = " + height);
        }
        if (scaleWidth > 0 && scaleHeight > 0)
        {
            // The width is nudged to an odd number, and each later call flips it by one again: 640
            // becomes 641, and a second call gives 640.
            if (scaleWidth % 2 == 0)
            {
                scaleWidth++;
            }
            else
            {
                scaleWidth--;
            }
            Screen.SetResolution(scaleWidth, scaleHeight, true);
            GUIDebugger.AddDebugString("scaleWidth = " + scaleWidth + "    scaleHeight = " + scaleHeight);
        }
        GUIDebugger.AddDebugString("scaleWidth = " + scaleWidth + "    scaleHeight = " + scaleHeight);
    }
}

/*
 * Sorts the main camera's aspect ratio into one of a fixed set of ratios and estimates the
 * physical screen diagonal. Awake keeps the object alive across scene loads, stores the detected
 * ratio in the static m_curAspectRatio and sets a game-wide flag for a 1:2 width-to-height aspect.
 * isPhone can be called without an instance, but it recomputes and overwrites the shared
 * screenWidth, screenHeight and devSize fields each time.
 */
using UnityEngine;
 
 
public class DeviceSize : MonoBehaviour
{
    public enum ScreenAspect
    {
        ASPECT_3_2,
        ASPECT_4_3,
        ASPECT_5_3,
        ASPECT_16_9,
        ASPECT_16_10,
        ASPECT_80_47,
        ASPECT_128_69,
        ASPECT_128_75,
        ASPECT_427_240,
        ASPECT_2048_1536,
        ASPECT_2160_1080, // 2x screen
        ASPECT_2436_1125 // iphone x
    }

    static float screenWidth;
    static float screenHeight;
    public static double devSize;

    public static ScreenAspect m_curAspectRatio;



    /// <summary>
    /// Matches when W differs from aspect*H by at most 2% of H. Example: aspect 1.7778 with 16:9
    /// gives |16 - 16.0| / 9 ≈ 0, so it matches. This needs Camera.main to exist.
    /// </summary>
    private static  bool isAspectRatio(int W, int H)
    {
        if (Mathf.Abs((W - Camera.main.aspect * H) / H) <= 0.02f)
            return true;

        return false;
    }
    /// <summary>
    /// There is no else, so the last matching ratio wins. For example, 2048:1536 overwrites 4:3,
    /// and 427:240 (1.779) overwrites 16:9. If no ratio matches, the previous value is kept, which
    /// is ASPECT_3_2 on first use.
    /// </summary>
    private void detectAspectRatio()
    {
        if (isAspectRatio(3, 2))
            m_curAspectRatio = ScreenAspect.ASPECT_3_2;

        if (isAspectRatio(4, 3))
            m_curAspectRatio = ScreenAspect.ASPECT_4_3;

        if (isAspectRatio(5, 3))
            m_curAspectRatio = ScreenAspect.ASPECT_5_3;

        if (isAspectRatio(16, 9))
            m_curAspectRatio = ScreenAspect.ASPECT_16_9;

        if (isAspectRatio(16, 10))
            m_curAspectRatio = ScreenAspect.ASPECT_16_10;

        if (isAspectRatio(80, 47))
            m_curAspectRatio = ScreenAspect.ASPECT_80_47;

        if (isAspectRatio(128, 69))
            m_curAspectRatio = ScreenAspect.ASPECT_128_69;

        if (isAspectRatio(128, 75))
            m_curAspectRatio = ScreenAspect.ASPECT_128_75;

        if (isAspectRatio(427, 240))
            m_curAspectRatio = ScreenAspect.ASPECT_427_240;

        if (isAspectRatio(2048, 1536))
            m_curAspectRatio = ScreenAspect.ASPECT_2048_1536;

        if (isAspectRatio(2160, 1080))
            m_curAspectRatio = ScreenAspect.ASPECT_2160_1080;

        if (isAspectRatio(2436, 1125))
            m_curAspectRatio = ScreenAspect.ASPECT_2436_1125;
    }

    /// <summary>
    /// Works out the diagonal in inches as pixels divided by DPI on each axis. Example: 1080x1920
    /// at 400 DPI gives 2.7 x 4.8, so the diagonal is about 5.5 and the device counts as a phone.
    /// Anything above 6.5 does not.
    /// </summary>
    public static bool isPhone()
    {
        screenWidth = DisplayMetricsAndroid.WidthPixels / DisplayMetricsAndroid.XDPI;
        screenHeight = DisplayMetricsAndroid.HeightPixels / DisplayMetricsAndroid.YDPI;
        devSize = Mathf.Sqrt(Mathf.Pow(screenWidth, 2) + Mathf.Pow(screenHeight, 2));
        if (devSize > 6.5)
        {
            return false;
        }
        return true;
    }
    private void Awake()
    {
        DontDestroyOnLoad(gameObject);
        detectAspectRatio();

        // Width-to-height ratio 1080:2160 is 0.5, a portrait screen twice as tall as wide.
        if (isAspectRatio(1080,2160))
        {
            RALVENIXGameConstants.isPhoneX = true;
        }




    }
    void Start()
    {
        
    }
}

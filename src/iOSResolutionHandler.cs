/*
 * Once, in Awake, sets this object's RectTransform position, size and scale from inspector presets
 * for iPhone X, phone or tablet. It can also set a scroll view's size from the same presets.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class iOSResolutionHandler : MonoBehaviour
{
    public RectTransform scrollViewRect;
    public Vector2 scrollViewDelta_iPhone;
    public Vector2 scrollViewDelta_iPad;

    [Header("iPhoneX")]
    public bool transformForIPhoneX;
    public Vector2 scrollViewDelta_x;

    private RectTransform thisObject;

    [Header("iPhone")]
    public Vector2 position_iPhone = new Vector2();
    public Vector2 deltaSize_iPhone = new Vector2(100, 100);
    public Vector3 scale_iPhone = new Vector3(1, 1, 1);

    [Header("iPad")]
    public Vector2 position_iPad = new Vector2();
    public Vector2 deltaSize_iPad = new Vector2(100, 100);
    public Vector3 scale_iPad = new Vector3(1, 1, 1);

    public Vector2 position_x = new Vector2();
    public Vector2 deltaSize_x = new Vector2(100, 100);
    /// <summary>
    /// Stays at zero unless it is set in the inspector.
    /// </summary>
    public Vector3 scale_x = new Vector3(0, 0, 0);

    void Awake()
    {
        // Replaces the inspector value with the runtime device flag.
        transformForIPhoneX = RALVENIXGameConstants.isPhoneX;
        HandleResolution();
    }

    private void HandleResolution()
    {

        thisObject = gameObject.GetComponent<RectTransform>();

        // The iPhone X preset needs both the device flag and a positive x scale. With the default
        // scale_x of zero, an iPhone X falls back to the phone or tablet preset.
        if (transformForIPhoneX && scale_x.x > 0)
        {
            if (scrollViewRect != null)
            {
                scrollViewRect.sizeDelta = scrollViewDelta_x;
            }
            thisObject.anchoredPosition = position_x;
            thisObject.sizeDelta = deltaSize_x;
            thisObject.localScale = scale_x;
        }
        else
        {
            // DeviceSize.isPhone picks between the phone and tablet presets, and the same test is
            // repeated below for the scroll view.
            if (DeviceSize.isPhone())
            {
                thisObject.anchoredPosition = position_iPhone;
                thisObject.sizeDelta = deltaSize_iPhone;
                thisObject.localScale = scale_iPhone;
            }
            else
            {
                thisObject.anchoredPosition = position_iPad;
                thisObject.sizeDelta = deltaSize_iPad;
                thisObject.localScale = scale_iPad;
            }
            // scrollViewRect is optional; when it is null, only this object is changed.
            if (scrollViewRect != null)
            {
                if (DeviceSize.isPhone())
                {
                    scrollViewRect.sizeDelta = scrollViewDelta_iPhone;
                }
                else
                {
                    scrollViewRect.sizeDelta = scrollViewDelta_iPad;
                }
            }
        }
    }
}

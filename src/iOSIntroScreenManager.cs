/*
 * Chooses the intro splash sprite from the screen's height-to-width ratio when the scene wakes,
 * and moves the tap prompt and the progress bar for the phone layout.
 */
using UnityEngine;
using UnityEngine.UI;

public class iOSIntroScreenManager : MonoBehaviour {

    public Image introImage;

    public Sprite[] iPhoneSprite;
    public Sprite[] iPadSprite;
    public Sprite[] iPhonexSprite;
    public Sprite[] introSprites;
    public Sprite[] ratio2IntroSprites;
    public Sprite[] tabletSprite;

    public GameObject tapToContinue;
    public GameObject progressBar;

	void Awake() 
	{
       float xRatio = (float)(Screen.height) / (float)Screen.width;
       // Tall screens, such as 1125 by 2436 giving about 2.17, set isPhoneX and use a random tall
       // sprite scaled to 0.724.
       if (xRatio >= 2)
       {
          RALVENIXGameConstants.isPhoneX = true;
          introImage.sprite = ratio2IntroSprites[Random.Range(0, ratio2IntroSprites.Length)];
          introImage.transform.localScale = Vector2.one * .724f;

          introImage.SetNativeSize();
       }
       else
       {
          // Exact float match: a portrait 800 by 1280 screen gives 1.6 and gets the phone layout
          // even when it is not detected as a phone. Screens on neither path get the first
          // tabletSprite.
          if (DeviceSize.isPhone() || xRatio == 1.6f)
          {
             introImage.sprite = introSprites[Random.Range(0, introSprites.Length)];

             tapToContinue.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -569);
             progressBar.GetComponent<RectTransform>().anchoredPosition = new Vector2(2, -549);
          }
          else
          {
             introImage.sprite = tabletSprite[0];
          }

           introImage.SetNativeSize();
       }     
   }
}

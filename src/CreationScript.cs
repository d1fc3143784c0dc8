/*
 * Fills one saved-look entry in a profile gallery with a background, the model picture, an event
 * name, a score and a crown for a win, and passes the entry to the profile page's share panel when
 * it is tapped. init takes its background from a file already saved under the online image folder
 * and shows the multiplayer name texts. initObject instead parses the level and score out of the
 * profile path and shows localized names. openFullScreenView relies on Start having cached the
 * share button's RectTransform.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class CreationScript : MonoBehaviour
{

    public Image bgImage;
    public Image modelImage;
    public Image crownImage;
    public Text eventNameText;
	public Text eventNameTextMultiplayer;
    public Text scoreText;

    public Text eventNameHeaderText;
    public Text eventNameHeaderMultiplayer;
    public GameObject headerPatch;
    private RectTransform btnShareRectTransform;
    private void Start()
    {
        // Cached once so that openFullScreenView can move the share button without looking it up
        // on every tap.
        btnShareRectTransform = ProfilePage.instance.btnShare.GetComponent<RectTransform>();
    }

    public void init(string profileLocation, string themeName, string score, string bgURL, string isWon)
    {
        // Only the last path segment of the URL is used, which matches the name under which
        // downloaded backgrounds are saved: ".../img/night.jpg" reads online_images/bg/night.jpg.
        string[] split = bgURL.Split('/');
        bgImage.sprite = LoadPNG(Application.persistentDataPath + "/online_images/bg/" + split[split.Length - 1]);

        eventNameText.gameObject.SetActive(false);
        eventNameHeaderText.gameObject.SetActive(false);

        eventNameTextMultiplayer.text = themeName;
        eventNameHeaderMultiplayer.text = themeName;
        scoreText.text = score;
        modelImage.sprite = ResourceLoader.loadProfile(profileLocation);
        // The check ignores case, so "True" and "TRUE" also show the crown; any other text,
        // including an empty string, hides it.
        if (isWon.ToLower() == "true")
        {
            crownImage.gameObject.SetActive(true);
        }
        else
        {
            crownImage.gameObject.SetActive(false);
        }
    }

    public void initObject(string profileLocation, string themeName, string score, string bgURL, string isWon)
    {
        // The data sits in the file name, split on '_': for ".../look_3_8", separateData[1] is "3"
        // and separateData[2] is "8", which gives background map key "4", localize key
        // "eventname_3" and "Score: 8".
        string[] split = profileLocation.Split('/');
        string[] separateData = split[split.Length - 1].Split('_');
        if (ProfilePage.instance.currentMode == "offline")
        {
            // If parsing or a map lookup throws here, the remaining offline fields keep their
            // previous values, but the crown and the model below are still set.
            try
            {

                string bgPath = "BGS/backgrounds_" + (string)GameDatas.instance.singleplayer_bg_map[((int.Parse(separateData[1])) + 1).ToString()]["bg_no"] + ".jpg";
                bgImage.sprite = ResourceLoader.LoadJPG(bgPath);


                eventNameHeaderMultiplayer.gameObject.SetActive(false);
                eventNameTextMultiplayer.gameObject.SetActive(false);

                eventNameText.GetComponent<TextLocalize>().key = "eventname_" + separateData[1];
                eventNameHeaderText.GetComponent<TextLocalize>().key = "eventname_" + separateData[1];

                scoreText.text = "Score: " + separateData[2];
            }
            catch
            {

            }
        }
        else
        {
            // This follows the same steps as the offline branch but uses the multiplayer
            // background map and "mp_" localize keys. It has no try, so a malformed name throws
            // out of initObject.
            string bgPath = "BGS/backgrounds_" + (string)GameDatas.instance.multiplayer_bg_map[((int.Parse(separateData[1])) + 1).ToString()]["bg_no"] + ".jpg";
            bgImage.sprite = ResourceLoader.LoadJPG(bgPath);

            eventNameHeaderMultiplayer.gameObject.SetActive(false);
            eventNameTextMultiplayer.gameObject.SetActive(false);

            eventNameText.GetComponent<TextLocalize>().key = "mp_eventname_" + separateData[1];
            eventNameHeaderText.GetComponent<TextLocalize>().key = "mp_eventname_" + separateData[1];

            scoreText.text = "Score: " + separateData[2];
        }

        if (isWon.ToLower() == "true")
        {
            crownImage.gameObject.SetActive(true);
        }
        else
        {
            crownImage.gameObject.SetActive(false);
        }
        modelImage.sprite = ResourceLoader.loadProfile(profileLocation);
    }

    public Sprite LoadPNG(string filePath)
    {

        return SpriteXT.CreateSprite(filePath);

    }

    public void openFullScreenView()
    {
        ProfilePage.currentSelected = gameObject;
        // With "Score: 8" the panel shows "Score: 8/10".
        ProfilePage.instance.styleDiarySharePanelScore.text = scoreText.text + "/10";
        int levelNo;
        try
        {
            // The entry's object name is read as its level number, and any name that is not an
            // integer falls back to level 1.
            levelNo = int.Parse(gameObject.name);
        }
        catch
        {
            levelNo = 1;
        }
        // Replay is offered only in offline mode, and -1 marks that there is no level to replay.
        ProfilePage.instance.singlePlayerLevelToReplay = (ProfilePage.instance.currentMode == "offline") ? levelNo : -1;
        ProfilePage.instance.btnReplay.gameObject.SetActive(ProfilePage.instance.currentMode == "offline");
        // When the replay button is visible the share button sits at x 60; otherwise it moves to x
        // 0.
        btnShareRectTransform.anchoredPosition = ProfilePage.instance.currentMode == "offline" ? new Vector2(60 , 149) : new Vector2(0 , 149);
        ProfilePage.instance.showShareOption();
    }
}

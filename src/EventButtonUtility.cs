/*
 * Drives one level button in the offline level list. initObject numbers the button, maps its
 * position to an event through the single-player level order, sets localized name and description
 * keys, shows the score, and locks the button when the level is not yet reachable. clickedButton
 * re-checks the same unlock rule in isActive and logs analytics. It then stores the chosen event,
 * its recommended and must-have item lists and its background in shared game data, and switches to
 * the in-game scene. NetworkAvailable is a shared static check that can also show a localized
 * alert.
 */
using UnityEngine;
using UnityEngine.UI;
using System.IO;
using System;
using Prime31;

public class EventButtonUtility : MonoBehaviour
{

    Button button;
    public Image mySprite;
    public GameObject levelCompletedImage;
    public GameObject inActivePanel;
    public GameObject scorePatch;
    public Text txtEvent;
    public Text txtDescription;
    public Text txtScore;

    MainMenuScript parentScript;

    /// <summary>
    /// id is the zero-based position in the list, and levelID is the event number that this
    /// position maps to.
    /// </summary>
    int id;
    int levelID;
    public Text levelNo;

    void Start()
    {
    }

    public void clickedButton()
    {
        // Every exception is swallowed, including one from a missing map entry, so a bad entry
        // makes the tap do nothing.
        try
        {
            if (isActive())
            {
                // The ftue flags make each first-time event fire once, because the flag is set
                // right after logging.
                if (RALVENIXGameConstants.ftue_tap_level != 1)
                {
                    GAHelper.LogFireBaseEvent("ftue_tap_level", "level", id + 1, false);
                    RALVENIXGameConstants.ftue_tap_level = 1;
                }

                // Levels past the grace count need a connection: with GracePlay 5, level 6 (id 5)
                // opens the grace play popup while offline instead of starting. No alert appears,
                // because NetworkAvailable is called with false.
                if ((id + 1) > RALVENIXGameConstants.GracePlay && !NetworkAvailable(false))
                {
                    GameMethods.loadAdditive("PopUp", "gracePlayPanel");
                }
                else
                {
                    GAHelper.LogFireBaseEvent("screen", "start_screen", "style_diary", false);

                    GAHelper.LogFireBaseEvent("start_level", "chapter_name", "style_diary", false);
                    GAHelper.LogFireBaseEvent("start_level", "level", id + 1, false);
                    GAHelper.LogFireBaseEvent("start_level", "opening_coin_balance", RALVENIXGameConstants.coinBalance, false);
                    GAHelper.LogFireBaseEvent("start_level", "source", "level_select", false);
                    // Only this last call passes true, and it comes after the other start_level
                    // parameters are logged.
                    GAHelper.LogFireBaseEvent("start_level", "event_name", txtEvent.text.ToString(), true);

                    if (RALVENIXGameConstants.ftue_start_level != 1)
                    {
                        GAHelper.LogFireBaseEvent("ftue_start_level", "level", id + 1, false);
                        RALVENIXGameConstants.ftue_start_level = 1;
                    }

                    GameDatas.mainEventHeaderSprite = mySprite.sprite;

                    RALVENIXGameConstants.GamePlayCount++;

                    GameDatas.instance.contestId = id;

                    // The level order maps the 1-based level number to an event. The outfit and
                    // background maps are then keyed by that event number plus 1.
                    int eventid = (int)GameDatas.instance.singleplayer_levelOrder[(id + 1).ToString()]["event_no"];
                    GameDatas.instance.SinglePlayerEventID =  eventid;

                    if (GameDatas.instance.offlineOutFitCategory[(GameDatas.instance.SinglePlayerEventID + 1).ToString()] != null)
                    {
                        string s = (string)GameDatas.instance.offlineOutFitCategory[(GameDatas.instance.SinglePlayerEventID + 1).ToString()]["Hot"];
                        // StringSplitOptions.None keeps empty entries, so "a,,b" gives three
                        // items.
                        string[] ss = s.Split(new string[] { "," }, System.StringSplitOptions.None);
                        GameDatas.instance.recommended = ss;

                        s = (string)GameDatas.instance.offlineOutFitCategory[(GameDatas.instance.SinglePlayerEventID + 1).ToString()]["Perfect"];
                        ss = s.Split(new string[] { "," }, System.StringSplitOptions.None);
                        GameDatas.instance.mustHave = ss;
                    }
                    // The background sprite is stored in the shared constant before the scene
                    // change, so the next scene can read it.
                    string bgPath = "BGS/backgrounds_" + (string)GameDatas.instance.singleplayer_bg_map[((GameDatas.instance.SinglePlayerEventID) + 1).ToString()]["bg_no"] + ".jpg";
                    RALVENIXGameConstants.bgSpt = ResourceLoader.LoadJPG(bgPath);
                    Resources.UnloadUnusedAssets();
                    GameMethods.changeScene("Ingame", MyGame.MenuStates.InGameOfflineMenu.ToString(), "Scene");
                }

            }
            else
            {
                OfflineEventsListsManager.instance.displayOopsPanel();
            }
        }
        catch
        {
        }
    }

    bool isActive()
    {
        // A level is playable if its index is at most LevelsPlayed, is below
        // defaultLevelsUnlocked, or already has a score. For example, with defaultLevelsUnlocked 3
        // and LevelsPlayed 0, ids 0, 1 and 2 are open.
        EventInfo thisEventInfo = new EventInfo(MyGame.EventCategory.StyleDiary, levelID);
        // A Model_No of 0 is replaced: the first level gets 3, and others get a random 1 to 4,
        // since the integer Random.Range excludes its upper bound.
        if (thisEventInfo.Model_No == 0)
        {
            if (id == 0)
            {
                thisEventInfo.Model_No = 3;
            }
            else
            {
                thisEventInfo.Model_No = UnityEngine.Random.Range(1, 5);
            }
        }
        if (id <= RALVENIXGameConstants.LevelsPlayed || id < RALVENIXGameConstants.defaultLevelsUnlocked || thisEventInfo.score > 0)
        {
            return true;
        }
        return false;
    }

    public void initObject(int indexNum)
    {
        try
        {

            id = indexNum;
            // Keeps the label two digits: index 8 shows "09" and index 9 shows "10".
            if (indexNum < 9)
            {
                levelNo.text = "0" + (indexNum + 1).ToString();
            }
            else
            {
                levelNo.text = (indexNum + 1).ToString();
            }
            int eventid = (int)GameDatas.instance.singleplayer_levelOrder[(indexNum + 1).ToString()]["event_no"];

            levelID = eventid;

            txtEvent.text = string.Empty;
            txtDescription.text = string.Empty;
            txtEvent.GetComponent<TextLocalize>().key = "eventname_" + levelID;
            txtDescription.GetComponent<TextLocalize>().key = "eventdescription_" + levelID;
            // Switching the texts off and on again after the keys change makes Unity run their
            // disable and enable callbacks.
            txtEvent.gameObject.SetActive(false);
            txtDescription.gameObject.SetActive(false);
            txtEvent.gameObject.SetActive(true);
            txtDescription.gameObject.SetActive(true);

            EventInfo thisEventInfo = new EventInfo(MyGame.EventCategory.StyleDiary, levelID);


            // Levels below defaultLevelsUnlocked - 1 are marked complete with score 0 the first
            // time they are built, and each one raises LevelsPlayed once. With a value of 3, only
            // ids 0 and 1 qualify.
            if (id < RALVENIXGameConstants.defaultLevelsUnlocked - 1)
            {
                if (!thisEventInfo.isCracked)
                {
                    RALVENIXGameConstants.LevelsPlayed++;
                    thisEventInfo.levelComplete(0);
                }
            }

            // The score patch shows only for a cracked level with a score above 0, and the
            // completed image is hidden in every branch.
            if (!thisEventInfo.isCracked)
            {
                levelCompletedImage.SetActive(false);
                scorePatch.SetActive(false);
            }
            else
            {
                scorePatch.SetActive(true);
                if (thisEventInfo.score <= 0)
                {
                    levelCompletedImage.SetActive(false);
                    scorePatch.SetActive(false);
                }
                else
                {
                    txtScore.text = thisEventInfo.score.ToString();
                    levelCompletedImage.SetActive(false);
                }
            }

            if (isActive() || thisEventInfo.score > 0)
            {
                inActivePanel.SetActive(false);
            }
            else
            {
                inActivePanel.SetActive(true);
            }

            // Header sprites are indexed by event number, not by list position.
            mySprite.sprite = OfflineEventsListsManager.instance.OfflinelevelHeaderImageArr[levelID];
            mySprite.SetNativeSize();
        }
        catch
        {
        }
    }

    void onClickShowUnlockNotice()
    {
        OfflineEventsListsManager.instance.displayOopsPanel();
    }


    /// <summary>
    /// Returns null when the file is missing; otherwise the loaded texture becomes a full-size
    /// sprite with its pivot at the centre.
    /// </summary>
    public Sprite LoadPNG(string filePath)
    {
        Texture2D tex = null;
        byte[] fileData;

        if (File.Exists(filePath))
        {
            fileData = File.ReadAllBytes(filePath);
            tex = new Texture2D(2, 2);
            tex.LoadImage(fileData); //..this will auto-resize the texture dimensions.
        }

        if (tex)
        {
            return Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
        }

        return null;

    }

    /// <summary>
    /// Returns true unless Unity reports no reachability. When showPrompt is set, the alert text is
    /// chosen by the current language code, and unlisted codes fall back to English.
    /// </summary>
    public static bool NetworkAvailable(bool showPrompt = true, string message = "Please connect to the network and try again.", string buttonName = "OK")
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            if (showPrompt)
            {

                if (RALVENIXGameConstants.currentLanguage == 1)
                {
                    EtceteraAndroid.showAlert("PAS DE CONNEXION INTERNET.", "VOUS N'ÊTES PAS CONNECTÉ À INTERNET. RÉESSAYEZ PLUS TARD.", "OK!");
                }
                else if (RALVENIXGameConstants.currentLanguage == 0)
                {
                    EtceteraAndroid.showAlert("NO INTERNET CONNECTION.", "YOU ARE NOT CONNECTED TO INTERNET. TRY AGAIN LATER.", "OKAY!");
                }
                else if (RALVENIXGameConstants.currentLanguage == 5)
                {
                    EtceteraAndroid.showAlert("KEIN INTERNET.", "DU HAST KEINE VERBINDUNG ZUM INTERNET. VERSUCH ES SPÄTER NOCH EINMAL.", "OK!");
                }
                else if (RALVENIXGameConstants.currentLanguage == 2)
                {
                    EtceteraAndroid.showAlert("NIENTE CONNESSIONE INTERNET", "NON SEI CONNESSO A INTERNET. PROVA PIU' TARDI.", "OKAY!");
                }
                else if (RALVENIXGameConstants.currentLanguage == 3)
                {
                    EtceteraAndroid.showAlert("NO HAY CONEXIÓN A INTERNET", "NO ESTÁS CONECTADO A INTERNET. VUELVE A INTENTARLO", "¡DE ACUERDO!");
                }
                else if (RALVENIXGameConstants.currentLanguage == 4)
                {
                    EtceteraAndroid.showAlert("SEM CONEXÃO COM A INTERNET.", "VOCÊ NÃO ESTÁ CONECTADO À INTERNET. TENTE MAIS TARDE.", "OK!");
                }
                else if (RALVENIXGameConstants.currentLanguage == 6)
                {
                    EtceteraAndroid.showAlert("KONEKSI INTERNET TIDAK ADA.", "KAMU BELUM TERKONEKSI KE INTERNET! SILAKAN MENCOBA BEBERAPA SAAT LAGI!", "OK!");
                }
                else if (RALVENIXGameConstants.currentLanguage == 7)
                {
                    EtceteraAndroid.showAlert("НЕТ ПОДКЛЮЧЕНИЯ К ИНТЕРНЕТУ.", "ВЫ НЕ ПОДКЛЮЧЕНЫ К ИНТЕРНЕТУ. ПОПРОБУЙТЕ ПОЗЖЕ.", "OK!");
                }
                else if (RALVENIXGameConstants.currentLanguage == 8)
                {
                    EtceteraAndroid.showAlert("İNTERNET BAĞLANTISI YOK.", "İNTERNETE BAĞLI DEĞİLSİN. DAHA SONRA TEKRAR DENE.", "OK!");
                }
				else if (RALVENIXGameConstants.currentLanguage == 9)
				{
					EtceteraAndroid.showAlert("インターネット接続はありません。", "あなたはインターネットに接続されていません。 あとでもう一度試してみてください。", "はい！");
				}
				else if (RALVENIXGameConstants.currentLanguage == 10)
				{
					EtceteraAndroid.showAlert("无法连接网络。", "无法连接网络。 请稍后再试。", "好的");
				}
                else
                {
                    EtceteraAndroid.showAlert("NO INTERNET CONNECTION.", "YOU ARE NOT CONNECTED TO INTERNET. TRY AGAIN LATER.", "OK");
                }
            }
            return false;
        }
        return true;
    }
}

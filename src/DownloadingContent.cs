/*
 * Keeps one persistent downloader that fetches the contest list from calling_url, parses the JSON
 * reply and rewrites onlineDetails.txt in persistent data as tag-per-line event records. The
 * threaded path polls every 300 seconds and writes every event. The coroutine path caps the event
 * count on low-memory devices, records each event's image URLs, and queues promo image downloads
 * through LoadImages. Finished images are placed into Image components registered in
 * GameDatas.onlineImageMapping under the contest id. onlineContestLoaded and
 * totalMultiplayerEventCount are static and are set after a successful write.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using SimpleJSON;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


using System.Text;



public class DownloadingContent : MonoBehaviour
{

    /// <summary>
    /// Singleton set in Awake; any later copy destroys its own GameObject, so only the first one
    /// survives scene loads.
    /// </summary>
    public static DownloadingContent instance;

    public static float progressVal;
    /// <summary>
    /// Becomes true only after onlineDetails.txt has been written and closed. A parse or write
    /// exception leaves it unchanged.
    /// </summary>
    public static bool onlineContestLoaded;
    public static bool headerLoaded;
    /// <summary>
    /// analyseStr appends each kept event's promo and background URLs in event order and does not
    /// clear these lists first.
    /// </summary>
    public List<string> EventHeaderURL;
    public List<string> BGURL;

    public static int DownloadCounter;
    public static string calling_url = string.Empty;

    /// <summary>
    /// Holds the number of events written by the latest successful parse, which analyseStr may cap
    /// below the server's count.
    /// </summary>
    public static int totalMultiplayerEventCount;
    public const float SYSTEM_MEMORY_SIZE = 1280f;

    public void Awake()
    {
        if (instance == null)
        {
            DontDestroyOnLoad(gameObject);
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }
    }

    void Start()
    {
    }

    public void getOnlineContest()
    {
    }

    private void Update()
    {
    }

    /// <summary>
    /// Queues a threaded text download of calling_url and reschedules itself through Invoke every
    /// 300 seconds, so once started it keeps polling.
    /// </summary>
    void CallForMultiplayerData()
	{
        RALVENIXGameConstants.ShowLog("CALL FOR MULTIPLAYER");
        ThreadedWWW www = ThreadedWWW.GetText(calling_url);
        // Runs on the main thread when the download completes: it parses the text, then disposes
        // the request.
        www.mainThreadDownloadHandler.OnDownloadComplete += () =>
        {
            string text = www.text;
            analyseStrNew(text);
            www.Dispose();
        };
        ThreadedWWWManager.instance.AddToQueue(ThreadedWWWManager.NAME_CONTEST_DATA_DOWNLOADING_CONTENT, www);
        Invoke("CallForMultiplayerData", 300f);
    }

    /// <summary>
    /// Rewrites onlineDetails.txt with every event in the reply, with no memory cap and no image
    /// downloads. Any exception ends the write silently.
    /// </summary>
    void analyseStrNew(string str)
    {
        try
        {
            JSONNode data = JSON.Parse(str);
            if (data == null)
            {
                return;
            }
            // A two-entry result whose first entry is "-1" is treated as a failure reply, and the
            // existing file is left alone.
            if (data["result"].Count == 2)
            {
                if (data["result"][0].Equals("-1"))
                {
                    return;
                }
            }
            string path = Application.persistentDataPath + "/onlineDetails.txt";
            if (File.Exists(path))
            {
                File.Delete(path);
            }
            TextWriter tw = new StreamWriter(path);


            tw.WriteLine("<data>");
            totalMultiplayerEventCount = data["result"].Count;
            for (int i = 0; i < data["result"].Count; i++)
            {
                tw.WriteLine("<event>");
                JSONNode node = data["result"][i];
                RALVENIXGameConstants.ShowLog(node["theme"].Value);

                writeThings(node, tw);

                tw.WriteLine("</event>");

            }
            tw.WriteLine("</data>");
            tw.Close();
            onlineContestLoaded = true;
        }
        catch
        {
        }
    }

    /// <summary>
    /// The coroutine alternative waits for the WWW request, decodes the raw bytes as UTF-8 and
    /// hands them to analyseStr.
    /// </summary>
    IEnumerator CallForMultiplayer()
    {
        WWW www = new WWW(calling_url);
        yield return www;
        string rTxt = Encoding.UTF8.GetString(www.bytes);
        analyseStr(rTxt);
    }

    void analyseStr(string str)
    {
        try
        {
            JSONNode data = JSON.Parse(str);
            if (data == null)
            {
                return;
            }
            if (data["result"].Count == 2)
            {
                if (data["result"][0].Equals("-1"))
                {
                    return;
                }
            }

            string path = Application.persistentDataPath + "/onlineDetails.txt";
            TextWriter tw = new StreamWriter(path);

            tw.WriteLine("<data>");
            // Devices with 1280 MB of RAM or less keep at most LowEndDeviceEventCount events; if the
            // server sends fewer, all of them are kept.
            if (SystemInfo.systemMemorySize <= SYSTEM_MEMORY_SIZE) 
            {
                totalMultiplayerEventCount = Mathf.Min(RALVENIXGameConstants.LowEndDeviceEventCount, data["result"].Count);
            } 
            else 
            {
                totalMultiplayerEventCount = data["result"].Count;
            }

            // Only the first totalMultiplayerEventCount events are processed, so on low-memory
            // devices later entries are dropped from the file and from both URL lists.
            for (int i = 0; i < totalMultiplayerEventCount; i++)
            {
                tw.WriteLine("<event>");
                JSONNode node = data["result"][i];

                writeThings(node, tw);

                // Queues this event's promo image into online_images/promo. The contest_id locates
                // the Image that should receive it.
                LoadImages(false, node["event_promo_rectangle"], node["contest_id"], i);

                EventHeaderURL.Add(node["event_promo_rectangle"]);
                BGURL.Add(node["themebackground"]);

                tw.WriteLine("</event>");

            }
            tw.WriteLine("</data>");
            tw.Close();
            onlineContestLoaded = true;
        }
        catch
        {
        }
    }

    /// <summary>
    /// A null or empty value becomes "", and each '&amp;' becomes "and", so "Rock &amp; Roll" is
    /// written as "Rock and Roll" and no ampersand reaches the tag markup.
    /// </summary>
    string _(string old)
    {
        return string.IsNullOrEmpty(old) ? string.Empty : old.Replace("&", "and");
    }

    /// <summary>
    /// Writes one event as tag lines. The style tip, background, promo, score and best score tags
    /// are written empty as placeholders.
    /// </summary>
    void writeThings(JSONNode node, TextWriter tw)
    {
        tw.WriteLine("<contest_id>" + _(node["contest_id"]) + "</contest_id>");
        tw.WriteLine("<client>" + _(node["client_detail"]) + "</client>");
        tw.WriteLine("<assignment>" + _(node["theme"]) + "</assignment>");

        tw.WriteLine("<requirement>" + _(node["theme_description"]) + "</requirement>");
        tw.WriteLine("<styleTip></styleTip>");

        tw.WriteLine("<themebackground></themebackground>");
        tw.WriteLine("<eventPromo></eventPromo>");

		// The six known raw types are replaced by entries 0 to 5 of eventTypes. Any other value,
		// including an empty one, is written as received.
		var event_type = _(node["event_types"]);
		switch(_(node["event_types"])) {
			case "formal":
				event_type = RALVENIXGameConstants.eventTypes[0];
				break;
			case "casual":
				event_type = RALVENIXGameConstants.eventTypes[1];
				break;
			case "events":
				event_type = RALVENIXGameConstants.eventTypes[2];
				break;
			case "sporty":
				event_type = RALVENIXGameConstants.eventTypes[3];
				break;
			case "beach":
				event_type = RALVENIXGameConstants.eventTypes[4];
				break;
			case "party":
				event_type = RALVENIXGameConstants.eventTypes[5];
				break;
		}
		tw.WriteLine("<event_types>" + event_type + "</event_types>");

        string allCanvas = _(node["canvases"]);
        string cat = string.Empty;
        // Keeps each allItem entry whose text appears anywhere in the canvases string, in allItem
        // order, joined with '|'. For example, finding items A and C builds "A|C|", and the
        // trailing bar is then removed to give "A|C".
        for (int i = 0; i < RALVENIXGameConstants.allItem.Length; ++i)
        {
            if (allCanvas.IndexOf(RALVENIXGameConstants.allItem[i]) >= 0)
            {
                cat = cat + RALVENIXGameConstants.allItem[i] + "|";
            }
        }
        string finalCat = string.Empty;
        if (cat != string.Empty)
        {
            finalCat = cat.Remove(cat.Length - 1, 1);
        }
        tw.WriteLine("<canvas>" + finalCat + "</canvas>");
        tw.WriteLine("<score></score>");
        tw.WriteLine("<BestScore></BestScore>");

        // These paths match where LoadImages saves files: ".../pics/beach.jpg" becomes
        // online_images/bg/beach.jpg. A URL with no '/' is used whole, because LastIndexOf returns
        // -1.
        string path = Application.persistentDataPath + "/online_images/";
        string k = node["themebackground"];
        string imageName = k.Substring(k.LastIndexOf('/') + 1);
        tw.WriteLine("<BGImg>" + path + "bg/" + imageName + "</BGImg>");

        k = node["event_promo_rectangle"];
        imageName = k.Substring(k.LastIndexOf('/') + 1);
        tw.WriteLine("<PromoImg>" + path + "promo/" + imageName + "</PromoImg>");

        tw.WriteLine("<contest_end>" + _(node["contest_end"]) + "</contest_end>");

        // Writes prize text for ranks 1 to 10, each taken from the "c" field of its rank.
        tw.WriteLine("<prize1>" + _(node["prizes"]["1"]["c"]) + "</prize1>");
        tw.WriteLine("<prize2>" + _(node["prizes"]["2"]["c"]) + "</prize2>");
        tw.WriteLine("<prize3>" + _(node["prizes"]["3"]["c"]) + "</prize3>");
        tw.WriteLine("<prize4>" + _(node["prizes"]["4"]["c"]) + "</prize4>");
        tw.WriteLine("<prize5>" + _(node["prizes"]["5"]["c"]) + "</prize5>");
        tw.WriteLine("<prize6>" + _(node["prizes"]["6"]["c"]) + "</prize6>");
        tw.WriteLine("<prize7>" + _(node["prizes"]["7"]["c"]) + "</prize7>");
        tw.WriteLine("<prize8>" + _(node["prizes"]["8"]["c"]) + "</prize8>");
        tw.WriteLine("<prize9>" + _(node["prizes"]["9"]["c"]) + "</prize9>");
        tw.WriteLine("<prize10>" + _(node["prizes"]["10"]["c"]) + "</prize10>");

        try
        {
            // A contest_id missing from the offline score map throws here, and offline ID 0 is
            // written instead.
            tw.WriteLine("<offlineID>" + (string)GameDatas.instance.multiplayerOfflineScoreMap[_(node["contest_id"])]["offline_id"] + "</offlineID>");
        }
        catch
        {
            tw.WriteLine("<offlineID>" + 0 + "</offlineID>");
        }
        tw.WriteLine("<special_event>" + _(node["special_event"]) + "</special_event>");
    }

    /// <summary>
    /// Builds online_images/bg or online_images/promo under persistent data and creates the folders
    /// if they are missing. It then queues a threaded download of the URL into that folder under
    /// the URL's last segment.
    /// </summary>
    void LoadImages(bool isBG, string url, string id, int ArrayIndex)
    {
        string dataPath = Path.Combine(Application.persistentDataPath, "online_images");
        string getPath = Path.Combine(Application.persistentDataPath, "online_images");
        getPath = Path.Combine(getPath, isBG ? "bg" : "promo");
        string k = url;
        string imageName = k.Substring(k.LastIndexOf('/') + 1);
        string fileName = Path.Combine(getPath, imageName);

        // Directory errors are swallowed, and the download is queued anyway.
        try
        {
            if (!Directory.Exists(dataPath))
            {
                Directory.CreateDirectory(dataPath);
            }
            if (!Directory.Exists(getPath))
            {
                Directory.CreateDirectory(getPath);
            }
        }
        catch
        {

        }

        ThreadedWWW www = ThreadedWWW.GetFile(url, fileName);
        // On completion the file is loaded into the Image registered under the contest id plus
        // "-bg" or "-promo", for example "42-promo". If no Image is registered, or the entry is
        // null, the file is only saved to disk.
        www.mainThreadDownloadHandler.OnDownloadComplete += () =>
        {
            string tag = isBG ? "-bg" : "-promo";
            if (GameDatas.instance.onlineImageMapping.ContainsKey(id + tag))
            {
                if (GameDatas.instance.onlineImageMapping[id + tag] != null)
                {
                    GameDatas.instance.onlineImageMapping[id + tag].sprite = LoadPNG(fileName);
                    if (SceneManager.GetActiveScene().name == "OnlineEventsLists")
                    {
                        RALVENIXGameConstants.ShowLog("BG LOADED");
                    }
                }
            }
        };
        ThreadedWWWManager.instance.AddToQueue(ThreadedWWWManager.NAME_CONTEST_DATA_DOWNLOADING_CONTENT, www);
    }

    public Sprite LoadPNG(string filePath)
    {
        return SpriteXT.CreateSprite(filePath);
    }
}

/*
 * Fills up to three cross-promotion banners with images fetched from a server and opens the
 * matching store link when a banner is tapped. Each time the component is enabled it resets the
 * click links and the static load flag, then either starts the fetch coroutine or, with no
 * network, shows the bundled default sprites. The coroutine reads a JSON reply, downloads the
 * images for slots one and two in turn, and replaces their click links and campaign names. The
 * click handlers read those fields, so a tap before the fetch ends uses the links set in OnEnable.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DynamicAlsoPlay : MonoBehaviour {

    [Header ("Raw Images for Promos")]
    public RawImage alsoPlayImg01;
    public RawImage alsoPlayImg02;
    public RawImage alsoPlayImg03;

	/// <summary>
	/// Links opened by the click handlers; OnEnable sets them and a successful fetch replaces the
	/// first two.
	/// </summary>
	private string clickURL01;
    private string clickURL02;
    private string clickURL03;

    /// <summary>
    /// Image addresses from the server, kept so click events can report which banner was tapped.
    /// </summary>
    public string ImageURL01;
    public string ImageURL02;
    public string ImageURL03;

    /// <summary>
    /// Campaign names read from the reply for slots one and two.
    /// </summary>
    public string promo01;
    public string promo02;
    public string promo03;

    private WWW imgLink01;
    private WWW imgLink02;
    private WWW imgLink03;

    /// <summary>
    /// Static so other scripts can read it; reset on every enable and set true only after a
    /// successful fetch.
    /// </summary>
    public static bool bDataLoad;

    /// <summary>
    /// Fallback sprites used only when there is no network at enable time.
    /// </summary>
    public Sprite defaultImage01;
    public Sprite defaultImage02;
    public Sprite defaultImage03;

    void OnEnable() {

        //Set link URLs for each of 3 promoted games
        clickURL01 = "https://play.google.com/store/apps/details?id=com.ralnovan.fashiondiva&referrer=utm_source%3Dalso_play%26utm_campaign%3DFD_in_INT FS";
        clickURL02 = "https://play.google.com/store/apps/details?id=com.ralnovan.fabtattoodesignstudio&referrer=utm_source%3Dalso_play%26utm_campaign%3DFTDS_in_INT FS";
        clickURL03 = string.Empty;

        // Cleared before fetching so a true value from an earlier enable does not outlive this
        // one.
        bDataLoad = false;
        // If the server request fails later, the banners keep whatever texture they already had
        // rather than the default sprites.
        if (Application.internetReachability != NetworkReachability.NotReachable) {
            StartCoroutine (FetchPromoData_alsoplay ());
        }else {
			alsoPlayImg01.texture =  defaultImage01.texture;
			alsoPlayImg02.texture =  defaultImage02.texture;
			alsoPlayImg03.texture =  defaultImage03.texture;
		}
    }

    //Retrieve promoted games banner URLs from server
    public IEnumerator FetchPromoData_alsoplay()
    {
        // The yield suspends the coroutine until the request finishes.
        WWW req = new WWW(RALVENIXGameConstants.interstitialLink);
        yield return req;
        if (req.error == null)
        {
            // Expected reply shape: result.more_games holds "one" and "two", each with image_url,
            // click_url and campaign.
            var reqData = (Hashtable)MiniJSON.jsonDecode(req.text);
            var result = reqData["result"] as Hashtable;
            var promo = result["more_games"] as Hashtable;

            var promoNo_1 = promo["one"] as Hashtable;

            imgLink01 = new WWW(promoNo_1["image_url"].ToString());
            ImageURL01 = promoNo_1["image_url"].ToString();

            // Slot one's image is fully downloaded before slot two is requested, so the two loads
            // run one after the other.
            yield return imgLink01;

            // A failed image keeps the previous texture, yet the click link and campaign below are
            // still overwritten.
            if (imgLink01.error == null && imgLink01.texture != null)
            {
                alsoPlayImg01.texture = imgLink01.texture;
            }
            clickURL01 = promoNo_1["click_url"].ToString();
            promo01 = promoNo_1["campaign"].ToString();

            var promoNo_2 = promo["two"] as Hashtable;

            imgLink02 = new WWW(promoNo_2["image_url"].ToString());
            ImageURL02 = promoNo_2["image_url"].ToString();

            yield return imgLink02;

            if (imgLink02.error == null && imgLink02.texture != null)
            {
                alsoPlayImg02.texture = imgLink02.texture;
            }
            clickURL02 = promoNo_2["click_url"].ToString();
            promo02 = promoNo_2["campaign"].ToString();

            // Checks the RawImage itself, so a texture left from an earlier load also sets the
            // flag.
            if(alsoPlayImg01.texture != null)
                bDataLoad = true;
        }
        else
        {
            // Only logged; the flag stays false and links keep their OnEnable values.
            RALVENIXGameConstants.ShowLog("Error! Error!");
        }
    }

    //Promo 1 Click function
    public void promoClick1()
    {
        // Offline taps show a network dialog instead of opening the link or logging anything.
        if (Application.internetReachability != NetworkReachability.NotReachable) {
            Application.OpenURL (clickURL01);

            GAHelper.LogEvent ("Cross promotion - 1", "Image URL", ImageURL01.ToString(), 1);
            GAHelper.LogRichEvent ("Cross Promotion 1", new string[0]);

			// Parameters sent for each tap: slot number, image address, session count, days since
			// install, then where the player last was.
			GAHelper.LogFireBaseEvent("cross_promotion","slot",1,false);
            GAHelper.LogFireBaseEvent("cross_promotion", "image_url", ImageURL01.ToString(), false);
			GAHelper.LogFireBaseEvent("cross_promotion","session",RALVENIXGameConstants.sessionCount,false);
			GAHelper.LogFireBaseEvent("cross_promotion","days_since_install",DateMaster.instance.returnDays().ToString(),false);
			// Chapter is "vote" when a voting screen exists, otherwise "style_events" with level
			// EventCount+1 (e.g. "4" gives 5), otherwise "style_diary" with contestId+1.
			if(VotingDetail.instance!=null)
				GAHelper.LogFireBaseEvent("cross_promotion","last_played_chapter","vote",false);
			else if(GameDatas.instance.onlineContest)
			{
				GAHelper.LogFireBaseEvent("cross_promotion","last_played_chapter","style_events",false);
				GAHelper.LogFireBaseEvent("cross_promotion","last_played_level",int.Parse(GameDatas.instance.EventCount)+1,false);
			
			}
			else
			{
				GAHelper.LogFireBaseEvent("cross_promotion","last_played_chapter","style_diary",false);
				GAHelper.LogFireBaseEvent("cross_promotion","last_played_level",GameDatas.instance.contestId+1,false);
			}

		} else
			EventButtonUtility.NetworkAvailable (true, "Please connect to the network and try again.", "OK");
    }

    //Promo 2 Click function
    public void promoClick2()
    {
        // Same flow as promoClick1 but for slot two's link and image address.
        if (Application.internetReachability != NetworkReachability.NotReachable) {
            Application.OpenURL (clickURL02);
            GAHelper.LogEvent ("Cross promotion - 2", "Image URL", ImageURL02.ToString(), 1);
            GAHelper.LogRichEvent ("Cross Promotion 2", new string[0]);

			GAHelper.LogFireBaseEvent("cross_promotion","slot",2,false);
			GAHelper.LogFireBaseEvent("cross_promotion","image_url",ImageURL02.ToString(),false);
			GAHelper.LogFireBaseEvent("cross_promotion","session",RALVENIXGameConstants.sessionCount,false);
			GAHelper.LogFireBaseEvent("cross_promotion","days_since_install",DateMaster.instance.returnDays().ToString(),false);
			if(VotingDetail.instance!=null)
				GAHelper.LogFireBaseEvent("cross_promotion","last_played_chapter","vote",false);
			else if(GameDatas.instance.onlineContest)
			{
				GAHelper.LogFireBaseEvent("cross_promotion","last_played_chapter","style_events",false);
				GAHelper.LogFireBaseEvent("cross_promotion","last_played_level",int.Parse(GameDatas.instance.EventCount)+1,false);

			}
			else
			{
				GAHelper.LogFireBaseEvent("cross_promotion","last_played_chapter","style_diary",false);
				GAHelper.LogFireBaseEvent("cross_promotion","last_played_level",GameDatas.instance.contestId+1,false);
			}
		} else
			EventButtonUtility.NetworkAvailable (true, "Please connect to the network and try again.", "OK");
    }

    //Promo 3 Click function
    public void promoClick3()
    {
        // Slot three opens its link and logs a single event, with no Firebase parameters.
        if (Application.internetReachability != NetworkReachability.NotReachable) {
            Application.OpenURL (clickURL03);
            GAHelper.LogEvent ("Cross promotion - 3", "Image URL", ImageURL03.ToString(), 1);
        } else
            EventButtonUtility.NetworkAvailable (true, "Please connect to the network and try again.", "OK");
    }
}

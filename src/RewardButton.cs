/*
 * Drives the reward entry button. Every half second it refreshes a countdown text and an
 * availability marker from RewardSystem.instance, and on click it logs analytics and loads the
 * Rewards scene additively. Both paths first pass a network check through
 * EventButtonUtility.NetworkAvailable, and when the refresh check fails the timer, its backing
 * patch and the marker are all hidden. The reward state lives in RewardSystem; this component only
 * reads it, apart from asking it to re-evaluate availability on each refresh.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;



public class RewardButton : MonoBehaviour
{
    private Button _button;
    public Sprite availableImage;
    private Sprite originalImage;

    public Image blip;
    public Image timerPatch;
    public Text timer;

    void Awake()
    {
        _button = GetComponent<Button>();
        originalImage = _button.image.sprite;
        _button.onClick.AddListener(OpenRewardScreen);
    }

    void Start()
    {
        // Runs by name, first after 0.1 seconds and then every 0.5 seconds.
        InvokeRepeating("UpdateRewardButton", 0.1f, 0.5f);
    }

    void UpdateRewardButton()
    {
         
        if (RewardSystem.instance && EventButtonUtility.NetworkAvailable(false,"Please connect to the network and try again.","OK"))
        {
            TimeSpan currentTime = RewardSystem.instance.GetRemainingTime();
            // Re-evaluates the availability flags read below; the remaining time above was taken
            // before this call.
            RewardSystem.instance.CheckifRewardsAvailable();

            // Only hours, minutes and seconds are printed, so 1 h 5 m 9 s shows as 01:05:09.
            timer.text = string.Format("{0:D2}:{1:D2}:{2:D2}", currentTime.Hours,
           currentTime.Minutes, currentTime.Seconds);

            // The countdown shows only while neither reward source is available, and the marker
            // below does the exact opposite.
            timer.gameObject.SetActive(!(RewardSystem.instance.isRewardAvailable || RewardSystem.instance.isRewardAvailablebyVideo));
            timerPatch.gameObject.SetActive(!(RewardSystem.instance.isRewardAvailable || RewardSystem.instance.isRewardAvailablebyVideo));

            blip.gameObject.SetActive(RewardSystem.instance.isRewardAvailable||RewardSystem.instance.isRewardAvailablebyVideo);
        }
        else
        {
            timer.gameObject.SetActive(false);
            timerPatch.gameObject.SetActive(false);

            blip.gameObject.SetActive(false); 
        }

    }


    public void OpenRewardScreen()
    {
        if (EventButtonUtility.NetworkAvailable(false, "Please connect to the network and try again.", "OK"))
        {
            RALVENIXGameConstants.rewardsystemClickedFrom = "End Screen";
            GAHelper.LogEvent("End Screen Reward Shown", string.Empty);

            if (RewardSystem.instance)
            {

                if(RewardSystem.instance.isRewardAvailable || RewardSystem.instance.isRewardAvailablebyVideo)
                {
                    GAHelper.LogFireBaseEvent("gift_box_open", "gift_availability", "available", false);
                }
                else
                {
                    GAHelper.LogFireBaseEvent("gift_box_open", "gift_availability", "not_available", false);
                }

                if (GameDatas.instance.onlineContest)
                {
                    GAHelper.LogFireBaseEvent("gift_box_open", "chapter_name", "style_events", false);
                    // The level is one past the parsed event count for online contests, or one
                    // past contestId otherwise.
                    GAHelper.LogFireBaseEvent("gift_box_open", "level", int.Parse(GameDatas.instance.EventCount) + 1, true);
                }
                else
                {
                    GAHelper.LogFireBaseEvent("gift_box_open", "chapter_name", "style_diary", false);
                    GAHelper.LogFireBaseEvent("gift_box_open", "level", (GameDatas.instance.contestId) + 1, true);
                }
            }

            // Additive loading keeps the current scene underneath, and RewardInterface unloads the
            // Rewards scene when it closes.
            SceneManager.LoadScene("Rewards", LoadSceneMode.Additive);
        }
        else
        {
            EventButtonUtility.NetworkAvailable(true, "Please connect to the network and try again.", "OK");
        }
    }
}

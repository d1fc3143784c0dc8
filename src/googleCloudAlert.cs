/*
 * Shows a sign-in prompt for Google Play Games at set contest points when the player is signed
 * out, and lets the player close it or sign in. Each prompt shows once, recorded by a flag in
 * RALVENIXGameConstants. The instance is set in Start, so it is null before then.
 */
using UnityEngine;
using UnityEngine.UI;

public class googleCloudAlert : MonoBehaviour
{
    public GameObject SignInPrompt;
    public Text cloudText;
    public static googleCloudAlert instance;
    void Start()
    {
        instance = this;
    }

    
    public void showSignInAlert()
    {
        RALVENIXGameConstants.ShowLog("GameDatas.instance.contestId:::::::::::::" + GameDatas.instance.contestId);
        if (!GooglePlus.IsSignedIn())
        {
            if (!GameDatas.instance.onlineContest)
            {
                // Offline, contest IDs 4 and 9 each show their own text key. Setting the flag to 1
                // keeps that prompt from showing again.
                if (GameDatas.instance.contestId == 4 && RALVENIXGameConstants.GC_ALert_At_SP_5 != 1)
                {
                    TextLocalize txtLoc = cloudText.gameObject.AddComponent<TextLocalize>();
                    txtLoc.key = "gc_1";
                    SignInPrompt.SetActive(true);
                    RALVENIXGameConstants.GC_ALert_At_SP_5 = 1;
                }
                if (GameDatas.instance.contestId == 9 && RALVENIXGameConstants.GC_ALert_At_SP_10 != 1)
                {
                    TextLocalize txtLoc = cloudText.gameObject.AddComponent<TextLocalize>();
                    txtLoc.key = "gc_2";
                    SignInPrompt.SetActive(true);
                    RALVENIXGameConstants.GC_ALert_At_SP_10 = 1;

                }
            }else
            {
                // Online, only contest ID 4 prompts, with a separate flag and key.
                if (GameDatas.instance.contestId == 4 && RALVENIXGameConstants.GC_ALert_At_MP_5 != 1)
                {

                    TextLocalize txtLoc = cloudText.gameObject.AddComponent<TextLocalize>();
                    txtLoc.key = "gc_3";
                    SignInPrompt.SetActive(true);
                    RALVENIXGameConstants.GC_ALert_At_MP_5 = 1;
                }
            }
        }
    }

    public void CloseAlert()
    {
        SignInPrompt.SetActive(false);
    }

    public void SignIn()
    {
        // Sign-in is tried only when the network check passes. Otherwise the prompt stays open.
        if (EventButtonUtility.NetworkAvailable(true, "Please connect to the network and try again.", "OK"))
        {
            SignInPrompt.SetActive(false);
            if (!GooglePlus.IsSignedIn())
            {
                GooglePlus.SignIn();
            }
        }
    }
}

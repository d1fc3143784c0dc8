/*
 * Wraps Prime31 PlayGameServices calls for sign-in, achievement unlocking and the achievements
 * screen, and keeps one component instance alive across scene loads. Sign-in and unlock calls
 * subscribe static handlers to GPGManager events. When either result of a pair arrives, its
 * handler removes both handlers of that pair. A successful sign-in copies the player's id, name
 * and avatar URL into RALVENIXGameConstants and then asks OnlineAPIHelper to register the user.
 */
using Prime31;
using UnityEngine;

public class GooglePlus : MonoBehaviour
{
	public static GooglePlus insScript = null;

	/// <summary>
	/// The first instance survives scene changes; any later copy destroys its GameObject, so
	/// insScript keeps pointing at the first one.
	/// </summary>
	void Awake()
	{
		if (insScript == null) {
			DontDestroyOnLoad (gameObject);
			insScript = this;
		} else if (insScript != this) {
			Destroy (gameObject);
		}
	}

	public static bool IsSignedIn() 
	{
		return PlayGameServices.isSignedIn ();
	}
		
	/// <summary>
	/// With no network a toast is shown. When the player is signed out, sign-in starts instead, and
	/// the achievements screen is not opened by that call.
	/// </summary>
	public static void AchievementDashboard(){		
		if (Application.internetReachability != NetworkReachability.NotReachable) {
			if (IsSignedIn ()) {
				RALVENIXGameConstants.ShowLog ("Show Achievements");
				PlayGameServices.showAchievements ();
			} else {
				SignIn ();
			}
		} else {
			Prime31.EtceteraAndroid.showToast ("No Internet Connection", false);
		}
	}

	public static void Achievement(string id)
	{
		PlayGameServices.unlockAchievement (id, true);

		// Each call adds another subscription to both events; each result removes one subscription
		// of each.
		GPGManager.unlockAchievementFailedEvent += handleUnlockAchievementFailed;
		GPGManager.unlockAchievementSucceededEvent += handleUnlockAchievementSucceed;
	}

	public static void SignIn()
	{
		PlayGameServices.authenticate ();
		GPGManager.authenticationSucceededEvent += authenticationSuccess;
		GPGManager.authenticationFailedEvent += authenticationFail;
	}

	static void authenticationSuccess(string obj)
	{
		RALVENIXGameConstants.ShowLog ("Sign In Success PlayGameServices.getLocalPlayerInfo().avatarUri:" + PlayGameServices.getLocalPlayerInfo().avatarUri);
		RALVENIXGameConstants.ShowLog ("Sign In Success PlayGameServices.getLocalPlayerInfo().avatarUrl:" + PlayGameServices.getLocalPlayerInfo().avatarUrl);
		RALVENIXGameConstants.ShowLog ("Sign In SuccessPlayGameServices.getLocalPlayerInfo().avatarUriHires:" + PlayGameServices.getLocalPlayerInfo().avatarUriHiRes);
		RALVENIXGameConstants.ShowLog ("Sign In Success PlayGameServices.getLocalPlayerInfo().avatarUrlHires:" + PlayGameServices.getLocalPlayerInfo().avatarUrlHiRes);
		RALVENIXGameConstants.ShowLog ("Sign In Success PlayGameServices.getLocalPlayerInfo().title:" + PlayGameServices.getLocalPlayerInfo().title);

		RALVENIXGameConstants.googlePlayerId = PlayGameServices.getLocalPlayerInfo ().playerId;
		RALVENIXGameConstants.googlePlayerName = PlayGameServices.getLocalPlayerInfo ().name;
		RALVENIXGameConstants.googlePlayerAvatarUrl = PlayGameServices.getLocalPlayerInfo ().avatarUrl;

		// Registration is skipped when no OnlineAPIHelper instance exists; the stored player
		// values are kept either way.
		if (OnlineAPIHelper.instance != null) {
			OnlineAPIHelper.instance.registerUser ();
		}

		GPGManager.authenticationSucceededEvent -= authenticationSuccess;
		GPGManager.authenticationFailedEvent -= authenticationFail;
	}

	static void authenticationFail(string obj)
	{
		RALVENIXGameConstants.ShowLog ("Sign In Failed: " + obj);

		GPGManager.authenticationSucceededEvent -= authenticationSuccess;
		GPGManager.authenticationFailedEvent -= authenticationFail;
	}

	static void handleUnlockAchievementFailed(string str1, string str2)
	{
		RALVENIXGameConstants.ShowLog ("Achievement Failed: " + str1 + ", " + str2);

		GPGManager.unlockAchievementFailedEvent -= handleUnlockAchievementFailed;
		GPGManager.unlockAchievementSucceededEvent -= handleUnlockAchievementSucceed;
	}

	static void handleUnlockAchievementSucceed(string str1, bool boo1)
	{
		RALVENIXGameConstants.ShowLog ("Achievement Success: " + str1  + ", " + boo1);
		GPGManager.unlockAchievementFailedEvent -= handleUnlockAchievementFailed;
		GPGManager.unlockAchievementSucceededEvent -= handleUnlockAchievementSucceed;
	}
}

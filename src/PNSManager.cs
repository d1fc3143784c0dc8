using UnityEngine;

// Turns push notifications on once the player has played a few levels (ScoreHandlerScript calls
// EnablePNSScript from the fourth): PNSActivated, kept in PlayerPrefs, is 1 from then on, and the
// PNS component is enabled at every later start.
public class PNSManager : MonoBehaviour
{
	public static PNSManager instance;

	public static int PNSActivated
	{
		get { return PlayerPrefs.GetInt("PNSActivated", 0); }
		set
		{
			PlayerPrefs.SetInt("PNSActivated", value);
			PlayerPrefs.Save();
		}
	}

	void Awake()
	{
		PNSManager.instance = this;
		DontDestroyOnLoad(base.gameObject);
	}

	void Start()
	{
		if (PNS.instance != null)
		{
			PNS.instance.enabled = PNSManager.PNSActivated == 1;
		}
	}

	public void EnablePNSScript()
	{
		PNSManager.PNSActivated = 1;
		if (PNS.instance != null)
		{
			PNS.instance.enabled = true;
			PNS.instance.SubscribetoEvents();
		}
	}
}

using UnityEngine;

public sealed class MessengerHelper : MonoBehaviour {

	// FOR DONT DESTROY ON LOAD AND CLEANUP ON LEVEL WAS LOADED
	void Awake() {
		DontDestroyOnLoad(gameObject);
	}

	/// <summary>
	/// Runs after every scene load because this object persists across scenes.
	/// </summary>
	public void OnLevelWasLoaded(int unused) {
		Messenger.Cleanup();
	}
}

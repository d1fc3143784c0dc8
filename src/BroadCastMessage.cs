using UnityEngine;
using UnityEngine.SceneManagement;

public class BroadCastMessage : MonoBehaviour
{
    public static BroadCastMessage instance;

    public void Awake()
    {
        // Keeps one instance across scene loads; any later copy destroys its own GameObject and
        // leaves the first one as the only instance.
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

    void OnEnable()
    {        
        // Subscribing here and unsubscribing in OnDisable pairs the handler with this object's
        // enabled lifetime.
        Messenger.AddListener<string>("DownloadResponse", UpdateProgressBar);
        Messenger.MarkAsPermanent("DownloadResponse");
    }
    void OnDisable()
    {
        Messenger.RemoveListener<string>("DownloadResponse", UpdateProgressBar);
    }

    public void UpdateProgressBar(string response)
    {
        // The response text is ignored; each message only sets the bar to a fixed 35, and only
        // while the active scene's name matches the Preloader enum value.
        if (SceneManager.GetActiveScene().name == MyGame.GameScenes.Preloader.ToString())
        {
            PreloaderScript.instance.UpdateProgress(35f);

        }

    }
}

/*
 * Plays background music and a camera clip through a single AudioSource shared by static methods.
 * Awake keeps the object across scene loads and caches Instance and source01 from the object named
 * 'SoundManager'. The static methods need that to have run first.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public AudioClip title;
    public AudioClip ingame1;
    public AudioClip ingame2;
    public AudioClip camera;
    public static SoundManager Instance;
    /// <summary>
    /// Static, so every call goes through the one AudioSource cached by the first Awake.
    /// </summary>
    private static AudioSource source01;

    void Awake()
    {
        // Runs before the Instance check, so every copy persists across loads even when one is
        // already registered.
        DontDestroyOnLoad(gameObject);
        if (Instance == null)
        {
            // Instance comes from a lookup by name, so it is not necessarily this component.
            Instance = GameObject.Find("SoundManager").GetComponent<SoundManager>();
            source01 = Instance.GetComponent<AudioSource>();
        }
    }
    public static void ToggleSound(bool turnOn)
    {
        if (turnOn)
        {
            GAHelper.LogEvent("Sound - ON", "Tap");
            source01.volume = 1f;
            RALVENIXGameConstants.isSoundOn = true;
        }
        else
        {
            GAHelper.LogEvent("Sound - OFF", "Tap");
            source01.volume = 0f;
            RALVENIXGameConstants.isSoundOn = false;
        }
    }

    /// <summary>
    /// Applies the stored isSoundOn choice without changing it; passing false always mutes.
    /// </summary>
    public static void ToggleSoundLocal(bool turnOn)
    {
        if (turnOn)
        {
            if (RALVENIXGameConstants.isSoundOn)
            {
                GAHelper.LogEvent("Sound - ON", "Tap");
                source01.volume = 1f;
            }
            else
            {
                GAHelper.LogEvent("Sound - OFF", "Tap");
                source01.volume = 0f;
            }
        }
        else
        {
            GAHelper.LogEvent("Sound - OFF", "Tap");
            source01.volume = 0f;
        }
    }

    /// <summary>
    /// Unknown values fall back to ingame1, and Play restarts the clip from the beginning even when
    /// it is already playing.
    /// </summary>
    public static void PlaySound(GameSounds gameSound)
    {
        switch (gameSound)
        {
            case GameSounds.title:
                source01.clip = Instance.title;
                break;

            case GameSounds.ingame1:
                source01.clip = Instance.ingame1;
                break;

            case GameSounds.ingame2:
                source01.clip = Instance.ingame2;
                break;

            case GameSounds.camera:
                source01.clip = Instance.camera;
                break;
            default:
                source01.clip = Instance.ingame1;
                break;
        }
        source01.Play();
    }
}

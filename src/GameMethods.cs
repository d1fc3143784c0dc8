/*
 * Static helpers for scene flow, panel toggling and simple motion. changeScene records the current
 * scene, previous scene and type in RALVENIXGameConstants, and loads a full scene only for type
 * 'Scene'. loadAdditive and unloadAdditive layer scenes on top of each other and track
 * activePanel. The remaining methods show and hide panels, step a position toward a target, and
 * total event scores.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameMethods
{
    /// <summary>
    /// Holds the panel name passed to the last loadAdditive; it is cleared only when 'PopUp' is
    /// unloaded.
    /// </summary>
    public static string activePanel;

    public static void changeScene(string currentScene, string prevScene, string scenetype)
    {
        PromotionsManager.isEndScreen = false;
        RALVENIXGameConstants.CurrentScene = currentScene;
        RALVENIXGameConstants.PreviousScene = prevScene;
        RALVENIXGameConstants.SceneType = scenetype;

        // Every scene except Intro shows the banner and hides the exit banner.
        if (currentScene != "Intro")
        {
            RALVENIXAdHelper.ToggleBanner(true);
            RALVENIXAdHelper.ToggleExitBanner(false);
        }

        // Other scene types only update the recorded state and load nothing.
        if (scenetype == "Scene")
            SceneManager.LoadScene(currentScene);
        else
        {
        }
    }

    public static void loadAdditive(string scene, string activePanelName = "")
    {
        activePanel = activePanelName;
        SceneManager.LoadScene(scene, LoadSceneMode.Additive);
    }

    public static void unloadAdditive(string scene)
    {
        try
        {
            if (scene == "PopUp")
            {
                activePanel = string.Empty;
            }
            // Starts an asynchronous unload; any exception thrown while starting it is swallowed.
            SceneManager.UnloadSceneAsync(scene);
        }
        catch { }
    }

    public static void activateSubPanel(GameObject currentPanel, string scenetype)
    {
        if (currentPanel != null)
        {
            RALVENIXGameConstants.SceneType = scenetype;
            RALVENIXGameConstants.CurrentPopup = currentPanel;
            RALVENIXGameConstants.CurrentPopup.SetActive(true);
        }
    }

    public static void deactivateSubPanel()
    {

    }

    /// <summary>
    /// Hides prevMenu before showing menu; a null value for either one skips that step.
    /// </summary>
    public static void activateMenu(GameObject menu, MyGame.MenuStates menuState, GameObject prevMenu = null)
    {
        if (prevMenu != null)
        {
            prevMenu.SetActive(false);
        }
        if (menu != null)
        {
            menu.SetActive(true);
        }
    }

    public static void activateMenu(GameObject menu, GameObject prevMenu = null)
    {
        if (prevMenu != null)
        {
            prevMenu.SetActive(false);
        }

        if (menu != null)
        {
            menu.SetActive(true);
        }
    }

    /// <summary>
    /// Moves speed*deltaTime along the straight line to finalPos. With cur (0,0,0), final (10,0,0),
    /// speed 4 and deltaTime 0.5, the result is (2,0,0). With speed 40, the step would land at
    /// (20,0,0), which is out of bounds, so finalPos is returned instead.
    /// </summary>
    public static Vector3 getPositionAfterTimeAndSpeed(Vector3 curPos, Vector3 finalPos, float speed, float deltaTime)
    {
        if (curPos == finalPos)
        {
            return finalPos;
        }

        Vector3 distMag = (finalPos - curPos);
        Vector3 distDir = distMag / distMag.magnitude;

        Vector3 shiftVect = distDir * speed * deltaTime;
        Vector3 newPos = curPos + shiftVect;

        if (isVectorInBounds(newPos, curPos, finalPos))
        {
            return newPos;
        }

        return finalPos;
    }

    /**
     * Checks whether vector v is within the bounds (v1, v2).
     */
    private static bool isVectorInBounds(Vector3 v, Vector3 v1, Vector3 v2)
    {
        // Inclusive on each axis, accepting v1 and v2 in either order.
        return (v.x >= v1.x && v.x <= v2.x || v.x <= v1.x && v.x >= v2.x) &&
                (v.y >= v1.y && v.y <= v2.y || v.y <= v1.y && v.y >= v2.y) &&
                (v.z >= v1.z && v.z <= v2.z || v.z <= v1.z && v.z >= v2.z);
    }

    public static int getTotalScore(MyGame.EventCategory cat)
    {
        float totalScore = 0;
        // Sums the scores of event indices 0 through 98 and rounds up, so a total of 12.2 becomes
        // 13.
        for (int i = 0; i < 99; i++)
        {
            EventInfo eventInfo = new EventInfo(cat, i);
            totalScore += eventInfo.score;
        }

        return (int)Mathf.Ceil(totalScore);
    }
}

/*
 * Lists scene names as a static array, with ScoreScene appearing at two indices.
 */
using MyGame;

namespace MyGame
{
    public class GameVariables
    {
        public static string[] gameLevels = new string[] { "Intro", "MainMenu", "Ingame", "ScoreScene", "ScoreScene", "Store", "Winner", "Loading", "Voting", "PopUp", "DailyReward", "AppRater", "Preloader" };
    }
}

namespace MyGame
{
	// Menu the in-game screen was opened from.
	public enum MenuStates
	{
		InGameOfflineMenu,
		OnlineContestMenu
	}
}

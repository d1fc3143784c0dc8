namespace MyGame
{
	// Scene names of the build; ToString() is compared with the loaded scene's name.
	public enum GameScenes
	{
		Preloader,
		Intro,
		MainMenu,
		OfflineEventsLists,
		OnlineEventsLists,
		Loading,
		Ingame,
		ScoreScene,
		CompareScreen,
		OpponentSearch,
		Voting,
		Winner,
		Store,
		PopUp,
		PromotionPopUp,
		AssetPurchase,
		Settings,
		Profile,
		MoreDesigns,
		Rewards,
		DailyReward,
		Tutorial,
		AppRater
	}
}

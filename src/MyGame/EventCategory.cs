namespace MyGame
{
	// Kinds of event; ToString() is part of the per-event prefs keys.
	public enum EventCategory
	{
		StyleDiary,
		OnlineContest,
		BotLook
	}
}

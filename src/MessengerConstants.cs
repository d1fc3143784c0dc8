/*
 * String names for Messenger events; some field names differ from their values, and listeners
 * match on the value.
 */
using UnityEngine;

public class MessengerConstants{

	public static string PLAYED_KILLED = "PlayerKilled";
	
	public static string ENEMY_KILLED = "EnemyHit";

	public static string HERO_SELECTED = "HeroSelected";

	public static string EXPLODE_WEAPON = "ExplodeWeapon";
	
	public static string VALUE_UPDATED = "ValueUpdated";

	public static string ITEM_COLLECTED = "ItemCollected";

	public static string SHOW_HIDE_OBJECT = "ShowHideObject";

	public static string GAME_OVER = "GameOver";

	public static string MAGNET_ACTIVATED = "MagnetActivated";

	public static string TOGGLE_PLATFORMS = "TogglePlatforms";
}

// Sounds that SoundManager.PlaySound plays.
public enum GameSounds
{
	title,
	ingame1,
	ingame2,
	camera
}

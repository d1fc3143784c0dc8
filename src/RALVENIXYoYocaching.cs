// State of the cross-promotion ("YoYo") creatives cache: yoyoLoaded is true once they are cached
// under persistentDataPath (yoyoImg_N.yoyo); nothing caches them in this build, so it stays false.
public class RALVENIXYoYocaching
{
	public static bool yoyoLoaded;
}

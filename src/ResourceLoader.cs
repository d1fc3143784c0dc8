using System.Collections;
using System.IO;
using UnityEngine;

// Loads the game's sprites: built-in art from Resources, downloaded item art and cached player
// images from files under persistentDataPath.
public class ResourceLoader
{
	// The item that loadPersistantFile found missing, for InGameScript.loadIndividualImage to
	// download: its relative path, the file to write and the renderer to show it on.
	public static string imageName;
	public static string imageLocation;
	public static Sprite IndividualImage;
	public static SpriteRenderer spriteRendererForDownloadedImg;

	private Sprite loadedSprite;

	public static Sprite Load(string path)
	{
		return Resources.Load<Sprite>(path);
	}

	// Resources paths carry no extension, so "BGS/backgrounds_3.jpg" loads "BGS/backgrounds_3".
	public static Sprite LoadJPG(string path)
	{
		int dot = path.LastIndexOf('.');
		if (dot > path.LastIndexOf('/'))
		{
			path = path.Substring(0, dot);
		}
		return Resources.Load<Sprite>(path);
	}

	// Downloaded items live in the content folder as "path.png.bytes", e.g.
	// "Dress/Dress_160" reads ".../DownloadedFolderName/Dress/Dress_160.png.bytes". A missing file
	// gives null and, in game, starts its download, which puts the sprite on the renderer.
	public static Sprite loadPersistantFile(string path, SpriteRenderer spriteRenderer)
	{
		string location = Application.persistentDataPath + "/" + RALVENIXGameConstants.DownloadedFolderName + "/" + path + ".png.bytes";
		Sprite sprite = ResourceLoader.loadProfile(location);
		if (sprite != null)
		{
			sprite.name = path.Substring(path.LastIndexOf('/') + 1);
			return sprite;
		}
		ResourceLoader.imageName = path;
		ResourceLoader.imageLocation = location;
		ResourceLoader.spriteRendererForDownloadedImg = spriteRenderer;
		if (InGameScript.instance != null && Application.internetReachability != NetworkReachability.NotReachable)
		{
			Directory.CreateDirectory(Path.GetDirectoryName(location));
			InGameScript.instance.StartCoroutine(InGameScript.instance.loadIndividualImage());
		}
		return null;
	}

	// A sprite from an image file (PNG or JPEG bytes, whatever the extension); null when the file
	// is missing or empty.
	public static Sprite loadProfile(string location)
	{
		if (!File.Exists(location))
		{
			return null;
		}
		byte[] data = File.ReadAllBytes(location);
		if (data.Length == 0)
		{
			return null;
		}
		Texture2D tex = new Texture2D(2, 2);
		tex.LoadImage(data);
		return Sprite.Create(tex, new Rect(0f, 0f, tex.width, tex.height), new Vector2(0.5f, 0.5f));
	}

	// Loads an item's sprite ahead of its use (built-in first, then downloaded, which fetches a
	// missing file) and waits a frame; ClearSprite drops it once it has been applied.
	public IEnumerator Loader(string path)
	{
		this.loadedSprite = ResourceLoader.Load(path);
		if (this.loadedSprite == null)
		{
			this.loadedSprite = ResourceLoader.loadPersistantFile(path, null);
		}
		yield return null;
	}

	public void ClearSprite()
	{
		this.loadedSprite = null;
	}
}

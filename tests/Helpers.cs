// Small steps the tests share: reading the game by reflection, pressing its buttons, playing a Style Diary level, a stand-in server.
global using static Helpers;
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;

public static class Helpers
{
	public static string TempDir() => Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

	// A stand-in server on a free port with the default content, keeping its state in that folder (a new temporary one by default).
	public static StandInServer Server(string state = null) => new StandInServer(Program.FreePort(), StandInServer.DefaultContentDir(), state ?? TempDir());

	// A game whose player declines the Play Games sign-in that the start asks for (the start setting GAME_DECLINE_SIGNIN).
	public static GameSession SignedOut(string server = null)
	{
		Environment.SetEnvironmentVariable("GAME_DECLINE_SIGNIN", "1");
		try
		{
			return new GameSession(server: server);
		}
		finally
		{
			Environment.SetEnvironmentVariable("GAME_DECLINE_SIGNIN", null);
		}
	}

	public static int Coins(GameSession game) => (int)game.Static("RALVENIXGameConstants", "coinBalance");

	public static dynamic Datas(GameSession game) => game.Static("GameDatas", "instance");

	// An instance member (property or field, public or not) of an object of the game.
	public static object Member(object target, string name)
	{
		Type type = target.GetType();
		const BindingFlags flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
		PropertyInfo property = type.GetProperty(name, flags);
		return property != null ? property.GetValue(target) : type.GetField(name, flags).GetValue(target);
	}

	// Sets a public static property or field of a type of the game.
	public static void Set(GameSession game, string type, string member, object value)
	{
		Type t = game.FindType(type);
		if (t.GetProperty(member) is PropertyInfo property)
		{
			property.SetValue(null, value);
		}
		else
		{
			t.GetField(member).SetValue(null, value);
		}
	}

	// What the game and the stand-ins log from now on.
	public static StringWriter Log(GameSession game)
	{
		StringWriter log = new StringWriter();
		Set(game, "UnityEngine.EngineHost", "Log", log);
		return log;
	}

	// GameObject.GetComponent<T>() for that type (by its full name).
	static MethodInfo GetComponent(GameSession game, string type)
	{
		return game.FindType("UnityEngine.GameObject").GetMethod("GetComponent", Type.EmptyTypes).MakeGenericMethod(game.FindType(type));
	}

	// The component of that type on a game object, or null.
	public static dynamic Get(GameSession game, object gameObject, string type) => GetComponent(game, type).Invoke(gameObject, null);

	// The active components of a type, in scene order.
	public static dynamic[] All(GameSession game, string type)
	{
		MethodInfo get = GetComponent(game, type);
		return ((IEnumerable)game.Call("UnityEngine.EngineHost", "SceneObjects")).Cast<dynamic>().Where(go => go.activeInHierarchy)
			.Select(go => get.Invoke(go, null)).Where(c => c != null).ToArray();
	}

	// The k-th active component of a type.
	public static dynamic Active(GameSession game, string type, int k = 0) => All(game, type)[k];

	// A tap on a component's (or game object's) Button, as the player taps it; then some frames.
	public static void Press(GameSession game, dynamic target, int frames = 5)
	{
		game.Call("UnityEngine.EngineHost", "Click", Get(game, target.gameObject, "UnityEngine.UI.Button"));
		if (frames > 0)
		{
			game.Run("frames " + frames);
		}
	}

	// A tap on the thumbnail showing that sprite (the lists are shuffled).
	public static void TapThumbnail(GameSession game, string sprite) => Press(game, All(game, "ThumbnailScript").First(t => t.image.sprite.name == sprite));

	// Dresses the model in the first free item of that kind.
	public static void DressFree(GameSession game, string prefix)
	{
		Press(game, All(game, "ThumbnailScript").First(t => ((string)t.image.sprite.name).StartsWith(prefix) && t.coins.text == ""));
	}

	// Boots (for that many seconds), opens the Style Diary list and taps card k; returns what `show` printed.
	public static string OpenDiary(GameSession game, int card, int boot = 8)
	{
		return game.Run("wait " + boot, "tap MainMenuScript.onClickStyleDiary", "wait 1", "tap EventButtonUtility#" + card + ".clickedButton", "wait 2", "show");
	}

	// Style Diary level 3 (Gala Night) played to the end screen in dress_1; returns what `show` printed.
	public static string EndScreen(GameSession game, int boot = 8)
	{
		OpenDiary(game, 2, boot);
		return DressAndSend(game);
	}

	// From the end screen, the same level replayed in dress_1 to the end screen again; returns what `show` printed.
	public static string Replay(GameSession game)
	{
		game.Run("tap ScoreHandlerScript.onClickReplay", "wait 3");
		return DressAndSend(game);
	}

	// The open level dressed in dress_1 and sent, to the end screen; returns what `show` printed.
	static string DressAndSend(GameSession game)
	{
		TapThumbnail(game, "dress_thumb_1");
		return game.Run("tap InGameScript.onClickPreviewButton", "tap InGameScript.SendToClient", "wait 3", "show");
	}
}

// Test harness: one run of the game as the start runs it (host scene table, typed commands), each in an
// assembly load context of its own so that the game's statics start fresh, on a data folder of its own.
using System;
using System.IO;
using System.Reflection;
using System.Runtime.Loader;

public sealed class GameSession : IDisposable
{
	private readonly AssemblyLoadContext context;
	private readonly Assembly host;
	private readonly MethodInfo execute;
	private readonly StringWriter output = new StringWriter();

	public string DataDir { get; }

	public GameSession(string server = null, string dataDir = null, string scene = null)
	{
		DataDir = dataDir ?? TempDir();
		Directory.CreateDirectory(DataDir);
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", DataDir);
		Environment.SetEnvironmentVariable("GAME_SERVER", server);
		context = new IsolatedContext();
		host = context.LoadFromAssemblyPath(Path.Combine(AppContext.BaseDirectory, "Host.dll"));
		Type commands = host.GetType("Commands");
		execute = commands.GetMethod("Execute");
		commands.GetMethod("Boot").Invoke(null, new object[] { scene });
	}

	/// <summary>
	/// The tests run in the repository's folder, found from this file's place in it, so that the game finds
	/// Resources/ and the server its content, whatever the output folder.
	/// </summary>
	[System.Runtime.CompilerServices.ModuleInitializer]
	internal static void RunInRepository()
	{
		Directory.SetCurrentDirectory(RepoRoot());
	}

	private static string RepoRoot([System.Runtime.CompilerServices.CallerFilePath] string here = "")
	{
		return Path.GetDirectoryName(Path.GetDirectoryName(here));
	}

	/// <summary>Runs the commands, one a line, and returns what they printed.</summary>
	public string Run(params string[] lines)
	{
		output.GetStringBuilder().Clear();
		foreach (string line in lines)
		{
			execute.Invoke(null, new object[] { line, output });
		}
		return output.ToString();
	}

	/// <summary>A static member of a type of the game or the stand-ins, as this run sees it.</summary>
	public object Static(string typeName, string member)
	{
		Type type = FindType(typeName);
		const BindingFlags flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.FlattenHierarchy;
		PropertyInfo property = type.GetProperty(member, flags);
		return property != null ? property.GetValue(null) : type.GetField(member, flags).GetValue(null);
	}

	public object Call(string typeName, string method, params object[] args)
	{
		return FindType(typeName).GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, args);
	}

	public Type FindType(string typeName)
	{
		foreach (Assembly assembly in context.Assemblies)
		{
			Type type = assembly.GetType(typeName);
			if (type != null)
			{
				return type;
			}
		}
		throw new ArgumentException("no type " + typeName);
	}

	public void Dispose()
	{
		Environment.SetEnvironmentVariable("GAME_SERVER", null);
	}

	private sealed class IsolatedContext : AssemblyLoadContext
	{
		protected override Assembly Load(AssemblyName name)
		{
			string path = Path.Combine(AppContext.BaseDirectory, name.Name + ".dll");
			return File.Exists(path) && name.Name != "xunit.core" ? LoadFromAssemblyPath(path) : null;
		}
	}
}

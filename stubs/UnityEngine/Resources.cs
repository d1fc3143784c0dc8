// Stand-in for UnityEngine.Resources: text assets from <EngineHost.ResourcesDir>/<path>.<ext>, blank placeholders for art.
using System;
using System.IO;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly string[] textExtensions = { ".json", ".xml", ".txt", ".csv", ".bytes", ".sql" };

		public static Object Load(string path, Type systemTypeInstance)
		{
			string name = path.Substring(path.LastIndexOf('/') + 1);
			if (systemTypeInstance == typeof(TextAsset))
			{
				string dir = EngineHost.ResourcesDir;
				if (dir == null)
				{
					return null;
				}
				foreach (string ext in textExtensions)
				{
					string file = Path.Combine(dir, path + ext);
					if (File.Exists(file))
					{
						return TextAsset.FromFile(file, name);
					}
				}
				return null;
			}
			if (systemTypeInstance == typeof(GameObject))
			{
				return EngineHost.Prefab(name);
			}
			// Every other type gets a new blank instance named after the path's last part, where
			// Unity returns null if no asset is there.
			Object placeholder = (Object)Activator.CreateInstance(systemTypeInstance, true);
			placeholder.name = name;
			return placeholder;
		}

		public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));

		public static AsyncOperation UnloadUnusedAssets()
		{
			return new AsyncOperation();
		}
	}
}

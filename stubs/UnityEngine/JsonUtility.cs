// Stand-in for UnityEngine.JsonUtility over System.Text.Json (public fields).
using System.Text.Json;
using System.Text.Json.Serialization;

namespace UnityEngine
{
	public static class JsonUtility
	{
		/// <summary>
		/// This also fills public properties, which Unity's JsonUtility ignores.
		/// </summary>
		static readonly JsonSerializerOptions options = new JsonSerializerOptions
		{
			IncludeFields = true,
			NumberHandling = JsonNumberHandling.AllowReadingFromString,
		};

		public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);
	}
}

// Stand-in for UnityEngine's Java bridge (AndroidJNI, AndroidJavaClass, AndroidJavaObject): plain device values, prints each call.
using System;

namespace UnityEngine
{
	/// <summary>
	/// No Java runs here: handles are fixed numbers, SDK_INT reads 28 and other int fields read 0,
	/// and calls outside Answer's table return "", a bare object or default.
	/// </summary>
	public static class AndroidJNI
	{
		// The device's android.os.Build.VERSION.SDK_INT.
		const int SdkInt = 28;

		public static IntPtr FindClass(string name)
		{
			Debug.Log("[android] FindClass " + name);
			return new IntPtr(1);
		}

		public static IntPtr GetStaticFieldID(IntPtr clazz, string name, string sig) => new IntPtr(name == "SDK_INT" ? 2 : 3);

		public static int GetStaticIntField(IntPtr clazz, IntPtr fieldID) => fieldID == new IntPtr(2) ? SdkInt : 0;
	}

	public class AndroidJavaObject : IDisposable
	{
		readonly string className;

		public AndroidJavaObject(string className, params object[] args)
		{
			this.className = className;
		}

		protected static T Answer<T>(string owner, string methodName)
		{
			Debug.Log("[android] " + owner + "." + methodName);
			object value = methodName switch
			{
				"getPackageName" => "com.example.game",
				"getId" => "00000000-0000-0000-0000-000000000000",
				_ => null,
			};
			if (value is T t)
			{
				return t;
			}
			if (typeof(T) == typeof(string))
			{
				return (T)(object)"";
			}
			if (typeof(T) == typeof(AndroidJavaObject))
			{
				return (T)(object)new AndroidJavaObject("java.lang.Object");
			}
			return default;
		}

		public T Call<T>(string methodName, params object[] args) => Answer<T>(this.className, methodName);

		public void Call(string methodName, params object[] args)
		{
			Answer<object>(this.className, methodName);
		}

		public T GetStatic<T>(string fieldName) => Answer<T>(this.className, fieldName);

		public T CallStatic<T>(string methodName, params object[] args) => Answer<T>(this.className, methodName);

		public void Dispose()
		{
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className)
		{
		}
	}
}

// Stand-in for Unity's Android Java bridge (AndroidJavaClass, AndroidJavaObject) and, in namespace Android,
// for the three Java classes of the game's Android side that the code names; a Java class is found by its
// simple name. The device's banner and dialog are printed or kept, not shown.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		protected Type type;
		readonly object instance;

		protected AndroidJavaObject()
		{
		}

		internal AndroidJavaObject(object instance)
		{
			this.instance = instance;
			type = instance.GetType();
		}

		public void Call(string methodName, params object[] args)
		{
			type.GetMethod(methodName).Invoke(instance, args);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className)
		{
			type = typeof(AndroidJavaClass).Assembly.GetType("Android." + className.Substring(className.LastIndexOf('.') + 1), true);
		}

		public T GetStatic<T>(string fieldName)
		{
			return (T)Wrap(type.GetField(fieldName).GetValue(null));
		}

		public T CallStatic<T>(string methodName, params object[] args)
		{
			return (T)Wrap(type.GetMethod(methodName).Invoke(null, args));
		}

		static object Wrap(object value)
		{
			return value == null || value.GetType().IsPrimitive || value is string ? value : new AndroidJavaObject(value);
		}
	}
}

namespace Android
{
	public static class UnityPlayer
	{
		public static readonly object currentActivity = new object();
	}

	public static class RateMeDialogHelper
	{
		/// <summary>
		/// Shows the dialog (here: prints it); the answer comes back to the game as a dialogMessage.
		/// </summary>
		public static bool showDialog(object activity, bool forced, string title, string message, string ok, string cancel)
		{
			Console.WriteLine("dialog: " + title + "\n  " + message + "\n  [" + ok + "] [" + cancel + "]");
			return true;
		}
	}

	/// <summary>
	/// Preferences the Android side reads, here the banner's visibility and gravity.
	/// </summary>
	public class InMemorySharedPreference
	{
		static readonly InMemorySharedPreference instance = new InMemorySharedPreference();
		readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public static InMemorySharedPreference getStaticInstance()
		{
			return instance;
		}

		public void putBoolean(string key, bool value)
		{
			values[key] = value;
		}

		public void putInt(string key, int value)
		{
			values[key] = value;
		}

		public bool getBoolean(string key, bool defValue)
		{
			return values.TryGetValue(key, out object value) ? (bool)value : defValue;
		}

		public int getInt(string key, int defValue)
		{
			return values.TryGetValue(key, out object value) ? (int)value : defValue;
		}
	}
}

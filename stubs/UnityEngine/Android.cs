// A stand-in for Unity's Android bridge, not Unity: there is no Android here. It records the calls
// made on each object, returns the object itself where Java returns it, and prints startActivity.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		public string className;
		public object[] args;
		public Dictionary<string, object[]> calls = new Dictionary<string, object[]>();

		public AndroidJavaObject(string className, params object[] args)
		{
			this.className = className;
			this.args = args;
		}

		// setAction, putExtra and setType give back the intent itself.
		public T Call<T>(string methodName, params object[] args)
		{
			calls[methodName] = args;
			return (T)(object)this;
		}

		public void Call(string methodName, params object[] args)
		{
			calls[methodName] = args;
			if (methodName != "startActivity") return;
			AndroidJavaObject intent = (AndroidJavaObject)args[0];
			Console.WriteLine("startActivity " + intent.calls["setAction"][0] + " " + intent.calls["setType"][0] + " " + ((AndroidJavaObject)intent.calls["putExtra"][1]).args[0]);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }

		// A field reads as its own full name; an object field, such as currentActivity, as a new object.
		public T GetStatic<T>(string fieldName)
		{
			return (T)(typeof(T) == typeof(string) ? className + "." + fieldName : (object)new AndroidJavaObject(className + "." + fieldName));
		}

		// Uri.parse and the like: an object holding the arguments.
		public T CallStatic<T>(string methodName, params object[] args)
		{
			return (T)(object)new AndroidJavaObject(className + "." + methodName, args);
		}
	}
}

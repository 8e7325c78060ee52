// Stand-in for the Unity engine's bridge to the Java side of an Android store. There is no Java here: calls are
// recorded and answer their type's default, so nothing is ever bought.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class AndroidJNI { }

	public class AndroidJavaObject
	{
		/// <summary>Every call made through any Java object or class: its class, method and arguments.</summary>
		public static readonly List<object[]> calls = new List<object[]> ();
		public readonly string className;

		public AndroidJavaObject (string className, params object[] args) { this.className = className; }

		public void Call (string method, params object[] args) { Record (method, args); }
		public T Call<T> (string method, params object[] args) { Record (method, args); return default(T); }
		public void CallStatic (string method, params object[] args) { Record (method, args); }
		public T CallStatic<T> (string method, params object[] args) { Record (method, args); return default(T); }

		void Record (string method, object[] args) { calls.Add (new object[] { className, method, args }); }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass (string className) : base (className) { }
	}

	public class AndroidJavaProxy
	{
		public readonly string javaInterface;
		public AndroidJavaProxy (string javaInterface) { this.javaInterface = javaInterface; }
	}
}

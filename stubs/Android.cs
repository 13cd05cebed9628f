// Stand-in for Unity's bridge to the phone's Java side (UnityEngine.AndroidJavaObject and
// AndroidJavaClass): there is no phone, so each call is recorded in Host.AndroidCalls and nothing
// more happens.
using System;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		protected readonly string className;

		internal AndroidJavaObject(string className) { this.className = className; }

		public void Call(string methodName, params object[] args) => Record(methodName, args);

		protected void Record(string methodName, object[] args) => Host.AndroidCalls.Add(className + "." + methodName + "(" + string.Join(", ", args) + ")");

		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }

		public void CallStatic(string methodName, params object[] args) => Record(methodName, args);

		public T GetStatic<T>(string fieldName) => typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(className + "." + fieldName) : default;
	}
}

// Stand-in for Unity's Java bridge (AndroidJavaClass, AndroidJavaObject) and for the ads/billing
// SDK com.JsonMap.mix.ae.MixFacade behind it. Not the SDK: every static call is printed, and
// billing always answers unpaid, by sending payFailed with the billing id to the object named
// UnityListener, as the SDK does.
using System;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		protected readonly string className;
		public AndroidJavaObject(string className) { this.className = className; }
		/// <summary>
		/// Releases nothing in this stub; Unity's frees the Java object reference.
		/// </summary>
		public void Dispose() { }
		public override string ToString() { return className; }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }

		// UnityPlayer.currentActivity and the like: an object standing for the Java field.
		public T GetStatic<T>(string fieldName)
		{
			return (T)(object)new AndroidJavaObject(className + "." + fieldName);
		}

		public void CallStatic(string methodName, params object[] args)
		{
			Debug.Log(className + "." + methodName + "(" + string.Join(", ", args) + ")");
			if (methodName == "testDoBilling") {
				GameObject.Find("UnityListener").SendMessage("payFailed", args[0].ToString());
			}
		}
	}
}

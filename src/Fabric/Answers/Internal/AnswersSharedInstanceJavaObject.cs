using UnityEngine;

namespace Fabric.Answers.Internal
{
	/// <summary>
	/// Wrapper class to expose JavaObject methods to native Android scripts
	/// </summary>
	class AnswersSharedInstanceJavaObject
	{
		private AndroidJavaObject javaObject;

		/// <summary>
		/// Create new wrapper and get the shared instance AndroidJavaObject
		/// </summary>
		public AnswersSharedInstanceJavaObject()
		{
			// Resolves the Answers class and its shared instance once, here. This needs the
			// Android runtime with that Java class present.
			AndroidJavaClass javaObjectClass = new AndroidJavaClass("com.crashlytics.android.answers.Answers");
			javaObject = javaObjectClass.CallStatic<AndroidJavaObject>("getInstance");
		}
		
		/// <summary>
		/// Log custom event.
		/// </summary>
		/// <param name="methodName">The method used to log custom event (logCustom, logSignUp...).</param>
		/// <param name="eventInstance">The custom event instance object to be present when calling the logCustom method.</param>
		public void Log(string methodName, AnswersEventInstanceJavaObject eventInstance)
		{
			// The method is called by name on the shared instance and must accept the event's Java
			// object.
			this.javaObject.Call(methodName, eventInstance.javaObject);
		}
	}
}

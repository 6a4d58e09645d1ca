// Stand-in for the Unity engine: the Java bridge (AndroidJavaObject, AndroidJavaClass, AndroidJavaRunnable); there is no device, so calls are only logged,
// and the Google Play billing behind it answers every purchase unpaid
namespace UnityEngine
{
	public delegate void AndroidJavaRunnable();

	public class AndroidJavaObject
	{
		public AndroidJavaObject(string className, params object[] args)
		{
		}

		// No device answers: the activity runs what it is handed for its UI thread, and a plugin call is logged (by name).
		public void Call(string methodName, params object[] args)
		{
			if (methodName == "runOnUiThread" && args.Length == 1 && args[0] is AndroidJavaRunnable)
			{
				((AndroidJavaRunnable)args[0])();
				return;
			}
			Debug.Log("Java " + methodName);
			// No Play Store here: the billing plugin answers the purchase at once as failed, as it does on a phone without one.
			if (methodName == "PurchaseItem")
				GameObject.Find("Manager_Android").SendMessage("OnPurchaseFailed", "BILLING_UNAVAILABLE");
		}

		public T GetStatic<T>(string fieldName)
		{
			return Blank<T>();
		}

		// A Java object comes back as a blank object whose calls do nothing too; anything else as its default.
		static T Blank<T>()
		{
			if (typeof(T) == typeof(AndroidJavaObject))
				return (T)(object)new AndroidJavaObject("java.lang.Object");
			return default(T);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className)
			: base(className)
		{
		}
	}
}

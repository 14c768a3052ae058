// Stand-in for the Firebase Analytics package: events are written to the log.
using UnityEngine;

namespace Firebase.Analytics
{
	public static class FirebaseAnalytics
	{
		public static void LogEvent(string name)
		{
			Debug.Log("Analytics event: " + name);
		}
	}
}

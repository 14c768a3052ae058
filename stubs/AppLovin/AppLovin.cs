// Stand-in for the AppLovin package: a preloaded interstitial whose display and hiding are sent to the listener object.
using UnityEngine;

public static class AppLovin
{
	static bool preloaded;
	static string listenerName;

	// The listener object receives onAppLovinEventReceived(string) messages.
	public static void SetUnityAdListener(string gameObjectName)
	{
		listenerName = gameObjectName;
	}

	public static void PreloadInterstitial()
	{
		preloaded = true;
	}

	public static bool HasPreloadedInterstitial()
	{
		return preloaded;
	}

	// The preloaded ad is used up; it is displayed, then hidden.
	public static void ShowInterstitial()
	{
		if (!preloaded) {
			return;
		}
		preloaded = false;
		Send("DISPLAYEDINTER");
		Send("HIDDENINTER");
	}

	static void Send(string ev)
	{
		if (listenerName == null) {
			return;
		}
		GameObject listener = GameObject.Find(listenerName);
		if (listener != null) {
			listener.SendMessage("onAppLovinEventReceived", ev);
		}
	}
}

using UnityEngine;

/// <summary>
/// The build's settings. The values here are those of the demo build for Google Play.
/// </summary>
public class GamePlay
{
	public static AndroidVersion androidversion = AndroidVersion.GooglePlayVersion;
	public static OtherVersion otherversion = OtherVersion.None;
	// The demo build keeps the tutorial buttons to the tutorial scenes.
	public static Version version = Version.Demo;
	public static bool isConsole = false;
	public static bool isTesting = false;
	// Test device given to the ad requests when isTesting is set.
	public static string deviceID = "";
}

/// <summary>
/// The Android store the build is made for. GooglePlayVersion comes first, so it is 0.
/// </summary>
public enum AndroidVersion
{
	GooglePlayVersion,
	KindleFireVersion,
	NookVersion
}

public enum OtherVersion
{
	None,
	TvVersion
}

public enum Version
{
	Demo,
	Full
}

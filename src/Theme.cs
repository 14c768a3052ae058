using UnityEngine;

/// <summary>
/// Values of the saved "CurrentTheme". Any other value, 0 when unset, is the default theme.
/// </summary>
public enum Theme
{
	Barnyard = 1,
	SweetCandy = 2
}

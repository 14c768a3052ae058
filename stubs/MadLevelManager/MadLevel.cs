// Stand-in for the Mad Level Manager package: the current level, its arguments and the active level configuration.
namespace MadLevelManager
{
	public static class MadLevel
	{
		// Set the way a level icon would set them when it loads its scene.
		public static string currentLevelName = "";
		public static string arguments = "";
		public static string lastPlayedLevelName = "";

		public static MadLevelConfiguration activeConfiguration = new MadLevelConfiguration();
	}
}

// Stand-in for the Mad Level Manager package: the level select grid, showing the levels of one configuration group.
using UnityEngine;

namespace MadLevelManager
{
	public class MadLevelGridLayout : MonoBehaviour
	{
		public int configurationGroup;

		// No level icons are drawn here: the group to show stays in configurationGroup.
		public void UpdateLayout(bool forceDelete)
		{
		}
	}
}

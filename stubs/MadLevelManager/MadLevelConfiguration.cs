// Stand-in for the Mad Level Manager package: a level configuration holding named groups of levels.
using System.Collections.Generic;

namespace MadLevelManager
{
	public class MadLevelConfiguration
	{
		public class Group
		{
			public int id;
			public string name;
		}

		public List<Group> groups = new List<Group>();

		// A name not yet configured gets a new group with the next id, so every name keeps one id.
		public Group FindGroupByName(string groupName)
		{
			foreach (Group group in groups) {
				if (group.name == groupName) {
					return group;
				}
			}
			Group added = new Group { id = groups.Count, name = groupName };
			groups.Add(added);
			return added;
		}
	}
}

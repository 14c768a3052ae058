// Stand-in for the Mad Level Manager package: a text label.
using UnityEngine;

namespace MadLevelManager
{
	public class MadText : MonoBehaviour
	{
		public string text = "";
	}
}

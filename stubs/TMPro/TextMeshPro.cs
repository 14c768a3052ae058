// Stand-in for the TextMesh Pro package: a text component.
using UnityEngine;

namespace TMPro
{
	public class TextMeshPro : Component
	{
		public string text = "";
	}
}

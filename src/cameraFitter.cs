 /*
  * MonoBehaviour that declares private fields for scene objects, a tile list, the first and last
  * tiles and a calculate flag. Its Start method is empty.
  */
 using UnityEngine;
using System.Collections.Generic;

public class cameraFitter : MonoBehaviour
{
	private GameObject[] mygameObjects;
	private List<GameObject> myTiles;
	private GameObject firstTile,lastTile;
	private bool calculate;
	// Use this for initialization
	void Start ()
	{
	}	
	
}

using UnityEngine;

public class SaveGameAI : MonoBehaviour {

	// Use this for initialization

	void Awake () 
	{
		// Keeps this object alive across scene loads after SaveGameManager is initialised.
		GameObject.DontDestroyOnLoad(this.gameObject);
		
		SaveGame.SaveGameManager.Init();
		
		if(Application.isEditor)
			return;		
	}
	
	
	// Update is called once per frame
	void Update () 
	{
	
	}	
}

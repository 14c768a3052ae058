/*
 * Handles pointer and controller input for one tile in a pair-matching game, and pairs it with the
 * shared selection held in GameGUI.selectedtile. A press (OnMouseDown) marks the tile as clicked,
 * except that in chapters 5 and below a closed tile instead plays a sleep effect. The release
 * (OnMouseUp) either makes the tile the selection or, when its tag equals the selected tile's,
 * plays theme-specific effects and sounds, hides both tiles and asks GameGUI to rescore and check
 * for a win or a dead end. Update keeps the highlight in step with the selection, hides the mesh
 * while paused, and turns a Submit press into a synthetic down/up pair via a raycast. A static
 * timestamp shared by all tiles rejects presses that come too soon, and chapter numbers above 5
 * switch between world-space effects with colour tinting and effects reprojected through an effect
 * camera.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TilesScript : MonoBehaviour 
{
	public int row;
	public int column;
	public int depth;
	public int tile;
	/// <summary>
	/// Pairing key compared in OnMouseUp: in chapters above 5 it is the object name minus its last
	/// two characters, otherwise the full name.
	/// </summary>
	public string mytag = string.Empty;
	/// <summary>
	/// Set only by an accepted press and cleared on release or pointer exit, so OnMouseUp acts only
	/// when the press landed on this tile and stayed on it.
	/// </summary>
	public bool wasClicked = false;
	/// <summary>
	/// Captured in Start only for chapters above 5; Update and Deactivate restore it after cyan or
	/// white tints.
	/// </summary>
	public Color originalColor;
	
	/// <summary>
	/// Used only in chapters 5 and below, so the selection effect is placed once per selection
	/// instead of every frame.
	/// </summary>
	private bool unselected = true;
	/// <summary>
	/// Static, so it is shared by every tile: one tile's release or Start blocks presses on all
	/// tiles for the next 100 ms.
	/// </summary>
	private static long lastClickedTime = 0;
	
	public void Start()
	{
		lastClickedTime = System.DateTime.Now.Ticks;
		if (GameGUI.globalChapter > 5)
		{
			// For example, a name "abc12" yields the tag "abc", so two copies that differ only in
			// a two-character suffix share a tag.
			mytag = gameObject.name.Substring(0,gameObject.name.Length - 2);			
			originalColor = GetComponent<Renderer>().material.color;
		}
		else
			mytag = gameObject.name;		
	}

	public void Update()
	{
		// Check if tile is selected
		if (GameGUI.globalChapter > 5)
		{
			if (GameGUI.selectedtile == gameObject)
			{
				// Cyan doubles as the "already highlighted" marker, so the effect is repositioned
				// only on the first frame of a selection.
				if (GetComponent<Renderer>().material.color != Color.cyan)
				{
					GetComponent<Renderer>().material.color = Color.cyan;
					GameGUI.selectedeffect.transform.position = getGameObjectPosition();
					GameGUI.selectedeffect.transform.rotation = getGameObjectRotation();
					GameGUI.selectedeffect.SetActive(true);
				}
			}
			else
				if (GetComponent<Renderer>().material.color == Color.white || GetComponent<Renderer>().material.color == Color.cyan)
					GetComponent<Renderer>().material.color = originalColor;
		}
		else
		{
			if (GameGUI.selectedtile == gameObject)
			{
				// In lower chapters the unselected flag makes the effect placement happen once per
				// selection. The tint is applied only on the Google Play build.
				if (unselected == true)
				{
					if (GamePlay.androidversion == AndroidVersion.GooglePlayVersion)
						GetComponent<Renderer>().material.color = Color.cyan;
					GameGUI.selectedeffect.transform.position = getGameObjectPosition();
					GameGUI.selectedeffect.transform.rotation = getGameObjectRotation();
					GameGUI.selectedeffect.SetActive(true);
					unselected = false;
				}
			}
			else
				if (unselected == false)
				{
					if (GamePlay.androidversion == AndroidVersion.GooglePlayVersion)
						GetComponent<Renderer>().material.color = Color.white;
					unselected = true;
				}
		}
		// Check if game is paused
		if (GameGUI.gamePaused && gameObject.GetComponent<MeshRenderer>().enabled == true)
		{
			gameObject.GetComponent<MeshRenderer>().enabled = false;
		}
		else
			if (GameGUI.gamePaused == false && gameObject.GetComponent<MeshRenderer>().enabled == false)
		{
			gameObject.GetComponent<MeshRenderer>().enabled = true;
		}
				
		if (GameGUI.gamePaused == false && GameGUI.gameFinished == false)
		{
			// Every tile runs this check when Submit is pressed, but only the tile whose collider
			// the ray hits first simulates a click.
			if ((SceneManager.GetActiveScene().name == "GameScene3D") && (Input.GetButtonDown("Submit") == true))
			{
				// In GameScene3D the cursor's transform position is used directly as a screen
				// point; z is zeroed before building the ray.
				Vector3 inputPos = CJoystickCursor3D.Instance.transform.position;
				inputPos.z = 0;
				Ray ray = GameObject.Find("Main Camera").GetComponent<Camera>().ScreenPointToRay(inputPos);
				RaycastHit hit;
				if (Physics.Raycast(ray,out hit))
				{
					if (hit.collider.gameObject == gameObject)
					{
						OnMouseDown();
						OnMouseUp();
					}
				}
			}
			if ((SceneManager.GetActiveScene().name == "GameScene") && (Input.GetButtonDown("Submit") == true))
			{
				// In GameScene the cursor lives in world space, so it is projected through
				// GameCamera to get a screen point first.
				Vector3 inputPos = GameObject.Find("GameCamera").GetComponent<Camera>().WorldToScreenPoint(CJoystickCursor.Instance.transform.position);
				inputPos.z = 0;
				Ray ray = GameObject.Find("GameCamera").GetComponent<Camera>().ScreenPointToRay(inputPos);
				RaycastHit hit;
				if (Physics.Raycast(ray,out hit))
				{
					if (hit.collider.gameObject == gameObject)
					{
						OnMouseDown();
						OnMouseUp();
					}
				}
			}
		}
	}
	
	public void OnMouseDown()
	{
		// DateTime ticks are 100 ns, so dividing by 10000 gives milliseconds: a press 500000 ticks
		// after the last release gives 50 ms and is ignored.
		float diff = (System.DateTime.Now.Ticks - lastClickedTime) / 10000f;
		if (diff < 100f)
			return;
		
		if (GameGUI.globalChapter > 5)
		{
			wasClicked = true;
			Activate();
		}
		else
		if (GameGUI.gameGui.isTileOpen2d(gameObject) == false)
		{
			// Play sleep effect sound
			SoundEffect.Play(Sound.sleeping);
			// Instantiate sleep card effect 
			Vector3 tilepos = getGameObjectPosition();
			Instantiate<GameObject>(GameGUI.gameGui.sleepEffect, tilepos, Quaternion.identity);				
			GameGUI.sleepingCounter ++;
		}
		else
		{
			wasClicked = true;
			Activate();			
		}
	}
	
	public void OnMouseUp()
	{
		if (wasClicked == true)
		{
			lastClickedTime = System.DateTime.Now.Ticks;			
			wasClicked = false;
			// Releasing on the tile that is already selected does nothing beyond recording the
			// time and deactivating.
			if (GameGUI.selectedtile != gameObject)
			{
				// Reset timer 
				GameGUI.gameGui.resetDoubleClickTimer();	
			
				if (GameGUI.selectedtile == null)
					GameGUI.selectedtile = gameObject;
				else
				{
					// The selected tile's tag is rebuilt from its name with the same chapter rule
					// Start uses for mytag, so both sides compare like for like.
					string selectedtag = GameGUI.selectedtile.name.Substring(0, GameGUI.selectedtile.name.Length-2);
					if (GameGUI.globalChapter < 6)
						selectedtag = GameGUI.selectedtile.name;
					if (mytag.Equals(selectedtag))
					{
						GameGUI.selectedeffect.SetActive(false);
						GameGUI.selectedeffect2.SetActive(false);
						// The three theme blocks are independent ifs keyed on the stored
						// CurrentTheme (default 0); each spawns an effect at both tiles and plays
						// a category sound. Categories are found with IndexOf > 0, so a category
						// word at the very start of the tag is not counted.
						if (PlayerPrefs.GetInt("CurrentTheme", 0) == 0)
						{							
							// Both positions are read here, before the selected tile is hidden and
							// selectedtile is cleared below; getSelectedObjectPosition needs
							// selectedtile to be non-null.
							Vector3 selectedtilepos = getSelectedObjectPosition();
							Vector3 gametilepos = getGameObjectPosition();
							if (mytag.IndexOf("bamboo") > 0)
							{
								Instantiate<GameObject>(GameGUI.gameGui.bambooEffect, selectedtilepos, new Quaternion(0f, 180f, 0f, 0f));								
								Instantiate<GameObject>(GameGUI.gameGui.bambooEffect, gametilepos, new Quaternion(0f, 180f, 0f, 0f));
								SoundEffect.Play(Sound.bamboo);
								GameGUI.lastTileMatched = selectedtag;
							}
							if (mytag.IndexOf("dragons") > 0)
							{
								Instantiate<GameObject>(GameGUI.gameGui.dragonEffect, selectedtilepos, new Quaternion(0f, 180f, 0f, 0f));								
								Instantiate<GameObject>(GameGUI.gameGui.dragonEffect, gametilepos, new Quaternion(0f, 180f, 0f, 0f));
								// The dragon counters are zeroed only when this match differs from
								// the previous matched tag, and the tag is recorded afterwards, so
								// repeated matches of the same tag keep their counts.
								if (GameGUI.lastTileMatched != selectedtag)
								{
									GameGUI.greenDragonCounter = 0;
									GameGUI.redDragonCounter = 0;
									GameGUI.blackDragonCounter = 0;
								}
								GameGUI.lastTileMatched = selectedtag;
								if (mytag.IndexOf("dragons_1") > 0)
									SoundEffect.Play(Sound.reddragon);
								if (mytag.IndexOf("dragons_2") > 0)
									SoundEffect.Play(Sound.greendragon);
								if (mytag.IndexOf("dragons_3") > 0)
									SoundEffect.Play(Sound.whitedragon);
							}
							if (mytag.IndexOf("character") > 0)
							{
								Instantiate<GameObject>(GameGUI.gameGui.characterEffect, selectedtilepos, new Quaternion(0f, 180f, 0f, 0f));								
								Instantiate<GameObject>(GameGUI.gameGui.characterEffect, gametilepos, new Quaternion(0f, 180f, 0f, 0f));
								GameGUI.lastTileMatched = selectedtag;
								SoundEffect.Play(Sound.character);
								}
							if (mytag.IndexOf("circle") > 0)
							{
								Instantiate<GameObject>(GameGUI.gameGui.circleEffect, selectedtilepos, new Quaternion(0f, 180f, 0f, 0f));								
								Instantiate<GameObject>(GameGUI.gameGui.circleEffect, gametilepos, new Quaternion(0f, 180f, 0f, 0f));
								GameGUI.lastTileMatched = selectedtag;
								SoundEffect.Play(Sound.circle);
							}
						}
						if (PlayerPrefs.GetInt("CurrentTheme", 0) == (int)Theme.Barnyard)
						{							
							Vector3 selectedtilepos = getSelectedObjectPosition();
							Vector3 gametilepos = getGameObjectPosition();
							// The Barnyard theme reuses the four effect prefabs: vegetables use
							// the bamboo effect, dog, cat and duck the dragon effect, farm animals
							// and objects the character effect, and fruits the circle effect.
							if ( (mytag.IndexOf("tomato") > 0) || (mytag.IndexOf("greenpepper") > 0) || (mytag.IndexOf("corn") > 0) || (mytag.IndexOf("carrot") > 0) || 
								(mytag.IndexOf("mushroom") > 0) || (mytag.IndexOf("potato") > 0) || (mytag.IndexOf("onion") > 0) || (mytag.IndexOf("radish") > 0) || (mytag.IndexOf("celery") > 0))
							{
								Instantiate<GameObject>(GameGUI.gameGui.bambooEffect, selectedtilepos, new Quaternion(0f, 180f, 0f, 0f));								
								Instantiate<GameObject>(GameGUI.gameGui.bambooEffect, gametilepos, new Quaternion(0f, 180f, 0f, 0f));
								SoundEffect.Play(Sound.character);
								GameGUI.lastTileMatched = selectedtag;
							}
							if ( (mytag.IndexOf("dog") > 0) || (mytag.IndexOf("cat") > 0) || (mytag.IndexOf("duck") > 0) )
							{
								Instantiate<GameObject>(GameGUI.gameGui.dragonEffect, selectedtilepos, new Quaternion(0f, 180f, 0f, 0f));								
								Instantiate<GameObject>(GameGUI.gameGui.dragonEffect, gametilepos, new Quaternion(0f, 180f, 0f, 0f));
								// Dog, cat and duck matches share the dragon counters' reset rule.
								if (GameGUI.lastTileMatched != selectedtag)
								{
									GameGUI.greenDragonCounter = 0;
									GameGUI.redDragonCounter = 0;
									GameGUI.blackDragonCounter = 0;
								}
								GameGUI.lastTileMatched = selectedtag;
								if (mytag.IndexOf("dog") > 0)
									SoundEffect.Play(Sound.dog);
								if (mytag.IndexOf("cat") > 0)
									SoundEffect.Play(Sound.cat);
								if (mytag.IndexOf("duck") > 0)
									SoundEffect.Play(Sound.duck);
							}
							if ( (mytag.IndexOf("horse") > 0) || (mytag.IndexOf("cow") > 0) || (mytag.IndexOf("pig") > 0) || (mytag.IndexOf("chicken") > 0) || (mytag.IndexOf("rabbit") > 0) || (mytag.IndexOf("goat") > 0) || (mytag.IndexOf("sheep") > 0) || 
								(mytag.IndexOf("turkey") > 0) || (mytag.IndexOf("bull") > 0) || (mytag.IndexOf("rooster") > 0) || (mytag.IndexOf("babychick") > 0) || (mytag.IndexOf("tractor") > 0) || (mytag.IndexOf("farmer") > 0) || (mytag.IndexOf("windmill") > 0) )
							{
								Instantiate<GameObject>(GameGUI.gameGui.characterEffect, selectedtilepos, new Quaternion(0f, 180f, 0f, 0f));								
								Instantiate<GameObject>(GameGUI.gameGui.characterEffect, gametilepos, new Quaternion(0f, 180f, 0f, 0f));
								GameGUI.lastTileMatched = selectedtag;
								if (mytag.IndexOf("horse") > 0)
									SoundEffect.Play(Sound.horse);
								if (mytag.IndexOf("cow") > 0)
									SoundEffect.Play(Sound.cow);
								if (mytag.IndexOf("pig") > 0)
									SoundEffect.Play(Sound.pig);
								if (mytag.IndexOf("chicken") > 0)
									SoundEffect.Play(Sound.chicken);
								if (mytag.IndexOf("rabbit") > 0)
									SoundEffect.Play(Sound.rabbit);
								if (mytag.IndexOf("goat") > 0)
									SoundEffect.Play(Sound.goat);
								if (mytag.IndexOf("sheep") > 0)
									SoundEffect.Play(Sound.sheep);
								if (mytag.IndexOf("turkey") > 0)
									SoundEffect.Play(Sound.turkey);
								if (mytag.IndexOf("bull") > 0)
									SoundEffect.Play(Sound.bull);
								if (mytag.IndexOf("babychick") > 0)
									SoundEffect.Play(Sound.chick);
								if (mytag.IndexOf("rooster") > 0)
									SoundEffect.Play(Sound.rooster);
								if (mytag.IndexOf("tractor") > 0)
									SoundEffect.Play(Sound.tractor);
								if (mytag.IndexOf("farmer") > 0)
									SoundEffect.Play(Sound.farmer);
								if (mytag.IndexOf("windmill") > 0)
									SoundEffect.Play(Sound.wind);
							}
							if ( (mytag.IndexOf("strawberry") > 0) || (mytag.IndexOf("apple") > 0) || (mytag.IndexOf("orange") > 0) || (mytag.IndexOf("pear") > 0) || (mytag.IndexOf("banana") > 0) ||
								(mytag.IndexOf("lemon") > 0) || (mytag.IndexOf("grapes") > 0) || (mytag.IndexOf("peach") > 0) || (mytag.IndexOf("lime") > 0) )
							{
								Instantiate<GameObject>(GameGUI.gameGui.circleEffect, selectedtilepos, new Quaternion(0f, 180f, 0f, 0f));								
								Instantiate<GameObject>(GameGUI.gameGui.circleEffect, gametilepos, new Quaternion(0f, 180f, 0f, 0f));	
								GameGUI.lastTileMatched = selectedtag;
								SoundEffect.Play(Sound.othermatch);
							}
						}
						if (PlayerPrefs.GetInt("CurrentTheme", 0) == (int)Theme.SweetCandy)
						{							
							Vector3 selectedtilepos = getSelectedObjectPosition();
							Vector3 gametilepos = getGameObjectPosition();
							if (mytag.IndexOf("bamboo") > 0)
							{
								Instantiate<GameObject>(GameGUI.gameGui.bambooEffect, selectedtilepos, new Quaternion(0f, 180f, 0f, 0f));								
								Instantiate<GameObject>(GameGUI.gameGui.bambooEffect, gametilepos, new Quaternion(0f, 180f, 0f, 0f));
								SoundEffect.Play(Sound.bamboo);
								GameGUI.lastTileMatched = selectedtag;
							}
							if (mytag.IndexOf("dragons") > 0)
							{
								Instantiate<GameObject>(GameGUI.gameGui.dragonEffect, selectedtilepos, new Quaternion(0f, 180f, 0f, 0f));								
								Instantiate<GameObject>(GameGUI.gameGui.dragonEffect, gametilepos, new Quaternion(0f, 180f, 0f, 0f));
								if (GameGUI.lastTileMatched != selectedtag)
								{
									GameGUI.greenDragonCounter = 0;
									GameGUI.redDragonCounter = 0;
									GameGUI.blackDragonCounter = 0;
								}
								GameGUI.lastTileMatched = selectedtag;
								if (mytag.IndexOf("dragons_1") > 0)
									SoundEffect.Play(Sound.reddragon);
								if (mytag.IndexOf("dragons_2") > 0)
									SoundEffect.Play(Sound.greendragon);
								if (mytag.IndexOf("dragons_3") > 0)
									SoundEffect.Play(Sound.whitedragon);
							}
							if (mytag.IndexOf("character") > 0)
							{
								Instantiate<GameObject>(GameGUI.gameGui.characterEffect, selectedtilepos, new Quaternion(0f, 180f, 0f, 0f));								
								Instantiate<GameObject>(GameGUI.gameGui.characterEffect, gametilepos, new Quaternion(0f, 180f, 0f, 0f));
								GameGUI.lastTileMatched = selectedtag;
								SoundEffect.Play(Sound.character);
							}
							if (mytag.IndexOf("circle") > 0)
							{
								Instantiate<GameObject>(GameGUI.gameGui.circleEffect, selectedtilepos, new Quaternion(0f, 180f, 0f, 0f));								
								Instantiate<GameObject>(GameGUI.gameGui.circleEffect, gametilepos, new Quaternion(0f, 180f, 0f, 0f));
								GameGUI.lastTileMatched = selectedtag;
								SoundEffect.Play(Sound.circle);
							}
						}
						// Both tiles are deactivated before updateScore and the win check run, so
						// those GameGUI calls see the pair as removed.
						GameGUI.selectedtile.SetActive(false);
						gameObject.SetActive(false);
						GameGUI.selectedtile = null;
						// Update score
						GameGUI.gameGui.updateScore();						
												
						// Check if we won the puzzle
						GameGUI.gameGui.checkPuzzleTilesWon2d();
						// The open-tile array is rebuilt and searched for a remaining pair only
						// when the win check has not set showWin; if no open tile has a partner,
						// failHasNoMatches is called.
						if (GameGUI.showWin == false)
						{
							GameGUI.gameGui.setupOpenTilesArray2d();
							// Check if any of the remaining tiles has any matches
							if (GameGUI.gameGui.anyOpenTileHasAnOpenMatch2d() == false)
							{
								GameGUI.gameGui.failHasNoMatches();
							}
						}
					}
					else
					{
						// On a tag mismatch the newly released tile replaces the old selection
						// rather than clearing it.
						GameGUI.selectedtile = gameObject;
						// play bad tile match sound
						SoundEffect.Play(Sound.badtile);
					}
				}
			}
		}
		// Runs on every release, including ignored or non-matching ones, so the hover effect never
		// outlives the release.
		Deactivate();
	}
	
	public void OnMouseEnter()
	{
		// Restores the hover highlight when the pointer re-enters while the press is still
		// pending.
		if (wasClicked == true)
			Activate();
	}
	
	public void OnMouseExit()
	{
		// Clearing the flag means a press dragged off the tile before release neither selects nor
		// matches.
		wasClicked = false;
		Deactivate();
	}	
	
	public void Activate()
	{
		// The selected tile already shows selectedeffect, so the secondary effect is shown only on
		// other tiles.
		if (GameGUI.selectedtile != gameObject)
		{
			// Highlight Tile
			GameGUI.selectedeffect2.transform.position = getGameObjectPosition();
			GameGUI.selectedeffect2.transform.rotation = getGameObjectRotation();
			GameGUI.selectedeffect2.SetActive(true);
		}
	}
	
	public Vector3 getGameObjectPosition()
	{
		if (GameGUI.globalChapter > 5)
			return gameObject.transform.position;
		else
		{
			// In chapters 5 and below the tile is projected to screen space through GameCamera,
			// then unprojected through EffectCamera at depth 4. The effect then lands at the same
			// screen position as the tile but in the effect camera's space.
			GameObject gamecamera3d = GameObject.Find("GameCamera");
			Vector3 tilepos = gamecamera3d.GetComponent<Camera>().WorldToScreenPoint(gameObject.transform.position);
			tilepos.z = 4;
			GameObject effectcamera3d = GameObject.Find("EffectCamera");
			return effectcamera3d.GetComponent<Camera>().ScreenToWorldPoint(tilepos);
		}
	}
	
	public Quaternion getGameObjectRotation()
	{
		// Lower chapters use a fixed 180-degree yaw so the effects face the effect camera whatever
		// the tile's own rotation.
		if (GameGUI.globalChapter > 5)
			return gameObject.transform.rotation;
		else		
			return Quaternion.Euler(0.0f, 180.0f, 0.0f);
	}
	
	/// <summary>
	/// The selected tile's counterpart of getGameObjectPosition. It requires selectedtile to be
	/// non-null.
	/// </summary>
	public Vector3 getSelectedObjectPosition()
	{
		if (GameGUI.globalChapter > 5)
			return GameGUI.selectedtile.transform.position;
		// Same GameCamera-to-EffectCamera reprojection as getGameObjectPosition, applied to the
		// selected tile.
		GameObject gamecamera3d = GameObject.Find("GameCamera");
		Vector3 tilepos = gamecamera3d.GetComponent<Camera>().WorldToScreenPoint(GameGUI.selectedtile.transform.position);
		tilepos.z = 4;
		GameObject effectcamera3d = GameObject.Find("EffectCamera");
		return effectcamera3d.GetComponent<Camera>().ScreenToWorldPoint(tilepos);
	}
	
	/// <summary>
	/// Unlike getGameObjectRotation, returns the fixed 180-degree yaw in every chapter.
	/// </summary>
	public Quaternion getSelectedObjectRotation()
	{
		return Quaternion.Euler(0.0f, 180.0f, 0.0f);
	}
	
	public void Deactivate()
	{
		GameGUI.selectedeffect2.SetActive(false);
		// In chapters above 5, character tiles get their original colour back at once. Other tiles
		// are set to white, which Update turns back into originalColor on the next frame the tile
		// is not selected.
		if (GameGUI.globalChapter > 5)
		{
			if (mytag.IndexOf("character") > 0)
				GetComponent<Renderer>().material.color = originalColor;
			else
				GetComponent<Renderer>().material.color = Color.white;
		}
	}
}

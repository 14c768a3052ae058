// Each test starts as a new run of the player: the game's and the engine's statics back at their
// first values, no objects, the prefs in a file of the test's own, and the scenes registered.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Fresh : IDisposable
{
	readonly string prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".txt");

	protected Fresh() { Restart(); }

	// A new run of the player on this machine: only what the prefs file holds is left.
	protected void Restart()
	{
		ResetStatics(typeof(GameGUI).Assembly);
		ResetStatics(typeof(Host).Assembly);
		Host.Reset();
		PlayerPrefs.path = prefs;
		PlayerPrefs.Reload();
		Scenes.Register();
	}

	// The first values of every static field, taken before any test ran.
	static readonly Dictionary<FieldInfo, object> firstValues = new Dictionary<FieldInfo, object>();

	static void ResetStatics(Assembly assembly)
	{
		foreach (Type type in assembly.GetTypes())
		{
			if (type.IsGenericTypeDefinition) continue;
			foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				if (f.IsLiteral || f.IsInitOnly) continue;
				object first;
				if (!firstValues.TryGetValue(f, out first))
				{
					first = f.GetValue(null);
					firstValues[f] = first is Array array ? array.Clone() : first;
				}
				f.SetValue(null, Renewed(first));
			}
		}
	}

	// Arrays and collections come back as new copies of their first state.
	static object Renewed(object first)
	{
		if (first == null || first is string || first.GetType().IsValueType || first is UnityEngine.Object) return first;
		if (first is Array array) return array.Clone();
		return first.GetType().GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
			? Activator.CreateInstance(first.GetType(), true) : first;
	}

	// The game started as the player starts it: the main menu's Return, then the level's icon.
	protected static void OpenLevel(int level)
	{
		Host.LoadFirstScene("startGame");
		StepUntil("MainMenu");
		Keys.Press(KeyCode.Return);
		StepUntil("LevelsScene");
		PlayIcon(level);
	}

	// On the level select: the icon of this level, then the Tutorial's Play.
	protected static void PlayIcon(int level)
	{
		Scenes.LevelIcon(level);
		Host.Run(0.6f);
		Host.Click(GameObject.Find("PlayGameButton"));
		StepUntil("GameScene");
		Steps(1);
	}

	// Steps until a scene whose name starts so is open.
	protected static void StepUntil(string scene)
	{
		for (int i = 0; i < 500 && !Keys.Scene().StartsWith(scene); i++) Host.Step();
	}

	protected static void Steps(int count)
	{
		for (int i = 0; i < count; i++) Host.Step();
	}

	// A player's click; the game drops clicks that come within 100 ms of the last one.
	protected static void Click(GameObject tile)
	{
		System.Threading.Thread.Sleep(110);
		Host.Click(tile);
	}

	protected static List<GameObject> Tiles()
	{
		List<GameObject> tiles = new List<GameObject>();
		for (int i = 0; i < GameGUI.puzzletiles; i++)
			if (GameGUI.arrayTilesInPuzzle[i] != null && GameGUI.arrayTilesInPuzzle[i].activeSelf) tiles.Add(GameGUI.arrayTilesInPuzzle[i]);
		return tiles;
	}

	// Two open tiles of one kind, or null.
	protected static GameObject[] OpenPair()
	{
		List<GameObject> open = Tiles().FindAll(GameGUI.gameGui.isTileOpen2d);
		foreach (GameObject a in open)
			foreach (GameObject b in open)
				if (a != b && a.name == b.name) return new[] { a, b };
		return null;
	}

	protected static void ClearBoard()
	{
		for (GameObject[] pair = OpenPair(); pair != null; pair = OpenPair())
		{
			Click(pair[0]);
			Click(pair[1]);
		}
	}

	public void Dispose() { File.Delete(prefs); }
}

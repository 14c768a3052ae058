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

	protected Fresh()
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

	public void Dispose() { File.Delete(prefs); }
}

using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts with an empty scene, fresh saved progress in a file of its own, English, and the
/// console captured.
/// </summary>
public abstract class GameTest : IDisposable
{
	protected readonly StringWriter output = new StringWriter();
	readonly TextWriter console = Console.Out;

	protected GameTest()
	{
		foreach (GameObject go in Engine.objects.ToArray()) {
			UnityEngine.Object.Destroy(go);
		}
		PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "game-tests", "playerprefs.txt");
		PlayerPrefs.DeleteAll();
		Application.systemLanguage = SystemLanguage.English;
		Console.SetOut(output);
	}

	protected static void Frames(int count)
	{
		for (int i = 0; i < count; i++) {
			Engine.Frame();
		}
	}

	public void Dispose()
	{
		Console.SetOut(console);
	}
}

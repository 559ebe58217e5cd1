using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts with an empty scene, fresh saved progress in a file of its own, English, and the
/// console captured; the game is then started and played through the example's commands.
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
		Time.timeScale = 1;
		Console.SetOut(output);
	}

	protected static void Do(params string[] commands)
	{
		foreach (string command in commands) {
			Host.Do(command);
		}
	}

	protected static void EnterLevel(int number)
	{
		Host.Start(1024, 768);
		Do("click Play", "click PackIcon", "click " + number);
	}

	protected static GameObject Find(string name) => GameObject.Find(name);
	protected static string Text(string name) => Find(name).GetComponent<tk2dTextMesh>().shownText;
	protected static T Controller<T>() => Find("GameController").GetComponent<T>();
	protected static Android.InMemorySharedPreference Ads => Android.InMemorySharedPreference.getStaticInstance();

	public void Dispose()
	{
		Console.SetOut(console);
	}
}

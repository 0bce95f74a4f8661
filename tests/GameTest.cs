using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test loads one of the example's scenes from empty PlayerPrefs in a file of its own, and
// fails when a script printed an exception or a command named no object or method.
public abstract class GameTest : IDisposable
{
	protected readonly StringWriter output = new StringWriter();
	readonly TextWriter console = Console.Out;

	protected void Start(int scene, params (string key, int value)[] prefs)
	{
		PlayerPrefs.path = Path.GetTempFileName();
		foreach (var (key, value) in prefs) PlayerPrefs.SetInt(key, value);
		Console.SetOut(output);
		Scenes.Register();
		SceneManager.LoadScene(scene);
		Engine.Frame();
	}

	protected static void Run(params string[] commands)
	{
		foreach (var c in commands) Commands.Run(c);
	}

	protected static GameObject Find(string name) => Commands.Find(name);
	protected static bool Shown(string name) => Engine.objects.Any(g => g.name == name && g.activeInHierarchy);
	protected static int Pref(string key) => PlayerPrefs.GetInt(key);
	protected static string Label(string name) => Find(name).GetComponent<Text>().text;
	protected static bool Near(Vector3 a, Vector3 b) => (a - b).magnitude < 1e-3f;

	public void Dispose()
	{
		Console.SetOut(console);
		File.Delete(PlayerPrefs.path);
		Assert.DoesNotMatch("Exception|no active object|no method", output.ToString());
	}
}

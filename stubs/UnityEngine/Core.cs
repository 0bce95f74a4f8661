// Stand-in for Unity's Time, Input, PlayerPrefs, Application, AudioListener, Random, Gizmos,
// physics components (not simulated), Animator, UI Text and Button, and SceneManager.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
	}

	public enum KeyCode { None = 0, R = 114 }

	public static class Input
	{
		// The keys released in this frame; the example adds them.
		public static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode>();
		public static bool GetKeyUp(KeyCode key) => keysUp.Contains(key);
	}

	// Kept as "key=value" lines in a plain text file, so that they last from one run to the next.
	public static class PlayerPrefs
	{
		static string file = "PlayerPrefs.txt";
		static Dictionary<string, int> prefs;

		public static string path { get => file; set { file = value; prefs = null; } }

		static Dictionary<string, int> Prefs => prefs ??= File.Exists(file)
			? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
			: new Dictionary<string, int>();

		public static int GetInt(string key) => Prefs.TryGetValue(key, out var v) ? v : 0;
		public static bool HasKey(string key) => Prefs.ContainsKey(key);

		public static void SetInt(string key, int value)
		{
			Prefs[key] = value;
			// Each SetInt rewrites the whole file at once, whereas Unity writes PlayerPrefs to
			// disk only on PlayerPrefs.Save or when the application quits.
			File.WriteAllLines(file, Prefs.Select(p => p.Key + "=" + p.Value));
		}
	}

	public static class Application
	{
		public static event Action quitting;
		public static void Quit() => quitting?.Invoke();
		/// <summary>
		/// Prints the address instead of opening it.
		/// </summary>
		public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);
		public static int loadedLevel => Engine.scene;
		public static void LoadLevel(int index) => SceneManagement.SceneManager.LoadScene(index);
		public static void LoadLevel(string name) => SceneManagement.SceneManager.LoadScene(name);
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();
		public static int Range(int min, int max) => random.Next(min, max);
	}

	public static class Gizmos
	{
		public static Matrix4x4 matrix = Matrix4x4.identity;
		public static Color color = new Color(1, 1, 1, 1);

		/// <summary>
		/// Prints the cube instead of drawing it in the Scene view as Unity does.
		/// </summary>
		public static void DrawCube(Vector3 center, Vector3 size) =>
			Console.WriteLine("Gizmos.DrawCube centre " + matrix.MultiplyPoint(center) + " size " + size + " colour " + color);
	}

	public enum RigidbodyConstraints { None = 0, FreezeAll = 126 }

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public RigidbodyConstraints constraints;

		// Unit mass: the force changes the velocity at once.
		public void AddForce(Vector3 force) => velocity = velocity + force;
	}

	public class Collider : Component { }

	public class BoxCollider : Collider
	{
		public Vector3 size = new Vector3(1, 1, 1);
	}

	public struct ContactPoint
	{
		public Vector3 point;
	}

	public class Collision
	{
		public Collision(GameObject other, Vector3 point)
		{
			gameObject = other;
			contacts = new[] { new ContactPoint { point = point } };
		}

		public GameObject gameObject { get; }
		public Transform transform => gameObject.transform;
		public ContactPoint[] contacts { get; }
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		public void SetBool(string name, bool value) => bools[name] = value;
		public bool GetBool(string name) => bools.TryGetValue(name, out var v) && v;
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Button : Behaviour { }
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public int buildIndex;
	}

	// Loads at the end of the frame, replacing every object.
	public static class SceneManager
	{
		public static Scene GetActiveScene() => new Scene { buildIndex = Engine.scene };
		public static void LoadScene(int sceneBuildIndex) => Engine.loading = sceneBuildIndex;
		/// <summary>
		/// An unknown name gives index -1, which leaves no load pending, so nothing happens; Unity
		/// logs an error instead.
		/// </summary>
		public static void LoadScene(string sceneName) => LoadScene(Engine.scenes.FindIndex(s => s.name == sceneName));
	}
}

namespace UnityEngine.EventSystems { }
namespace UnityEngine.Advertisements { }

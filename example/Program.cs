// The start: plays the engine's part. It registers the scenes, loads the first, then reads
// commands from standard input, one a line, and runs a frame after each.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Commands
{
	public static void Main()
	{
		bool quit = false;
		Application.quitting += () => quit = true;
		// LoadScene only records the index, so Register must come first; the Frame after it builds
		// scene 0, "Jungle 1", and starts its active scripts.
		Scenes.Register();
		SceneManager.LoadScene(0);
		Engine.Frame();
		string line;
		// Ends at the end of input or once a script calls Application.Quit, whose quitting event
		// sets quit.
		while (!quit && (line = Console.ReadLine()) != null)
		{
			// A missing word, a bad number, an unknown key or an unknown object is printed, and
			// the next line is read.
			try { Run(line); }
			catch (Exception e) { Console.WriteLine(e.Message); }
		}
	}

	public static void Run(string line)
	{
		var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return;
		switch (w[0])
		{
			case "hit": Hit(Find(w[1]), Find(w[2]), float.Parse(w[3])); break;
			case "enter": Enter(Find(w[1]), Find(w[2])); break;
			// GetKeyUp sees the key only in this command's frame, which clears keysUp after
			// Update.
			case "key": Input.keysUp.Add(Enum.Parse<KeyCode>(w[1])); break;
			// These skip the closing Frame: Wait runs its own frames, and show leaves time as it
			// is.
			case "wait": Wait(float.Parse(w[1])); return;
			case "load": Load(string.Join(" ", w.Skip(1))); break;
			case "show": Show(); return;
			default:
				// Any other line reads "object method [argument]": the argument goes as a string,
				// and further words are dropped.
				if (!Find(w[0]).SendMessage(w[1], w.Length > 2 ? w[2] : null))
					Console.WriteLine("no method " + w[1] + " on " + w[0]);
				break;
		}
		Engine.Frame();
	}

	// The first active object of that name.
	public static GameObject Find(string name) =>
		Engine.objects.FirstOrDefault(g => g.activeInHierarchy && g.name == name) ?? throw new ArgumentException("no active object " + name);

	// The other object, moving at that speed, strikes the target, which stands.
	public static void Hit(GameObject target, GameObject other, float speed)
	{
		// If both stand at one spot, normalized gives zero and the striker moves along +z.
		// Example: target (0,0,0), other (0,0,-10), speed 30 give velocity (0,0,30) and contact
		// (0,0,-5).
		var direction = (target.transform.position - other.transform.position).normalized;
		other.GetComponent<Rigidbody>().velocity = (direction.magnitude > 0 ? direction : Vector3.forward) * speed;
		target.GetComponent<Rigidbody>().velocity = Vector3.zero;
		var point = (target.transform.position + other.transform.position) * 0.5f;
		target.SendMessage("OnCollisionEnter", new Collision(other, point));
		other.SendMessage("OnCollisionEnter", new Collision(target, point));
	}

	public static void Enter(GameObject a, GameObject b)
	{
		a.SendMessage("OnTriggerEnter", b.GetComponent<Collider>());
		b.SendMessage("OnTriggerEnter", a.GetComponent<Collider>());
	}

	// Frames of 0.02 s for that many seconds.
	public static void Wait(float seconds)
	{
		// Rounds half to even: 1 s gives 50 frames, and 0.01 s gives 0.5 and so 0 frames.
		for (int i = 0; i < Math.Round(seconds / 0.02f); i++) Engine.Frame();
	}

	static void Load(string scene)
	{
		// "load 1" and "load Arena" both give index 1.
		int index = int.TryParse(scene, out var i) ? i : Engine.scenes.FindIndex(s => s.name == scene);
		if (index < 0 || index >= Engine.scenes.Count) throw new ArgumentException("no scene " + scene);
		SceneManager.LoadScene(index);
	}

	static void Show()
	{
		var active = Engine.objects.Where(g => g.activeInHierarchy).ToList();
		Console.WriteLine("active: " + string.Join(", ", active.Select(g => g.name)));
		foreach (var t in active.Select(g => g.GetComponent<Text>()).Where(t => t != null))
			Console.WriteLine(t.gameObject.name + ": " + t.text);
		if (File.Exists(PlayerPrefs.path)) Console.WriteLine("PlayerPrefs: " + string.Join(" ", File.ReadAllLines(PlayerPrefs.path)));
	}
}

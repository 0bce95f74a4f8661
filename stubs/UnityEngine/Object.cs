// Stand-in for the Unity engine's object model and player loop (GameObject, Component, Behaviour,
// MonoBehaviour, Transform), run frame by frame as Unity runs scripts. Nothing is rendered.
// Engine is this stand-in's own, not Unity's: the example and the tests drive it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		static bool Alive(Object o) => (object)o != null && !o.destroyed;

		// A destroyed object compares equal to null, as in Unity.
		public static bool operator ==(Object a, Object b) =>
			(object)b == null ? !Alive(a) : (object)a == null ? !Alive(b) : ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object other) => ReferenceEquals(this, other);
		public override int GetHashCode() => base.GetHashCode();

		// Removes the object with its children at the end of the frame.
		public static void Destroy(Object obj)
		{
			if (obj is GameObject g) Engine.doomed.Add(g);
		}

		// Copies the object with its children and components; references to objects inside the
		// original point at their copies.
		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
		{
			var map = new Dictionary<Object, Object>();
			Engine.building++;
			var copy = Copy(original, map);
			foreach (var c in map.Values.OfType<Component>().Where(c => !(c is Transform)))
				for (var t = c.GetType(); t != typeof(Component); t = t.BaseType)
					foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						f.SetValue(c, Remap(f.GetValue(c), map));
			Engine.building--;
			copy.name = original.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Engine.Refresh(copy);
			return copy;
		}

		static GameObject Copy(GameObject original, Dictionary<Object, Object> map)
		{
			var g = new GameObject(original.name) { tag = original.tag };
			g.activeSelf = original.activeSelf;
			map[original] = g;
			map[original.transform] = g.transform;
			g.transform.localPosition = original.transform.localPosition;
			g.transform.localRotation = original.transform.localRotation;
			foreach (var c in original.components.Skip(1))
			{
				var k = (Component)c.MemberwiseClone();
				k.gameObject = g;
				if (k is Behaviour b) b.on = b.started = false;
				g.components.Add(k);
				map[c] = k;
			}
			foreach (var child in original.transform.children)
				Copy(child.gameObject, map).transform.SetParent(g.transform, false);
			return g;
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o) return map.TryGetValue(o, out var copy) ? copy : o;
			if (!(value is Object[] a)) return value;
			var b = (Object[])a.Clone();
			for (int i = 0; i < b.Length; i++) b[i] = (Object)Remap(a[i], map);
			return b;
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		internal readonly List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public Transform transform => (Transform)components[0];
		public bool activeSelf { get; internal set; } = true;
		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			activeSelf = value;
			Engine.Refresh(this);
		}

		public bool CompareTag(string tag) => this.tag == tag;
		public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T { gameObject = this };
			components.Add(c);
			Engine.Refresh(this);
			return c;
		}

		// Calls the method of that name on each script of the object, with the value where it
		// takes one; says whether any script has it.
		public bool SendMessage(string methodName, object value = null)
		{
			bool found = false;
			foreach (var m in components.OfType<MonoBehaviour>().ToList())
				found |= Engine.Call(m, methodName, value);
			return found;
		}

		public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
		public static GameObject[] FindGameObjectsWithTag(string tag) =>
			Engine.objects.Where(g => g.activeInHierarchy && g.tag == tag).ToArray();
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;
		internal bool on, started;

		public bool enabled
		{
			get => isEnabled;
			set { isEnabled = value; Engine.Refresh(gameObject); }
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public static void print(object message) => Console.WriteLine(message);

		// Calls the method by name after that much scaled time, unless the object is destroyed first.
		public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Time.time + time));
	}

	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();

		public Transform parent { get; private set; }
		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		public Transform root => parent == null ? this : parent.root;
		public Transform GetChild(int index) => children[index];

		public Vector3 position
		{
			get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
			set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
		}

		public Quaternion rotation
		{
			get => parent == null ? localRotation : parent.rotation * localRotation;
			set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
		}

		public Vector3 forward => rotation * Vector3.forward;
		public Matrix4x4 localToWorldMatrix => new Matrix4x4(position, rotation);

		public void SetParent(Transform parent, bool worldPositionStays)
		{
			var (p, r) = (position, rotation);
			this.parent?.children.Remove(this);
			this.parent = parent;
			parent?.children.Add(this);
			if (worldPositionStays) { position = p; rotation = r; }
		}

		// Turns about the local axes.
		public void Rotate(Vector3 eulers) => localRotation = localRotation * Quaternion.Euler(eulers.x, eulers.y, eulers.z);
		public void LookAt(Transform target) => rotation = Quaternion.LookRotation(target.position - position);
	}

	public static class Engine
	{
		public static readonly List<GameObject> objects = new List<GameObject>();
		// The scenes in build order, each built in code.
		public static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
		internal static readonly List<(MonoBehaviour target, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();
		internal static readonly List<GameObject> doomed = new List<GameObject>();
		internal static int building, loading = -1, scene;
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		// One frame of 0.02 s, scaled: Start where due, Update, due invokes, then removals and a
		// pending scene load, after which the new scene's scripts start.
		public static void Frame()
		{
			Time.deltaTime = 0.02f * Time.timeScale;
			Time.time += Time.deltaTime;
			StartAll();
			foreach (var b in Scripts().ToList())
				if (b.on && b.started) Call(b, "Update");
			foreach (var i in invokes.Where(i => i.time <= Time.time).OrderBy(i => i.time).ToList())
			{
				invokes.Remove(i);
				if (!i.target.destroyed) Call(i.target, i.method);
			}
			Input.keysUp.Clear();
			foreach (var g in doomed.ToList()) Kill(g);
			doomed.Clear();
			if (loading < 0) return;
			foreach (var g in objects.ToList()) Kill(g);
			invokes.Clear();
			scene = loading;
			loading = -1;
			building++;
			scenes[scene].build();
			building--;
			foreach (var g in objects.Where(g => g.transform.parent == null).ToList()) Refresh(g);
			StartAll();
		}

		static IEnumerable<MonoBehaviour> Scripts() => objects.SelectMany(g => g.components).OfType<MonoBehaviour>();

		static void StartAll()
		{
			List<MonoBehaviour> due;
			while ((due = Scripts().Where(b => b.on && !b.started).ToList()).Count > 0)
				foreach (var b in due.Where(b => b.on && !b.started))
				{
					b.started = true;
					Call(b, "Start");
				}
		}

		// Calls OnEnable or OnDisable on each behaviour of the object and its children whose
		// state changed.
		internal static void Refresh(GameObject g)
		{
			foreach (var b in g.components.OfType<Behaviour>().ToList())
			{
				bool on = b.enabled && g.activeInHierarchy && !b.destroyed && building == 0;
				if (on == b.on) continue;
				b.on = on;
				Call(b, on ? "OnEnable" : "OnDisable");
			}
			foreach (var c in g.transform.children.ToList()) Refresh(c.gameObject);
		}

		static void Kill(GameObject g)
		{
			if (g.destroyed) return;
			foreach (var c in g.transform.children.ToList()) Kill(c.gameObject);
			g.destroyed = true;
			foreach (var c in g.components) c.destroyed = true;
			Refresh(g);
			g.transform.SetParent(null, false);
			objects.Remove(g);
		}

		// An exception in a script is printed and the frame goes on, as Unity logs it.
		internal static bool Call(object target, string method, object arg = null)
		{
			var type = target.GetType();
			if (!methods.TryGetValue((type, method), out var m))
				methods[(type, method)] = m = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).FirstOrDefault(x => x.Name == method);
			if (m == null) return false;
			try { m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { arg }); }
			catch (TargetInvocationException e) { Console.WriteLine(type.Name + "." + method + ": " + e.InnerException.GetType().Name + ": " + e.InnerException.Message); }
			return true;
		}
	}
}

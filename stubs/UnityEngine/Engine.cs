// A stand-in for Unity, not Unity: the host's side of the engine. It loads the scenes that the host
// registers, runs frames of a fixed step and sends the scripts their messages by name, as Unity does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const float step = 1 / 30f;
		public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static List<GameObject> objects = new List<GameObject>();
		internal static float time;
		public static bool quit;
		internal static int frame;
		internal static string loading;
		internal static HashSet<GameObject> kept = new HashSet<GameObject>();
		internal static HashSet<GameObject> destroying = new HashSet<GameObject>();
		internal const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		static List<Routine> routines = new List<Routine>();
		static HashSet<(BoxCollider2D, BoxCollider2D)> touching = new HashSet<(BoxCollider2D, BoxCollider2D)>();
		static GameObject pressed;
		static bool pressing, down;

		internal class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public int frame;
			public float until;
			public bool endOfFrame;
		}

		// A clean engine: no objects, no scenes loaded, nothing stored read yet.
		public static void Reset()
		{
			objects.Clear();
			kept.Clear();
			destroying.Clear();
			routines.Clear();
			touching.Clear();
			time = 0;
			frame = 0;
			quit = false;
			loading = null;
			pressed = null;
			Input.key = null;
			AudioListener.volume = 1;
			TouchScreenKeyboard.open = null;
			PlayerPrefs.values = null;
		}

		public static IEnumerable<GameObject> Active() { return objects.Where(g => g.activeInHierarchy); }

		// Mouse press and release on an object: it gets OnMouseDown when it has an enabled collider,
		// then OnMouseDrag each frame and OnMouseUp, as the object pressed.
		public static void Press(GameObject g)
		{
			Collider2D c = g.GetComponent<Collider2D>();
			pressed = g.activeInHierarchy && c != null && c.enabled ? g : null;
			pressing = down = true;
		}

		public static void Release() { pressing = false; }

		public static void Frame()
		{
			frame++;
			time += step;
			foreach (MonoBehaviour b in Scripts())
				if (b.enabled && !b.started && b.gameObject.activeInHierarchy)
				{
					b.started = true;
					Call(b, "Start");
				}
			Triggers();
			if (pressed)
			{
				Send(pressed, down ? "OnMouseDown" : pressing ? "OnMouseDrag" : "OnMouseUp");
				if (!down && !pressing) pressed = null;
			}
			down = false;
			foreach (MonoBehaviour b in Scripts())
				if (b.enabled && b.started && b.gameObject.activeInHierarchy) Call(b, "Update");
			ResumeDue(false);
			ResumeDue(true);
			foreach (GameObject g in destroying) Remove(g);
			destroying.Clear();
			Input.key = null;
			if (loading != null) Load();
		}

		static List<MonoBehaviour> Scripts() { return Active().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList(); }

		// Every root object not kept by DontDestroyOnLoad goes; the scene is built and told it was loaded.
		static void Load()
		{
			string name = loading;
			loading = null;
			foreach (GameObject g in objects.Where(g => g.transform.parent == null && !kept.Contains(g)).ToList()) Remove(g);
			scenes[name]();
			Application.loadedLevelName = name;
			Console.WriteLine("Scene " + name);
			foreach (GameObject g in objects.ToList()) Wake(g);
			foreach (GameObject g in Active().ToList()) Send(g, "OnLevelWasLoaded");
		}

		static void Remove(GameObject g)
		{
			foreach (Transform t in g.transform.children.ToList()) Remove(t.gameObject);
			g.transform.parent = null;
			g.destroyed = true;
			objects.Remove(g);
			kept.Remove(g);
		}

		// Awake, once, for the scripts of an object when it is first active.
		internal static void Wake(GameObject g)
		{
			if (!g.activeInHierarchy) return;
			foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList())
				if (!b.awoken)
				{
					b.awoken = true;
					Call(b, "Awake");
				}
			foreach (Transform t in g.transform.children.ToList()) Wake(t.gameObject);
		}

		// OnTriggerEnter2D to both when two enabled boxes on active objects begin to overlap.
		static void Triggers()
		{
			List<BoxCollider2D> boxes = Active().Select(g => g.GetComponent<BoxCollider2D>()).Where(c => c != null && c.enabled).ToList();
			HashSet<(BoxCollider2D, BoxCollider2D)> now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
			for (int i = 0; i < boxes.Count; i++)
				for (int j = i + 1; j < boxes.Count; j++)
				{
					BoxCollider2D a = boxes[i], b = boxes[j];
					Vector3 pa = a.transform.position, pb = b.transform.position;
					if (Math.Abs(pa.x - pb.x) >= (a.size.x + b.size.x) / 2 || Math.Abs(pa.y - pb.y) >= (a.size.y + b.size.y) / 2) continue;
					now.Add((a, b));
					if (touching.Contains((a, b))) continue;
					Send(a.gameObject, "OnTriggerEnter2D", b);
					Send(b.gameObject, "OnTriggerEnter2D", a);
				}
			touching = now;
		}

		// Sends a message to every script of the object that has a method of that name, private or public.
		internal static bool Send(GameObject g, string message, params object[] args)
		{
			bool found = false;
			foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList())
				found |= Call(b, message, args);
			return found;
		}

		internal static bool Call(MonoBehaviour b, string message, params object[] args)
		{
			MethodInfo m = b.GetType().GetMethod(message, Any);
			if (m == null) return false;
			try
			{
				if (m.Invoke(b, m.GetParameters().Length == 0 ? null : args) is IEnumerator e) b.StartCoroutine(e);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError(e.InnerException);
			}
			return true;
		}

		internal static void Resume(Routine r)
		{
			if (!r.body.MoveNext()) return;
			object wait = r.body.Current;
			r.frame = frame;
			r.until = time + (wait is WaitForSeconds w ? w.seconds : 0);
			r.endOfFrame = wait is WaitForEndOfFrame;
			routines.Add(r);
		}

		// A coroutine goes with its object when that is destroyed or switched off.
		static void ResumeDue(bool endOfFrame)
		{
			List<Routine> due = routines.Where(r => r.endOfFrame == endOfFrame && (endOfFrame || r.frame < frame && r.until <= time + 0.001f)).ToList();
			routines.RemoveAll(due.Contains);
			foreach (Routine r in due)
				if (r.owner && r.owner.gameObject.activeInHierarchy) Resume(r);
		}
	}
}

// A stand-in for Unity, not Unity: the objects, components and scripts of a scene, as the game's scripts use them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		public static implicit operator bool(Object o) { return o != null && !o.destroyed; }

		// Takes effect at the end of the frame, with the children; a texture has nothing to free here.
		public static void Destroy(Object o) { if (o is GameObject g) Engine.destroying.Add(g); }
		public static void DontDestroyOnLoad(Object o) { Engine.kept.Add((GameObject)o); }
		public static Object FindObjectOfType(Type type)
		{
			return Engine.Active().SelectMany(g => g.components).FirstOrDefault(type.IsInstanceOfType);
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public bool activeSelf = true;
		public Transform transform;
		internal List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		/// <summary>
		/// Unity also sends OnEnable and OnDisable here, but this stub only wakes the object on
		/// activation.
		/// </summary>
		public void SetActive(bool value)
		{
			activeSelf = value;
			if (value) Engine.Wake(this);
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

		/// <summary>
		/// Unity runs Awake at once when a script is added to an active object, but this stub waits
		/// for a scene load or SetActive(true).
		/// </summary>
		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		// Active objects only.
		public static GameObject Find(string name) { return Engine.Active().FirstOrDefault(g => g.name == name); }
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

		public void SendMessageUpwards(string methodName, object value)
		{
			bool received = false;
			for (Transform t = transform; t != null; t = t.parent)
				received |= Engine.Send(t.gameObject, methodName, value);
			if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		// Runs at once up to its first yield, as Unity does.
		public void StartCoroutine(IEnumerator routine) { Engine.Resume(new Engine.Routine { owner = this, body = routine }); }

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			if (GetType().GetMethod(methodName, Engine.Any) == null)
				Debug.LogError("Trying to Invoke method: " + GetType().Name + "." + methodName + " couldn't be called.");
			else
				StartCoroutine(Repeat(methodName, time, repeatRate));
		}

		IEnumerator Repeat(string methodName, float time, float repeatRate)
		{
			yield return new WaitForSeconds(time);
			while (true)
			{
				Engine.Call(this, methodName);
				yield return new WaitForSeconds(repeatRate);
			}
		}
	}

	public class Transform : Component
	{
		public Vector3 localPosition;
		public Vector3 eulerAngles;
		Transform parentTransform;
		internal List<Transform> children = new List<Transform>();

		public Transform parent
		{
			get { return parentTransform; }
			// Unity keeps the world position when the parent is set, but this stub keeps
			// localPosition instead.
			set
			{
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
			}
		}

		public Vector3 position
		{
			// This stub ignores the parents' rotation and scale, which Unity applies.
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		public Transform GetChild(int index) { return children[index]; }
		public void Rotate(Vector3 eulers) { eulerAngles = eulerAngles + eulers; }
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class WaitForEndOfFrame
	{
	}
}

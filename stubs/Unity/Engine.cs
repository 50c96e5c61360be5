// Stand-in for the Unity engine's object model and player loop (UnityEngine.Object, GameObject, Component,
// Behaviour, MonoBehaviour, Transform) and Engine.Frame, the host's call that runs one frame.
// Only the members that the game's scripts call; no rendering, physics or scenes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		private string objectName;
		public virtual string name { get { return objectName; } set { objectName = value; } }
		internal bool destroyed;

		public static void Destroy(Object obj)
		{
			if (obj is Component c) { c.gameObject.components.Remove(c); c.destroyed = true; return; }
			GameObject go = (GameObject)obj;
			go.transform.SetParent(null);
			// Unlike Unity, which destroys an object only after the current update and calls
			// OnDestroy, this stub removes the object and its subtree at once.
			foreach (GameObject each in Engine.Tree(go)) { each.destroyed = true; Engine.objects.Remove(each); }
		}

		// A deep copy: the object, its children and their components, as Unity's Instantiate makes.
		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)(Object)Engine.Copy((GameObject)(Object)original, null);
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		public string tag = "Untagged";
		public readonly Transform transform;
		public bool activeSelf { get; private set; } = true;
		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			Engine.objects.Add(this);
		}

		/// <summary>
		/// Unlike Unity, this stub only sets the flag: no Awake, OnEnable or OnDisable runs, so a
		/// component added while its object was inactive is never awakened.
		/// </summary>
		public void SetActive(bool value) { activeSelf = value; }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			if (activeInHierarchy) Engine.Awaken(c);
			return c;
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

		/// <summary>
		/// Matches the exact name only; Unity's GameObject.Find also accepts a path with slashes.
		/// </summary>
		public static GameObject Find(string name) { return Engine.objects.FirstOrDefault(go => go.name == name && go.activeInHierarchy); }

		public static GameObject FindWithTag(string tag) { return Engine.objects.FirstOrDefault(go => go.tag == tag && go.activeInHierarchy); }
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		internal virtual Component Copy() { return (Component)MemberwiseClone(); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		internal override Component Copy()
		{
			MonoBehaviour copy = (MonoBehaviour)base.Copy();
			copy.started = false;
			return copy;
		}

		// Runs the coroutine through: a WWW that it yields has already finished.
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			while (routine.MoveNext()) { }
			return new Coroutine();
		}
	}

	public class Coroutine { }

	public class Transform : Component, IEnumerable
	{
		private Transform parentTransform;
		private readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		/// <summary>
		/// These two are separate fields in this stub, while in Unity setting one changes the
		/// other.
		/// </summary>
		public Quaternion rotation;
		public Quaternion localRotation;
		public Vector3 localScale = Vector3.one;

		public Transform parent { get { return parentTransform; } set { SetParent(value); } }

		public Vector3 position
		{
			// Adds the parents' positions only and ignores their rotation and scale, unlike Unity.
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		public void SetParent(Transform newParent)
		{
			parentTransform?.children.Remove(this);
			parentTransform = newParent;
			newParent?.children.Add(this);
		}

		public Transform Find(string path)
		{
			Transform found = this;
			foreach (string part in path.Split('/'))
			{
				found = found.children.FirstOrDefault(child => child.name == part);
				if (found == null) return null;
			}
			return found;
		}

		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
	}

	// The player loop, run by the host: Unity calls Awake/OnEnable/Start/Update by name.
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();

		public static void Frame(float deltaTime = 0.02f)
		{
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			foreach (GameObject go in objects.ToList())
			{
				foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
				{
					if (mb.destroyed || !mb.enabled || !go.activeInHierarchy) continue;
					if (!mb.started) { mb.started = true; Call(mb, "Start"); }
					Call(mb, "Update");
				}
			}
			DG.Tweening.Tweener.EndAll();
		}

		internal static void Awaken(Component c)
		{
			Call(c, "Awake");
			Call(c, "OnEnable");
		}

		private static void Call(Component c, string method)
		{
			c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)?.Invoke(c, null);
		}

		internal static IEnumerable<GameObject> Tree(GameObject go)
		{
			yield return go;
			foreach (Transform child in go.transform)
				foreach (GameObject each in Tree(child.gameObject)) yield return each;
		}

		internal static GameObject Copy(GameObject source, Transform parent)
		{
			GameObject copy = new GameObject(source.name) { tag = source.tag };
			copy.SetActive(source.activeSelf);
			copy.transform.SetParent(parent);
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components.Skip(1))
			{
				Component each = c.Copy();
				each.gameObject = copy;
				copy.components.Add(each);
			}
			foreach (Transform child in source.transform) Copy(child.gameObject, copy.transform);
			if (copy.activeInHierarchy)
				foreach (Component c in copy.components.Skip(1).ToList()) Awaken(c);
			return copy;
		}
	}
}

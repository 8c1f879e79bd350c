// Stand-in for the Unity engine: objects, components and behaviours.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Objects live only in memory: a GameObject registers with Player when built, AddComponent
	/// hands components to Player to awaken, and Destroy only queues removal.
	/// </summary>
	public class Object
	{
		static int nextInstanceID;
		readonly int instanceID = ++nextInstanceID;
		internal bool destroyed;
		string objectName;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		public int GetInstanceID() { return instanceID; }

		public static void Destroy(Object obj) { if (obj) Player.QueueDestroy(obj); }

		public static void DontDestroyOnLoad(Object obj)
		{
			if (obj is GameObject go) go.keepOnLoad = true;
			else if (obj is Component c) c.gameObject.keepOnLoad = true;
		}

		public static implicit operator bool(Object obj) { return !ReferenceEquals(obj, null) && !obj.destroyed; }

		// A destroyed object equals null, as in Unity.
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = !a, bNull = !b;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public override string ToString() { return name; }
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public GUITexture guiTexture { get { return gameObject.guiTexture; } }
		public Component GetComponent(string type) { return gameObject.GetComponent(type); }
		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// A plain field here, so setting it calls no OnEnable or OnDisable as Unity's property
		/// would.
		/// </summary>
		public bool enabled = true;
	}

	public class YieldInstruction { }
	public class Coroutine : YieldInstruction { }
	public class WaitForEndOfFrame : YieldInstruction { }
	public class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		/// <summary>
		/// The returned Coroutine is not tied to the routine, so yielding it waits one frame here,
		/// while Unity waits until the routine ends.
		/// </summary>
		public Coroutine StartCoroutine(IEnumerator routine) { Player.StartCoroutine(this, routine); return new Coroutine(); }
		public Coroutine StartCoroutine_Auto(IEnumerator routine) { return StartCoroutine(routine); }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool keepOnLoad;
		public string tag = "Untagged";
		public int layer;
		public bool active = true;
		public Transform transform { get; private set; }

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			Player.Register(this);
		}

		public GameObject gameObject { get { return this; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Light light { get { return GetComponent<Light>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			Player.Added(c);
			return c;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component GetComponent(Type type) { return components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c)); }
		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public Component GetComponent(string type)
		{
			return components.FirstOrDefault(c => !c.destroyed && c.GetType().Name == type);
		}

		public void SendMessage(string methodName, object value = null)
		{
			foreach (Component c in components.ToArray())
			{
				// Only public methods are found and a missing receiver is skipped silently;
				// Unity's SendMessage also reaches private methods and by default logs an error.
				var method = c.GetType().GetMethod(methodName);
				if (method == null) continue;
				try
				{
					object result = method.Invoke(c, method.GetParameters().Length == 0 ? null : new[] { value });
					if (result is IEnumerator routine && c is MonoBehaviour mb) mb.StartCoroutine(routine);
				}
				catch (System.Reflection.TargetInvocationException e) { Player.Output("[error] " + c.GetType().Name + "." + methodName + ": " + e.InnerException); }
			}
		}

		// A name with "/" is a path: the first part anywhere, then its children by name.
		public static GameObject Find(string name)
		{
			string[] parts = name.Trim('/').Split('/');
			foreach (GameObject go in Player.Live())
			{
				if (go.name != parts[0]) continue;
				Transform t = go.transform;
				for (int i = 1; t != null && i < parts.Length; i++)
					t = t.children.FirstOrDefault(ch => ch.gameObject.name == parts[i] && ch.gameObject.active && !ch.destroyed);
				if (t != null) return t.gameObject;
			}
			return null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag) { return Player.Live().Where(g => g.tag == tag).ToArray(); }
	}

	public class Transform : Component, IEnumerable
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
			}
		}

		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
	}
}

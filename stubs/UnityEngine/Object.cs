// A plain stand-in for the game engine's objects, components and messages, written from the
// game's calls: not the engine itself (see README.md).
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

#pragma warning disable CS0660, CS0661 // == compares with destroyed objects; Equals stays by reference

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	public class Object
	{
		public string name;
		internal bool destroyed;

		/// <summary>A destroyed object equals null, as in the engine.</summary>
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed;
			bool bNull = (object)b == null || b.destroyed;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }

		/// <summary>
		/// A copy of the GameObject (or a component's GameObject) and its children, in the scene;
		/// scripts are new instances with the original's public and [SerializeField] fields, and
		/// references to the original's parts point at the copy's.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>();
			var copies = new List<GameObject>();
			GameObject copy = Copy(source, map, copies);
			foreach (KeyValuePair<Object, Object> pair in map)
			{
				if (pair.Key is MonoBehaviour) CopyFields(pair.Key, pair.Value, map);
			}
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (GameObject g in copies)
			{
				g.inScene = true;
				Host.objects.Add(g);
			}
			foreach (GameObject g in copies)
			{
				if (g.active) g.WakeAll();
			}
			return map[original];
		}

		static GameObject Copy(GameObject source, Dictionary<Object, Object> map, List<GameObject> copies)
		{
			// The copy keeps the source's name unchanged, while Unity appends "(Clone)" to the
			// name of the root copy.
			var copy = new GameObject(source.name, false);
			copy.tag = source.tag;
			copy.activeSelf = source.activeSelf;
			copies.Add(copy);
			map[source] = copy;
			copy.transform.position = source.transform.position;
			copy.transform.rotation = source.transform.rotation;
			copy.transform.localScale = source.transform.localScale;
			map[source.transform] = copy.transform;
			foreach (Component c in source.components)
			{
				if (c is Transform) continue;
				Component n = c is MonoBehaviour ? (Component)Activator.CreateInstance(c.GetType()) : c.Clone();
				n.gameObject = copy;
				copy.components.Add(n);
				map[c] = n;
			}
			foreach (Transform child in source.transform.children)
			{
				Copy(child.gameObject, map, copies).transform.parent = copy.transform;
			}
			return copy;
		}

		static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
					f.SetValue(to, Remap(f.GetValue(from), map));
				}
			}
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			Object o = value as Object;
			if ((object)o != null && map.ContainsKey(o)) return map[o];
			Array array = value as Array;
			// A List or a nested serializable object is handed back as is, so the copy shares it
			// with the original, whereas Unity's serializer gives the copy its own instance.
			if (array == null) return value;
			Array copy = (Array)array.Clone();
			if (copy.Rank == 1)
			{
				for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
			}
			return copy;
		}

		public static void Destroy(Object obj) { Destroy(obj, 0); }

		/// <summary>Takes effect at the end of the frame in which t seconds have passed.</summary>
		public static void Destroy(Object obj, float t)
		{
			if (obj == null) return;
			Host.destroys.Add(new KeyValuePair<Object, float>(obj, Host.elapsed + t));
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			var found = new List<Object>();
			foreach (GameObject g in Host.objects)
			{
				if (!g.active) continue;
				foreach (Component c in g.components)
				{
					if (type.IsInstanceOfType(c)) found.Add(c);
				}
			}
			return found.ToArray();
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool inScene;
		internal bool activeSelf = true;
		public string tag = "Untagged";
		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }

		/// <summary>A new object is in the scene.</summary>
		public GameObject(string name) : this(name, true) { }

		internal GameObject(string name, bool inScene)
		{
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			this.inScene = inScene;
			if (inScene) Host.objects.Add(this);
		}

		/// <summary>Setting it sends OnEnable or OnDisable to this object's scripts (Awake first if due).</summary>
		public bool active
		{
			get { return activeSelf; }
			set
			{
				if (activeSelf == value) return;
				activeSelf = value;
				// Only this object's own scripts are woken or refreshed: its children keep their
				// state, unlike Unity, where deactivating a parent also disables its children's
				// scripts.
				WakeAll();
			}
		}

		internal void WakeAll()
		{
			foreach (Component c in components.ToArray())
			{
				Behaviour b = c as Behaviour;
				if (b != null) Wake(b);
			}
		}

		internal void Wake(Behaviour b)
		{
			if (inScene && activeSelf && !b.awoken && !b.destroyed)
			{
				b.awoken = true;
				b.Send("Awake");
			}
			Refresh(b);
		}

		/// <summary>Sends OnEnable or OnDisable where the script's live state changes.</summary>
		internal void Refresh(Behaviour b)
		{
			bool live = inScene && activeSelf && b.awoken && b.enabled && !b.destroyed;
			if (live == b.live) return;
			b.live = live;
			b.Send(live ? "OnEnable" : "OnDisable");
		}

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T();
			c.gameObject = this;
			components.Add(c);
			Behaviour b = c as Behaviour;
			if (b != null) Wake(b);
			return c;
		}

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

		public Component GetComponent(Type type)
		{
			return components.Find(c => type.IsInstanceOfType(c) && !c.destroyed);
		}

		public Component GetComponent(string type)
		{
			return components.Find(c => c.GetType().Name == type && !c.destroyed);
		}

		public T GetComponentInChildren<T>() where T : Component
		{
			T found = GetComponent<T>();
			foreach (Transform child in transform.children)
			{
				if (found != null) break;
				found = child.gameObject.GetComponentInChildren<T>();
			}
			return found;
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
		public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }

		public void SendMessage(string methodName) { Broadcast(methodName, null); }
		public void SendMessage(string methodName, object value) { Broadcast(methodName, new[] { value }); }

		/// <summary>Calls the method of that name, private ones too, on every script of the object.</summary>
		internal void Broadcast(string methodName, object[] args)
		{
			foreach (Component c in components.ToArray())
			{
				MonoBehaviour m = c as MonoBehaviour;
				if (m != null && !m.destroyed) m.Send(methodName, args);
			}
		}

		public static GameObject Find(string name)
		{
			// The name is matched whole, so a "/" is not followed as a path through the hierarchy,
			// as Unity does.
			return Host.objects.Find(g => g.activeSelf && g.name == name);
		}

		public static GameObject FindWithTag(string tag)
		{
			// A tag that was never defined just gives null here, unlike Unity, which throws.
			return Host.objects.Find(g => g.activeSelf && g.tag == tag);
		}

		public static GameObject FindGameObjectWithTag(string tag) { return FindWithTag(tag); }
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }

		public string tag
		{
			get { return gameObject.tag; }
			set { gameObject.tag = value; }
		}

		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
		public Component GetComponent(string type) { return gameObject.GetComponent(type); }
		public T GetComponentInChildren<T>() where T : Component { return gameObject.GetComponentInChildren<T>(); }

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }
		public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }

		public void SendMessage(string methodName) { gameObject.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { gameObject.SendMessage(methodName, value); }

		/// <summary>The copy that Instantiate puts on the new object.</summary>
		internal virtual Component Clone() { return (Component)MemberwiseClone(); }
	}

	public class Behaviour : Component
	{
		bool enabledSelf = true;
		internal bool awoken, live, started;

		/// <summary>Changing it sends OnEnable or OnDisable.</summary>
		public bool enabled
		{
			get { return enabledSelf; }
			set
			{
				if (enabledSelf == value) return;
				enabledSelf = value;
				if (gameObject != null) gameObject.Refresh(this);
			}
		}

		internal override Component Clone()
		{
			var b = (Behaviour)base.Clone();
			b.awoken = b.live = b.started = false;
			return b;
		}

		internal virtual void Send(string methodName, object[] args = null) { }
	}

	public class MonoBehaviour : Behaviour
	{
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		public static void print(object message) { Debug.Log(message); }

		internal override void Send(string methodName, object[] args = null)
		{
			int count = args == null ? 0 : args.Length;
			MethodInfo m = FindMethod(GetType(), methodName, count);
			// A missing method is skipped silently, while Unity's default SendMessage logs an
			// error when nothing receives it.
			if (m != null) Invoke(m, args);
		}

		/// <summary>An animation event: the parameter that matches the method's is passed.</summary>
		internal void SendEvent(AnimationEvent e)
		{
			MethodInfo m = FindMethod(GetType(), e.functionName, 0) ?? FindMethod(GetType(), e.functionName, 1);
			if (m == null) return;
			ParameterInfo[] p = m.GetParameters();
			if (p.Length == 0) { Invoke(m, null); return; }
			Type t = p[0].ParameterType;
			object value = t == typeof(int) ? e.intParameter : t == typeof(float) ? e.floatParameter : t == typeof(string) ? e.stringParameter : (object)e;
			Invoke(m, new[] { value });
		}

		void Invoke(MethodInfo m, object[] args)
		{
			try
			{
				m.Invoke(this, args);
			}
			catch (TargetInvocationException e)
			{
				// The script's own exception propagates to the caller and stops the frame, whereas
				// Unity logs an exception thrown in a message and carries on.
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
		}

		static MethodInfo FindMethod(Type type, string name, int parameters)
		{
			string key = type.FullName + "." + name + "/" + parameters;
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) return found;
			for (Type t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name == name && m.GetParameters().Length == parameters) found = m;
				}
			}
			methods[key] = found;
			return found;
		}
	}

	public class Transform : Component
	{
		Vector3 worldPosition;
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		/// <summary>
		/// Setting a parent's rotation neither turns nor moves its children here, unlike Unity.
		/// </summary>
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);

		/// <summary>World position; moving a parent moves its children.</summary>
		public Vector3 position
		{
			get { return worldPosition; }
			set
			{
				Vector3 delta = value - worldPosition;
				worldPosition = value;
				foreach (Transform child in children) child.position += delta;
			}
		}

		public Quaternion localRotation
		{
			get { return rotation; }
			set { rotation = value; }
		}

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

		/// <summary>Moves in local space: the rotation applies.</summary>
		public void Translate(Vector3 translation) { position += rotation * translation; }
		public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }
		public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }
		public void LookAt(Vector3 worldPosition) { rotation = Quaternion.LookRotation(worldPosition - position); }
		public Transform FindChild(string name) { return children.Find(c => c.gameObject.name == name); }
	}
}

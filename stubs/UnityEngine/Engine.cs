// A plain stand-in for the game engine's loop, input, level loading, logs and editor drawing,
// written from the game's calls: not the engine itself (see README.md). Host is its host side,
// for the example, the tests and anyone trying the game.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class Screen
	{
		public static bool showCursor = true;
		public static int width { get { return 800; } }
		public static int height { get { return 600; } }
	}

	public static class RenderSettings
	{
		public static Color ambientLight;
	}

	public enum KeyCode { None, Q, R }

	public static class Input
	{
		static readonly HashSet<string> keysUp = new HashSet<string>();
		static readonly HashSet<int> mouseButtonsUp = new HashSet<int>();
		static readonly HashSet<KeyCode> keysHeld = new HashSet<KeyCode>();
		static readonly HashSet<string> buttonsHeld = new HashSet<string>();

		/// <summary>In screen pixels; the host sets it.</summary>
		public static Vector3 mousePosition;

		public static bool GetKeyUp(string name) { return keysUp.Contains(name); }
		public static bool GetMouseButtonUp(int button) { return mouseButtonsUp.Contains(button); }
		public static bool GetKey(KeyCode key) { return keysHeld.Contains(key); }
		public static bool GetButton(string buttonName) { return buttonsHeld.Contains(buttonName); }

		/// <summary>Host side: released during the next frame only.</summary>
		public static void ReleaseKey(string name) { keysUp.Add(name); }
		public static void ReleaseMouseButton(int button) { mouseButtonsUp.Add(button); }

		/// <summary>Host side: held until let go.</summary>
		public static void Hold(KeyCode key) { keysHeld.Add(key); }
		public static void HoldButton(string buttonName) { buttonsHeld.Add(buttonName); }
		public static void LetGo(KeyCode key) { keysHeld.Remove(key); }
		public static void LetGo(string buttonName) { buttonsHeld.Remove(buttonName); }

		internal static bool anyMouseButtonUp { get { return mouseButtonsUp.Count > 0; } }

		internal static void EndFrame()
		{
			keysUp.Clear();
			mouseButtonsUp.Clear();
		}

		internal static void Clear()
		{
			EndFrame();
			keysHeld.Clear();
			buttonsHeld.Clear();
			mousePosition = Vector3.zero;
		}
	}

	public class Event
	{
		public static Event current { get; internal set; }
		public bool isMouse;
		public Vector2 delta;
	}

	public static class Application
	{
		static readonly List<string> levels = new List<string>();
		public static string loadedLevelName { get; internal set; } = "";
		public static int loadedLevel { get; internal set; }

		/// <summary>The scene is cleared at the end of the frame, then the host's loader runs.</summary>
		public static void LoadLevel(string name)
		{
			if (!levels.Contains(name)) levels.Add(name);
			Host.Load(name, levels.IndexOf(name));
		}

		public static void LoadLevel(int index)
		{
			Host.Load(index < levels.Count ? levels[index] : "", index);
		}

		public static void Quit()
		{
			foreach (GameObject g in Host.objects.ToArray()) g.Broadcast("OnApplicationQuit", null);
			Host.QuitRequested = true;
		}
	}

	public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }

	/// <summary>One thing drawn by Gizmos or GUI: what, where (and its size or end), colour, icon or texture.</summary>
	public class Drawing
	{
		public string What;
		public Vector3 Where;
		public Vector3 Extent;
		public Color Colour;
		public string Icon;
		public Texture Texture;
	}

	public static class Gizmos
	{
		public static Color color = new Color(1, 1, 1, 1);

		public static void DrawIcon(Vector3 center, string name) { Host.Draw("Icon", center, Vector3.zero, color, name, null); }
		public static void DrawLine(Vector3 from, Vector3 to) { Host.Draw("Line", from, to, color, null, null); }
		public static void DrawCube(Vector3 center, Vector3 size) { Host.Draw("Cube", center, size, color, null, null); }
		public static void DrawWireCube(Vector3 center, Vector3 size) { Host.Draw("WireCube", center, size, color, null, null); }

		public static void DrawWireSphere(Vector3 center, float radius)
		{
			Host.Draw("WireSphere", center, new Vector3(radius, radius, radius), color, null, null);
		}
	}

	public static class GUI
	{
		public static Color color = new Color(1, 1, 1, 1);

		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend, float imageAspect)
		{
			Host.Draw("Texture", new Vector3(position.x, position.y, 0), new Vector3(position.width, position.height, 0), color, null, image);
		}
	}

	/// <summary>The host side: builds and runs the scene in place of the engine.</summary>
	public static class Host
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
		internal static float elapsed;
		static HashSet<KeyValuePair<Collider, Collider>> touching = new HashSet<KeyValuePair<Collider, Collider>>();
		static Vector3 lastMouse;
		static string levelToLoad;
		static int levelIndex;

		/// <summary>Run after a level is loaded, with its name and index.</summary>
		public static Action<string, int> LevelLoader;
		public static bool QuitRequested;
		public static readonly List<Drawing> Drawn = new List<Drawing>();

		/// <summary>A GameObject kept out of the scene, for Instantiate; its children are made with Prefab too.</summary>
		public static GameObject Prefab(string name) { return new GameObject(name, false); }

		/// <summary>One frame: Start where due, triggers, Update, animations, OnGUI, visibility, then the due destroys, a level load and the end of one-frame input.</summary>
		public static void Frame(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			elapsed += deltaTime;
			Drawn.Clear();
			foreach (MonoBehaviour b in Scripts()) Begin(b);
			foreach (GameObject g in objects.ToArray())
			{
				Rigidbody body = g.activeSelf ? g.GetComponent<Rigidbody>() : null;
				if (body != null) g.transform.position += body.velocity * deltaTime;
			}
			Triggers();
			foreach (MonoBehaviour b in Scripts())
			{
				Begin(b);
				if (b.live) b.Send("Update");
			}
			foreach (GameObject g in objects.ToArray())
			{
				Animation a = g.activeSelf ? g.GetComponent<Animation>() : null;
				if (a != null && a.enabled) a.Advance(deltaTime);
			}
			Vector3 mouse = Input.mousePosition;
			bool moved = mouse.x != lastMouse.x || mouse.y != lastMouse.y;
			Event.current = new Event { isMouse = moved || Input.anyMouseButtonUp, delta = moved ? (Vector2)(mouse - lastMouse) : new Vector2(0, 0) };
			lastMouse = mouse;
			foreach (MonoBehaviour b in Scripts())
			{
				if (b.live) b.Send("OnGUI");
			}
			Visibility();
			EndFrame();
		}

		/// <summary>Start, once, for a live script that has not started: before its first Update.</summary>
		static void Begin(MonoBehaviour b)
		{
			if (b.live && !b.started)
			{
				b.started = true;
				b.Send("Start");
			}
		}

		static List<MonoBehaviour> Scripts()
		{
			var scripts = new List<MonoBehaviour>();
			foreach (GameObject g in objects)
			{
				if (!g.activeSelf) continue;
				foreach (Component c in g.components)
				{
					MonoBehaviour m = c as MonoBehaviour;
					if (m != null) scripts.Add(m);
				}
			}
			return scripts;
		}

		/// <summary>Where two colliders' boxes overlap and one is a trigger, both objects get the message.</summary>
		static void Triggers()
		{
			var colliders = new List<Collider>();
			foreach (GameObject g in objects)
			{
				if (g.activeSelf) colliders.AddRange(g.components.FindAll(c => c is Collider).ConvertAll(c => (Collider)c));
			}
			var now = new HashSet<KeyValuePair<Collider, Collider>>();
			for (int i = 0; i < colliders.Count; i++)
			{
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider a = colliders[i], b = colliders[j];
					if (a.gameObject == b.gameObject || !(a.isTrigger || b.isTrigger) || !Overlap(a, b)) continue;
					var pair = new KeyValuePair<Collider, Collider>(a, b);
					var reversed = new KeyValuePair<Collider, Collider>(b, a);
					if (touching.Contains(reversed)) pair = reversed;
					now.Add(pair);
					Meet(pair, touching.Contains(pair) ? "OnTriggerStay" : "OnTriggerEnter");
				}
			}
			foreach (KeyValuePair<Collider, Collider> pair in touching)
			{
				if (!now.Contains(pair) && pair.Key.gameObject.activeSelf && pair.Value.gameObject.activeSelf) Meet(pair, "OnTriggerExit");
			}
			touching = now;
		}

		static void Meet(KeyValuePair<Collider, Collider> pair, string message)
		{
			if (pair.Key.destroyed || pair.Value.destroyed) return;
			pair.Key.gameObject.Broadcast(message, new object[] { pair.Value });
			pair.Value.gameObject.Broadcast(message, new object[] { pair.Key });
		}

		static bool Overlap(Collider a, Collider b)
		{
			Vector3 ca, ha, cb, hb;
			a.Box(out ca, out ha);
			b.Box(out cb, out hb);
			return Math.Abs(ca.x - cb.x) < ha.x + hb.x && Math.Abs(ca.y - cb.y) < ha.y + hb.y && Math.Abs(ca.z - cb.z) < ha.z + hb.z;
		}

		/// <summary>OnBecameVisible and OnBecameInvisible as an enabled renderer enters or leaves the main camera's view.</summary>
		static void Visibility()
		{
			Camera eye = Camera.main;
			foreach (GameObject g in objects.ToArray())
			{
				Renderer r = g.activeSelf ? g.renderer : null;
				if (r == null) continue;
				bool seen = r.enabled && eye != null && eye.Sees(g.transform.position);
				if (seen == r.visible) continue;
				r.visible = seen;
				g.Broadcast(seen ? "OnBecameVisible" : "OnBecameInvisible", null);
			}
		}

		static void EndFrame()
		{
			List<KeyValuePair<Object, float>> due = destroys.FindAll(d => d.Value <= elapsed + 1e-4f);
			destroys.RemoveAll(d => d.Value <= elapsed + 1e-4f);
			foreach (KeyValuePair<Object, float> d in due) Remove(d.Key);
			if (levelToLoad != null)
			{
				string name = levelToLoad;
				levelToLoad = null;
				foreach (GameObject g in objects.ToArray()) Remove(g);
				destroys.Clear();
				touching.Clear();
				Application.loadedLevelName = name;
				Application.loadedLevel = levelIndex;
				if (LevelLoader != null) LevelLoader(name, levelIndex);
			}
			Input.EndFrame();
		}

		internal static void Load(string name, int index)
		{
			levelToLoad = name;
			levelIndex = index;
		}

		/// <summary>Destroys now: OnDisable to live scripts, then the object equals null.</summary>
		static void Remove(Object o)
		{
			if (o.destroyed) return;
			GameObject g = o as GameObject;
			Component c = o as Component;
			if (g != null)
			{
				foreach (Transform child in g.transform.children.ToArray()) Remove(child.gameObject);
				foreach (Component part in g.components.ToArray()) Remove(part);
				g.transform.destroyed = true;
				g.transform.parent = null;
				objects.Remove(g);
			}
			else if (c != null && !(c is Transform))
			{
				Behaviour b = c as Behaviour;
				c.destroyed = true;
				if (b != null) c.gameObject.Refresh(b);
				c.gameObject.components.Remove(c);
			}
			o.destroyed = true;
		}

		internal static void Draw(string what, Vector3 where, Vector3 extent, Color colour, string icon, Texture texture)
		{
			Drawn.Add(new Drawing { What = what, Where = where, Extent = extent, Colour = colour, Icon = icon, Texture = texture });
		}

		/// <summary>The editor's pass: OnDrawGizmos to every object.</summary>
		public static void DrawGizmos()
		{
			Drawn.Clear();
			foreach (GameObject g in objects.ToArray())
			{
				Gizmos.color = new Color(1, 1, 1, 1);
				g.Broadcast("OnDrawGizmos", null);
			}
		}

		/// <summary>Empties the scene and the input.</summary>
		public static void Clear()
		{
			foreach (GameObject g in objects)
			{
				g.destroyed = true;
				foreach (Component c in g.components) c.destroyed = true;
			}
			objects.Clear();
			destroys.Clear();
			touching.Clear();
			Drawn.Clear();
			Input.Clear();
			lastMouse = Vector3.zero;
			levelToLoad = null;
			LevelLoader = null;
			QuitRequested = false;
			Application.loadedLevelName = "";
			Application.loadedLevel = 0;
		}
	}
}

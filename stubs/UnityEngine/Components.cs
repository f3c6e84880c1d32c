// A plain stand-in for the game engine's built-in components and assets, written from the
// game's calls: not the engine itself, with no rendering, sound output or real physics (see
// README.md).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object { }
	public class Texture2D : Texture { }
	public class AudioClip : Object { }

	public class Material : Object
	{
		public Color color = new Color(1, 1, 1, 1);
		public Texture mainTexture;
		public Vector2 mainTextureOffset;
		public Vector2 mainTextureScale = new Vector2(1, 1);

		// The game only names the main texture.
		public void SetTextureOffset(string propertyName, Vector2 offset) { mainTextureOffset = offset; }
		public void SetTextureScale(string propertyName, Vector2 scale) { mainTextureScale = scale; }

		internal Material Copy() { return (Material)MemberwiseClone(); }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();
		internal bool visible;

		internal override Component Clone()
		{
			var r = (Renderer)base.Clone();
			r.material = material.Copy();
			r.visible = false;
			return r;
		}
	}

	public class MeshRenderer : Renderer { }

	public class Light : Behaviour
	{
		public float intensity = 1;
	}

	public class GUITexture : Behaviour
	{
		public Texture texture;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
	}

	public class GUIText : Behaviour
	{
		public string text = "";
	}

	public class ParticleEmitter : Component
	{
		public bool emit = true;
		public float minEmission, maxEmission;
		public Vector3 worldVelocity;
	}

	public class AudioSource : Behaviour
	{
		float level = 1;
		public AudioClip clip;
		public bool isPlaying { get; private set; }

		/// <summary>Kept within 0..1.</summary>
		public float volume
		{
			get { return level; }
			set { level = Math.Max(0, Math.Min(1, value)); }
		}

		/// <summary>
		/// Unlike Unity, where isPlaying turns false when the clip ends, this stub keeps it true
		/// until Stop.
		/// </summary>
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		/// <summary>
		/// Unlike Unity, which plays the clip once, this stub has an empty body, so nothing plays
		/// and isPlaying does not change.
		/// </summary>
		public void PlayOneShot(AudioClip clip) { }
	}

	public class Camera : Behaviour
	{
		public bool orthographic;
		public float orthographicSize = 5;
		public float fieldOfView = 60;

		/// <summary>The enabled camera on an object tagged "MainCamera".</summary>
		public static Camera main
		{
			get
			{
				foreach (GameObject g in Host.objects)
				{
					Camera c = g.activeSelf && g.tag == "MainCamera" ? g.GetComponent<Camera>() : null;
					if (c != null && c.enabled) return c;
				}
				return null;
			}
		}

		/// <summary>Half the height of the view at that distance (orthographic: at any).</summary>
		float HalfHeight(float distance)
		{
			return orthographic ? orthographicSize : distance * (float)Math.Tan(fieldOfView * Math.PI / 360);
		}

		/// <summary>Screen pixels to the world; screen z is the distance from the camera.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float h = HalfHeight(position.z);
			float w = h * Screen.width / Screen.height;
			Vector3 eye = transform.position;
			return new Vector3(eye.x + (position.x / Screen.width * 2 - 1) * w, eye.y + (position.y / Screen.height * 2 - 1) * h, eye.z + position.z);
		}

		public Vector3 ScreenToViewportPoint(Vector3 position)
		{
			return new Vector3(position.x / Screen.width, position.y / Screen.height, position.z);
		}

		internal bool Sees(Vector3 point)
		{
			Vector3 d = point - transform.position;
			if (!orthographic && d.z <= 0) return false;
			float h = HalfHeight(d.z);
			return Math.Abs(d.y) <= h && Math.Abs(d.x) <= h * Screen.width / Screen.height;
		}
	}

	public class AnimationClip : Object
	{
		public float length;
		internal readonly List<AnimationEvent> events = new List<AnimationEvent>();

		public void AddEvent(AnimationEvent e) { events.Add(e); }
	}

	public class AnimationEvent
	{
		public string functionName;
		public float time;
		public int intParameter;
		public float floatParameter;
		public string stringParameter;
	}

	public class AnimationState
	{
		internal AnimationClip clip;
		public string name;
		public float time;
		public float speed = 1;
		public float length { get { return clip.length; } }
	}

	public class Animation : Behaviour
	{
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		AnimationClip defaultClip;
		AnimationState playing;

		/// <summary>The clip that Play() plays; setting it adds it under its name.</summary>
		public AnimationClip clip
		{
			get { return defaultClip; }
			set
			{
				defaultClip = value;
				if (value != null && !states.ContainsKey(value.name)) AddClip(value, value.name);
			}
		}

		public void AddClip(AnimationClip clip, string newName)
		{
			states[newName] = new AnimationState { clip = clip, name = newName };
		}

		public AnimationState this[string name]
		{
			get
			{
				AnimationState s;
				states.TryGetValue(name, out s);
				return s;
			}
		}

		public bool isPlaying { get { return playing != null; } }

		public bool Play() { return defaultClip != null && Play(defaultClip.name); }

		/// <summary>Plays from the state's time; an unknown name is logged and does nothing.</summary>
		public bool Play(string animation)
		{
			AnimationState s = animation == null ? null : this[animation];
			if (s == null)
			{
				Debug.Log("The animation state " + animation + " could not be played because it couldn't be found!");
				return false;
			}
			playing = s;
			return true;
		}

		public void Stop()
		{
			foreach (AnimationState s in states.Values) s.time = 0;
			playing = null;
		}

		/// <summary>Moves the playing clip on, sending the events passed, and stops it at its length.</summary>
		internal void Advance(float deltaTime)
		{
			AnimationState s = playing;
			if (s == null) return;
			float from = s.time, to = from + deltaTime * s.speed;
			bool end = to >= s.length;
			if (end)
			{
				s.time = 0;
				playing = null;
			}
			else
			{
				s.time = to;
			}
			foreach (AnimationEvent e in s.clip.events.ToArray())
			{
				if (e.time >= from && (e.time < to || end && e.time <= s.length))
				{
					foreach (Component c in gameObject.components.ToArray())
					{
						MonoBehaviour m = c as MonoBehaviour;
						if (m != null && !m.destroyed) m.SendEvent(e);
					}
				}
			}
		}

		internal override Component Clone()
		{
			var a = (Animation)base.Clone();
			a.states = new Dictionary<string, AnimationState>();
			foreach (KeyValuePair<string, AnimationState> pair in states)
			{
				a.states[pair.Key] = new AnimationState { clip = pair.Value.clip, name = pair.Value.name, time = pair.Value.time, speed = pair.Value.speed };
			}
			a.playing = playing == null ? null : a.states[playing.name];
			return a;
		}
	}

	public class Collider : Component
	{
		public bool isTrigger;

		/// <summary>The world box that triggers are met with.</summary>
		internal virtual void Box(out Vector3 center, out Vector3 half)
		{
			center = transform.position;
			half = Vector3.zero;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = new Vector3(1, 1, 1);

		internal override void Box(out Vector3 worldCenter, out Vector3 half)
		{
			Vector3 s = transform.localScale;
			worldCenter = transform.position + new Vector3(center.x * s.x, center.y * s.y, center.z * s.z);
			half = new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), Math.Abs(size.z * s.z)) / 2;
		}
	}

	/// <summary>Moves on a flat floor at y = 0.</summary>
	public class CharacterController : Collider
	{
		public float radius = 0.5f;
		public float height = 2;
		public bool isGrounded { get; private set; }
		public Vector3 velocity { get; private set; }

		public void Move(Vector3 motion)
		{
			// Unlike Unity, where Move is stopped by the scene's colliders, this stub ignores
			// every other collider. Only the floor at y = 0 stops the motion.
			Vector3 start = transform.position;
			Vector3 end = start + motion;
			isGrounded = end.y <= 0;
			if (isGrounded) end.y = 0;
			transform.position = end;
			velocity = Time.deltaTime > 0 ? (end - start) / Time.deltaTime : Vector3.zero;
		}

		internal override void Box(out Vector3 center, out Vector3 half)
		{
			center = transform.position;
			half = new Vector3(radius, height / 2, radius);
		}
	}

	public class Rigidbody : Component
	{
		/// <summary>
		/// Unlike Unity, where a Rigidbody falls under gravity by default, this stub applies no
		/// gravity. Host moves the body only by its velocity.
		/// </summary>
		public float mass = 1;
		public Vector3 velocity;

		public void AddForce(float x, float y, float z)
		{
			velocity += new Vector3(x, y, z) * Time.deltaTime / mass;
		}
	}
}

// A plain stand-in for the Unity engine, written from this project's callers (src/ and example/):
// camera and physics, navigation, animation, audio, particles, renderers and assets. Nothing is drawn
// and no sound is heard; each keeps the state that a player would see or hear.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60;

		/// <summary>
		/// This takes the first live camera tagged MainCamera, even a disabled one; Unity gives
		/// only the first enabled camera with that tag.
		/// </summary>
		public static Camera main { get { return Engine.LiveComponents<Camera>().FirstOrDefault(c => c.tag == "MainCamera"); } }

		// A plain top-down view: a pixel looks straight down, one world unit a pixel from the centre.
		public Ray ScreenPointToRay(Vector3 pixel)
		{
			Vector3 p = transform.position;
			return new Ray(new Vector3(p.x + pixel.x - Screen.width / 2f, p.y, p.z + pixel.y - Screen.height / 2f), new Vector3(0, -1, 0));
		}
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public float distance;
		public Transform transform { get { return collider.transform; } }
	}

	public static class Physics
	{
		// The nearest enabled box below a downward ray, within maxDistance.
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
		{
			hit = new RaycastHit();
			foreach (BoxCollider box in Engine.LiveComponents<BoxCollider>().Where(b => b.enabled))
			{
				Vector3 min = box.Min, max = box.Max;
				float distance = ray.origin.y - max.y;
				if (ray.origin.x >= min.x && ray.origin.x <= max.x && ray.origin.z >= min.z && ray.origin.z <= max.z
					&& distance >= 0 && distance <= maxDistance && (hit.collider == null || distance < hit.distance))
					hit = new RaycastHit { collider = box, distance = distance };
			}
			return hit.collider != null;
		}
	}

	public class Collider : Behaviour
	{
		public bool isTrigger;
		internal virtual bool Overlaps(Collider other) { return false; }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = new Vector3(1, 1, 1);
		internal Vector3 Min { get { return transform.position + center - size / 2; } }
		internal Vector3 Max { get { return transform.position + center + size / 2; } }

		internal override bool Overlaps(Collider other)
		{
			BoxCollider b = other as BoxCollider;
			return b != null && Min.x <= b.Max.x && Max.x >= b.Min.x && Min.y <= b.Max.y && Max.y >= b.Min.y && Min.z <= b.Max.z && Max.z >= b.Min.z;
		}
	}

	// Walks in a straight line to its destination on scaled time.
	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f;
		public Vector3 velocity;
		internal bool m_HasPath;
		internal Vector3 m_Destination;

		/// <summary>
		/// Here only the enabled flag decides, and SetDestination below accepts every target and
		/// returns true with no mesh at all; in Unity both depend on the agent standing on a baked
		/// navmesh.
		/// </summary>
		public bool isOnNavMesh { get { return enabled; } }
		public bool SetDestination(Vector3 target)
		{
			m_Destination = target;
			m_HasPath = true;
			return true;
		}
		public void ResetPath() { m_HasPath = false; }
		public void Warp(Vector3 position)
		{
			m_HasPath = false;
			transform.position = position;
		}

		internal override void Tick(float deltaTime, float unscaledDeltaTime)
		{
			if (!m_HasPath)
				return;
			Vector3 from = transform.position;
			transform.position = Vector3.MoveTowards(from, m_Destination, speed * deltaTime);
			velocity = deltaTime > 0 ? (transform.position - from) / deltaTime : Vector3.zero;
			if (transform.position == m_Destination)
			{
				m_HasPath = false;
				velocity = Vector3.zero;
			}
		}
	}

	public struct AnimatorStateInfo
	{
		public int fullPathHash;
	}

	public class Animator : Behaviour
	{
		string m_State = "Idle";
		float m_StateTime;
		Dictionary<string, KeyValuePair<string, float>> m_FollowOn = new Dictionary<string, KeyValuePair<string, float>>();

		public string state { get { return m_State; } }
		public void Play(string stateName)
		{
			m_State = stateName;
			m_StateTime = 0;
		}
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo { fullPathHash = StringToHash("Base Layer." + m_State) }; }

		/// <summary>
		/// This is a simple polynomial hash, 17 then times 31 plus each character, so its values do
		/// not match the hashes Unity's StringToHash returns.
		/// </summary>
		public static int StringToHash(string name)
		{
			int hash = 17;
			foreach (char c in name)
				hash = hash * 31 + c;
			return hash;
		}

		// What a controller's transition does: state goes on to next after some seconds.
		public void SetFollowOn(string state, string next, float seconds) { m_FollowOn[state] = new KeyValuePair<string, float>(next, seconds); }

		internal override void Tick(float deltaTime, float unscaledDeltaTime)
		{
			m_StateTime += deltaTime;
			if (m_FollowOn.TryGetValue(m_State, out KeyValuePair<string, float> next) && m_StateTime >= next.Value)
				Play(next.Key);
		}
	}

	public class AudioClip : Object
	{
		public float length { get; private set; }
		// A silent clip of lengthSamples / frequency seconds.
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, length = (float)lengthSamples / frequency };
		}
	}

	// Plays in real time; Play starts again from 0 unless time was set since.
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public float pitch = 1;
		float m_Time;
		bool m_TimeSet;
		public bool isPlaying { get; private set; }
		public float time { get { return m_Time; } set { m_Time = value; m_TimeSet = true; } }

		public void Play()
		{
			if (!m_TimeSet)
				m_Time = 0;
			m_TimeSet = false;
			isPlaying = clip != null;
		}
		public void Stop()
		{
			isPlaying = false;
			m_Time = 0;
		}

		internal override void Tick(float deltaTime, float unscaledDeltaTime)
		{
			if (!isPlaying)
				return;
			// Clip time grows by real time only and pitch is ignored; in Unity pitch changes the
			// playback rate and so how fast the clip's time moves.
			m_Time += unscaledDeltaTime;
			if (m_Time > clip.length)
				Stop();
		}
	}

	public struct Keyframe
	{
		public float time, value;
		public Keyframe(float time, float value) { this.time = time; this.value = value; }
	}

	// Linear between keys, held at the ends.
	public class AnimationCurve
	{
		public Keyframe[] keys;
		public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }
		public float Evaluate(float time)
		{
			if (keys.Length == 0)
				return 0;
			if (time <= keys[0].time)
				return keys[0].value;
			for (int i = 1; i < keys.Length; i++)
				if (time <= keys[i].time)
					return keys[i - 1].value + (keys[i].value - keys[i - 1].value) * (time - keys[i - 1].time) / (keys[i].time - keys[i - 1].time);
			return keys[keys.Length - 1].value;
		}
	}

	// Plays for duration seconds of scaled time.
	public class ParticleSystem : Component
	{
		public float duration = 5;
		float m_Left;
		public bool isPlaying { get { return m_Left > 0; } }
		public void Play() { m_Left = duration; }
		public void Play(bool withChildren) { Play(); }
		internal override void Tick(float deltaTime, float unscaledDeltaTime) { m_Left -= deltaTime; }
	}

	public class Material : Object
	{
		public Vector2 mainTextureOffset;
		/// <summary>
		/// The property name is ignored and the offset always goes to mainTextureOffset; Unity sets
		/// the offset of the named texture property, which is the main texture only for that
		/// property.
		/// </summary>
		public void SetTextureOffset(string propertyName, Vector2 offset) { mainTextureOffset = offset; }
	}

	public class Renderer : Component
	{
		Material m_Material;
		public Material material { get { return m_Material ?? (m_Material = new Material { name = "Default-Material" }); } set { m_Material = value; } }
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class Sprite : Object { }

	public class TextAsset : Object
	{
		public string text { get; private set; }
		public TextAsset(string text) { this.text = text; }
	}

	public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }
	public enum HideFlags { None, HideAndDontSave = 61 }

	public class GUIText : Behaviour
	{
		public string text;
		public Vector2 pixelOffset;
		public Color color = Color.white;
		public int fontSize;
		public FontStyle fontStyle;
	}

	public class Canvas : Behaviour { }

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Class)]
	public class ExecuteInEditMode : Attribute { }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		/// <summary>
		/// The required type is dropped, so AddComponent in this stub adds nothing extra; Unity
		/// adds the required components when a component with this attribute is added.
		/// </summary>
		public RequireComponent(Type requiredComponent) { }
	}
}

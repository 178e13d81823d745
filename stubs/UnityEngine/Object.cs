// A plain stand-in for the Unity engine, written from this project's callers (src/ and example/):
// objects, components, behaviours and the transform hierarchy. Nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		string m_Name;
		internal bool m_Destroyed;
		public HideFlags hideFlags;

		public virtual string name { get { return m_Name; } set { m_Name = value; } }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.m_Destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a) || IsNull(b))
				return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public override bool Equals(object o) { return o is Object other ? this == other : o == null && IsNull(this); }
		public override int GetHashCode() { return base.GetHashCode(); }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = original is Component c ? c.gameObject : (GameObject)original;
			GameObject copy = Engine.Clone(source);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Engine.Wake(copy);
			return original is Component ? (Object)copy.GetComponent(original.GetType()) : copy;
		}

		public static void Destroy(Object obj) { Engine.m_ToDestroy.Add(obj); }
		public static void DestroyImmediate(Object obj) { Engine.DestroyNow(obj); }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_Components = new List<Component>();
		internal bool m_Active = true;
		internal bool m_InScene;
		public string tag = "Untagged";
		public Transform transform { get; private set; }

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			Attach(transform);
			Engine.Enter(this);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return m_Active; } }
		public bool activeInHierarchy { get { return m_Active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		internal void Attach(Component c)
		{
			c.m_GameObject = this;
			m_Components.Add(c);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			Attach(c);
			Engine.FillSerializedFields(c);
			if (m_InScene && !Engine.m_Building && activeInHierarchy)
				Engine.Wake(this);
			return c;
		}

		public T GetComponent<T>() where T : class { return GetComponent(typeof(T)) as T; }
		public T[] GetComponents<T>() where T : class { return m_Components.OfType<T>().ToArray(); }
		internal Component GetComponent(Type type)
		{
			foreach (Component c in m_Components)
				if (type.IsInstanceOfType(c))
					return c;
			return null;
		}

		public void SetActive(bool value)
		{
			m_Active = value;
			if (value && m_InScene && !Engine.m_Building)
				Engine.Wake(this);
		}

		public static GameObject Find(string name) { return Engine.Find(name); }
	}

	public class Component : Object
	{
		internal GameObject m_GameObject;
		public GameObject gameObject { get { return m_GameObject; } }
		public Transform transform { get { return m_GameObject.transform; } }
		public override string name { get { return m_GameObject.name; } set { m_GameObject.name = value; } }
		public string tag { get { return m_GameObject.tag; } set { m_GameObject.tag = value; } }
		public T GetComponent<T>() where T : class { return m_GameObject.GetComponent<T>(); }

		// Work that the engine does for a component each frame, on scaled and unscaled time.
		internal virtual void Tick(float deltaTime, float unscaledDeltaTime) { }
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// In this stub enabled is a plain field, so setting it calls no OnEnable or OnDisable; in
		/// Unity enabled is a property whose change runs those callbacks.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal class Invocation { public string name; public double due; public float rate; }
		internal class Routine { public string name; public IEnumerator body; public bool stopped; public int frame; public double wakeAt; }

		internal readonly List<Invocation> m_Invokes = new List<Invocation>();
		internal readonly List<Routine> m_Routines = new List<Routine>();
		internal bool m_Awoken, m_Started;

		/// <summary>
		/// This writes to standard output, while Unity's print sends the message to the Unity log
		/// as Debug.Log does.
		/// </summary>
		public static void print(object message) { Console.WriteLine(message); }

		public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, -1); }
		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			m_Invokes.Add(new Invocation { name = methodName, due = Engine.m_Time + time, rate = repeatRate });
		}
		public void CancelInvoke(string methodName) { m_Invokes.RemoveAll(i => i.name == methodName); }
		public bool IsInvoking(string methodName) { return m_Invokes.Exists(i => i.name == methodName); }

		public Coroutine StartCoroutine(IEnumerator routine) { return Run(new Routine { body = routine }); }
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
		public Coroutine StartCoroutine(string methodName, object value)
		{
			object[] args = value == null ? new object[0] : new object[] { value };
			IEnumerator body = (IEnumerator)Engine.Call(this, methodName, args);
			return body == null ? null : Run(new Routine { name = methodName, body = body });
		}
		public void StopCoroutine(string methodName) { m_Routines.ForEach(r => r.stopped |= r.name == methodName); }
		public void StopAllCoroutines() { m_Routines.ForEach(r => r.stopped = true); }

		Coroutine Run(Routine r)
		{
			m_Routines.Add(r);
			Step(r);
			return new Coroutine();
		}

		// Runs a coroutine to its next yield; yield null and WaitForSeconds wait on later frames.
		internal void Step(Routine r)
		{
			bool more;
			try { more = r.body.MoveNext(); }
			catch (Exception e) { Engine.Report(e, this, r.name); more = false; }
			if (!more || r.stopped)
			{
				m_Routines.Remove(r);
				return;
			}
			r.frame = Engine.m_FrameCount;
			// Only WaitForSeconds sets a later wake time here. Any other yielded value, such as a
			// nested coroutine, gets the same wake time as yield null, while Unity waits for a
			// yielded coroutine to finish.
			WaitForSeconds wait = r.body.Current as WaitForSeconds;
			r.wakeAt = Engine.m_Time + (wait == null ? 0 : wait.m_Seconds);
		}
	}

	public sealed class Coroutine { }

	public class WaitForSeconds
	{
		internal float m_Seconds;
		public WaitForSeconds(float seconds) { m_Seconds = seconds; }
	}

	public class Transform : Component, IEnumerable
	{
		internal Transform m_Parent;
		internal readonly List<Transform> m_Children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;

		public Transform parent
		{
			get { return m_Parent; }
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				if (m_Parent != null)
					m_Parent.m_Children.Remove(this);
				m_Parent = value;
				if (value != null)
					value.m_Children.Add(this);
				position = p;
				rotation = r;
			}
		}

		public Vector3 position
		{
			get { return m_Parent == null ? localPosition : m_Parent.position + m_Parent.rotation * localPosition; }
			set { localPosition = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * (value - m_Parent.position); }
		}

		public Quaternion rotation
		{
			get { return m_Parent == null ? localRotation : m_Parent.rotation * localRotation; }
			set { localRotation = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public int childCount { get { return m_Children.Count; } }
		public Transform GetChild(int index) { return m_Children[index]; }
		public Transform FindChild(string name) { return m_Children.Find(t => t.name == name); }
		public IEnumerator GetEnumerator() { return new List<Transform>(m_Children).GetEnumerator(); }

		public void LookAt(Vector3 worldPosition)
		{
			Vector3 forward = worldPosition - position;
			if (forward.sqrMagnitude > 0)
				rotation = Quaternion.LookRotation(forward);
		}
		public void Translate(float x, float y, float z) { position += rotation * new Vector3(x, y, z); }
		public void Rotate(Vector3 eulers) { localRotation = localRotation * Quaternion.Euler(eulers); }
	}
}

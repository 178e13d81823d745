// A plain stand-in for the Unity engine, written from this project's callers (src/ and example/):
// UI components, events and the event system. Nothing is drawn, so the host clicks buttons by name.
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		readonly List<UnityAction> m_Listeners = new List<UnityAction>();
		public void AddListener(UnityAction call) { m_Listeners.Add(call); }
		public void Invoke()
		{
			foreach (UnityAction call in m_Listeners.ToArray())
				call();
		}
	}
}

namespace UnityEngine.UI
{
	using UnityEngine.Events;
	using UnityEngine.EventSystems;

	public class Text : Behaviour
	{
		public string text = "";
		public Color color = new Color(0, 0, 0);
	}

	public class Image : Behaviour
	{
		internal static readonly Material s_Default = new Material { name = "Default UI Material" };
		Material m_Material;
		public Color color = Color.white;
		// Set to null, it reads as the default material, as the engine does.
		public Material material { get { return m_Material ?? s_Default; } set { m_Material = value; } }
	}

	public class Button : Behaviour
	{
		public class ButtonClickedEvent : UnityEvent { }
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
	}

	// Nothing is drawn, so no UI lies under a point.
	public class GraphicRaycaster : Behaviour
	{
		public void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList) { }
	}
}

namespace UnityEngine.EventSystems
{
	// Taps land on the world; the UI is clicked by name.
	public class EventSystem
	{
		public static EventSystem current = new EventSystem();
		public bool IsPointerOverGameObject() { return false; }
	}

	public class PointerEventData
	{
		public Vector2 position;
		public PointerEventData(EventSystem eventSystem) { }
	}

	public struct RaycastResult
	{
		public GameObject gameObject;
	}
}

// Stand-in for the Unity engine, not the engine itself: the UI components, events and drag handlers the scripts use.
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		readonly List<UnityAction> listeners = new List<UnityAction>();

		public void AddListener(UnityAction call) { listeners.Add(call); }

		public void Invoke()
		{
			foreach (var l in listeners.ToArray()) l();
		}
	}
}

namespace UnityEngine.EventSystems
{
	/// <summary>
	/// PointerEventData has no members in this stub, unlike Unity's class, which carries pointer
	/// data such as the position and delta of the pointer.
	/// </summary>
	public class PointerEventData { }

	public interface IBeginDragHandler { void OnBeginDrag(PointerEventData eventData); }

	public interface IDragHandler { void OnDrag(PointerEventData eventData); }

	public interface IEndDragHandler { void OnEndDrag(PointerEventData eventData); }
}

namespace UnityEngine.UI
{
	using UnityEngine.Events;

	public class Text : Behaviour
	{
		public string text { get; set; } = "";
		public Color color { get; set; } = new Color(0, 0, 0);
		public int fontSize { get; set; } = 14;
	}

	public class Image : Behaviour
	{
		public Sprite sprite { get; set; }
		public Color color { get; set; } = new Color(1, 1, 1);
		public bool raycastTarget { get; set; } = true;
	}

	public struct SpriteState
	{
		public Sprite highlightedSprite { get; set; }
	}

	public class Button : Behaviour
	{
		public class ButtonClickedEvent : UnityEvent { }

		public ButtonClickedEvent onClick { get; } = new ButtonClickedEvent();
		public SpriteState spriteState { get; set; }
	}

	public class Outline : Behaviour
	{
		public Color effectColor { get; set; }
		public Vector2 effectDistance { get; set; } = new Vector2(1, -1);
	}

	public class VerticalLayoutGroup : Behaviour
	{
		public float spacing { get; set; }
	}

	public class LayoutElement : Behaviour
	{
		public float preferredHeight { get; set; } = -1;
	}
}

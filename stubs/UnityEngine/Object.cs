// Stand-in for the Unity engine, not the engine itself: objects, components and the RectTransform hierarchy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objectName = "";

		public virtual string name { get { return objectName; } set { objectName = value; } }

		internal virtual bool IsDead { get { return destroyed; } }

		public static void Destroy(Object obj) { Host.Destroy(obj); }

		/// <summary>
		/// This returns the original object itself and makes it live if it was not, where Unity
		/// returns a new copy. A second Instantiate of a live object adds nothing.
		/// </summary>
		public static Object Instantiate(Object original) { return Host.Instantiate(original); }

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			Host.kept.Add(go);
		}

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.IsDead; }

		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public override bool Equals(object other) { return other is Object o ? this == o : other == null && IsDead; }

		public override int GetHashCode() { return base.GetHashCode(); }

		public override string ToString() { return name + " (" + GetType().Name + ")"; }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool live;

		public string tag { get; set; } = "Untagged";
		public int layer { get; set; }
		public Transform transform { get; }
		public GameObject gameObject { get { return this; } }

		public GameObject(string name = "New Game Object")
		{
			this.name = name;
			// Every object gets a RectTransform here, even one that is not part of a UI. In Unity
			// a plain GameObject has a plain Transform.
			transform = new RectTransform();
			transform.gameObject = this;
			components.Add(transform);
			// A new object is only recorded as fresh. Outside a scene build it stays out of the
			// live list until Instantiate, so Find and the frame loop skip it and components added
			// to it are not woken. In Unity a new GameObject is in the scene at once.
			Host.fresh.Add(this);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			if (live) Host.Wake(c);
			return c;
		}

		public T GetComponent<T>() { return GetComponents<T>().FirstOrDefault(); }

		public Component GetComponent(string type) { return components.FirstOrDefault(c => !c.destroyed && c.GetType().Name == type); }

		public T[] GetComponents<T>() { return components.Where(c => !c.destroyed).OfType<T>().ToArray(); }

		public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }

		public T[] GetComponentsInChildren<T>() { return Host.Tree(this).SelectMany(g => g.GetComponents<T>()).ToArray(); }

		/// <summary>A live object by name; "A/B" is a path of names ending in the object's own.</summary>
		public static GameObject Find(string name) { return Host.live.FirstOrDefault(g => !g.destroyed && Host.PathEndsWith(g, name)); }

		public static GameObject[] FindGameObjectsWithTag(string tag) { return Host.live.Where(g => !g.destroyed && g.tag == tag).ToArray(); }
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		internal override bool IsDead { get { return destroyed || (!ReferenceEquals(gameObject, null) && gameObject.destroyed); } }

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public Component GetComponent(string type) { return gameObject.GetComponent(type); }
		public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }
	}

	public class Behaviour : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public void StartCoroutine(string methodName) { Host.StartCoroutine(this, methodName, null); }
		public void StartCoroutine(string methodName, object value) { Host.StartCoroutine(this, methodName, value); }
		public void StopCoroutine(string methodName) { Host.StopCoroutine(this, methodName); }
	}

	public class Transform : Component, IEnumerable
	{
		internal Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		public Transform parent { get { return parentTransform; } }
		public int childCount { get { return children.Count; } }
		public virtual Vector3 position { get; set; }
		public Quaternion rotation { get; set; } = Quaternion.identity;

		public void SetParent(Transform p) { SetParent(p, true); }

		public void SetParent(Transform p, bool worldPositionStays)
		{
			Vector3 old = position;
			parentTransform?.children.Remove(this);
			parentTransform = p;
			p?.children.Add(this);
			if (worldPositionStays) position = old;
		}

		public void SetAsLastSibling()
		{
			if (parentTransform == null) return;
			parentTransform.children.Remove(this);
			parentTransform.children.Add(this);
		}

		/// <summary>
		/// Only direct children are searched, by exact name. A name with "/" is not read as a path,
		/// as Unity's Transform.Find reads it.
		/// </summary>
		public Transform FindChild(string n) { return children.FirstOrDefault(c => c.name == n); }

		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
	}

	/// <summary>Anchors are fractions of the parent's rect; the root rect is the Screen.</summary>
	public class RectTransform : Transform
	{
		public Vector2 anchorMin { get; set; } = Vector2.zero;
		public Vector2 anchorMax { get; set; } = Vector2.one;
		public Vector2 sizeDelta { get; set; } = Vector2.zero;
		public Vector2 anchoredPosition { get; set; } = Vector2.zero;
		public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);

		RectTransform parentRect { get { return parentTransform as RectTransform; } }
		Vector2 parentSize { get { return parentRect != null ? parentRect.size : new Vector2(Screen.width, Screen.height); } }
		Vector2 parentCorner { get { return parentRect != null ? (Vector2)parentRect.position - Vector2.Scale(parentRect.pivot, parentRect.size) : Vector2.zero; } }
		Vector2 size { get { return Vector2.Scale(anchorMax - anchorMin, parentSize) + sizeDelta; } }

		public Rect rect { get { Vector2 s = size; return new Rect(-pivot.x * s.x, -pivot.y * s.y, s.x, s.y); } }

		/// <summary>The pivot point in pixels; setting it moves anchoredPosition.</summary>
		public override Vector3 position
		{
			get { return parentCorner + Vector2.Scale(anchorMin + Vector2.Scale(anchorMax - anchorMin, pivot), parentSize) + anchoredPosition; }
			set { anchoredPosition += (Vector2)value - (Vector2)position; }
		}

		public Vector2 offsetMin
		{
			get { return anchoredPosition - Vector2.Scale(sizeDelta, pivot); }
			set
			{
				Vector2 offset = value - offsetMin;
				sizeDelta -= offset;
				anchoredPosition += Vector2.Scale(offset, Vector2.one - pivot);
			}
		}

		public Vector2 offsetMax
		{
			get { return anchoredPosition + Vector2.Scale(sizeDelta, Vector2.one - pivot); }
			set
			{
				Vector2 offset = value - offsetMax;
				sizeDelta += offset;
				anchoredPosition += Vector2.Scale(offset, pivot);
			}
		}
	}
}

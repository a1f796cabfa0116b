// Part of the plain UnityEngine stand-in (not the engine): Object, GameObject, Component,
// Transform, Behaviour and MonoBehaviour with Unity's fake-null and deferred destroy.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		static int s_nextId;

		string m_name = "";
		internal readonly int m_id = ++s_nextId;
		internal bool m_destroyPending;	// Destroy was called this frame
		internal bool m_dead;			// gone: compares equal to null

		static Object()
		{
			Engine.EnsureCulture();
		}

		public virtual string name
		{
			get { return m_name; }
			set { m_name = value ?? ""; }
		}

		internal static bool IsNull(Object o) { return (object)o == null || o.m_dead; }

		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn)
			{
				return an && bn;
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object other) { return other is Object o ? this == o : (other == null && m_dead); }
		public override int GetHashCode() { return m_id; }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		public static Object Instantiate(Object original) { return Engine.Instantiate(original, false, Vector3.zero, Quaternion.identity); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Engine.Instantiate(original, true, position, rotation); }
		public static void Destroy(Object obj) { Engine.Destroy(obj); }
		public static void DestroyObject(Object obj) { Engine.Destroy(obj); }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_components = new List<Component>();
		internal readonly Func<GameObject> m_maker;	// set on prefab handles only
		readonly Transform m_transform;
		bool m_activeSelf = true;

		/// <summary>
		/// Unity rejects a layer outside 0..31 with an error, but this plain field takes any int.
		/// </summary>
		public int layer;

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name)
		{
			this.name = name;
			m_transform = new Transform();
			Attach(m_transform);
			Engine.Register(this);
		}

		// A prefab handle: not in the scene, never updated; Instantiate runs the maker.
		GameObject(string name, Func<GameObject> maker)
		{
			this.name = name;
			m_maker = maker;
			m_transform = new Transform();
			Attach(m_transform);
		}

		// Host extra (not Unity API): a prefab that Instantiate builds with the maker.
		public static GameObject Prefab(string name, Func<GameObject> maker)
		{
			if (maker == null)
			{
				throw new ArgumentNullException(nameof(maker));
			}
			return new GameObject(name, maker);
		}

		// Host extra: true for a handle made by Prefab().
		public bool isPrefab { get { return m_maker != null; } }

		void Attach(Component c)
		{
			c.m_gameObject = this;
			m_components.Add(c);
		}

		public Transform transform { get { return m_transform; } }

		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = m_transform; t != null; t = t.parent)
				{
					if (!t.gameObject.m_activeSelf)
					{
						return false;
					}
				}
				return true;
			}
		}

		// Unity 4 flag (obsolete there).
		public bool active
		{
			get { return activeInHierarchy; }
			// Only stores the flag. When activation changes, Unity also runs OnEnable or OnDisable
			// on the object's scripts, and this stub does not.
			set { m_activeSelf = value; }
		}

		// True when this object or a parent waits for its deferred destroy.
		internal bool destroyPending
		{
			get
			{
				for (Transform t = m_transform; t != null; t = t.parent)
				{
					if (t.gameObject.m_destroyPending)
					{
						return true;
					}
				}
				return false;
			}
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type componentType)
		{
			if (componentType == null || !typeof(Component).IsAssignableFrom(componentType) || componentType.IsAbstract)
			{
				throw new ArgumentException("AddComponent: not a component type: " + componentType);
			}
			if (componentType == typeof(Transform))
			{
				return m_transform;
			}
			var c = (Component)Activator.CreateInstance(componentType, true);
			Attach(c);
			Engine.ComponentAdded(c);
			return c;
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in m_components)
			{
				if (!c.m_dead && type.IsInstanceOfType(c))
				{
					return c;
				}
			}
			return null;
		}

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

		// This object and its children; inactive children only when asked.
		public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
		{
			var list = new List<Component>();
			Collect(type, list, includeInactive, false);
			return list.ToArray();
		}

		void Collect(Type type, List<Component> list, bool includeInactive, bool selfOnly)
		{
			foreach (Component c in m_components)
			{
				if (!c.m_dead && type.IsInstanceOfType(c))
				{
					list.Add(c);
				}
			}
			if (selfOnly)
			{
				return;
			}
			foreach (Transform child in m_transform.m_children)
			{
				GameObject g = child.gameObject;
				if (!g.m_dead && (includeInactive || g.m_activeSelf))
				{
					g.Collect(type, list, includeInactive, false);
				}
			}
		}

		// Unity 4 shortcut properties.
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
	}

	public class Component : Object
	{
		internal GameObject m_gameObject;

		public GameObject gameObject { get { return m_gameObject; } }
		public Transform transform { get { return m_gameObject.transform; } }

		public override string name
		{
			get { return m_gameObject == null ? base.name : m_gameObject.name; }
			set
			{
				if (m_gameObject == null)
				{
					base.name = value;
				}
				else
				{
					m_gameObject.name = value;
				}
			}
		}

		// Unity 4 obsolete flag: the GameObject's active flag.
		public bool active
		{
			get { return m_gameObject.active; }
			set { m_gameObject.active = value; }
		}

		public T GetComponent<T>() where T : Component { return m_gameObject.GetComponent<T>(); }

		// Unity 4 shortcut properties.
		public Collider collider { get { return GetComponent<Collider>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
	}

	// Local values relative to the parent (position and rotation; scale is kept but not inherited).
	public class Transform : Component, IEnumerable
	{
		Transform m_parent;
		internal readonly List<Transform> m_children = new List<Transform>();
		Vector3 m_localPosition;
		Quaternion m_localRotation = Quaternion.identity;

		public Vector3 localScale = Vector3.one;

		public Vector3 localPosition
		{
			get { return m_localPosition; }
			set { m_localPosition = value; }
		}

		public Vector3 position
		{
			get { return m_parent == null ? m_localPosition : m_parent.position + m_parent.rotation * m_localPosition; }
			set { m_localPosition = m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * (value - m_parent.position); }
		}

		public Quaternion rotation
		{
			get { return m_parent == null ? m_localRotation : m_parent.rotation * m_localRotation; }
			set { m_localRotation = m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * value; }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		public Vector3 forward
		{
			get { return rotation * Vector3.forward; }
			set { rotation = Quaternion.LookRotation(value); }
		}

		public Transform parent
		{
			get { return m_parent; }
			set { SetParent(value, true); }
		}

		public void SetParent(Transform newParent, bool worldPositionStays)
		{
			for (Transform t = newParent; t != null; t = t.m_parent)
			{
				if (t == this)
				{
					throw new InvalidOperationException("SetParent: a transform cannot be its own ancestor.");
				}
			}
			Vector3 pos = position;
			Quaternion rot = rotation;
			if (m_parent != null)
			{
				m_parent.m_children.Remove(this);
			}
			m_parent = newParent;
			if (newParent != null)
			{
				newParent.m_children.Add(this);
			}
			if (worldPositionStays)
			{
				position = pos;
				rotation = rot;
			}
		}

		internal void DetachFromParent()
		{
			if (m_parent != null)
			{
				m_parent.m_children.Remove(this);
				m_parent = null;
			}
		}

		public IEnumerator GetEnumerator() { return new List<Transform>(m_children).GetEnumerator(); }

		public void LookAt(Vector3 worldPosition) { LookAt(worldPosition, Vector3.up); }

		public void LookAt(Vector3 worldPosition, Vector3 worldUp)
		{
			Vector3 d = worldPosition - position;
			if (d.sqrMagnitude > 0)
			{
				rotation = Quaternion.LookRotation(d, worldUp);
			}
		}

		// Around a local axis (Space.Self, Unity's default).
		public void Rotate(Vector3 axis, float angle) { m_localRotation = m_localRotation * Quaternion.AngleAxis(angle, axis); }

		// Along local axes (Space.Self).
		public void Translate(Vector3 translation) { position = position + rotation * translation; }
	}

	public class Behaviour : Component
	{
		bool m_enabled = true;

		public bool enabled
		{
			get { return m_enabled; }
			// Only stores the flag. Unity calls OnEnable or OnDisable on the script when this
			// changes on an active object, and this stub does not.
			set { m_enabled = value; }
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool m_awoken;
		internal bool m_started;
	}
}

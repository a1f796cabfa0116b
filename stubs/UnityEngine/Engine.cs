// Part of the plain UnityEngine stand-in (not the engine): the host loop (Engine, a host extra,
// not Unity API) with Unity's lifecycle: Awake, Start, Update, LateUpdate, OnGUI, OnDestroy.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		static readonly List<GameObject> s_objects = new List<GameObject>();
		static readonly List<MonoBehaviour> s_behaviours = new List<MonoBehaviour>();
		static readonly List<MonoBehaviour> s_deferredAwake = new List<MonoBehaviour>();
		static readonly List<Object> s_destroyQueue = new List<Object>();
		static readonly Dictionary<Type, Callbacks> s_callbacks = new Dictionary<Type, Callbacks>();
		static int s_loadDepth;
		static bool s_cultureSet;

		sealed class Callbacks
		{
			public MethodInfo Awake, Start, Update, LateUpdate, OnGUI, OnDestroy;
		}

		static Engine()
		{
			EnsureCulture();
		}

		// The save files are comma-separated and read with float.Parse.
		internal static void EnsureCulture()
		{
			if (s_cultureSet)
			{
				return;
			}
			s_cultureSet = true;
			CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
			CultureInfo.DefaultThreadCurrentUICulture = CultureInfo.InvariantCulture;
			CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
			CultureInfo.CurrentUICulture = CultureInfo.InvariantCulture;
		}

		// Live GameObjects in creation order (those destroyed leave at the end of the frame).
		public static IReadOnlyList<GameObject> Objects { get { return s_objects; } }

		// The first live, active GameObject with this name, or null.
		public static GameObject Find(string name)
		{
			foreach (GameObject g in s_objects)
			{
				if (!g.m_dead && g.name == name && g.activeInHierarchy)
				{
					return g;
				}
			}
			return null;
		}

		// Builds a scene: Awakes of everything made inside run after build, in creation order.
		public static void Load(Action build)
		{
			EnsureCulture();
			BeginLoad();
			try
			{
				build();
			}
			finally
			{
				EndLoad();
			}
		}

		// One frame: Start (new behaviours), Update, LateUpdate, OnGUI, destroys, time step.
		public static void Frame()
		{
			EnsureCulture();
			GUI.ClearDraws();
			for (int i = 0; i < s_behaviours.Count; i++)
			{
				MonoBehaviour b = s_behaviours[i];
				if (b.m_dead || b.m_destroyPending || !b.gameObject.activeInHierarchy || b.gameObject.destroyPending)
				{
					continue;
				}
				if (!b.m_awoken)
				{
					b.m_awoken = true;
					Call(b, Get(b).Awake, "Awake");
				}
				if (!b.m_started && b.enabled)
				{
					b.m_started = true;
					Call(b, Get(b).Start, "Start");
				}
			}
			// Behaviours added from here on start next frame.
			int count = s_behaviours.Count;
			for (int i = 0; i < count; i++)
			{
				MonoBehaviour b = s_behaviours[i];
				if (Runnable(b))
				{
					Call(b, Get(b).Update, "Update");
				}
			}
			for (int i = 0; i < count; i++)
			{
				MonoBehaviour b = s_behaviours[i];
				if (Runnable(b))
				{
					Call(b, Get(b).LateUpdate, "LateUpdate");
				}
			}
			for (int i = 0; i < count; i++)
			{
				MonoBehaviour b = s_behaviours[i];
				if (Runnable(b) && Get(b).OnGUI != null)
				{
					GUI.ResetState(b);
					Call(b, Get(b).OnGUI, "OnGUI");
				}
			}
			GUI.ResetState();
			ProcessDestroys();
			Time.Advance();
		}

		// Drops the whole scene and the per-game statics; prefab and resource registries stay.
		public static void Reset()
		{
			foreach (GameObject g in s_objects)
			{
				foreach (Component c in g.m_components)
				{
					c.m_dead = true;
				}
				g.m_dead = true;
			}
			s_objects.Clear();
			s_behaviours.Clear();
			s_deferredAwake.Clear();
			s_destroyQueue.Clear();
			s_loadDepth = 0;
			Time.Reset();
			Input.Reset();
			GUI.Reset();
			Screen.Reset();
			RenderSettings.Reset();
			Debug.errorCount = 0;
			Debug.lastError = null;
		}

		static bool Runnable(MonoBehaviour b)
		{
			return b.m_started && !b.m_dead && !b.m_destroyPending && b.enabled
				&& b.gameObject.activeInHierarchy && !b.gameObject.destroyPending;
		}

		internal static void BeginLoad()
		{
			s_loadDepth++;
		}

		internal static void EndLoad()
		{
			if (--s_loadDepth > 0)
			{
				return;
			}
			s_loadDepth = 0;
			var list = new List<MonoBehaviour>(s_deferredAwake);
			s_deferredAwake.Clear();
			foreach (MonoBehaviour b in list)
			{
				TryAwake(b);
			}
		}

		internal static void Register(GameObject g)
		{
			s_objects.Add(g);
		}

		internal static void ComponentAdded(Component c)
		{
			Serialization.ApplyDefaults(c, 0);
			var b = c as MonoBehaviour;
			if (b == null)
			{
				return;
			}
			if (c.gameObject.isPrefab)
			{
				return;
			}
			s_behaviours.Add(b);
			if (s_loadDepth > 0)
			{
				s_deferredAwake.Add(b);
			}
			else
			{
				TryAwake(b);
			}
		}

		// Awake waits while the object is inactive (the frame loop runs it later).
		static void TryAwake(MonoBehaviour b)
		{
			if (b.m_awoken || b.m_dead || !b.gameObject.activeInHierarchy)
			{
				return;
			}
			b.m_awoken = true;
			Call(b, Get(b).Awake, "Awake");
		}

		internal static Object Instantiate(Object original, bool place, Vector3 position, Quaternion rotation)
		{
			if (original == null)
			{
				throw new ArgumentException("The Object you want to instantiate is null.");
			}
			if (original is TextAsset text)
			{
				return new TextAsset(text.text) { name = text.name + "(Clone)" };
			}
			// This stub copies only prefab handles (by running their maker again) and TextAssets,
			// and throws for anything else. Unity's Instantiate clones any Object, including live
			// scene GameObjects and components.
			var prefab = original as GameObject;
			if (prefab == null || !prefab.isPrefab)
			{
				throw new NotSupportedException("Instantiate: only prefab handles and TextAssets can be copied here (" + original.name + ").");
			}
			GameObject root;
			BeginLoad();
			try
			{
				root = prefab.m_maker();
				if (root == null)
				{
					throw new InvalidOperationException("Prefab maker returned null: " + prefab.name);
				}
				if (place)
				{
					root.transform.position = position;
					root.transform.rotation = rotation;
				}
				root.name = prefab.name + "(Clone)";
			}
			finally
			{
				EndLoad();
			}
			return root;
		}

		internal static void Destroy(Object obj)
		{
			if (Object.IsNull(obj) || obj.m_destroyPending)
			{
				return;
			}
			if (obj is Transform)
			{
				Debug.LogError("Destroying the transform component is not allowed.");
				return;
			}
			obj.m_destroyPending = true;
			s_destroyQueue.Add(obj);
		}

		static void ProcessDestroys()
		{
			for (int i = 0; i < s_destroyQueue.Count; i++)
			{
				Object obj = s_destroyQueue[i];
				if (obj.m_dead)
				{
					continue;
				}
				if (obj is GameObject g)
				{
					g.transform.DetachFromParent();
					Kill(g);
				}
				else if (obj is Component c)
				{
					KillComponent(c);
					c.gameObject.m_components.Remove(c);
				}
				else
				{
					obj.m_dead = true;
				}
			}
			s_destroyQueue.Clear();
			s_objects.RemoveAll(g => g.m_dead);
			s_behaviours.RemoveAll(b => b.m_dead);
		}

		static void Kill(GameObject g)
		{
			foreach (Transform child in new List<Transform>(g.transform.m_children))
			{
				Kill(child.gameObject);
			}
			foreach (Component c in g.m_components)
			{
				KillComponent(c);
			}
			g.m_dead = true;
		}

		static void KillComponent(Component c)
		{
			if (c.m_dead)
			{
				return;
			}
			if (c is MonoBehaviour b && b.m_awoken)
			{
				Call(b, Get(b).OnDestroy, "OnDestroy");
			}
			c.m_dead = true;
		}

		static Callbacks Get(MonoBehaviour b)
		{
			Type type = b.GetType();
			if (!s_callbacks.TryGetValue(type, out Callbacks cb))
			{
				cb = new Callbacks
				{
					Awake = Find(type, "Awake"),
					Start = Find(type, "Start"),
					Update = Find(type, "Update"),
					LateUpdate = Find(type, "LateUpdate"),
					OnGUI = Find(type, "OnGUI"),
					OnDestroy = Find(type, "OnDestroy"),
				};
				s_callbacks[type] = cb;
			}
			return cb;
		}

		// The most derived parameterless method of that name, private ones of base classes included.
		static MethodInfo Find(Type type, string name)
		{
			const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				MethodInfo m = t.GetMethod(name, flags, null, Type.EmptyTypes, null);
				if (m != null)
				{
					return m;
				}
			}
			return null;
		}

		// An exception is logged and the frame goes on.
		static void Call(MonoBehaviour b, MethodInfo m, string what)
		{
			if (m == null)
			{
				return;
			}
			try
			{
				m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, null, null);
			}
			catch (Exception e)
			{
				Debug.LogError(b.GetType().Name + "." + what + " (" + b.name + "): " + e);
			}
		}
	}

	// Unity's loader defaults for public fields of a new component.
	static class Serialization
	{
		internal static void ApplyDefaults(object target, int depth)
		{
			// The stub fills only public fields and stops making nested [Serializable] objects
			// after four levels. Unity's loader also fills private fields marked [SerializeField]
			// and nests deeper before it hits its depth limit.
			foreach (FieldInfo f in target.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
			{
				if (f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false) || f.GetValue(target) != null)
				{
					continue;
				}
				Type t = f.FieldType;
				if (t == typeof(string))
				{
					f.SetValue(target, "");
				}
				else if (t.IsArray && t.GetArrayRank() == 1)
				{
					f.SetValue(target, Array.CreateInstance(t.GetElementType(), 0));
				}
				else if (t == typeof(AnimationCurve))
				{
					f.SetValue(target, new AnimationCurve());
				}
				else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
				{
					f.SetValue(target, Activator.CreateInstance(t));
				}
				else if (depth < 4 && t.IsClass && !t.IsAbstract && t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Object).IsAssignableFrom(t)
					&& !typeof(Delegate).IsAssignableFrom(t) && t.GetConstructor(Type.EmptyTypes) != null)
				{
					// [Serializable] plain classes are created too, as Unity's loader does.
					object value = Activator.CreateInstance(t);
					ApplyDefaults(value, depth + 1);
					f.SetValue(target, value);
				}
			}
		}
	}
}

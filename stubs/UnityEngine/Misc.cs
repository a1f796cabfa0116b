// Part of the plain UnityEngine stand-in (not the engine): audio, rendering state, particles,
// camera, terrain, physics, resources, application, debug log, time and screen.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public class UnityException : Exception
	{
		public UnityException() { }
	}

	public enum SystemLanguage
	{
		English = 1
	}

	public enum FogMode
	{
		ExponentialSquared = 3
	}

	// --- assets ---

	public class TextAsset : Object
	{
		readonly string m_text;

		public TextAsset() : this("") { }

		// Host extra: a text asset holding this text.
		public TextAsset(string text) { m_text = text ?? ""; }

		public string text { get { return m_text; } }
		public override string ToString() { return m_text; }
	}

	public class AudioClip : Object
	{
	}

	public class Material : Object
	{
		readonly Dictionary<string, Color> m_colors = new Dictionary<string, Color>();
		readonly Dictionary<string, Texture> m_textures = new Dictionary<string, Texture>();

		public Material() { }

		public Color color
		{
			get { return GetColor("_Color"); }
			set { SetColor("_Color", value); }
		}

		public void SetColor(string propertyName, Color color) { m_colors[propertyName] = color; }
		public Color GetColor(string propertyName) { return m_colors.TryGetValue(propertyName, out Color c) ? c : Color.white; }
		public void SetTexture(string propertyName, Texture texture) { m_textures[propertyName] = texture; }
		public Texture GetTexture(string propertyName) { return m_textures.TryGetValue(propertyName, out Texture t) ? t : null; }
	}

	public class AsyncOperation
	{
	}

	// --- components that hold values and draw or play nothing ---

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float volume = 1f;
		public float pitch = 1f;
		public float time;
		public bool playOnAwake = true;

		public bool isPlaying { get; private set; }

		public void Play()
		{
			// Playing only depends on a clip being set, and time stays at 0 while playing, unlike
			// Unity, where it advances with the sound.
			isPlaying = clip != null;
			time = 0;
		}

		public void Stop()
		{
			isPlaying = false;
			time = 0;
		}

		/// <summary>
		/// Plays nothing in this stub; Unity creates a temporary audio source at the position and
		/// plays the clip there.
		/// </summary>
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1f) { }
	}

	public abstract class Collider : Component
	{
		public bool enabled = true;
	}

	public class TerrainCollider : Collider
	{
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
	}

	public class Renderer : Component
	{
		Material[] m_materials = { new Material() };

		public bool enabled = true;

		public Material[] materials
		{
			get { return (Material[])m_materials.Clone(); }
			set { m_materials = value == null ? new Material[0] : (Material[])value.Clone(); }
		}

		public Material material
		{
			// Returns the stored material itself, unlike Unity, whose renderer.material makes and
			// keeps a per-renderer copy of the shared material on first use.
			get
			{
				if (m_materials.Length == 0)
				{
					m_materials = new[] { new Material() };
				}
				return m_materials[0];
			}
			set
			{
				if (m_materials.Length == 0)
				{
					m_materials = new Material[1];
				}
				m_materials[0] = value;
			}
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class ParticleRenderer : Renderer
	{
	}

	public class ParticleEmitter : Component
	{
		public bool emit = true;
		public float minSize = 0.1f;
		public float maxSize = 0.1f;
		public float minEnergy = 3f;
		public float maxEnergy = 3f;
		public float minEmission = 50f;
		public float maxEmission = 50f;
		public Vector3 localVelocity;
	}

	public class ParticleAnimator : Component
	{
		public Color[] colorAnimation = { Color.white, Color.white, Color.white, Color.white, Color.white };
		public Vector3 force;
		public float sizeGrow;
	}

	public class Light : Behaviour
	{
		public Color color = Color.white;
	}

	public class Skybox : Behaviour
	{
		public Material material;
	}

	public static class RenderSettings
	{
		public static bool fog;
		public static Color fogColor;
		public static FogMode fogMode;
		public static float fogDensity;
		public static Color ambientLight;

		internal static void Reset()
		{
			fog = false;
			fogColor = new Color(0.5f, 0.5f, 0.5f, 1f);
			fogMode = FogMode.ExponentialSquared;
			fogDensity = 0.01f;
			ambientLight = new Color(0.2f, 0.2f, 0.2f, 1f);
		}

		static RenderSettings()
		{
			Reset();
		}
	}

	// A pinhole camera on its transform; results are finite for any point.
	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public float farClipPlane = 1000f;

		float Focal { get { return Screen.height * 0.5f / Mathf.Tan(Mathf.Clamp(fieldOfView, 1f, 179f) * 0.5f * Mathf.Deg2Rad); } }

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float z = Math.Abs(local.z) < 1e-4f ? (local.z < 0 ? -1e-4f : 1e-4f) : local.z;
			float f = Focal;
			return new Vector3(Screen.width * 0.5f + local.x * f / z, Screen.height * 0.5f + local.y * f / z, local.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float f = Focal;
			var local = new Vector3((position.x - Screen.width * 0.5f) * position.z / f, (position.y - Screen.height * 0.5f) * position.z / f, position.z);
			return transform.position + transform.rotation * local;
		}

		public Vector3 ViewportToScreenPoint(Vector3 position)
		{
			return new Vector3(position.x * Screen.width, position.y * Screen.height, position.z);
		}
	}

	// --- terrain and physics: flat ground, no colliders simulated ---

	public class TerrainData : Object
	{
		public Vector3 size = new Vector3(2000f, 100f, 2000f);

		// Height above the terrain's own position: flat.
		public float GetInterpolatedHeight(float x, float y) { return 0f; }
	}

	public class Terrain : MonoBehaviour
	{
		public TerrainData terrainData;
		public float heightmapPixelError = 5f;
	}

	public struct Ray
	{
		Vector3 m_origin;
		Vector3 m_direction;

		public Ray(Vector3 origin, Vector3 direction)
		{
			m_origin = origin;
			m_direction = direction.normalized;
		}

		public Vector3 origin
		{
			get { return m_origin; }
			set { m_origin = value; }
		}

		public Vector3 direction
		{
			get { return m_direction; }
			set { m_direction = value.normalized; }
		}
	}

	public struct RaycastHit
	{
		public Collider collider;
		public float distance;
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance = Mathf.Infinity, int layerMask = -5)
		{
			hitInfo = new RaycastHit();
			// Always misses in this stub, whatever the ray, distance or mask; Unity tests the
			// scene's colliders.
			return false;
		}
	}

	// --- resources ---

	// Host extra: marks a static parameterless method returning GameObject as the prefab maker
	// for a Resources path.
	[AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
	public class PrefabAttribute : Attribute
	{
		public PrefabAttribute(string path)
		{
			Path = path;
		}

		public string Path { get; }
	}

	public static class Resources
	{
		static readonly Dictionary<string, Func<Object>> s_makers = new Dictionary<string, Func<Object>>();
		static readonly Dictionary<string, Func<GameObject>> s_prefabMakers = new Dictionary<string, Func<GameObject>>();
		static readonly HashSet<string> s_explicit = new HashSet<string>();
		static readonly Dictionary<string, GameObject> s_prefabs = new Dictionary<string, GameObject>();
		static readonly Dictionary<string, Object> s_placeholders = new Dictionary<string, Object>();
		static readonly HashSet<Assembly> s_scanned = new HashSet<Assembly>();
		static bool s_forcedLoad;

		// Host extra: an asset maker (e.g. a TextAsset); called on each Load.
		public static void Register(string path, Func<Object> maker)
		{
			s_makers[path] = maker;
			s_explicit.Add(path);
		}

		public static Object Load(string path, Type systemTypeInstance)
		{
			Type type = systemTypeInstance ?? typeof(Object);
			Scan();
			if (type.IsAssignableFrom(typeof(GameObject)))
			{
				GameObject prefab = PrefabFor(path, type == typeof(GameObject));
				if (prefab != null)
				{
					return prefab;
				}
			}
			if (s_makers.TryGetValue(path, out Func<Object> maker))
			{
				Object o = maker();
				return type.IsInstanceOfType(o) ? o : null;
			}
			// A path with no maker gives a blank texture, audio clip or material here, where
			// Unity's Load returns null; other types still give null.
			return Placeholder(path, type);
		}

		/// <summary>
		/// Unloads nothing in this stub, unlike Unity, which frees assets no longer referenced.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }

		static GameObject PrefabFor(string path, bool anyMaker)
		{
			if (s_prefabs.TryGetValue(path, out GameObject handle))
			{
				return handle;
			}
			Func<GameObject> maker;
			if (!s_prefabMakers.TryGetValue(path, out maker))
			{
				if (!anyMaker || !s_makers.TryGetValue(path, out Func<Object> general))
				{
					return null;
				}
				maker = () => (GameObject)general();
			}
			handle = GameObject.Prefab(path.Substring(path.LastIndexOf('/') + 1), maker);
			s_prefabs[path] = handle;
			return handle;
		}

		// Missing art: one blank object per path and kind, named after the path.
		static Object Placeholder(string path, Type type)
		{
			Object o;
			string key;
			if (type == typeof(Texture) || type == typeof(Texture2D))
			{
				key = "Texture|" + path;
				if (!s_placeholders.TryGetValue(key, out o))
				{
					o = new Texture2D(64, 64);
				}
			}
			else if (type == typeof(AudioClip))
			{
				key = "AudioClip|" + path;
				if (!s_placeholders.TryGetValue(key, out o))
				{
					o = new AudioClip();
				}
			}
			else if (type == typeof(Material))
			{
				key = "Material|" + path;
				if (!s_placeholders.TryGetValue(key, out o))
				{
					o = new Material();
				}
			}
			else
			{
				return null;
			}
			o.name = path;
			s_placeholders[key] = o;
			return o;
		}

		// Registers the [Prefab] methods of every loaded assembly not yet seen.
		static void Scan()
		{
			if (!s_forcedLoad)
			{
				s_forcedLoad = true;
				try
				{
					Assembly.Load(new AssemblyName("Assembly-CSharp"));
				}
				catch (Exception)
				{
					// not present: fine
				}
			}
			foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
			{
				if (!s_scanned.Add(asm) || asm.IsDynamic)
				{
					continue;
				}
				string n = asm.GetName().Name ?? "";
				if (n.StartsWith("System") || n.StartsWith("Microsoft") || n == "mscorlib" || n == "netstandard" || n.StartsWith("xunit"))
				{
					continue;
				}
				Type[] types;
				try
				{
					types = asm.GetTypes();
				}
				catch (ReflectionTypeLoadException e)
				{
					types = e.Types;
				}
				foreach (Type t in types)
				{
					if (t == null)
					{
						continue;
					}
					foreach (MethodInfo m in t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (m.ReturnType != typeof(GameObject) || m.GetParameters().Length != 0)
						{
							continue;
						}
						foreach (PrefabAttribute a in m.GetCustomAttributes<PrefabAttribute>())
						{
							if (!s_explicit.Contains(a.Path))
							{
								MethodInfo method = m;
								s_prefabMakers[a.Path] = () => (GameObject)method.Invoke(null, BindingFlags.DoNotWrapExceptions, null, null, null);
							}
						}
					}
				}
			}
		}
	}

	// --- application, log, time, screen ---

	public static class Application
	{
		static Application()
		{
			Engine.EnsureCulture();
		}

		// PERSISTENT_DATA_PATH if set, else the Linux player's folder; created on use.
		public static string persistentDataPath
		{
			get
			{
				string path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
				if (string.IsNullOrEmpty(path))
				{
					string home = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
					path = System.IO.Path.Combine(home, ".config", "unity3d", "BoatRace");
				}
				path = path.TrimEnd('/');
				Directory.CreateDirectory(path);
				return path;
			}
		}

		public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;

		/// <summary>
		/// Only logs the URL, unlike Unity, which opens it in the browser.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("Application.OpenURL: " + url); }
	}

	public static class Debug
	{
		// Host extras: errors logged so far (cleared by Engine.Reset) and the last one.
		public static int errorCount;
		public static string lastError;

		public static void Log(object message) { Console.Error.WriteLine(message); }

		public static void LogError(object message)
		{
			errorCount++;
			lastError = message == null ? "null" : message.ToString();
			Console.Error.WriteLine("Error: " + message);
		}
	}

	public static class Time
	{
		static readonly Stopwatch s_clock = Stopwatch.StartNew();

		// Host extra: the fixed frame step before timeScale.
		//a hair under 1/30 s: real frame times never add up exactly to a round timer limit
		public const float frameStep = 0.0333f;

		public static float timeScale = 1f;
		public static float deltaTime { get { return frameStep * timeScale; } }
		public static float time { get; private set; }
		public static int frameCount { get; private set; }
		public static float realtimeSinceStartup { get { return (float)s_clock.Elapsed.TotalSeconds; } }

		internal static void Advance()
		{
			time += deltaTime;
			frameCount++;
		}

		internal static void Reset()
		{
			time = 0;
			frameCount = 0;
			timeScale = 1f;
		}
	}

	public static class Screen
	{
		// Settable by the host (800 x 480 by default).
		public static int width { get; set; } = 800;
		public static int height { get; set; } = 480;

		internal static void Reset()
		{
			width = 800;
			height = 480;
		}
	}
}

// Stands in for the Unity engine, which cannot run here: a plain scene of objects and components with only
// the members that src/ and the example call. No parenting (localPosition is position), no rendering, no
// physics. Host, at the bottom, is not Unity API: it is the host-side entry that registers scene builders
// and steps frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		/// <summary>
		/// Removes a component at once and does nothing for a GameObject, unlike Unity, which
		/// destroys either one at the end of the frame.
		/// </summary>
		public static void Destroy(Object obj)
		{
			if (obj is Component component)
			{
				component.gameObject.components.Remove(component);
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public bool started;

		public void StartCoroutine(IEnumerator routine)
		{
			Host.Advance(new Host.Routine { routine = routine });
		}
	}

	public class GameObject : Object
	{
		public string name;
		public bool activeSelf = true;
		public Transform transform = new Transform();
		public List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			Host.scene.Add(this);
		}

		public AudioSource audio { get { return this.GetComponent<AudioSource>(); } }
		public Rigidbody rigidbody { get { return this.GetComponent<Rigidbody>(); } }
		public Camera camera { get { return this.GetComponent<Camera>(); } }
		public Collider collider { get { return this.GetComponent<Collider>(); } }

		public static GameObject Find(string name)
		{
			return Host.scene.Find(obj => obj.activeSelf && obj.name == name);
		}

		public void SetActive(bool value)
		{
			this.activeSelf = value;
		}

		public T GetComponent<T>() where T : Component
		{
			return this.components.Find(component => component is T) as T;
		}

		public Component GetComponent(string type)
		{
			return this.components.Find(component => component.GetType().Name == type);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)this.AddComponent(typeof(T));
		}

		public Component AddComponent(string type)
		{
			return this.AddComponent(typeof(GameObject).Assembly.GetType(type, true));
		}

		private Component AddComponent(Type type)
		{
			Component component = (Component)Activator.CreateInstance(type);
			component.gameObject = this;
			this.components.Add(component);
			return component;
		}

		/// <summary>
		/// Calls the named method on each MonoBehaviour here; one that returns IEnumerator runs as a coroutine.
		/// </summary>
		public void SendMessage(string methodName, object value = null)
		{
			bool received = false;
			foreach (Component component in this.components.ToArray())
			{
				MethodInfo method = component.GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
				if (component is MonoBehaviour behaviour && method != null)
				{
					received = true;
					object[] args = method.GetParameters().Length == 0 ? null : new object[] { value };
					if (method.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, args, null) is IEnumerator routine)
					{
						behaviour.StartCoroutine(routine);
					}
				}
			}
			if (!received)
			{
				// Throws when no component has the method, unlike Unity, which with the default
				// options logs an error and carries on.
				throw new MissingMethodException("SendMessage " + methodName + " has no receiver on " + this.name);
			}
		}
	}

	public class Transform
	{
		public Vector3 position;
		private Vector3 angles;

		public Vector3 localPosition { get { return this.position; } set { this.position = value; } }

		/// <summary>
		/// Read back in 0..360 whatever was written, as the engine does.
		/// </summary>
		public Vector3 localEulerAngles
		{
			get { return this.angles; }
			set { this.angles = new Vector3((value.x % 360 + 360) % 360, (value.y % 360 + 360) % 360, (value.z % 360 + 360) % 360); }
		}
	}

	public class Camera : Behaviour
	{
	}

	public class AudioSource : Component
	{
		public bool isPlaying;

		/// <summary>
		/// Only sets a flag: nothing is heard, and isPlaying stays true until Stop, unlike Unity,
		/// where it turns false when the clip ends.
		/// </summary>
		public void Play()
		{
			this.isPlaying = true;
		}

		public void Stop()
		{
			this.isPlaying = false;
		}
	}

	public enum RigidbodyConstraints
	{
		None,
		FreezePosition
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public RigidbodyConstraints constraints;
	}

	public class Collider : Component
	{
		public Bounds bounds;
	}

	public struct Bounds
	{
		public Vector3 center;
		public Vector3 size;

		public Bounds(Vector3 center, Vector3 size)
		{
			this.center = center;
			this.size = size;
		}

		public bool Contains(Vector3 point)
		{
			Vector3 offset = point - this.center;
			return Math.Abs(offset.x) <= this.size.x / 2 && Math.Abs(offset.y) <= this.size.y / 2 && Math.Abs(offset.z) <= this.size.z / 2;
		}
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;
		public static Vector3 zero = new Vector3(0, 0, 0);

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator -(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator *(Vector3 a, float d)
		{
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", this.x, this.y, this.z);
		}
	}

	public struct Vector4
	{
		public static Vector4 zero = new Vector4();
	}

	public static class Mathf
	{
		public static float Abs(float f)
		{
			return Math.Abs(f);
		}
	}

	public static class Time
	{
		public static float timeScale = 1f;
		public static float time;
		public static float deltaTime;
		public static float unscaledDeltaTime;
		public static int frameCount;
		internal static float levelStart;

		public static float timeSinceLevelLoad { get { return time - levelStart; } }
	}

	public class WaitForSeconds
	{
		public float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public static class PlayerPrefs
	{
		private static Dictionary<string, int> ints = new Dictionary<string, int>();

		/// <summary>
		/// Values live only in memory for the life of the process, unlike Unity, which keeps them
		/// between runs.
		/// </summary>
		public static int GetInt(string key, int defaultValue = 0)
		{
			return ints.TryGetValue(key, out int value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			ints[key] = value;
		}
	}

	public static class AudioListener
	{
		public static bool pause;
	}

	public static class Application
	{
		public static int loadedLevel;

		/// <summary>
		/// Takes effect at the end of the current frame.
		/// </summary>
		public static void LoadLevel(int index)
		{
			if (!Host.levels.ContainsKey(index))
			{
				throw new ArgumentException("no level " + index + " is registered");
			}
			Host.pendingLevel = index;
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	/// <summary>
	/// Not Unity API: the host's side. levels maps a level index to the code that builds its scene; Run steps frames.
	/// </summary>
	public static class Host
	{
		public class Routine
		{
			public IEnumerator routine;
			public float resumeAt;
			public int frame;
		}

		public const float frameTime = 0.02f;
		public static Dictionary<int, Action> levels = new Dictionary<int, Action>();
		public static List<GameObject> scene = new List<GameObject>();
		internal static List<Routine> routines = new List<Routine>();
		internal static int? pendingLevel;

		/// <summary>
		/// Each frame: scaled time advances, every enabled MonoBehaviour of an active object gets Start once and
		/// then Update, coroutines due resume, and a pending level load replaces the scene.
		/// </summary>
		public static void Run(float seconds)
		{
			for (int frames = Math.Max(1, (int)Math.Round(seconds / frameTime)); frames > 0; frames--)
			{
				Time.frameCount++;
				Time.unscaledDeltaTime = frameTime;
				Time.deltaTime = frameTime * Time.timeScale;
				Time.time += Time.deltaTime;
				foreach (GameObject obj in scene.ToArray())
				{
					foreach (Component component in obj.components.ToArray())
					{
						if (component is MonoBehaviour behaviour && behaviour.enabled && obj.activeSelf && obj.components.Contains(behaviour))
						{
							if (!behaviour.started)
							{
								behaviour.started = true;
								Call(behaviour, "Start");
							}
							Call(behaviour, "Update");
						}
					}
				}
				foreach (Routine routine in routines.ToArray())
				{
					if (Time.frameCount > routine.frame && Time.time >= routine.resumeAt)
					{
						Advance(routine);
					}
				}
				if (pendingLevel != null)
				{
					scene.Clear();
					routines.Clear();
					Application.loadedLevel = pendingLevel.Value;
					pendingLevel = null;
					Time.levelStart = Time.time;
					levels[Application.loadedLevel]();
				}
			}
		}

		internal static void Advance(Routine routine)
		{
			routines.Remove(routine);
			if (routine.routine.MoveNext())
			{
				WaitForSeconds wait = routine.routine.Current as WaitForSeconds;
				routine.resumeAt = Time.time + (wait == null ? 0 : wait.seconds);
				routine.frame = Time.frameCount;
				routines.Add(routine);
			}
		}

		private static void Call(MonoBehaviour behaviour, string methodName)
		{
			MethodInfo method = behaviour.GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, Type.EmptyTypes);
			if (method != null)
			{
				method.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, null, null);
			}
		}
	}
}

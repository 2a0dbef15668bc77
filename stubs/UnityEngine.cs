/*
 * Stand-in for the game engine (namespace UnityEngine), with only what the game calls: objects,
 * scenes, messages found by name, a 1/60 s frame, a plain rigidbody move, ray casts against
 * sphere colliders, one finger and the back key, a top-down camera, and AndroidJavaObject. What a
 * phone would show or play is one line on standard output. Host is the engine's own side, which
 * example/ drives: it registers the scenes and assets, passes the input on and runs the frames.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2(float p_x, float p_y)
		{
			x = p_x;
			y = p_y;
		}

		public static Vector2 one { get { return new Vector2(1, 1); } }

		public static Vector2 operator *(Vector2 p_v, float p_f) { return new Vector2(p_v.x * p_f, p_v.y * p_f); }
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float p_x, float p_y, float p_z)
		{
			x = p_x;
			y = p_y;
			z = p_z;
		}

		public float magnitude { get { return (float)Math.Sqrt(Dot(this, this)); } }
		public Vector3 normalized { get { return magnitude > 0 ? this * (1 / magnitude) : new Vector3(); } }

		public static Vector3 operator +(Vector3 p_a, Vector3 p_b) { return new Vector3(p_a.x + p_b.x, p_a.y + p_b.y, p_a.z + p_b.z); }
		public static Vector3 operator -(Vector3 p_a, Vector3 p_b) { return p_a + -1 * p_b; }
		public static Vector3 operator *(Vector3 p_v, float p_f) { return new Vector3(p_v.x * p_f, p_v.y * p_f, p_v.z * p_f); }
		public static Vector3 operator *(float p_f, Vector3 p_v) { return p_v * p_f; }

		public static float Dot(Vector3 p_a, Vector3 p_b) { return p_a.x * p_b.x + p_a.y * p_b.y + p_a.z * p_b.z; }

		public static Vector3 Lerp(Vector3 p_a, Vector3 p_b, float p_t)
		{
			return p_a + (p_b - p_a) * Mathf.Clamp01(p_t);
		}
	}

	public struct Quaternion
	{
		public static Quaternion identity { get { return new Quaternion(); } }
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float p_r, float p_g, float p_b, float p_a)
		{
			r = p_r;
			g = p_g;
			b = p_b;
			a = p_a;
		}

		public static Color green { get { return new Color(0, 1, 0, 1); } }
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float p_x, float p_y, float p_width, float p_height)
		{
			x = p_x;
			y = p_y;
			width = p_width;
			height = p_height;
		}

		public float xMax { get { return x + width; } }
		public float yMax { get { return y + height; } }
	}

	public static class Mathf
	{
		public const float PI = (float)Math.PI;

		public static float Atan2(float p_y, float p_x) { return (float)Math.Atan2(p_y, p_x); }
		public static float Clamp01(float p_value) { return Math.Clamp(p_value, 0f, 1f); }
	}

	public class Object
	{
		internal bool m_destroyed;

		public string name { get; set; }

		// As in the engine, a destroyed object compares equal to null.
		public static bool operator ==(Object p_a, Object p_b)
		{
			bool t_aNull = p_a is null || p_a.m_destroyed, t_bNull = p_b is null || p_b.m_destroyed;
			return t_aNull || t_bNull ? t_aNull && t_bNull : ReferenceEquals(p_a, p_b);
		}

		public static bool operator !=(Object p_a, Object p_b) { return !(p_a == p_b); }
		public static implicit operator bool(Object p_object) { return p_object != null; }
		public override bool Equals(object p_other) { return base.Equals(p_other); }
		public override int GetHashCode() { return base.GetHashCode(); }

		// A copy joins the scene; each component is copied field by field, then woken.
		public static Object Instantiate(Object p_original, Vector3 p_position, Quaternion p_rotation)
		{
			GameObject t_original = (GameObject)p_original;
			GameObject t_copy = new GameObject(t_original.name + "(Clone)");
			t_copy.transform.position = p_position;
			t_copy.transform.localScale = t_original.transform.localScale;
			foreach (Component t_component in t_original.m_components)
			{
				if (t_component is Transform) continue;
				// Field values are copied as they are, so a reference to another object of the
				// original still points there, whereas Unity redirects references within the
				// cloned hierarchy to the clones.
				Component t_new = (Component)Activator.CreateInstance(t_component.GetType());
				for (Type t = t_component.GetType(); t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
				{
					foreach (FieldInfo t_field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						t_field.SetValue(t_new, t_field.GetValue(t_component));
					}
				}
				t_copy.Attach(t_new);
			}
			t_copy.Wake();
			return t_copy;
		}

		public static void DontDestroyOnLoad(Object p_target)
		{
			((GameObject)p_target).m_kept = true;
		}

		/// <summary>
		/// Removal happens at once here, while Unity destroys objects only after the current update
		/// loop.
		/// </summary>
		public static void Destroy(Object p_object)
		{
			p_object.m_destroyed = true;
			if (p_object is GameObject t_go)
			{
				Host.s_objects.Remove(t_go);
				foreach (Component t_component in t_go.m_components) t_component.m_destroyed = true;
			}
			else
			{
				((Component)p_object).gameObject.m_components.Remove((Component)p_object);
			}
		}
	}

	public class GameObject : Object
	{
		internal List<Component> m_components = new List<Component>();
		internal bool m_active = true;
		internal bool m_kept;
		internal bool m_prefab;
		private Transform m_transform;

		// A new object joins the running scene.
		public GameObject(string p_name)
		{
			name = p_name;
			m_transform = new Transform();
			Attach(m_transform);
			Host.s_objects.Add(this);
		}

		public Transform transform { get { return m_transform; } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public bool activeSelf { get { return m_active; } }

		public static GameObject Find(string p_name)
		{
			return Host.s_objects.Find(p_go => p_go.m_active && p_go.name == p_name);
		}

		public void SetActive(bool p_active)
		{
			m_active = p_active;
			Wake();
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (Component t_component in m_components)
			{
				if (t_component is T t_found) return t_found;
			}
			return null;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			return (T)Add(new T());
		}

		public Component AddComponent(string p_className)
		{
			return Add((Component)Activator.CreateInstance(Host.FindType(p_className)));
		}

		/// <summary>
		/// A message that no behaviour has is skipped silently here, whereas Unity by default logs
		/// an error when a SendMessage has no receiver.
		/// </summary>
		public void SendMessage(string p_methodName, object p_value = null)
		{
			foreach (Component t_component in m_components.ToArray())
			{
				if (t_component is MonoBehaviour) Host.Send(t_component, p_methodName, p_value);
			}
		}

		internal void Attach(Component p_component)
		{
			p_component.m_gameObject = this;
			m_components.Add(p_component);
		}

		private Component Add(Component p_component)
		{
			Attach(p_component);
			if (!Host.s_loading) Wake();
			return p_component;
		}

		// Awake, once, for each behaviour of an active object of the scene.
		internal void Wake()
		{
			foreach (Component t_component in m_components.ToArray())
			{
				if (t_component is MonoBehaviour t_behaviour && m_active && !m_prefab && !t_behaviour.m_awoken)
				{
					t_behaviour.m_awoken = true;
					Host.Send(t_behaviour, "Awake", null);
				}
			}
		}
	}

	public class Component : Object
	{
		internal GameObject m_gameObject;

		public GameObject gameObject { get { return m_gameObject; } }
		public Transform transform { get { return m_gameObject.transform; } }
		public Rigidbody rigidbody { get { return m_gameObject.rigidbody; } }
		public Collider collider { get { return m_gameObject.GetComponent<Collider>(); } }

		public T GetComponent<T>() where T : Component
		{
			return m_gameObject.GetComponent<T>();
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool m_awoken;
		internal bool m_started;

		public void Invoke(string p_methodName, float p_time)
		{
			Host.s_invokes.Add((this, p_methodName, Time.fixedTime + p_time));
		}
	}

	public class Transform : Component
	{
		private Transform m_parent;
		private int m_childCount;

		public Vector3 position;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public int childCount { get { return m_childCount; } }

		public Transform parent
		{
			get { return m_parent; }
			set
			{
				if (m_parent is not null) m_parent.m_childCount--;
				m_parent = value;
				if (m_parent is not null) m_parent.m_childCount++;
			}
		}
	}

	public enum ForceMode { Impulse, VelocityChange }

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public bool isKinematic;

		// The mass is 1, so an impulse changes the velocity by the force itself.
		public void AddForce(Vector3 p_force, ForceMode p_mode)
		{
			velocity = velocity + p_force;
		}

		public void WakeUp()
		{
		}
	}

	public class Collider : Component
	{
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = new Vector3(1, 1, 1);
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
	}

	public struct ContactPoint
	{
		public Vector3 point;
		public Vector3 normal;
		public Collider otherCollider;
	}

	public class Collision
	{
		public Collider collider;
		public ContactPoint[] contacts;
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public Collider collider;
	}

	public static class Physics
	{
		// The nearest sphere of an active object whose surface the ray meets; a sphere holding the
		// origin is skipped.
		public static bool Raycast(Vector3 p_origin, Vector3 p_direction, out RaycastHit p_hit, float p_maxDistance)
		{
			p_hit = new RaycastHit();
			Vector3 t_direction = p_direction.normalized;
			foreach (GameObject t_go in Host.s_objects)
			{
				SphereCollider t_sphere = t_go.GetComponent<SphereCollider>();
				if (!t_go.m_active || t_sphere is null) continue;
				Vector3 t_offset = p_origin - t_go.transform.position;
				float t_b = Vector3.Dot(t_offset, t_direction);
				float t_c = Vector3.Dot(t_offset, t_offset) - t_sphere.radius * t_sphere.radius;
				if (t_c <= 0 || t_b * t_b - t_c < 0) continue;
				float t_distance = -t_b - (float)Math.Sqrt(t_b * t_b - t_c);
				if (t_distance < 0 || t_distance > p_maxDistance) continue;
				p_maxDistance = t_distance;
				p_hit.point = p_origin + t_direction * t_distance;
				p_hit.collider = t_sphere;
			}
			return p_hit.collider is not null;
		}
	}

	public class Camera : Component
	{
		public float orthographicSize = 5;

		// Looking straight down at the table: screen up is world +z.
		public Vector3 ScreenToWorldPoint(Vector3 p_position)
		{
			float t_k = 2 * orthographicSize / Screen.height;
			Vector3 t_eye = transform.position;
			return new Vector3(t_eye.x + (p_position.x - Screen.width / 2f) * t_k, t_eye.y - p_position.z, t_eye.z + (p_position.y - Screen.height / 2f) * t_k);
		}
	}

	public static class Screen
	{
		/// <summary>
		/// The screen is always 720 by 1280 here, unlike Unity, which reports the device's real
		/// size.
		/// </summary>
		public static int width { get { return 720; } }
		public static int height { get { return 1280; } }
		public static bool showCursor { get; set; }
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime { get; internal set; }
		public static float fixedTime { get; internal set; }
		/// <summary>
		/// Always one frame's 1/60 s here, whatever the real time, unlike Unity, which measures it.
		/// </summary>
		public static float unscaledDeltaTime { get { return 1 / 60f; } }
	}

	public enum KeyCode { Escape }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		internal static bool s_down;
		internal static bool s_back;
		internal static TouchPhase s_phase;
		internal static Vector2 s_position;
		internal static Vector2 s_last;

		public static Touch[] touches
		{
			get { return s_down ? new[] { new Touch { position = s_position, phase = s_phase } } : new Touch[0]; }
		}

		public static int touchCount { get { return touches.Length; } }
		public static Vector3 mousePosition { get { return new Vector3(s_position.x, s_position.y, 0); } }

		public static bool GetMouseButton(int p_button)
		{
			return p_button == 0 && s_down && s_phase != TouchPhase.Ended;
		}

		public static float GetAxis(string p_axisName)
		{
			return p_axisName == "Mouse Y" && s_down ? (s_position.y - s_last.y) * 0.1f : 0;
		}

		/// <summary>
		/// The key argument is ignored, so any key asked for reads as the back key, unlike Unity,
		/// which checks the given key.
		/// </summary>
		public static bool GetKeyDown(KeyCode p_key)
		{
			return s_back;
		}

		public static void ResetInputAxes()
		{
			s_last = s_position;
			s_back = false;
		}
	}

	public enum RuntimePlatform { IPhonePlayer, Android }

	public static class Application
	{
		/// <summary>
		/// Always Android here, unlike Unity, which reports the platform actually running.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

		// Takes effect at the end of the frame.
		public static void LoadLevel(string p_name)
		{
			if (Host.s_scenes.ContainsKey(p_name)) Host.s_level = p_name;
			else Debug.LogError("Level '" + p_name + "' couldn't be loaded: no scene has that name");
		}

		public static void OpenURL(string p_url)
		{
			Console.WriteLine("OpenURL " + p_url);
		}

		public static void Quit()
		{
			Console.WriteLine("Quit");
			Host.quit = true;
		}
	}

	public static class Debug
	{
		public static void LogError(object p_message)
		{
			Console.Error.WriteLine(p_message);
		}

		// Rays are drawn in the editor only.
		public static void DrawRay(Vector3 p_start, Vector3 p_direction, Color p_color)
		{
		}
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Component
	{
		public AudioClip clip;
		public float volume = 1;
		public bool loop;
		public bool isPlaying;

		public void Play()
		{
			Console.WriteLine("Play " + clip.name + (loop ? " loop" : ""));
			isPlaying = true;
		}

		public void PlayOneShot(AudioClip p_clip)
		{
			Console.WriteLine("PlayOneShot " + p_clip.name);
		}

		public void Stop()
		{
			isPlaying = false;
		}

		public void Pause()
		{
			isPlaying = false;
		}
	}

	public static class Resources
	{
		public static T Load<T>(string p_path) where T : Object
		{
			Object t_asset;
			Host.s_resources.TryGetValue(p_path, out t_asset);
			return t_asset as T;
		}

		// Assets are only names here: there is nothing to free.
		public static void UnloadAsset(Object p_asset)
		{
		}
	}

	public static class PlayerPrefs
	{
		internal static Dictionary<string, string> s_values = new Dictionary<string, string>();

		public static string GetString(string p_key)
		{
			string t_value;
			return s_values.TryGetValue(p_key, out t_value) ? t_value : "";
		}

		public static void SetString(string p_key, string p_value)
		{
			s_values[p_key] = p_value;
		}
	}

	// Makes the stand-in class of that full name and calls its methods by name.
	public class AndroidJavaObject
	{
		private object m_object;

		public AndroidJavaObject(string p_className, params object[] p_args)
		{
			m_object = Activator.CreateInstance(Host.FindType(p_className), p_args);
		}

		public void Call(string p_methodName, params object[] p_args)
		{
			Call<object>(p_methodName, p_args);
		}

		public T Call<T>(string p_methodName, params object[] p_args)
		{
			return (T)m_object.GetType().GetMethod(p_methodName).Invoke(m_object, p_args);
		}
	}

	// The engine's own side: scenes, assets, input and frames, as the host program drives them.
	public static class Host
	{
		internal static List<GameObject> s_objects = new List<GameObject>();
		internal static Dictionary<string, Action> s_scenes = new Dictionary<string, Action>();
		internal static Dictionary<string, Object> s_resources = new Dictionary<string, Object>();
		internal static List<(MonoBehaviour behaviour, string method, float time)> s_invokes = new List<(MonoBehaviour, string, float)>();
		internal static string s_level;
		internal static bool s_loading;

		public static bool quit;

		// A fresh run: no objects, scenes, assets, saved strings or input, and the clock at 0.
		public static void Reset()
		{
			foreach (GameObject t_go in s_objects.ToArray()) Object.Destroy(t_go);
			s_scenes.Clear();
			s_resources.Clear();
			s_invokes.Clear();
			PlayerPrefs.s_values.Clear();
			s_level = null;
			quit = false;
			Time.timeScale = 1;
			Time.deltaTime = 1 / 60f;
			Time.fixedTime = 0;
			Input.s_down = Input.s_back = false;
		}

		public static void Scene(string p_name, Action p_builder)
		{
			s_scenes[p_name] = p_builder;
		}

		public static void Resource(string p_path, Object p_asset)
		{
			s_resources[p_path] = p_asset;
		}

		// An object kept out of the scene, to be instantiated.
		public static GameObject Prefab(string p_name)
		{
			GameObject t_go = new GameObject(p_name);
			s_objects.Remove(t_go);
			t_go.m_prefab = true;
			return t_go;
		}

		// An object of the scene, active or not.
		public static GameObject Named(string p_name)
		{
			return s_objects.Find(p_go => p_go.name == p_name);
		}

		public static void Touch(float p_x, float p_y)
		{
			Input.s_phase = Input.s_down ? TouchPhase.Moved : TouchPhase.Began;
			if (!Input.s_down) Input.s_last = new Vector2(p_x, p_y);
			Input.s_down = true;
			Input.s_position = new Vector2(p_x, p_y);
		}

		public static void Lift()
		{
			if (Input.s_down) Input.s_phase = TouchPhase.Ended;
		}

		public static void Back()
		{
			Input.s_back = true;
		}

		public static void Run(float p_seconds)
		{
			for (int i = (int)Math.Round(p_seconds * 60); i > 0 && !quit; i--) Frame();
		}

		public static void Frame()
		{
			List<MonoBehaviour> t_behaviours = new List<MonoBehaviour>();
			foreach (GameObject t_go in s_objects.ToArray())
			{
				foreach (Component t_component in t_go.m_components)
				{
					if (t_component is MonoBehaviour t_behaviour) t_behaviours.Add(t_behaviour);
				}
			}
			foreach (MonoBehaviour t_behaviour in t_behaviours)
			{
				if (!t_behaviour.m_started && Running(t_behaviour))
				{
					t_behaviour.m_started = true;
					Send(t_behaviour, "Start", null);
				}
			}
			foreach (MonoBehaviour t_behaviour in t_behaviours)
			{
				if (t_behaviour.m_started && Running(t_behaviour)) Send(t_behaviour, "Update", null);
			}
			foreach (var t_call in s_invokes.ToArray())
			{
				if (t_call.time > Time.fixedTime + 0.0001f) continue;
				s_invokes.Remove(t_call);
				if (!t_call.behaviour.m_destroyed) Send(t_call.behaviour, t_call.method, null);
			}
			// Bodies move after Update and the invoked calls in each frame, whereas Unity steps
			// physics before Update; no collision is detected here, so contacts come only from
			// messages sent from outside.
			foreach (GameObject t_go in s_objects)
			{
				Rigidbody t_body = t_go.GetComponent<Rigidbody>();
				if (t_go.m_active && t_body is not null && !t_body.isKinematic)
				{
					t_go.transform.position = t_go.transform.position + t_body.velocity * Time.deltaTime;
				}
			}
			if (s_level != null) Load();
			if (Input.s_phase == TouchPhase.Ended) Input.s_down = false;
			Input.s_phase = TouchPhase.Stationary;
			Input.s_last = Input.s_position;
			Input.s_back = false;
			Time.deltaTime = Time.timeScale / 60f;
			Time.fixedTime += Time.deltaTime;
		}

		// Every object not kept leaves, the scene's builder runs, then the new objects wake.
		private static void Load()
		{
			string t_level = s_level;
			s_level = null;
			Console.WriteLine("LoadLevel " + t_level);
			foreach (GameObject t_go in s_objects.ToArray())
			{
				if (!t_go.m_kept) Object.Destroy(t_go);
			}
			s_loading = true;
			s_scenes[t_level]();
			s_loading = false;
			foreach (GameObject t_go in s_objects.ToArray()) t_go.Wake();
		}

		private static bool Running(MonoBehaviour p_behaviour)
		{
			return !p_behaviour.m_destroyed && p_behaviour.gameObject.m_active;
		}

		internal static Type FindType(string p_name)
		{
			foreach (Assembly t_assembly in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type t_type = t_assembly.GetType(p_name);
				if (t_type != null) return t_type;
			}
			return null;
		}

		// Calls the message on the behaviour, public or private, passing the value when it takes one.
		internal static void Send(object p_target, string p_method, object p_value)
		{
			MethodInfo t_method = p_target.GetType().GetMethod(p_method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (t_method == null) return;
			try
			{
				t_method.Invoke(p_target, t_method.GetParameters().Length == 0 ? null : new[] { p_value });
			}
			catch (TargetInvocationException e)
			{
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
		}
	}
}

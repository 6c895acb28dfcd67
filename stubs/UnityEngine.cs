// A plain stand-in for the Unity engine: only the members that the scripts in src/ call, and the
// frame loop that Unity runs them in (Engine), driven here by the start in example/.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Numerics;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		public static void Destroy(Object obj)
		{
			GameObject.all.Remove(obj as GameObject);
			(obj as Component)?.gameObject.components.Remove((Component)obj);
		}
	}

	public class GameObject : Object
	{
		// The live objects of the loaded level.
		public static List<GameObject> all = new List<GameObject>();

		public List<Component> components = new List<Component>();

		public Transform transform = new Transform();

		public GameObject(string name)
		{
			this.name = name;
			all.Add(this);
		}

		public AudioSource audio => components.OfType<AudioSource>().FirstOrDefault();

		public static GameObject Find(string name) => all.Find(o => o.name == name);

		public T AddComponent<T>() where T : Component, new()
		{
			var component = new T { gameObject = this, name = name };
			components.Add(component);
			return component;
		}
	}

	public class Transform
	{
		public Vector3 position;

		public Vector3 eulerAngles;
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public AudioSource audio => gameObject.audio;
	}

	public class MonoBehaviour : Component
	{
		internal bool started;
	}

	public class Collider : Component
	{
	}

	public class GUIText : Component
	{
		public string text;
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Component
	{
		public AudioClip clip;

		public bool isPlaying;

		public void Play() => isPlaying = true;

		public void Stop() => isPlaying = false;
	}

	public class WaitForSeconds
	{
		public float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public static class Screen
	{
		public static bool lockCursor;

		public static bool showCursor = true;
	}

	public enum KeyCode
	{
		Escape
	}

	public static class Input
	{
		// What is down this frame only: mouse button numbers, button names and key codes.
		public static HashSet<object> down = new HashSet<object>();

		public static bool GetMouseButtonDown(int button) => down.Contains(button);

		public static bool GetButtonDown(string buttonName) => down.Contains(buttonName);

		public static bool GetKeyDown(KeyCode key) => down.Contains(key);
	}

	public static class Time
	{
		// A fixed step that adds up to whole seconds without rounding.
		public static float deltaTime = 1f / 64;
	}

	public static class Application
	{
		// The levels by name, built in code by the start in place of Unity's scenes.
		public static Dictionary<string, Action> levels = new Dictionary<string, Action>();

		public static string loadedLevelName;

		public static string levelToLoad;

		public static bool hasQuit;

		public static void LoadLevel(string name) => levelToLoad = name;

		public static void Quit() => hasQuit = true;
	}

	public static class Engine
	{
		static List<IEnumerator> coroutines = new List<IEnumerator>();

		static List<MonoBehaviour> Scripts() => GameObject.all.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();

		// Calls the script's method of that name, if it has one, and runs it as a coroutine where it
		// returns IEnumerator.
		static void Send(MonoBehaviour script, string message, params object[] args)
		{
			var coroutine = script.GetType().GetMethod(message)?.Invoke(script, args) as IEnumerator;
			if (coroutine != null && coroutine.MoveNext())
			{
				coroutines.Add(coroutine);
			}
		}

		static void StartNew()
		{
			foreach (var script in Scripts().Where(s => !s.started))
			{
				script.started = true;
				Send(script, "Start");
			}
		}

		// The player walks into the object of that name, if the level has one.
		public static void Enter(string name)
		{
			var target = GameObject.Find(name);
			if (target != null)
			{
				foreach (var script in Scripts())
				{
					Send(script, "OnTriggerEnter", new Collider { gameObject = target, name = name });
				}
			}
		}

		public static void Frame()
		{
			StartNew();
			foreach (var script in Scripts())
			{
				Send(script, "Update");
			}
			foreach (var coroutine in coroutines.ToList())
			{
				var wait = coroutine.Current as WaitForSeconds;
				if ((wait == null || (wait.seconds -= Time.deltaTime) <= 0) && !coroutine.MoveNext())
				{
					coroutines.Remove(coroutine);
				}
			}
			Input.down.Clear();
			if (Application.levelToLoad != null)
			{
				GameObject.all.Clear();
				coroutines.Clear();
				Application.loadedLevelName = Application.levelToLoad;
				Application.levelToLoad = null;
				Application.levels[Application.loadedLevelName]();
				StartNew();
			}
		}
	}
}

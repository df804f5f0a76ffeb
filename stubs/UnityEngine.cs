// Stand-in for the Unity engine, which cannot be had here: only the members that the game's scripts,
// the example and the tests call. It runs the scripts as the engine does: a frame of 0.02 s calls
// Start once and Update each frame on scripts of active objects, then runs the coroutines and
// invokes that are due on scaled time. Scenes are built by code that the example hands over.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		/// <summary>
		/// Only a null check here; in Unity a destroyed object also turns false.
		/// </summary>
		public static implicit operator bool (Object o) => o is not null;
	}

	public class AudioClip : Object
	{
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public T GetComponent<T> () => gameObject.GetComponent<T> ();
	}

	public class Collider : Component
	{
	}

	public class Collision
	{
		public GameObject gameObject;
	}

	public class MonoBehaviour : Component
	{
		const BindingFlags Methods = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		internal bool started;

		public void Invoke (string methodName, float time) => StartCoroutine (Later (methodName, time));

		public void StartCoroutine (string methodName) => StartCoroutine ((IEnumerator)GetType ().GetMethod (methodName, Methods).Invoke (this, null));

		public void StartCoroutine (IEnumerator routine) => Application.Step (routine);

		IEnumerator Later (string methodName, float time)
		{
			yield return new WaitForSeconds (time);
			Call (methodName);
		}

		internal void Call (string methodName, params object[] args)
		{
			try {
				GetType ().GetMethod (methodName, Methods)?.Invoke (this, args);
			} catch (TargetInvocationException e) {
				Debug.Log (e.InnerException);
			}
		}
	}

	public class GameObject : Object
	{
		public string name, tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component> ();

		public GameObject (string name)
		{
			this.name = name;
			transform = AddComponent<Transform> ();
			Application.objects.Add (this);
		}

		/// <summary>
		/// Only sets the flag, unlike Unity, where SetActive also runs OnEnable or OnDisable.
		/// </summary>
		public void SetActive (bool value) => activeSelf = value;

		public T AddComponent<T> () where T : Component, new()
		{
			var component = new T { gameObject = this };
			components.Add (component);
			return component;
		}

		public T GetComponent<T> () => components.OfType<T> ().FirstOrDefault ();

		/// <summary>
		/// An undefined tag gives null in this stub, where Unity throws.
		/// </summary>
		public static GameObject FindGameObjectWithTag (string tag) => Application.objects.FirstOrDefault (o => o.activeSelf && o.tag == tag);

		public void SendMessage (string methodName, object value)
		{
			foreach (var script in components.OfType<MonoBehaviour> ().ToList ())
				script.Call (methodName, value);
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation;
		readonly List<Transform> children = new List<Transform> ();

		/// <summary>
		/// Only adds the child to the new parent's list, unlike Unity: the old parent keeps the
		/// child and no parent field is set.
		/// </summary>
		public void SetParent (Transform parent) => parent.children.Add (this);

		public Transform GetChild (int index) => children [index];

		/// <summary>
		/// Adds the angles as they are, with no wrap at 360, while Unity keeps eulerAngles in 0 to
		/// 360.
		/// </summary>
		public void Rotate (Vector3 eulers)
		{
			var e = rotation.eulerAngles;
			rotation.eulerAngles = new Vector3 (e.x + eulers.x, e.y + eulers.y, e.z + eulers.z);
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero => new Vector3 (0, 0, 0);

		public static Vector3 up => new Vector3 (0, 1, 0);

		public static Vector3 operator * (Vector3 v, float f) => new Vector3 (v.x * f, v.y * f, v.z * f);

		public override string ToString () => $"({x}, {y}, {z})";
	}

	public struct Quaternion
	{
		public Vector3 eulerAngles;
	}

	public class WaitForSeconds
	{
		public readonly float seconds;

		public WaitForSeconds (float seconds) => this.seconds = seconds;
	}

	public static class Time
	{
		public static float timeScale = 1;
		/// <summary>
		/// Every frame counts as exactly 0.02 s before scaling, while Unity measures real frame
		/// time.
		/// </summary>
		public static float deltaTime => 0.02f * timeScale;
	}

	public static class AudioListener
	{
		public static bool pause;
	}

	public static class AudioSource
	{
		// No sound device here.
		public static void PlayClipAtPoint (AudioClip clip, Vector3 position)
		{
		}
	}

	/// <summary>Appends to Player.log in the working directory, as the engine's player does.</summary>
	public static class Debug
	{
		public static void Log (object message) => File.AppendAllText ("Player.log", message + Environment.NewLine);
	}

	/// <summary>Kept in PlayerPrefs.txt in the working directory, so they survive a restart.</summary>
	public static class PlayerPrefs
	{
		const string File = "PlayerPrefs.txt";
		static readonly Dictionary<string, string> prefs = System.IO.File.Exists (File)
			? System.IO.File.ReadLines (File).Select (l => l.Split ('\t', 2)).ToDictionary (p => p [0], p => p [1])
			: new Dictionary<string, string> ();

		public static int GetInt (string key, int defaultValue = 0) => prefs.TryGetValue (key, out var v) ? int.Parse (v) : defaultValue;

		public static void SetInt (string key, int value) => SetString (key, value.ToString ());

		public static string GetString (string key) => prefs.GetValueOrDefault (key, "");

		public static void SetString (string key, string value)
		{
			prefs [key] = value;
			Save ();
		}

		public static void DeleteAll ()
		{
			prefs.Clear ();
			Save ();
		}

		static void Save () => System.IO.File.WriteAllLines (File, prefs.Select (p => p.Key + "\t" + p.Value));
	}

	public static class Application
	{
		public static event Action quitting;
		/// <summary>The scenes in build order, each with the code that builds it.</summary>
		public static (string name, Action build)[] scenes;
		public static int loadedLevel;
		internal static readonly List<GameObject> objects = new List<GameObject> ();
		static readonly List<(double due, IEnumerator routine)> waits = new List<(double, IEnumerator)> ();
		static double time;
		static int? next;

		public static void LoadLevel (int index) => next = index;

		public static void LoadLevel (string name) => LoadLevel (Array.FindIndex (scenes, s => s.name == name));

		public static void LoadLevelAsync (string name) => LoadLevel (name);

		public static void Quit () => quitting?.Invoke ();

		// No browser here.
		public static void OpenURL (string url) => Console.WriteLine ("Open: " + url);

		/// <summary>The stand-in's entry: one frame, as the engine runs it.</summary>
		public static void Frame ()
		{
			if (next is int level) {
				next = null;
				objects.Clear ();
				waits.Clear ();
				loadedLevel = level;
				scenes [level].build ();
			}
			time += Time.deltaTime;
			foreach (var script in Scripts ().Where (s => !s.started)) {
				script.started = true;
				script.Call ("Start");
			}
			foreach (var script in Scripts ().Where (s => s.started))
				script.Call ("Update");
			foreach (var wait in waits.Where (w => w.due <= time).ToList ()) {
				waits.Remove (wait);
				Step (wait.routine);
			}
		}

		static List<MonoBehaviour> Scripts () => objects.Where (o => o.activeSelf).SelectMany (o => o.components.OfType<MonoBehaviour> ()).ToList ();

		internal static void Step (IEnumerator routine)
		{
			try {
				if (routine.MoveNext ())
					waits.Add ((time + ((routine.Current as WaitForSeconds)?.seconds ?? 0), routine));
			} catch (Exception e) {
				Debug.Log (e);
			}
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text;
	}

	public class Button : Component
	{
		public bool interactable = true;
	}
}

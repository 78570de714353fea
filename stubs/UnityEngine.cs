// Stand-in for the Unity engine: not the engine, only the members that src/ calls, plus the host
// calls (new GameObject, AddComponent, SendMessage, PlayerPrefs.DeleteAll) that a scene and the
// frame loop need so the scripts can be driven from a console or a test.
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		/// <summary>
		/// As in the engine, a component used as a condition is true when present.
		/// </summary>
		public static implicit operator bool (Object exists) {
			return !ReferenceEquals (exists, null);
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T> () {
			return gameObject.GetComponent<T> ();
		}
	}

	public class MonoBehaviour : Component {
	}

	public class GameObject : Object {
		public string name;
		public string tag = "Untagged";
		public Transform transform;
		public bool activeSelf = true;
		List<Component> components = new List<Component> ();

		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform> ();
		}

		public T AddComponent<T> () where T : Component, new() {
			T component = new T ();
			component.gameObject = this;
			components.Add (component);
			return component;
		}

		public T GetComponent<T> () {
			foreach (Component component in components) {
				if (component is T found) {
					return found;
				}
			}
			return default (T);
		}

		public void SetActive (bool value) {
			activeSelf = value;
		}

		/// <summary>
		/// Calls methodName, private or public, on every component of this object that has it, as
		/// the engine does for Start, Update and OnTriggerEnter.
		/// </summary>
		public void SendMessage (string methodName, object value = null) {
			foreach (Component component in components.ToArray ()) {
				MethodInfo method = component.GetType ().GetMethod (methodName,
					BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (method != null) {
					method.Invoke (component, BindingFlags.DoNotWrapExceptions, null,
						method.GetParameters ().Length == 0 ? null : new[] { value }, null);
				}
			}
		}
	}

	public class Transform : Component {
		public Vector3 position;
	}

	public struct Vector3 {
	}

	public class Collider : Component {
	}

	public class AudioClip : Object {
	}

	/// <summary>
	/// Plays nothing: isPlaying only tells that Play was called.
	/// </summary>
	public class AudioSource : Component {
		public AudioClip clip;
		public bool isPlaying;

		public void Play () {
			isPlaying = true;
		}
	}

	public static class Time {
		public static float timeScale = 1;
		/// <summary>
		/// Length of one frame in real seconds, set by the host.
		/// </summary>
		public static float unscaledDeltaTime = 0.02f;
		public static float deltaTime { get { return unscaledDeltaTime * timeScale; } }
	}

	/// <summary>
	/// Saved data, kept in memory for the run.
	/// </summary>
	public static class PlayerPrefs {
		static Dictionary<string, int> ints = new Dictionary<string, int> ();

		public static int GetInt (string key) {
			int value;
			return ints.TryGetValue (key, out value) ? value : 0;
		}

		public static void SetInt (string key, int value) {
			ints [key] = value;
		}

		public static void DeleteAll () {
			ints.Clear ();
		}
	}

	/// <summary>
	/// Scene loading is the engine's and is not rebuilt: levelRequested keeps the scene, by name or
	/// index, that a script last asked for, and the host sets loadedLevel.
	/// </summary>
	public static class Application {
		public static int loadedLevel;
		public static object levelRequested;

		public static void LoadLevelAsync (string name) {
			levelRequested = name;
		}

		public static void LoadLevelAsync (int index) {
			levelRequested = index;
		}
	}
}

namespace UnityEngine.UI {

	public class Text : Component {
		public string text;
	}
}

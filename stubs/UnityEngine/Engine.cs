// Stand-in for Unity's player loop and scene loading, not the engine: the play host registers the scenes and
// runs frames at a fixed 1/60 s; Start, FixedUpdate, Update, coroutines and Invoke, OnGUI, then Destroy and
// a pending LoadLevel at the end of the frame. Nothing is drawn or heard: what a player would see or hear
// is printed.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		const float FrameTime = 1f / 60;

		internal class Timer
		{
			public MonoBehaviour owner;
			public IEnumerator routine;
			public string method;
			public double due;
		}

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<GameObject> doomed = new List<GameObject>();
		internal static List<string> drawn = new List<string>();
		internal static List<(string name, Action build)> scenes = new List<(string, Action)>();
		internal static int pendingLevel;
		internal static double time, levelTime;
		internal static bool quitting;
		internal static KeyCode? key;
		static List<Timer> timers = new List<Timer>();
		static string shown;

		// What the finger is on in this frame: a scene object's name or a GUI button's text; null when lifted.
		internal static string finger;
		public static bool quit;

		public static void Reset()
		{
			objects.Clear();
			doomed.Clear();
			timers.Clear();
			scenes.Clear();
			pendingLevel = -1;
			time = levelTime = 0;
			quitting = quit = false;
			finger = shown = null;
			key = null;
			Time.timeScale = 1;
			AudioListener.volume = 1;
			PlayerPrefs.Forget();
		}

		public static void AddScene(string name, Action build)
		{
			scenes.Add((name, build));
		}

		// Marks a hierarchy as a prefab: kept outside the scene, never run or found.
		public static void Prefab(GameObject root)
		{
			root.prefab = true;
			foreach (Transform child in root.transform)
				Prefab(child.gameObject);
		}

		internal static IEnumerable<GameObject> Live()
		{
			return objects.Where(go => !go.prefab && go.activeInHierarchy).ToList();
		}

		static IEnumerable<MonoBehaviour> Behaviours()
		{
			return Live().SelectMany(go => go.components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToList();
		}

		internal static void Call(Component target, string method, object arg = null)
		{
			MethodInfo info = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (info == null)
				return;
			try
			{
				info.Invoke(target, info.GetParameters().Length == 0 ? null : new[] { arg });
			}
			catch (TargetInvocationException e)
			{
				Report(target, method, e.InnerException);
			}
		}

		static void Report(Component target, string method, Exception e)
		{
			Console.WriteLine("[error] " + e.GetType().Name + " in " + target.GetType().Name + "." + method + ": " + e.Message);
		}

		// A coroutine runs to its first yield at once; one that throws stops.
		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Step(new Timer { owner = owner, routine = routine });
		}

		static void Step(Timer timer)
		{
			try
			{
				if (!timer.routine.MoveNext())
					return;
			}
			catch (Exception e)
			{
				Report(timer.owner, "coroutine", e);
				return;
			}
			Wait(timer, timer.routine.Current is WaitForSeconds wait ? wait.seconds : 0);
		}

		// Waits count scaled time, so a time scale of 0 holds them.
		internal static void Wait(Timer timer, float seconds)
		{
			timer.due = time + seconds - 1e-6;
			timers.Add(timer);
		}

		public static void Frame()
		{
			Time.deltaTime = FrameTime * Time.timeScale;
			time += Time.deltaTime;
			levelTime += Time.deltaTime;
			foreach (MonoBehaviour b in Behaviours().Where(b => !b.started))
			{
				b.started = true;
				Call(b, "Start");
			}
			foreach (MonoBehaviour b in Behaviours().Where(b => b.started))
				Call(b, "FixedUpdate");
			foreach (MonoBehaviour b in Behaviours().Where(b => b.started))
				Call(b, "Update");
			foreach (Timer timer in timers.ToList())
			{
				if (!timer.owner || !timer.owner.gameObject.activeInHierarchy)
					timers.Remove(timer);
				else if (timer.due <= time)
				{
					timers.Remove(timer);
					if (timer.method != null)
						Call(timer.owner, timer.method);
					else
						Step(timer);
				}
			}
			// As in Unity, a tap's frame runs OnGUI for the tap's event, then again to repaint.
			string tapped = finger;
			for (int pass = tapped == null ? 1 : 0; pass < 2; pass++)
			{
				finger = pass == 0 ? tapped : null;
				drawn.Clear();
				foreach (MonoBehaviour b in Behaviours().Where(b => b.started))
					Call(b, "OnGUI");
			}
			finger = tapped;
			string gui = string.Join(" | ", drawn);
			if (gui != shown)
				Console.WriteLine("[gui] " + (shown = gui));
			foreach (GameObject go in doomed.ToList())
				Remove(go);
			doomed.Clear();
			if (pendingLevel >= 0)
				Load(pendingLevel);
			if (quitting)
				Quit();
		}

		public static void Tap(string target)
		{
			finger = target;
			Frame();
			finger = null;
		}

		public static void Key(KeyCode down)
		{
			key = down;
			Frame();
			key = null;
		}

		static void Remove(GameObject go)
		{
			go.destroyed = true;
			go.components.ForEach(component => component.destroyed = true);
			objects.Remove(go);
			go.transform.parent?.children.Remove(go.transform);
			foreach (Transform child in go.transform)
				Remove(child.gameObject);
		}

		// Everything but what DontDestroyOnLoad keeps goes; then the scene's own objects are laid out.
		public static void Load(int level)
		{
			pendingLevel = -1;
			foreach (GameObject go in objects.Where(go => go.transform.parent == null && !go.keep).ToList())
				Remove(go);
			Application.loadedLevel = level;
			levelTime = 0;
			Console.WriteLine("[scene] " + level + " " + scenes[level].name);
			scenes[level].build();
		}

		public static void Quit()
		{
			foreach (MonoBehaviour b in Behaviours())
				Call(b, "OnApplicationQuit");
			Console.WriteLine("[quit]");
			quit = true;
		}

		// Copies the hierarchy; fields that pointed inside the original point at the copy's counterparts.
		internal static GameObject Clone(GameObject original)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject clone = Copy(original, null, map);
			clone.name = original.name + "(Clone)";
			foreach (Component component in map.Values.OfType<Component>())
			{
				for (Type type = component.GetType(); type != typeof(Object); type = type.BaseType)
				{
					foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						object value = field.GetValue(component);
						if (value is Object obj && map.TryGetValue(obj, out Object counterpart))
							field.SetValue(component, counterpart);
						else if (value is List<GameObject> list)
							field.SetValue(component, list.Select(go => map.TryGetValue(go, out Object c) ? (GameObject)c : go).ToList());
					}
				}
			}
			return clone;
		}

		static GameObject Copy(GameObject original, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(original.name) { tag = original.tag, active = original.active };
			map[original] = copy;
			map[original.transform] = copy.transform;
			copy.transform.parent = parent;
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.localScale = original.transform.localScale;
			foreach (Component component in original.components.Where(c => c is not Transform))
			{
				Component c = (Component)component.Copy();
				copy.components.Add(c);
				map[component] = c;
			}
			foreach (Transform child in original.transform)
				Copy(child.gameObject, copy.transform, map);
			return copy;
		}
	}

	public static class Application
	{
		public static int loadedLevel;

		public static bool isEditor { get { return false; } }

		public static void LoadLevel(int index)
		{
			Engine.pendingLevel = index;
		}

		public static void LoadLevel(string name)
		{
			LoadLevel(Engine.scenes.FindIndex(scene => scene.name == name));
		}

		// The run ends after this frame.
		public static void Quit()
		{
			Engine.quitting = true;
		}

		public static void OpenURL(string url)
		{
			Console.WriteLine("[url] " + url);
		}

		public static void CaptureScreenshot(string filename)
		{
			Console.WriteLine("[screenshot] " + filename);
		}
	}
}

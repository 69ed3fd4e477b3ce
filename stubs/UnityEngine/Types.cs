// Stand-in for the rest of the Unity engine API that src/ calls: plain data, the components the scenes hold,
// and the static services (Time, Input, PlayerPrefs, GUI, Physics, Debug...). No physics, rendering or sound:
// sounds, GUI and logs are printed, the finger and keys come from the play host.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##})", x, y);
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##})", x, y, z);
		}
	}

	public struct Quaternion
	{
		public static Quaternion identity;
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color red { get { return new Color(1, 0, 0, 1); } }

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "RGBA({0}, {1}, {2}, {3})", r, g, b, a);
		}
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public struct Ray { }

	public struct RaycastHit
	{
		public Transform transform;
	}

	public class HideInInspector : Attribute { }

	public class WaitForSeconds
	{
		public float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class Sprite : Object { }
	public class AudioClip : Object { }
	public class Collision2D { }
	public class Collider2D : Behaviour { }
	public class BoxCollider : Behaviour { }

	public class GUIStyle
	{
		public string name = "";
		public int fontSize;
	}

	public class SpriteRenderer : Behaviour
	{
		public Sprite sprite;
		public Color color = new Color(1, 1, 1, 1);
	}

	public class MeshRenderer : Behaviour
	{
		public string sortingLayerName = "Default";
		public int sortingOrder;
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class Camera : Behaviour
	{
		public static Camera main { get { return GameObject.FindWithTag("MainCamera")?.GetComponent<Camera>(); } }

		public Ray ScreenPointToRay(Vector3 position)
		{
			return new Ray();
		}
	}

	// Moves nothing: the play host's move command does what physics would.
	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float mass = 1;

		public void AddForce(Vector2 force)
		{
			velocity.x += force.x / mass * Time.deltaTime;
			velocity.y += force.y / mass * Time.deltaTime;
		}
	}

	public class Animator : Behaviour
	{
		public Dictionary<string, object> values = new Dictionary<string, object>();

		public void SetTrigger(string name) { values[name] = "trigger"; }
		public void SetBool(string name, bool value) { values[name] = value; }
	}

	public class Animation : Behaviour
	{
		public string playing;

		public void CrossFade(string animation) { playing = animation; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool mute;

		public void Play()
		{
			PlayOneShot(clip);
		}

		// Heard only while the listener's volume is up and the source is not muted.
		public void PlayOneShot(AudioClip clip, float volumeScale = 1)
		{
			if (AudioListener.volume > 0 && !mute)
				Console.WriteLine("[sound] " + clip.name);
		}
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public static class Screen
	{
		public static int width = 1000, height = 800;
	}

	public static class Time
	{
		public static float deltaTime;
		public static float timeScale = 1;

		public static float timeSinceLevelLoad { get { return (float)Engine.levelTime; } }
	}

	public enum KeyCode { Space, Escape }

	// The mouse's left button is the finger of the play host's tap: down and held for that one frame.
	public static class Input
	{
		public static Vector3 mousePosition;

		public static bool GetMouseButton(int button) { return button == 0 && Engine.finger != null; }
		public static bool GetMouseButtonDown(int button) { return GetMouseButton(button); }
		public static bool GetKeyDown(KeyCode key) { return Engine.key == key; }
	}

	// The ray hits the active object that the finger is on, if it has an enabled BoxCollider.
	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
		{
			GameObject hit = Engine.finger == null ? null : GameObject.Find(Engine.finger);
			hitInfo = new RaycastHit { transform = hit?.transform };
			BoxCollider box = hit?.GetComponent<BoxCollider>();
			return box != null && box.enabled;
		}
	}

	// Records what is drawn; a button is pressed in the frame of a tap on its text, or on its style's name
	// when it has no text.
	public static class GUI
	{
		public static bool Button(Rect position, string text, GUIStyle style)
		{
			string label = text != "" ? text : style.name;
			Engine.drawn.Add(label);
			return Engine.finger == label;
		}

		public static void Label(Rect position, string text, GUIStyle style)
		{
			Engine.drawn.Add(text);
		}
	}

	// key=value a line, in the file that the PLAYERPREFS variable names, else PlayerPrefs.txt here.
	public static class PlayerPrefs
	{
		static string path;
		static Dictionary<string, string> values;

		static Dictionary<string, string> Values
		{
			get
			{
				string file = Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "PlayerPrefs.txt";
				if (file != path)
				{
					path = file;
					values = new Dictionary<string, string>();
					foreach (string line in File.Exists(file) ? File.ReadAllLines(file) : new string[0])
						if (line.Contains('='))
							values[line.Substring(0, line.IndexOf('='))] = line.Substring(line.IndexOf('=') + 1);
				}
				return values;
			}
		}

		internal static void Forget()
		{
			path = null;
		}

		public static string GetString(string key)
		{
			return Values.TryGetValue(key, out string value) ? value : "";
		}

		public static float GetFloat(string key)
		{
			return float.TryParse(GetString(key), NumberStyles.Float, CultureInfo.InvariantCulture, out float value) ? value : 0;
		}

		public static void SetFloat(string key, float value)
		{
			string text = value.ToString(CultureInfo.InvariantCulture);
			if (GetString(key) == text)
				return;
			Values[key] = text;
			File.WriteAllLines(path, values.Select(pair => pair.Key + "=" + pair.Value));
		}
	}

	public static class Mathf
	{
		public static float Abs(float f) { return Math.Abs(f); }
		public static float Sign(float f) { return f >= 0 ? 1 : -1; }
	}

	public static class Random
	{
		static System.Random random = new System.Random();

		public static int Range(int min, int max) { return random.Next(min, max); }
		public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}
}

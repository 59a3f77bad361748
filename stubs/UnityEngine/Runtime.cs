// Stand-in for the Unity engine, not the engine: time, input set by the host, saved values,
// GUI calls kept for the host to read, level loading and resources.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime = 1f / 60f;
	}

	public static class Screen
	{
		public static int width = 1280;
		public static int height = 720;
	}

	public static class Debug
	{
		/// <summary>
		/// A line on standard error, the engine's log.
		/// </summary>
		public static void Log(object message)
		{
			Console.Error.WriteLine(message);
		}
	}

	public enum KeyCode
	{
		Delete,
		LeftControl,
		I,
		Q,
		D,
		Escape,
		Space
	}

	/// <summary>
	/// No device: the host sets what is held.
	/// </summary>
	public static class Input
	{
		private static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		private static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
		private static readonly HashSet<KeyCode> heldLastFrame = new HashSet<KeyCode>();

		public static float GetAxis(string axisName)
		{
			return axes.TryGetValue(axisName, out float value) ? value : 0f;
		}

		public static float GetAxisRaw(string axisName)
		{
			return GetAxis(axisName);
		}

		public static bool GetKey(KeyCode key)
		{
			return held.Contains(key);
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return held.Contains(key) && !heldLastFrame.Contains(key);
		}

		public static bool GetKeyUp(KeyCode key)
		{
			return !held.Contains(key) && heldLastFrame.Contains(key);
		}

		public static bool anyKey
		{
			get { return held.Count > 0; }
		}

		public static void SetAxis(string axisName, float value)
		{
			axes[axisName] = value;
		}

		public static void SetKey(KeyCode key, bool down)
		{
			if (down)
			{
				held.Add(key);
			}
			else
			{
				held.Remove(key);
			}
		}

		internal static void endFrame()
		{
			heldLastFrame.Clear();
			heldLastFrame.UnionWith(held);
			GUI.click = null;
		}

		internal static void clear()
		{
			axes.Clear();
			held.Clear();
			endFrame();
		}
	}

	/// <summary>
	/// A real store of keys and values, kept while the program runs.
	/// </summary>
	public static class PlayerPrefs
	{
		private static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public static bool HasKey(string key)
		{
			return values.ContainsKey(key);
		}

		public static int GetInt(string key)
		{
			return values.TryGetValue(key, out object value) && value is int i ? i : 0;
		}

		public static float GetFloat(string key)
		{
			return values.TryGetValue(key, out object value) && value is float f ? f : 0f;
		}

		public static void SetInt(string key, int value)
		{
			values[key] = value;
		}

		public static void SetFloat(string key, float value)
		{
			values[key] = value;
		}

		public static void DeleteKey(string key)
		{
			values.Remove(key);
		}

		public static void DeleteAll()
		{
			values.Clear();
		}
	}

	public class GUIStyleState
	{
		public Color textColor = new Color(0f, 0f, 0f, 1f);
	}

	[Serializable]
	public class GUIStyle
	{
		public int fontSize;
		public GUIStyleState normal = new GUIStyleState();
	}

	/// <summary>
	/// Draws nothing: the labels and textures of the frame are kept for the host, and a button
	/// answers a click that the host gave.
	/// </summary>
	public static class GUI
	{
		internal static Rect? click;

		public static readonly List<string> labels = new List<string>();
		public static readonly List<Texture> textures = new List<Texture>();

		/// <summary>
		/// A click at this screen point, seen by the buttons of the next frame.
		/// </summary>
		public static void Click(float x, float y)
		{
			click = new Rect(x, y, 0f, 0f);
		}

		public static void Label(Rect position, string text, GUIStyle style)
		{
			labels.Add(text);
		}

		public static bool Button(Rect position, string text, GUIStyle style)
		{
			return click.HasValue && position.Contains(click.Value.x, click.Value.y);
		}

		public static void DrawTexture(Rect position, Texture image)
		{
			textures.Add(image);
		}
	}

	public static class Graphics
	{
		/// <summary>
		/// The colours that textures were drawn with this frame.
		/// </summary>
		public static readonly List<Color> colors = new List<Color>();

		public static void DrawTexture(Rect screenRect, Texture texture, Rect sourceRect, int leftBorder, int rightBorder, int topBorder, int bottomBorder, Color color)
		{
			GUI.textures.Add(texture);
			colors.Add(color);
		}
	}

	public static class Application
	{
		internal static string requestedLevel;

		/// <summary>
		/// The level last loaded, for the host to build.
		/// </summary>
		public static string loadedLevelName = string.Empty;
		public static string openedURL;

		/// <summary>
		/// The scene's objects are gone at the end of the frame.
		/// </summary>
		public static void LoadLevel(string name)
		{
			requestedLevel = name;
		}

		/// <summary>
		/// No browser: the address is kept and printed.
		/// </summary>
		public static void OpenURL(string url)
		{
			openedURL = url;
			Console.WriteLine("OpenURL: " + url);
		}
	}

	public static class Resources
	{
		private static readonly Dictionary<string, Texture> loaded = new Dictionary<string, Texture>();

		/// <summary>
		/// A texture when a file of that path, any extension, is under the Resources folder beside
		/// the program; else null.
		/// </summary>
		public static Object Load(string path)
		{
			if (!loaded.TryGetValue(path, out Texture texture))
			{
				string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
				if (Directory.Exists(folder) && Directory.GetFiles(folder, Path.GetFileName(path) + ".*").Length > 0)
				{
					texture = new Texture2D(0, 0) { name = Path.GetFileName(path) };
				}
				loaded[path] = texture;
			}
			return texture;
		}
	}
}

// Stands in for the Unity engine: input, time, screen, saved preferences, the log, and the frame
// loop that the host (the start or a test) drives through EngineStandIn.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public enum KeyCode { None, Escape }

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;

		public Touch(TouchPhase phase, Vector2 position) { this.phase = phase; this.position = position; }
	}

	public static class Input
	{
		internal static bool mbDown, mbUp, mbHeld, mbEscape;
		internal static Vector3 mPosition, mDelta;
		internal static Touch[] mTouches = new Touch[0];

		public static Vector3 mousePosition { get { return mPosition; } }
		public static Touch[] touches { get { return (Touch[])mTouches.Clone(); } }
		public static int touchCount { get { return mTouches.Length; } }

		/// <summary>
		/// Only button 0 ever reports here; Unity also reports the right and middle buttons.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && mbDown; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && mbUp; }
		public static bool GetMouseButton(int button) { return button == 0 && mbHeld; }
		public static Touch GetTouch(int index) { return mTouches[index]; }
		public static bool GetKeyDown(KeyCode key) { return key == KeyCode.Escape && mbEscape; }

		// The mouse movement of this frame, in pixels.
		public static float GetAxis(string axisName)
		{
			// Here the raw pixel delta is returned; Unity multiplies the mouse axes by the
			// sensitivity set in its Input Manager.
			return axisName == "Mouse X" ? mDelta.x : axisName == "Mouse Y" ? mDelta.y : 0;
		}
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
	}

	public static class Application
	{
		public static int targetFrameRate = -1;

		/// <summary>
		/// Here Quit only sets a flag that the host checks; Unity closes the built player.
		/// </summary>
		public static void Quit()
		{
			EngineStandIn.QuitRequested = true;
		}
	}

	public static class Screen
	{
		public static int width = 1024, height = 768;

		/// <summary>
		/// The fullscreen argument is ignored here; Unity applies it.
		/// </summary>
		public static void SetResolution(int pWidth, int pHeight, bool fullscreen)
		{
			width = pWidth;
			height = pHeight;
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	// Kept in PlayerPrefs.txt in the working directory, written on every change.
	public static class PlayerPrefs
	{
		const string FileName = "PlayerPrefs.txt";
		static Dictionary<string, int> mValues;

		static Dictionary<string, int> Values
		{
			get
			{
				if (mValues == null)
					mValues = File.Exists(FileName)
						? File.ReadAllLines(FileName).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
						: new Dictionary<string, int>();
				return mValues;
			}
		}

		public static int GetInt(string key)
		{
			int value;
			return Values.TryGetValue(key, out value) ? value : 0;
		}

		/// <summary>
		/// Each change rewrites the file at once here; Unity keeps changes in memory until
		/// PlayerPrefs.Save or quit.
		/// </summary>
		public static void SetInt(string key, int value)
		{
			Values[key] = value;
			File.WriteAllLines(FileName, Values.Select(p => p.Key + "=" + p.Value));
		}

		public static bool HasKey(string key)
		{
			return Values.ContainsKey(key);
		}

		internal static void Reload(bool clear)
		{
			if (clear) File.Delete(FileName);
			mValues = null;
		}
	}

	// The host's side of the engine: runs frames, feeds input, marks prefabs and resets the scene.
	public static class EngineStandIn
	{
		internal static readonly List<GameObject> mObjects = new List<GameObject>();
		internal static readonly List<Object> mDestroyQueue = new List<Object>();
		static readonly Dictionary<(Type, string), MethodInfo> mMessages = new Dictionary<(Type, string), MethodInfo>();

		public static bool QuitRequested { get; internal set; }

		// 1 / Application.targetFrameRate when that is set, else 1/30.
		public static float FrameTime { get { return Application.targetFrameRate > 0 ? 1f / Application.targetFrameRate : 1f / 30; } }

		// Start runs once before a behaviour's first Update; objects made during a frame update from the next.
		public static void Frame()
		{
			Time.deltaTime = FrameTime;
			Time.time += Time.deltaTime;
			List<MonoBehaviour> behaviours = mObjects.Where(g => g.IsRunning).SelectMany(g => g.mComponents.OfType<MonoBehaviour>()).ToList();
			foreach (MonoBehaviour b in behaviours)
				if (!b.mbStarted && Runs(b))
				{
					b.mbStarted = true;
					Send(b, "Start");
				}
			foreach (MonoBehaviour b in behaviours)
				if (Runs(b))
					Send(b, "Update");
			ClearFrameInput();
			foreach (Object o in mDestroyQueue.ToList())
				if (o is GameObject)
					Remove((GameObject)o);
				else
					((Component)o).mbDestroyed = ((Component)o).gameObject.mComponents.Remove((Component)o);
			mDestroyQueue.Clear();
		}

		// Presses, releases, the back key, mouse movement and touches last one frame.
		static void ClearFrameInput()
		{
			Input.mbDown = Input.mbUp = Input.mbEscape = false;
			Input.mDelta = Vector3.zero;
			Input.mTouches = new Touch[0];
		}

		static bool Runs(MonoBehaviour b)
		{
			for (Transform t = b.transform; t != null; t = t.parent)
				if (mDestroyQueue.Contains(t.gameObject))
					return false;
			return b.enabled && !b.mbDestroyed && b.gameObject.IsRunning;
		}

		static void Remove(GameObject go)
		{
			if (go.mbDestroyed) return;
			foreach (Transform child in go.transform)
				Remove(child.gameObject);
			foreach (Component c in go.mComponents)
			{
				if (c.mbAwake) Send(c, "OnDestroy");
				c.mbDestroyed = true;
			}
			go.mbDestroyed = true;
			go.transform.parent = null;
			mObjects.Remove(go);
		}

		internal static void Wake(GameObject go)
		{
			if (!go.IsRunning) return;
			foreach (Component c in go.mComponents.ToList())
				if (!c.mbAwake)
				{
					c.mbAwake = true;
					Send(c, "Awake");
				}
			foreach (Transform child in go.transform)
				Wake(child.gameObject);
		}

		static void Send(Component c, string message)
		{
			MethodInfo method;
			if (!mMessages.TryGetValue((c.GetType(), message), out method))
			{
				for (Type t = c.GetType(); method == null && t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
					method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				mMessages[(c.GetType(), message)] = method;
			}
			if (method != null)
				method.Invoke(c, BindingFlags.DoNotWrapExceptions, null, null, null);
		}

		// A prefab stays out of the frame loop, Find and Raycast; its clones join the scene.
		public static void MarkPrefab(GameObject prefab)
		{
			prefab.mbPrefab = true;
		}

		public static void PressMouse(float x, float y)
		{
			Input.mPosition = new Vector3(x, y, 0);
			Input.mbDown = Input.mbHeld = true;
		}

		public static void MoveMouse(float x, float y)
		{
			Input.mDelta = new Vector3(x, y, 0) - Input.mPosition;
			Input.mPosition = new Vector3(x, y, 0);
		}

		public static void ReleaseMouse(float x, float y)
		{
			Input.mPosition = new Vector3(x, y, 0);
			Input.mbHeld = false;
			Input.mbUp = true;
		}

		// The phone's back button.
		public static void PressKey(KeyCode key)
		{
			Input.mbEscape = key == KeyCode.Escape;
		}

		// Touches last for the next frame only.
		public static void SetTouches(params Touch[] touches)
		{
			Input.mTouches = touches;
		}

		public static void Reset(bool keepPlayerPrefs = false)
		{
			mObjects.Clear();
			mDestroyQueue.Clear();
			ClearFrameInput();
			Input.mbHeld = false;
			Input.mPosition = Vector3.zero;
			Time.time = Time.deltaTime = 0;
			Application.targetFrameRate = -1;
			Screen.width = 1024;
			Screen.height = 768;
			QuitRequested = false;
			PlayerPrefs.Reload(!keepPlayerPrefs);
		}
	}
}

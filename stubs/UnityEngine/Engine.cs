// Stand-in for the Unity engine (the host; not rebuilt here): the frame loop that the host
// drives (Engine is the stand-in's own class, not a Unity name), Time, Debug, Screen,
// PlayerPrefs and Resources.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>Game time that one frame takes.</summary>
		public const float Step = 0.02f;
		public static List<GameObject> scene = new List<GameObject>();
		internal static Dictionary<Object, float> dueDestroys = new Dictionary<Object, float>();
		static List<Routine> routines = new List<Routine>();
		static List<Action> nextFrame = new List<Action>();

		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator steps;
			public float wakeAt;
		}

		/// <summary>Takes an object the host built, with its children, out of the running scene.</summary>
		public static void Prefab(GameObject go)
		{
			scene.Remove(go);
			foreach (Transform child in go.transform.children)
			{
				Prefab(child.gameObject);
			}
		}

		/// <summary>Destroys the scene, its routines and its timers, for a new start.</summary>
		public static void Clear()
		{
			foreach (GameObject go in scene.ToArray())
			{
				if (go)
				{
					Object.Destroy(go);
				}
			}
			dueDestroys.Clear();
			routines.Clear();
			nextFrame.Clear();
			Time.time = 0;
		}

		/// <summary>Runs the action at the start of the next frame, as an outside service's answer.</summary>
		public static void NextFrame(Action action)
		{
			nextFrame.Add(action);
		}

		public static void Frame()
		{
			Time.deltaTime = Step;
			Time.time += Step;
			Routine[] due = routines.ToArray();
			routines.Clear();
			Action[] answers = nextFrame.ToArray();
			nextFrame.Clear();
			foreach (Action answer in answers)
			{
				answer();
			}
			var scripts = new List<MonoBehaviour>();
			foreach (GameObject go in scene.ToArray())
			{
				foreach (Component part in go.components)
				{
					if (part is MonoBehaviour)
					{
						scripts.Add((MonoBehaviour)part);
						Wake((MonoBehaviour)part);
					}
				}
			}
			foreach (MonoBehaviour script in scripts)
			{
				if (script.awake && !script.started && script.gameObject.activeInHierarchy)
				{
					script.started = true;
					Call(script, "Start");
				}
			}
			Each(scripts, "Update");
			foreach (Routine routine in due)
			{
				if (routine.owner && routine.owner.gameObject.activeInHierarchy)
				{
					if (Time.time < routine.wakeAt)
					{
						routines.Add(routine);
					}
					else
					{
						Resume(routine.owner, routine.steps);
					}
				}
			}
			Each(scripts, "LateUpdate");
			foreach (var pair in new Dictionary<Object, float>(dueDestroys))
			{
				if (pair.Value <= Time.time)
				{
					dueDestroys.Remove(pair.Key);
					if (pair.Key)
					{
						Object.Destroy(pair.Key);
					}
				}
			}
		}

		static void Each(List<MonoBehaviour> scripts, string method)
		{
			foreach (MonoBehaviour script in scripts)
			{
				if (script.started)
				{
					Call(script, method);
				}
			}
		}

		internal static void Wake(MonoBehaviour script)
		{
			if (script && !script.awake && script.gameObject.activeInHierarchy)
			{
				script.awake = true;
				Call(script, "Awake");
				Call(script, "OnEnable");
			}
		}

		/// <summary>Calls a script's method, private too, while it lives and its object is active.</summary>
		internal static void Call(Component part, string method, params object[] args)
		{
			var script = part as MonoBehaviour;
			if (script && script.gameObject.activeInHierarchy)
			{
				MethodInfo found = script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (found != null)
				{
					found.Invoke(script, BindingFlags.DoNotWrapExceptions, null, found.GetParameters().Length == 0 ? null : args, null);
				}
			}
		}

		/// <summary>yield null waits for the next frame; WaitForSeconds for that much game time.</summary>
		internal static void Resume(MonoBehaviour owner, IEnumerator steps)
		{
			if (steps.MoveNext())
			{
				var wait = steps.Current as WaitForSeconds;
				routines.Add(new Routine { owner = owner, steps = steps, wakeAt = wait == null ? 0 : Time.time + wait.seconds });
			}
		}
	}

	public class WaitForSeconds
	{
		public float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public static class Time
	{
		public static float deltaTime;
		public static float time;
	}

	/// <summary>Logged lines wait in lines until the host prints them.</summary>
	public static class Debug
	{
		public static List<string> lines = new List<string>();

		public static void Log(object message)
		{
			lines.Add(message.ToString());
		}
	}

	public static class Screen
	{
		public static int width = 1024;
		public static int height = 768;
	}

	/// <summary>Keys are kept in memory; the host names a file of key=value lines that is loaded first and that Save writes.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values = new Dictionary<string, string>();
		static string file;

		/// <summary>The host's call, not Unity's.</summary>
		public static void Load(string path)
		{
			file = path;
			values.Clear();
			foreach (string line in File.Exists(path) ? File.ReadAllLines(path) : new string[0])
			{
				int split = line.IndexOf('=');
				if (split > 0)
				{
					values[line.Substring(0, split)] = line.Substring(split + 1);
				}
			}
		}

		public static int GetInt(string key, int defaultValue)
		{
			return values.ContainsKey(key) ? int.Parse(values[key]) : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			values[key] = value.ToString();
		}

		public static string GetString(string key)
		{
			return values.ContainsKey(key) ? values[key] : "";
		}

		public static void SetString(string key, string value)
		{
			values[key] = value;
		}

		public static void Save()
		{
			var lines = new List<string>();
			foreach (var pair in values)
			{
				lines.Add(pair.Key + "=" + pair.Value);
			}
			File.WriteAllLines(file, lines);
		}
	}

	/// <summary>Loads from the Resources folder beside the running program.</summary>
	public static class Resources
	{
		/// <summary>A Texture2D named by the path when a file with that path (any extension) is there, else null.</summary>
		public static Object Load(string path)
		{
			string full = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			string folder = Path.GetDirectoryName(full);
			if (!Directory.Exists(folder) || Directory.GetFiles(folder, Path.GetFileName(full) + ".*").Length == 0)
			{
				return null;
			}
			return new Texture2D { name = path };
		}

		/// <summary>Nothing is held here between loads, so nothing is left to free.</summary>
		public static void UnloadUnusedAssets()
		{
		}
	}
}

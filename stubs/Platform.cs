// Stand-in for Unity's time, input, screen, application, logging, saved preferences, resources, audio and
// animation (UnityEngine). Not Unity's code: written from the calls the game makes. What a player would
// see or hear is written as a line on standard output.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1;

		public static float unscaledDeltaTime { get; private set; }

		public static float deltaTime
		{
			get { return unscaledDeltaTime * timeScale; }
		}

		public static float time { get; private set; }

		internal static void Advance(float seconds)
		{
			unscaledDeltaTime = seconds;
			time += deltaTime;
		}

		internal static void Reset()
		{
			timeScale = 1;
			unscaledDeltaTime = 0;
			time = 0;
		}
	}

	public enum KeyCode
	{
		Escape = 27
	}

	public static class Input
	{
		private static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

		// Where the finger is; the host moves it
		public static Vector3 mousePosition { get; set; }

		// True only in the frame the key went down
		public static bool GetKeyDown(KeyCode key)
		{
			return keysDown.Contains(key);
		}

		// The host: the key goes down in the next frame
		public static void PressKey(KeyCode key)
		{
			keysDown.Add(key);
		}

		internal static void EndFrame()
		{
			keysDown.Clear();
		}
	}

	public static class Screen
	{
		public static int width { get; set; } = 1080;
	}

	public static class Application
	{
		internal static bool isQuitting;

		// The save folder, chosen by the host
		public static string persistentDataPath { get; set; }

		// The app ends at the end of this frame
		public static void Quit()
		{
			isQuitting = true;
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	// Kept in a file under Application.persistentDataPath, a "key=value" line each
	public static class PlayerPrefs
	{
		private static string FilePath
		{
			get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); }
		}

		private static Dictionary<string, int> Read()
		{
			if (!File.Exists(FilePath))
			{
				return new Dictionary<string, int>();
			}
			return File.ReadAllLines(FilePath).Select(line => line.Split('=')).ToDictionary(pair => pair[0], pair => int.Parse(pair[1]));
		}

		public static int GetInt(string key)
		{
			int value;
			return Read().TryGetValue(key, out value) ? value : 0;
		}

		public static void SetInt(string key, int value)
		{
			Dictionary<string, int> prefs = Read();
			prefs[key] = value;
			File.WriteAllLines(FilePath, prefs.Select(pair => pair.Key + "=" + pair.Value));
		}
	}

	// Assets under the game's Resources folder, which the build copies beside the program
	public static class Resources
	{
		internal static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		// The asset at that path (no extension), the same object each time; null where no file is
		public static Object Load(string path, Type systemTypeInstance)
		{
			Object asset;
			if (!loaded.TryGetValue(path, out asset))
			{
				string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
				string file = Directory.Exists(folder) ? Directory.GetFiles(folder, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
				if (file == null)
				{
					return null;
				}
				asset = (Object)Activator.CreateInstance(systemTypeInstance);
				asset.name = Path.GetFileName(path);
				(asset as Audio.AudioMixer)?.ReadParameters(file);
				loaded[path] = asset;
			}
			return asset;
		}
	}

	public class Sprite : Object
	{
	}

	public class AudioClip : Object
	{
	}

	// Silent when routed to a mixer whose Volume is at -80 dB or lower
	public class AudioSource : Behaviour
	{
		public Audio.AudioMixerGroup outputAudioMixerGroup;

		public void PlayOneShot(AudioClip clip)
		{
			float volume;
			if (outputAudioMixerGroup != null && outputAudioMixerGroup.audioMixer.GetFloat("Volume", out volume) && volume <= -80)
			{
				return;
			}
			Console.WriteLine("sound: " + clip?.name);
		}
	}

	// Plays no animation: it keeps the triggers and bools it was told, until its object is deactivated. A clip's
	// animation event is added by the scene: that many seconds of scaled time after its trigger is set, the
	// function is called by name on the object's scripts, unless the object was deactivated meanwhile.
	public class Animator : Behaviour
	{
		private readonly Dictionary<string, bool> parameters = new Dictionary<string, bool>();
		private readonly List<Tuple<string, float, string>> events = new List<Tuple<string, float, string>>();
		private readonly List<Tuple<float, string>> due = new List<Tuple<float, string>>();

		public void AddEvent(string trigger, float time, string functionName)
		{
			events.Add(Tuple.Create(trigger, time, functionName));
		}

		public void SetTrigger(string name)
		{
			parameters[name] = true;
			due.AddRange(events.Where(e => e.Item1 == name).Select(e => Tuple.Create(Time.time + e.Item2, e.Item3)));
		}

		internal void Animate()
		{
			foreach (Tuple<float, string> call in due.Where(d => d.Item1 <= Time.time).ToList())
			{
				if (!due.Remove(call))
				{
					continue; // an earlier call deactivated the object
				}
				foreach (MonoBehaviour behaviour in gameObject.GetComponents<MonoBehaviour>())
				{
					Engine.SendMessage(behaviour, call.Item2);
				}
			}
		}

		public void SetBool(string name, bool value)
		{
			parameters[name] = value;
		}

		public bool GetBool(string name)
		{
			bool value;
			return parameters.TryGetValue(name, out value) && value;
		}

		internal override void OnDeactivated()
		{
			parameters.Clear();
			due.Clear();
		}
	}

	public class CanvasGroup : Behaviour
	{
		public float alpha = 1;
	}

	public enum FontStyle
	{
		Normal,
		Bold
	}
}

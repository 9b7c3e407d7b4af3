// Stand-ins for Unity's audio mixer (UnityEngine.Audio), Unity Analytics (UnityEngine.Analytics), Unity's
// social API (UnityEngine.SocialPlatforms) and the Google Play Games sign-in, achievements and leaderboards
// (GooglePlayGames). Not their makers' code: written from the calls the game makes. Nothing leaves this
// machine and nothing persists; what would be sent is written as a line on standard output.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.Audio
{
	// Its exposed parameters are the lines of its file under Resources
	public class AudioMixer : Object
	{
		private readonly Dictionary<string, float> parameters = new Dictionary<string, float>();

		internal void ReadParameters(string file)
		{
			foreach (string line in File.ReadAllLines(file).Where(l => l.Trim().Length > 0))
			{
				parameters[line.Trim()] = 0;
			}
		}

		public bool SetFloat(string name, float value)
		{
			if (!parameters.ContainsKey(name))
			{
				return false;
			}
			parameters[name] = value;
			return true;
		}

		public bool GetFloat(string name, out float value)
		{
			return parameters.TryGetValue(name, out value);
		}
	}

	// The scene routes an audio source's output to a group of a mixer
	public class AudioMixerGroup : Object
	{
		public AudioMixer audioMixer { get; set; }
	}
}

namespace UnityEngine.Analytics
{
	public static class Analytics
	{
		public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
		{
			Console.WriteLine("analytics: " + customEventName + " " + string.Join(", ", eventData.Select(p => p.Key + "=" + p.Value)));
		}
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		bool authenticated { get; }

		void Authenticate(Action<bool> callback);
	}

	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }

		void ReportScore(long score, string board, Action<bool> callback);

		void ReportProgress(string achievementID, double progress, Action<bool> callback);

		void ShowAchievementsUI();

		void ShowLeaderboardUI();
	}
}

namespace UnityEngine.SocialPlatforms.GameCenter
{
	// Named by ProgressManager's usings; the game calls nothing in it
	public class GameCenterPlatform
	{
	}
}

namespace UnityEngine
{
	public static class Social
	{
		public static ISocialPlatform Active { get; set; }

		public static ILocalUser localUser
		{
			get { return Active.localUser; }
		}

		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			Active.ReportScore(score, board, callback);
		}

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			Active.ReportProgress(achievementID, progress, callback);
		}

		public static void ShowAchievementsUI()
		{
			Active.ShowAchievementsUI();
		}

		public static void ShowLeaderboardUI()
		{
			Active.ShowLeaderboardUI();
		}
	}
}

namespace GooglePlayGames
{
	// The games service and its signed-in player in one: signing in always succeeds
	public class PlayGamesPlatform : ISocialPlatform, ILocalUser
	{
		private readonly Dictionary<string, long> bestScores = new Dictionary<string, long>();
		private readonly Dictionary<string, double> progress = new Dictionary<string, double>();

		public static PlayGamesPlatform Instance { get; private set; }

		// A new launch's service, made Social.Active
		public static PlayGamesPlatform Activate()
		{
			Instance = new PlayGamesPlatform();
			UnityEngine.Social.Active = Instance;
			return Instance;
		}

		public ILocalUser localUser
		{
			get { return this; }
		}

		public bool authenticated { get; private set; }

		public void Authenticate(Action<bool> callback)
		{
			authenticated = true;
			Console.WriteLine("games: signed in");
			callback(true);
		}

		public void SignOut()
		{
			authenticated = false;
			Console.WriteLine("games: signed out");
		}

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			long best;
			bestScores[board] = bestScores.TryGetValue(board, out best) ? Math.Max(best, score) : score;
			Console.WriteLine("games: score " + score + " on " + board);
			callback(true);
		}

		public void ReportProgress(string achievementID, double percent, Action<bool> callback)
		{
			progress[achievementID] = percent;
			Console.WriteLine("games: achievement " + achievementID + " at " + percent + "%");
			callback(true);
		}

		public void IncrementAchievement(string achievementID, int steps, Action<bool> callback)
		{
			double done;
			progress[achievementID] = (progress.TryGetValue(achievementID, out done) ? done : 0) + steps;
			Console.WriteLine("games: achievement " + achievementID + " at " + progress[achievementID] + " steps");
			callback(true);
		}

		public void ShowAchievementsUI()
		{
			Console.WriteLine("games: achievements " + string.Join(", ", progress.Select(p => p.Key + " " + p.Value)));
		}

		public void ShowLeaderboardUI()
		{
			Console.WriteLine("games: leaderboards " + string.Join(", ", bestScores.Select(p => p.Key + " " + p.Value)));
		}
	}
}

// Stand-in for the Google Play Games service (sign-in, leaderboards, achievements, saved games).
// Sign-in always succeeds and marks Social.localUser as authenticated. Reported scores (best per
// leaderboard) and achievement progress are kept in persistentDataPath/playgames.json; a rank is
// the player's place among a few fixed other standings. The saved game is the bytes of
// persistentDataPath/savedgame.bin. The UIs only log. Everything but sign-in needs a signed-in user.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine;

namespace GooglePlayGames
{
	public class PlayGamesPlatform
	{
		/// <summary>Best scores of the other players on every leaderboard, highest first.</summary>
		public static readonly long[] OtherStandings = { 200000, 120000, 80000, 50000, 30000, 20000, 12000, 8000, 5000, 3000, 2000, 1000, 500, 200 };

		static PlayGamesPlatform instance;

		public static PlayGamesPlatform Instance
		{
			get
			{
				if (instance == null)
					instance = new PlayGamesPlatform();
				return instance;
			}
		}

		internal class Store
		{
			public Dictionary<string, long> Scores { get; set; } = new Dictionary<string, long>();
			public Dictionary<string, double> Achievements { get; set; } = new Dictionary<string, double>();
		}

		static string StorePath
		{
			get { return Path.Combine(Application.persistentDataPath, "playgames.json"); }
		}

		static string SavedGamePath
		{
			get { return Path.Combine(Application.persistentDataPath, "savedgame.bin"); }
		}

		public bool IsAuthenticated()
		{
			return Social.localUser.authenticated;
		}

		public void Authenticate(Action<bool> callback)
		{
			Social.localUser.authenticated = true;
			Debug.Log("[playgames] signed in");
			if (callback != null)
				callback(true);
		}

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			bool ok = IsAuthenticated();
			if (ok)
			{
				Store store = Load();
				long best;
				if (!store.Scores.TryGetValue(board, out best) || score > best)
					store.Scores[board] = score;
				Save(store);
			}
			Debug.Log("[playgames] report score " + score + " to " + board + (ok ? "" : " refused: not signed in"));
			if (callback != null)
				callback(ok);
		}

		public void ReportProgress(string id, double progress, Action<bool> callback)
		{
			bool ok = IsAuthenticated();
			if (ok)
			{
				Store store = Load();
				double old;
				if (!store.Achievements.TryGetValue(id, out old) || progress > old)
					store.Achievements[id] = progress;
				Save(store);
			}
			Debug.Log("[playgames] report progress " + id + " " + progress + (ok ? "" : " refused: not signed in"));
			if (callback != null)
				callback(ok);
		}

		/// <summary>Best score kept for the board, or -1 when none was reported.</summary>
		public long GetScore(string board)
		{
			long best;
			return Load().Scores.TryGetValue(board, out best) ? best : -1;
		}

		/// <summary>Progress kept for the achievement, 0 when none was reported.</summary>
		public double GetProgress(string id)
		{
			double progress;
			return Load().Achievements.TryGetValue(id, out progress) ? progress : 0;
		}

		/// <summary>Calls back with the player's rank (1 = top) on the board, or 0 when not signed in
		/// or no score was reported.</summary>
		public void LoadScores(string board, Action<int> callback)
		{
			int rank = 0;
			long best = GetScore(board);
			if (IsAuthenticated() && best >= 0)
			{
				rank = 1;
				foreach (long other in OtherStandings)
				{
					if (other > best)
						rank++;
				}
			}
			Debug.Log("[playgames] rank on " + board + ": " + rank);
			callback(rank);
		}

		public void ShowLeaderboardUI(string board)
		{
			Debug.Log("[playgames] leaderboard UI " + board + (IsAuthenticated() ? "" : " refused: not signed in"));
		}

		public void ShowAchievementsUI()
		{
			Debug.Log("[playgames] achievements UI" + (IsAuthenticated() ? "" : " refused: not signed in"));
		}

		public void ShowSelectSavedGameUI()
		{
			Debug.Log("[playgames] saved game UI" + (IsAuthenticated() ? "" : " refused: not signed in"));
		}

		public bool SaveGame(byte[] data)
		{
			bool ok = IsAuthenticated();
			if (ok)
			{
				Directory.CreateDirectory(Application.persistentDataPath);
				File.WriteAllBytes(SavedGamePath, data);
			}
			Debug.Log("[playgames] save game " + data.Length + " bytes" + (ok ? "" : " refused: not signed in"));
			return ok;
		}

		/// <summary>The saved bytes, or null when not signed in or nothing was saved.</summary>
		public byte[] LoadGame()
		{
			byte[] data = null;
			if (IsAuthenticated() && File.Exists(SavedGamePath))
				data = File.ReadAllBytes(SavedGamePath);
			Debug.Log("[playgames] load game " + (data == null ? "none" : data.Length + " bytes"));
			return data;
		}

		static Store Load()
		{
			if (!File.Exists(StorePath))
				return new Store();
			return JsonSerializer.Deserialize<Store>(File.ReadAllText(StorePath));
		}

		static void Save(Store store)
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(StorePath, JsonSerializer.Serialize(store));
		}
	}
}

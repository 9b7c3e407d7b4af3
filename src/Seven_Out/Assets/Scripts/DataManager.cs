/*
 * Persists two kinds of state as XML in Unity's persistent data folder: lasting player records in
 * GameData and a snapshot of the game in progress in UnfinishedGame. XmlSerializer writes and
 * reads the public properties, so the private fields travel through them. GameData's score setters
 * only raise their values and report each new record to a leaderboard through ProgressManager,
 * except while isLoading is set during a read. The unfinished-game file exists from
 * CreateUnfinishedGame until it is deleted, and SetUnfinishedGame writes only while it exists.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Xml.Serialization;

[System.Serializable]
public class GameData
{
	private int highscore;
	private int totalSevenOuts;
	private bool isTutorialCompleted;

	public int Highscore
	{
		get
		{
			return highscore;
		}
		set
		{
			// Lower or equal values are ignored, so the record only grows: with 120 stored,
			// setting 90 changes nothing and setting 150 stores and reports 150.
			if (value > highscore)
			{
				highscore = value;
				if (!DataManager.isLoading)
				{
					ProgressManager.ReportScore(highscore, ProgressManager.HighScoreLeaderboardId);
				}
			}
		}
	}
	public int TotalSevenOuts
	{
		get
		{
			return totalSevenOuts;

		}
		set
		{
			// Kept as a running total that only rises; each rise is reported to the sevens
			// leaderboard.
			if (value > totalSevenOuts)
			{
				totalSevenOuts = value;
				if (!DataManager.isLoading)
				{
					ProgressManager.ReportScore(totalSevenOuts, ProgressManager.SevensLeaderboardId);
				}
			}
		}
	}
	public bool IsTutorialCompleted
	{
		get { return isTutorialCompleted; }
		set { isTutorialCompleted = value; }
	}

}
[System.Serializable]
public class UnfinishedGame
{
	private int lifeCount;
	private int currentLevel;
	private int totalScore;
	private int currentScore;
	private int totalSevens;
	private int consecutive28;
	private int consecutivePositive;
	private int consecutiveNegative;
	private int nextNumber;
	private int storedNumber;
	/// <summary>
	/// Starts with four zeros; GetUnfinishedGame relies on that count when it trims the list after
	/// loading.
	/// </summary>
	private List<int> fourCircles = new List<int>() { 0, 0, 0, 0 };
	private List<int> submitedNumbers = new List<int>();

	public int LifeCount
	{
		get { return lifeCount; }
		set { lifeCount = value; }
	}

	public int CurrentLevel
	{
		get { return currentLevel; }
		set { currentLevel = value; }
	}

	public int TotalScore
	{
		get { return totalScore; }
		set { totalScore = value; }
	}

	public int CurrentScore
	{
		get { return currentScore; }
		set { currentScore = value; }
	}

	public int TotalSevens
	{
		get { return totalSevens; }
		set { totalSevens = value; }
	}

	public int Consecutive28
	{
		get { return consecutive28; }
		set { consecutive28 = value; }
	}

	public int ConsecutivePositive
	{
		get { return consecutivePositive; }
		set { consecutivePositive = value; }
	}

	public int ConsecutiveNegative
	{
		get { return consecutiveNegative; }
		set { consecutiveNegative = value; }
	}

	public int NextNumber
	{
		get { return nextNumber; }
		set { nextNumber = value; }

	}

	public List<int> FourCircles
	{
		get { return fourCircles; }
		set { fourCircles = value; }
	}

	public int StoredNumber
	{
		get { return storedNumber; }
		set { storedNumber = value; }
	}

	public List<int> SubmitedNumbers
	{
		get { return submitedNumbers; }
		set { submitedNumbers = value; }
	}
}

// Saves the game's data and the unfinished game as XML files in the save folder
public static class DataManager
{
	public static string defaultDataPath
	{
		get { return System.IO.Path.Combine(Application.persistentDataPath, "GameData.xml"); }
	}

	public static string unfinishedGamePath
	{
		get { return System.IO.Path.Combine(Application.persistentDataPath, "UnfinishedGame.xml"); }
	}

	public static void InitializeDataFile()
	{
		// Writes a fresh GameData with zero scores and the tutorial not completed, replacing any
		// file at that path.
		StoreGameData(new GameData());
	}

	// True while the saved data is read: the serializer sets the scores, which are not new then
	public static bool isLoading;

	public static GameData GetGameData()
	{
		isLoading = true;
		// File.OpenRead throws when the file is missing, so the file has to be created first;
		// SevenOutManager does that at startup.
		GameData gameData = Load<GameData>(defaultDataPath);
		isLoading = false;
		return gameData;
	}

	public static void StoreGameData(GameData gameData)
	{
		Store(defaultDataPath, gameData);
	}

	// A new game starts its own unfinished game file
	public static void CreateUnfinishedGame()
	{
		Store(unfinishedGamePath, new UnfinishedGame());
	}

	// Updates the file of the game in progress; once the ended game's file is deleted it stays deleted
	public static void SetUnfinishedGame(UnfinishedGame unfinishedGame)
	{
		if (System.IO.File.Exists(unfinishedGamePath))
		{
			Store(unfinishedGamePath, unfinishedGame);
		}
	}

	public static UnfinishedGame GetUnfinishedGame()
	{
		UnfinishedGame unfinishedGame = Load<UnfinishedGame>(unfinishedGamePath);
		// The serializer adds the saved satellites to the four that a new UnfinishedGame holds
		unfinishedGame.FourCircles.RemoveRange(0, unfinishedGame.FourCircles.Count - 4);
		return unfinishedGame;
	}

	private static T Load<T>(string path)
	{
		using (System.IO.FileStream stream = System.IO.File.OpenRead(path))
		{
			// The using block closes the stream whether deserialization succeeds or throws.
			return (T)new XmlSerializer(typeof(T)).Deserialize(stream);
		}
	}

	private static void Store<T>(string path, T data)
	{
		// File.Create truncates an existing file, so each store replaces the whole previous
		// content.
		using (System.IO.FileStream stream = System.IO.File.Create(path))
		{
			new XmlSerializer(typeof(T)).Serialize(stream, data);
		}
	}
}

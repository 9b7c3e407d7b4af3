using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The game keeps static state (Instance, Time, Input): one test at a time
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays from a fresh save folder, with what the stand-ins write captured
public abstract class GameTest : IDisposable
{
	private readonly TextWriter console = Console.Out;
	protected readonly StringWriter output = new StringWriter();

	protected GameTest()
	{
		// Each test gets its own save folder, and Dispose deletes it.
		Application.persistentDataPath = Directory.CreateTempSubdirectory("seven-out-").FullName;
		// The fixed seed makes every drawn number, and so every expected screen, repeat between
		// runs.
		UnityEngine.Random.InitState(7);
		Console.SetOut(output);
	}

	// Starts the game as the host does
	protected static Scene Launch()
	{
		Scene scene = new Scene();
		// Two seconds covers the launch fade, which is expected to be gone by 1.5 seconds.
		scene.Run(2f);
		return scene;
	}

	// Starts the game from a saved unfinished game, as the game resumes one
	protected static Scene Resume(int[] four, int center = 0, int next = 1, int stored = 0, int lives = 2, int total = 0,
		int sevens = 0, int positive = 0, int negative = 0, int[] claimed = null)
	{
		// The tutorial is marked done, so resuming goes straight to the saved board.
		DataManager.StoreGameData(new GameData { IsTutorialCompleted = true });
		DataManager.CreateUnfinishedGame();
		DataManager.SetUnfinishedGame(new UnfinishedGame
		{
			FourCircles = four.ToList(), CurrentScore = center, NextNumber = next, StoredNumber = stored, LifeCount = lives, TotalScore = total,
			TotalSevens = sevens, ConsecutivePositive = positive, ConsecutiveNegative = negative, SubmitedNumbers = (claimed ?? new int[0]).ToList()
		});
		return Launch();
	}

	// Types the commands; the screen after the last
	protected static string Play(Scene scene, params string[] commands)
	{
		foreach (string command in commands)
		{
			scene.Command(command);
		}
		return scene.Describe();
	}

	// What the stand-ins wrote, from the lines starting with that word
	protected List<string> Written(string kind)
	{
		// Strips the "kind: " prefix and any trailing '\r' left by Windows line endings.
		return output.ToString().Split('\n').Where(line => line.StartsWith(kind + ": ")).Select(line => line.Substring(kind.Length + 2).TrimEnd('\r')).ToList();
	}

	public void Dispose()
	{
		Console.SetOut(console);
		Directory.Delete(Application.persistentDataPath, true);
	}
}

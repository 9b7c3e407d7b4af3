using System;
using System.IO;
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
		Application.persistentDataPath = Directory.CreateTempSubdirectory("seven-out-").FullName;
		UnityEngine.Random.InitState(7);
		Console.SetOut(output);
	}

	// Starts the game as the host does
	protected static Scene Launch()
	{
		Scene scene = new Scene();
		scene.Run(2f);
		return scene;
	}

	public void Dispose()
	{
		Console.SetOut(console);
		Directory.Delete(Application.persistentDataPath, true);
	}
}

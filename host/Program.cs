// Starts Seven Out in the console: reads one command a line from standard input and prints the screen after each.
// Options: --data DIR (the save folder), --seed N (a repeatable run). See README.md.
using System;
using System.IO;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		string data = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".seven-out");
		for (int i = 0; i + 1 < args.Length; i++)
		{
			if (args[i] == "--data")
			{
				data = args[i + 1];
			}
			else if (args[i] == "--seed")
			{
				UnityEngine.Random.InitState(int.Parse(args[i + 1]));
			}
		}
		Directory.CreateDirectory(data);
		Application.persistentDataPath = data;

		Scene scene = new Scene();
		bool running = scene.Run(2f);
		Console.Write(scene.Describe());
		string line;
		while (running && (line = Console.ReadLine()) != null)
		{
			Console.WriteLine("> " + line);
			running = scene.Command(line);
			if (running)
			{
				Console.Write(scene.Describe());
			}
		}
		if (running)
		{
			scene.Quit();
		}
	}
}

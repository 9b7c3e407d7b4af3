using System.IO;
using GooglePlayGames;
using Xunit;

public class LaunchTests : GameTest
{
	[Fact]
	public void FirstLaunchShowsTheTutorialsFirstMessageAndATappableSeven()
	{
		Scene scene = Launch();

		string screen = scene.Describe();
		Assert.Contains("center: 7 gold, tap", screen);
		Assert.Contains("bottom message: \"Your job is to claim Sevens.  Tap the Seven to claim it\"", screen);
		Assert.True(File.Exists(DataManager.defaultDataPath));
	}

	[Fact]
	public void SavedDataKeepsEveryField()
	{
		PlayGamesPlatform.Activate();
		DataManager.InitializeDataFile();
		DataManager.StoreGameData(new GameData { Highscore = 140, TotalSevenOuts = 12, IsTutorialCompleted = true });
		DataManager.CreateUnfinishedGame();
		DataManager.SetUnfinishedGame(new UnfinishedGame
		{
			LifeCount = 3, CurrentLevel = 2, TotalScore = 91, CurrentScore = -4, TotalSevens = 5, Consecutive28 = 1,
			ConsecutivePositive = 2, ConsecutiveNegative = 1, NextNumber = 77, StoredNumber = 10,
			FourCircles = { [0] = -10, [1] = 3, [2] = -6, [3] = 7 }, SubmitedNumbers = { 7, 14 }
		});

		GameData data = DataManager.GetGameData();
		Assert.Equal((140, 12, true), (data.Highscore, data.TotalSevenOuts, data.IsTutorialCompleted));
		UnfinishedGame game = DataManager.GetUnfinishedGame();
		Assert.Equal((3, 2, 91, -4, 5, 1), (game.LifeCount, game.CurrentLevel, game.TotalScore, game.CurrentScore, game.TotalSevens, game.Consecutive28));
		Assert.Equal((2, 1, 77, 10), (game.ConsecutivePositive, game.ConsecutiveNegative, game.NextNumber, game.StoredNumber));
		Assert.Equal(new[] { -10, 3, -6, 7 }, game.FourCircles);
		Assert.Equal(new[] { 7, 14 }, game.SubmitedNumbers);
	}

	[Fact]
	public void AClearedUnfinishedGameStaysDeleted()
	{
		Launch();
		Assert.True(File.Exists(DataManager.unfinishedGamePath));

		SevenOutManager.Instance.ClearUnfinishedGame();
		DataManager.SetUnfinishedGame(new UnfinishedGame());

		Assert.False(File.Exists(DataManager.unfinishedGamePath));
	}
}

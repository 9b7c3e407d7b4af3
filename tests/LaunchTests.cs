/*
 * Checks what a launch does with no save, with saved scores, and when an unfinished game has been
 * saved, and plays the whole tutorial. Most tests drive Scene commands and read Describe; the save
 * tests call DataManager directly and read the data back.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using GooglePlayGames;
using Xunit;

public class LaunchTests : GameTest
{
	// Played with the tests' seed; the swipe after the Life is blocked at the x7 step
	private const string TutorialMoves = "tap center,swipe right,swipe left,tap center,swipe down,swipe up,tap center,swipe right,tap center,"
		+ "swipe up,swipe left,tap center,swipe right,swipe down,tap center,swipe left,swipe left,swipe right,swipe up,swipe down,tap center,"
		+ "swipe right,swipe right,swipe down,swipe down,swipe left,swipe left,swipe up,tap saved,tap right,swipe left,tap saved,tap saved,tap center,swipe up";

	[Fact]
	public void FirstLaunchShowsTheTutorialsFirstMessageAndATappableSeven()
	{
		Scene scene = Launch();

		string screen = scene.Describe();
		Assert.Contains("center: 7 gold, tap", screen);
		Assert.Contains("bottom message: \"Your job is to claim Sevens.  Tap the Seven to claim it\"", screen);
		// A first launch must create the default data file.
		Assert.True(File.Exists(DataManager.defaultDataPath));
	}

	[Fact]
	public void ALaterLaunchFadesInSignsInWithTheSavedScoresAndOpensTheMenu()
	{
		// Activating the games service here is what makes the sign-in and score lines get written.
		PlayGamesPlatform.Activate();
		DataManager.InitializeDataFile();
		DataManager.StoreGameData(new GameData { Highscore = 140, TotalSevenOuts = 12, IsTutorialCompleted = true });

		Scene scene = new Scene();
		scene.Run(0.5f);
		// Halfway through the fade, alpha is neither fully dark nor fully clear.
		Assert.InRange(SevenOutManager.Instance.screenFade.alpha, 0.1f, 0.9f);
		scene.Run(1f);

		// By 1.5 s in all, the fade has ended and its object is hidden.
		Assert.False(SevenOutManager.Instance.screenFade.gameObject.activeSelf);
		Assert.StartsWith("SEVEN OUT menu: [Play]", scene.Describe());
		Assert.Contains("signed in", Written("games"));
		Assert.Contains("score 140 on LEADERBOARD_ID_HIGH_SCORES", Written("games"));
		Assert.Contains("score 12 on LEADERBOARD_ID_TOTAL_SEVEN_OUTS", Written("games"));
	}

	[Fact]
	public void TheTutorialShowsEveryStepsMessageAndIsSavedWhenFinished()
	{
		Scene scene = Launch();
		List<string> messages = new List<string>();
		// "wait 0" comes first so that the first screen's message is collected too.
		foreach (string command in ("wait 0," + TutorialMoves).Split(','))
		{
			scene.Command(command);
			// Any message that stays up over several commands is collected again each time, so the
			// check below uses Distinct.
			messages.AddRange(Regex.Matches(scene.Describe(), "message: \"(.*?)\"").Select(m => m.Groups[1].Value));
		}

		Assert.Equal(new[]
		{
			"Your job is to claim Sevens.  Tap the Seven to claim it", "Swipe to add the Satellite numbers in the center",
			"You may get different combinations of numbers, but they all behave the same.", "If you’re lucky, a 7 might appear",
			"Red Satellites will subtract from the center", "It’s possible, and sometimes unavoidable, for your center number to be negative",
			"Using a Glitch will reset your center number, but also costs a life.  Use them wisely.",
			"Excellent play will reward you with more lives. Here’s one for free", "Tap on saved slot", "Tap on x7 satellite to save it for later",
			"Tap on saved slot twice to use it", "Claiming same numbers will not reset satellites", "You got it, good luck"
		}, messages.Distinct());
		Assert.True(DataManager.GetGameData().IsTutorialCompleted);
		// Once completion is saved, a new launch shows no tutorial message.
		Assert.DoesNotContain("message", Launch().Describe());
	}

	[Fact]
	public void AnUnfinishedGameIsSavedAfterEveryMoveAndResumedExactly()
	{
		Scene scene = Resume(new[] { -10, 3, 10, 77 }, center: 7, next: 6, stored: -4, lives: 3, total: 20, claimed: new[] { 7 });

		string resumed = scene.Describe();
		// A saved -4 shows as "4 red".
		Assert.Contains("score 20   lives 3   next: 6 green   saved: 4 red", resumed);
		Assert.Contains("left: Glitch   center: 7, tap   right: 3 green", resumed);
		// The right satellite's 3 gives 7 + 3 = 10, and the next number, 6, refills the right.
		string played = Play(scene, "swipe left");
		Assert.Contains("center: 10   right: 6 green", played);
		// A fresh launch must show exactly the same screen, so the move has already been saved.
		Assert.Equal(played, Launch().Describe());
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
		// The tuples are compared field by field.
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

		// Setting a game right after clearing it must not bring the file back.
		SevenOutManager.Instance.ClearUnfinishedGame();
		DataManager.SetUnfinishedGame(new UnfinishedGame());

		Assert.False(File.Exists(DataManager.unfinishedGamePath));
	}
}

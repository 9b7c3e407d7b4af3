using System.IO;
using Xunit;

public class PanelTests : GameTest
{
	[Fact]
	public void NoMoveLeftEndsTheGameSavesAndReportsTheScoresAndDeletesTheUnfinishedGame()
	{
		// Swiping up adds the bottom 4 to get 1 + 4 = 5, and the bottom refills with the next -10.
		// That leaves four Glitches, and the saved 3 added to 5 cannot make 7, so the game ends.
		Scene scene = Resume(new[] { -10, -10, -10, 4 }, center: 1, next: -10, stored: 3, total: 20, sevens: 2);

		Assert.Contains("game over: score 20   sevens 2   high score 20   [Play Again] [Main Menu]", Play(scene, "swipe up"));
		GameData data = DataManager.GetGameData();
		Assert.Equal((20, 2), (data.Highscore, data.TotalSevenOuts));
		Assert.Contains("score 20 on LEADERBOARD_ID_HIGH_SCORES", Written("games"));
		Assert.Contains("score 2 on LEADERBOARD_ID_TOTAL_SEVEN_OUTS", Written("games"));
		// The move count covers only this resumed game's single swipe.
		Assert.Contains(Written("analytics"), e => e.StartsWith("OnGameEnds final score=20, total claims=2, total moves=1"));
		Assert.False(File.Exists(DataManager.unfinishedGamePath));
		Assert.StartsWith("SEVEN OUT menu", Launch().Describe());
	}

	[Theory]
	[InlineData("Play Again", "score 0   lives 2")]
	[InlineData("Main Menu", "SEVEN OUT menu: [Play]")]
	public void TheGameOverPanelStartsANewGameOrReturnsToTheMenu(string button, string screen)
	{
		Scene scene = Resume(new[] { -10, 1, 1, 1 }, lives: 1, total: 5);
		// The left Glitch takes the only life.
		Assert.Contains("game over:", Play(scene, "swipe right"));

		string after = Play(scene, "press " + button);
		Assert.StartsWith(screen, after);
		Assert.DoesNotContain("game over", after);
	}

	[Fact]
	public void TheMainMenuPlaysTogglesTheRememberedSoundOpensTheServicesScreensAndQuits()
	{
		// With the tutorial marked done, each launch opens the main menu.
		DataManager.StoreGameData(new GameData { IsTutorialCompleted = true });
		Assert.Contains("[Turn Sound Off]", Play(Launch(), "press Leaderboards", "press Turn Sound On"));
		// While sound is off, the Leaderboards press writes nothing; turning sound on writes
		// toggleOn.
		Assert.Equal(new[] { "toggleOn" }, Written("sound"));

		Scene scene = Launch();
		Assert.Contains("[Turn Sound Off]", Play(scene, "press Achievements", "press Turn Sound Off", "press Leaderboards", "press Turn Sound On"));
		// The second launch remembers that sound is on, so Achievements is heard; turning sound
		// off, and the Leaderboards press while it is off, write nothing.
		Assert.Equal(new[] { "toggleOn", "menuSelection", "toggleOn" }, Written("sound"));
		Assert.Contains(Written("games"), line => line.StartsWith("achievements"));
		Assert.Contains(Written("games"), line => line.StartsWith("leaderboards"));
		Assert.StartsWith("score 0   lives 2", Play(scene, "press Play"));
		// The counts cover only this launch: the first launch's Leaderboards press is not
		// included.
		Assert.StartsWith("OnPlayButtonPressed sound on=True, achievements opened=1, leaderboards opened=1", Written("analytics")[0]);
		Assert.StartsWith("SEVEN OUT menu", Play(scene, "tap pause", "press Return To Main Menu"));
		Assert.True(scene.Command("back"));
		// A second back from the main menu ends the run, and Command returns false.
		Assert.False(scene.Command("back back"));
	}

	[Fact]
	public void PauseByButtonOrBackKeyOffersResumeANewGameSoundAndTheMainMenu()
	{
		Scene scene = Resume(new[] { 1, 3, 4, 6 }, total: 20);

		Assert.Equal("pause menu: [Resume] [Start New Game] [Turn Sound On] [Return To Main Menu]   score 20   best 0\n", Play(scene, "tap pause"));
		Assert.StartsWith("score 20", Play(scene, "press Resume"));
		Assert.Contains("[Turn Sound Off]", Play(scene, "back", "press Turn Sound On"));
		Assert.Contains("[Turn Sound On]", Play(scene, "press Turn Sound Off", "press Resume", "swipe right", "back"));
		Assert.Contains("[Turn Sound Off]", Play(scene, "press Turn Sound On"));
		// The three lines come from the three Turn Sound On presses; nothing else in this test is
		// heard while sound is off.
		Assert.Equal(new[] { "toggleOn", "toggleOn", "toggleOn" }, Written("sound"));
		// A new game resets the score to 0 and lives to 2.
		Assert.StartsWith("score 0   lives 2", Play(scene, "press Start New Game"));
		Assert.StartsWith("SEVEN OUT menu", Play(scene, "back", "press Return To Main Menu"));
	}

	[Fact]
	public void ClaimsGlitchesOnTheBoardTwoX7InARowAndTheFinalScoreAreAchievements()
	{
		// Two x7 satellites in a row turn 1 into 7 and then 49, which is then claimed, with
		// Glitches still on the board.
		Play(Resume(new[] { 10, 10, -10, -10 }, center: 1), "swipe right", "swipe left", "tap center");
		// The last life goes with a total of 150, ending the game with that final score.
		Play(Resume(new[] { -10, 1, 1, 1 }, lives: 1, total: 150), "swipe right");

		Assert.Equal(new[]
		{
			"achievement CgkIxZ-QpYccEAIQFw at 100%", "achievement CgkIxZ-QpYccEAIQAw at 100%", "achievement CgkIxZ-QpYccEAIQEg at 100%",
			"achievement CgkIxZ-QpYccEAIQDA at 100%"
		}, Written("games").FindAll(line => line.StartsWith("achievement")));
	}

	[Fact]
	public void AMessageFadesAfterItsDurationThenLeavesAndANewOneShownDuringTheFadeStays()
	{
		Scene scene = Launch();

		// After 7 s the first message is still fully shown.
		scene.Run(7f);
		Assert.Contains("Tap the Seven to claim it\"\n", scene.Describe());
		scene.Run(1.5f);
		// By 8.5 s it has begun to fade.
		Assert.Contains("Tap the Seven to claim it\" (fading)", scene.Describe());
		string next = Play(scene, "tap center");
		Assert.Contains("bottom message: \"Swipe to add the Satellite numbers in the center\"\n", next);
		// The new message replaces the fading one instead of fading with it.
		Assert.DoesNotContain("Tap the Seven", next);
		scene.Run(6.5f);
		// With no further step, the new message leaves after its own duration and fade.
		Assert.DoesNotContain("message", scene.Describe());
	}
}

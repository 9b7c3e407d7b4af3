/*
 * Checks the board's rules by resuming a saved game with chosen satellites, center, next and saved
 * numbers, then typing commands and matching the described screen, the written sound and games
 * lines, or the result of a private method reached by reflection. The four numbers go left, right,
 * top, bottom, and swiping a direction pulls in the satellite on the opposite side, so "swipe
 * left" uses the right one. On screen a negative shows red, -10 shows as Glitch, 10 as x7 and 77
 * as Life. GameTest gives each test a fresh save folder and seed 7.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class BoardTests : GameTest
{
	/// <summary>
	/// Runs a non-public, parameterless instance method by name and returns its boxed result; a
	/// misspelled name makes GetMethod return null, and the test fails with a null reference.
	/// </summary>
	private static object Call(object target, string method)
	{
		return target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(target, null);
	}

	[Fact]
	public void SwipingASatelliteIntoTheCenterAddsOrSubtractsAndRefillsItFromNext()
	{
		Scene scene = Resume(new[] { 3, 4, -1, 1 }, center: 3, next: 3);

		// A drag only 0.3 of the way, then released, must leave the board as it was, with no move
		// made.
		Assert.Contains("left: 3 green   center: 3   right: 4 green", Play(scene, "drag left 0.3", "release"));
		// A full drag previews 3 + 4 = 7 before release.
		Assert.Contains("preview: 7 gold", Play(scene, "drag left"));
		string added = Play(scene, "release");
		// The right satellite is refilled with the next number, 3, and the center's 7 becomes
		// tappable.
		Assert.Contains("center: 7 gold, tap   right: 3 green", added);
		// The next slot must be drawn again once it has been used.
		Assert.DoesNotContain("next: 3 green", added);
		// The top satellite is -1, so 7 - 1 = 6.
		Assert.Contains("center: 6   right", Play(scene, "swipe down"));
	}

	[Theory]
	[InlineData(14, 0, 17, "sevenoutPositive", false)]
	[InlineData(14, 14, 17, "sevenoutRepetitive", true)]
	[InlineData(-7, 0, 0, "sevenoutNegative", false)]
	public void ClaimingASevenScoresItAndScattersTheSatellitesUnlessItIsRepeated(int center, int claimedBefore, int total, string sound, bool kept)
	{
		Scene scene = Resume(new[] { 1, 3, 4, 6 }, center: center, total: 3, claimed: new[] { claimedBefore });

		// With a resumed total of 3, claiming 14 gives 17, while claiming -7 is expected to leave
		// the total at 0 rather than -4.
		string claimed = Play(scene, "tap center");
		Assert.Contains("score " + total + " ", claimed);
		// Only a repeated claim keeps the satellites (left 1, right 3) and puts the center back to
		// 0; a new number scatters them.
		Assert.Equal(kept, claimed.Contains("left: 1 green   center: 0   right: 3 green"));
		Assert.Equal(sound, Written("sound").Last());
	}

	[Fact]
	public void GlitchX7AndLifeSatellitesActOnTheCenterAndTheLives()
	{
		Scene scene = Resume(new[] { -10, 10, 1, 77 }, center: 3, lives: 3);

		// The bottom Life raises lives from 3 to 4.
		Assert.Contains("lives 4", Play(scene, "swipe up"));
		// The right x7 multiplies the center: 3 × 7 = 21.
		Assert.Contains("center: 21", Play(scene, "swipe left"));
		Vector3 board = scene.game.gameBoard.position;
		scene.Command("drag right");
		scene.game.EndSwype(); // released, and looked at at once
		// Within 0.1 s of the Glitch, the effect is showing and the board has been moved from
		// where it was.
		scene.Run(0.1f);
		Assert.True(scene.game.effectIndicator.gameObject.activeSelf);
		Assert.NotEqual(board, scene.game.gameBoard.position);
		// After 2 s the Glitch has taken its life (4 to 3) and reset the center to 0, and both the
		// effect and the board are back.
		scene.Run(2f);
		Assert.Contains("lives 3   next", scene.Describe());
		Assert.Contains("center: 0", scene.Describe());
		Assert.False(scene.game.effectIndicator.gameObject.activeSelf);
		Assert.Equal(board, scene.game.gameBoard.position);
		// A Life already in the saved slot can still be used by double tapping the board: the
		// default 2 lives become 3.
		Assert.Contains("lives 3", Play(Resume(new[] { 1, 3, 4, 6 }, stored: 77), "tap board", "tap board"));
	}

	[Theory]
	[InlineData(14, 3, 0, "Life")]
	[InlineData(14, 7, 0, "x7")]
	[InlineData(-7, 0, 2, "Glitch")]
	public void ClaimStreaksBringASpecialSatellite(int center, int positive, int negative, string special)
	{
		Scene scene = Resume(new[] { 1, 3, 4, 6 }, center: center, positive: positive, negative: negative);

		// The streak counters are resumed at the given values; one more claim must put the special
		// on the right satellite.
		Assert.Contains("right: " + special, Play(scene, "tap center"));
	}

	[Theory]
	[InlineData(new[] { -1, -3, -4, 1 }, CircleState.ThreeRed)]
	[InlineData(new[] { -10, -1, -3, 1 }, CircleState.ThreeRed)]
	[InlineData(new[] { -10, -10, -10, 1 }, CircleState.ThreeBombs)]
	[InlineData(new[] { 1, 10, 3, 4 }, CircleState.SpecialSeven)]
	[InlineData(new[] { 1, 3, 77, 4 }, CircleState.ExtraLife)]
	[InlineData(new[] { 1, -3, -10, 4 }, CircleState.Normal)]
	public void TheBoardDecidesTheStateOfTheNextCircle(int[] four, CircleState state)
	{
		// Two reds with a Glitch still count as three red; one red and one Glitch stay Normal.
		Resume(four);

		Assert.Equal(state, Call(GameManager.Instance, "GetCurrentState"));
	}

	[Fact]
	public void LevelOddsSumToOneAtEveryLevel()
	{
		Assert.Equal(5, DataReference.requiredForNextLevel.Count);
		// Each threshold must be greater than the one before it.
		Assert.True(DataReference.requiredForNextLevel.Zip(DataReference.requiredForNextLevel.Skip(1), (a, b) => a < b).All(rising => rising));
		for (int level = 0; level <= 5; level++)
		{
			// Compared to four decimal places, because float sums such as 0.48 + 0.44 + 0.08 need
			// not come to exactly 1.
			Assert.Equal(1f, DataReference.chanceForGreen[level] + DataReference.chanceForRed[level] + DataReference.chanceForWhite[level], 4);
			Assert.Equal(1f, DataReference.chanceForOne[level] + DataReference.chanceForThree[level] + DataReference.chanceForFour[level]
				+ DataReference.chanceForSix[level] + DataReference.chanceForSeven[level], 4);
			Assert.Equal(1f, DataReference.chanceForBomb[level] + DataReference.chanceForSpecialSeven[level] + DataReference.chanceForExtraLife[level], 4);
		}
	}

	[Fact]
	public void ANumberIsSavedSwappedAndUsedButALifeIsNot()
	{
		Scene scene = Resume(new[] { 4, -3, 10, 77 }, center: 3, next: 6);

		// Tapping the board, then a satellite, saves it: x7 leaves the top, and the next number,
		// 6, takes its place.
		string saved = Play(scene, "tap board", "tap top");
		Assert.Contains("saved: x7", saved);
		Assert.Contains("top: 6 green", saved);
		// The bottom satellite is a Life, which cannot be saved, so the slot keeps x7.
		Assert.Contains("saved: x7", Play(scene, "tap board", "tap bottom"));
		// Tapping a satellite while the slot is full swaps them.
		string swapped = Play(scene, "tap board", "tap left");
		Assert.Contains("saved: 4 green", swapped);
		Assert.Contains("left: x7", swapped);
		// Double tapping the board uses the saved 4: 3 + 4 = 7.
		string used = Play(scene, "tap board", "tap board");
		Assert.Contains("saved: empty", used);
		Assert.Contains("center: 7 gold, tap", used);
		// The x7 now on the left multiplies 7 into 49.
		Assert.Contains("center: 49", Play(scene, "swipe right from saved"));
	}

	[Theory]
	[InlineData(0, 1, true)]
	[InlineData(10, 1, true)]
	[InlineData(-10, 3, false)]
	[InlineData(-10, 7, true)]
	[InlineData(3, 4, true)]
	[InlineData(3, 5, false)]
	[InlineData(7, 0, true)]
	[InlineData(3, 0, false)]
	public void FourGlitchesLeaveAMoveOnlyWhenTheSavedNumberCanHelp(int stored, int center, bool movesLeft)
	{
		// With every satellite a Glitch, only the center and the saved number can still make a
		// seven: saved 3 on center 4 or 7 on 0 gives 7, x7 on center 1 gives 7, and a center
		// already 7 can be claimed, but 3 on 5 cannot.
		Resume(new[] { -10, -10, -10, -10 }, center: center, stored: stored);

		Assert.Equal(movesLeft, Call(GameManager.Instance, "HaveMovesLeft"));
	}

	[Fact]
	public void HeartsPulseOnTheLastLifeAndTheGameEndsWithoutLives()
	{
		Scene scene = Resume(new[] { -10, -10, 1, 1 });

		// The left Glitch costs one of the 2 lives; on the last life the hearts pulse and the
		// pulse background is shown.
		Assert.Contains("lives 1 pulsing", Play(scene, "swipe right"));
		Assert.True(scene.game.pulseBackground.activeSelf);
		Assert.Contains("game over:", Play(scene, "swipe left"));
	}

	[Theory]
	[InlineData("swipe right,swipe right,swipe right,swipe right,swipe right", "CgkIxZ-QpYccEAIQGQ at 100%")]
	[InlineData("swipe down,swipe left,swipe up,swipe right", "CgkIxZ-QpYccEAIQGg at 1 steps")]
	public void AscendAndSnakeMovesAreAchievements(string moves, string achievement)
	{
		Scene scene = Resume(new[] { 1, 1, 1, 1 }, lives: 4);

		// Each board starts as all ones, with 4 lives, so Glitches can never stop the sequence.
		Play(scene, moves.Split(','));
		Assert.Contains("achievement " + achievement, Written("games"));
	}

	[Fact]
	public void EachActionPlaysItsClip()
	{
		// Sound is switched on in the saved preferences before the launch, so the clips are
		// written as sound lines.
		PlayerPrefs.SetInt("sound", 1);
		Scene scene = Resume(new[] { 1, -1, 10, -10 }, center: 6);

		Play(scene, "swipe right", "swipe left", "swipe down", "swipe up", "tap board", "tap left", "tap pause", "press Resume");
		// The swap clip's name is compared only by its start.
		Assert.Equal(new[] { "numberAdd", "numberSubtract", "specialSeven", "bombUsed", "menuSelection", "numberSwap", "toggleOn", "toggleOff" },
			Written("sound").Select(clip => clip.StartsWith("numberSwap") ? "numberSwap" : clip));
	}
}

/*
 * Holds four settable values: a sound flag, two click counts and menu time.
 */
using UnityEngine;

public class PreGameStats
{
	public bool isSoundOn { get; set; }

	public int AchievementsClicked { get; set; }

	public int LeaderboardsClicked { get; set; }

	public float TimeSpentInMenu { get; set; }
}

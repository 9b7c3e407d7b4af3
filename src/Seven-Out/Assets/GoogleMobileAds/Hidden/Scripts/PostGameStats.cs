/*
 * Holds the end-of-game figures that GameStatistics.SendPostGameInfo copies into the "OnGameEnds"
 * analytics event, with TimeBetweenMoves sent as a three-decimal string.
 */
using UnityEngine;

public class PostGameStats
{
	public float AverageGlitchCount { get; set; }

	public float AverageGlitchMiddleScore { get; set; }

	public float AverageSpecialSevenMiddleScore { get; set; }

	public string MostStoredNumber { get; set; }

	public float MovesBeforeSaves { get; set; }

	public int StartedSwipes { get; set; }

	public int FinalScore { get; set; }

	public int TotalClaims { get; set; }

	public int TotalMoves { get; set; }

	public float TimeBetweenMoves { get; set; }
}

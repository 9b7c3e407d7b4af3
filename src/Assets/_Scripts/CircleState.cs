/// <summary>
/// What the board asks of the next circle, see GameManager.GetCurrentState
/// </summary>
public enum CircleState {
	Normal,
	ThreeBombs,
	ThreeRed,
	ConsecutiveFour,
	ConsecutiveSeven,
	ConsecutiveNegatives,
	ExtraLife,
	SpecialSeven
}

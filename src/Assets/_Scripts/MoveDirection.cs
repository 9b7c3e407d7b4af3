/// <summary>
/// The side a satellite was swiped from into the middle circle
/// </summary>
public enum MoveDirection {
	None,
	FromLeft,
	FromRight,
	FromTop,
	FromBottom
}

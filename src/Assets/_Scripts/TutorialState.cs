/// <summary>
/// Steps of the tutorial, in the order SpawnTutorialNext goes through them.
/// A resumed game keeps the first, which blocks no swipe.
/// </summary>
public enum TutorialState {
	OneCircle,
	SideNumbers,
	VerticalNumbers,
	LonelySeven,
	GreenOnly,
	RedCircle,
	Bomb,
	Life,
	LaterUse,
	SpecialSeven,
	StoredSeven,
	UsedSeven,
	Submited,
	End
}

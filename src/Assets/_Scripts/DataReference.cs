using System.Collections.Generic;

/// <summary>
/// The odds for the next circle at each player level (0 to 5)
/// and the total score each level needs.  Higher levels shift
/// gently towards red and white circles
/// </summary>
public static class DataReference {

	// Total score required to pass levels 0 to 4
	public static List<int> requiredForNextLevel = new List<int> () { 50, 150, 350, 700, 1500 };

	// Colour of the circle, summing to 1 at each level
	public static List<float> chanceForGreen = new List<float> () { 0.48f, 0.47f, 0.46f, 0.45f, 0.44f, 0.43f };
	public static List<float> chanceForRed = new List<float> () { 0.44f, 0.445f, 0.45f, 0.455f, 0.46f, 0.465f };
	public static List<float> chanceForWhite = new List<float> () { 0.08f, 0.085f, 0.09f, 0.095f, 0.1f, 0.105f };

	// Number of a green or red circle, summing to 1 at each level
	public static List<float> chanceForOne = new List<float> () { 0.22f, 0.22f, 0.22f, 0.22f, 0.22f, 0.22f };
	public static List<float> chanceForThree = new List<float> () { 0.22f, 0.22f, 0.22f, 0.22f, 0.22f, 0.22f };
	public static List<float> chanceForFour = new List<float> () { 0.22f, 0.22f, 0.22f, 0.22f, 0.22f, 0.22f };
	public static List<float> chanceForSix = new List<float> () { 0.22f, 0.22f, 0.22f, 0.22f, 0.22f, 0.22f };
	public static List<float> chanceForSeven = new List<float> () { 0.12f, 0.12f, 0.12f, 0.12f, 0.12f, 0.12f };

	// Kind of a white circle, summing to 1 at each level
	public static List<float> chanceForBomb = new List<float> () { 0.6f, 0.62f, 0.64f, 0.66f, 0.68f, 0.7f };
	public static List<float> chanceForSpecialSeven = new List<float> () { 0.3f, 0.29f, 0.28f, 0.27f, 0.26f, 0.25f };
	public static List<float> chanceForExtraLife = new List<float> () { 0.1f, 0.09f, 0.08f, 0.07f, 0.06f, 0.05f };
}

using UnityEngine.Analytics;
using System.Collections.Generic;

public static class GameStatistics
{
    public static void SendPreGameInfo(PreGameStats stats)
    {
        string eventName = "OnPlayButtonPressed";

        Dictionary<string, object> parameters = new Dictionary<string, object>();
        parameters.Add("sound on", stats.isSoundOn);
        parameters.Add("achievements opened", stats.AchievementsClicked);
        parameters.Add("leaderboards opened", stats.LeaderboardsClicked);
        parameters.Add("time spent in menu", stats.TimeSpentInMenu);

        #if UNITY_EDITOR
        #else
        Analytics.CustomEvent(eventName, parameters);
        #endif
    }

    public static void SendPostGameInfo(PostGameStats stats)
    {
        string eventName = "OnGameEnds";

        Dictionary<string, object> parameters = new Dictionary<string, object>();
        parameters.Add("final score", stats.FinalScore);
        parameters.Add("total claims", stats.TotalClaims);
        parameters.Add("total moves", stats.TotalMoves);
        parameters.Add("time between moves", stats.TimeBetweenMoves.ToString("0.000"));
        parameters.Add("unfinished swipes", stats.StartedSwipes);

        parameters.Add("average glitchs", stats.AverageGlitchCount);
        parameters.Add("glitch middle score", stats.AverageGlitchMiddleScore);
        parameters.Add("special seven middle score", stats.AverageSpecialSevenMiddleScore);
        parameters.Add("most stored number", stats.MostStoredNumber);
        parameters.Add("moves between saves", stats.MovesBeforeSaves);

        #if UNITY_EDITOR
        #else
        Analytics.CustomEvent(eventName, parameters);
		#endif
    }
}

public class SwipeMove
{
    public float TimeBetweenMoves { get; set; }
    public int SatelliteValue { get; set; }
    public int StoredValue { get; set; }
    public int NextValue { get; set; }
    public MoveDirection Direction { get; set; }
}

public class UsedGlitch
{
    public int MiddleValue { get; set; }
    public int NextNumValue { get; set; }
    public int GlitchesOnBoard { get; set; }
    public bool IsSpecialSevenExist { get; set; }

    private List<int> otherValues = new List<int>();
    public List<int> OtherValues { get { return otherValues; } set{ otherValues = value;} }
}

public class UsedSpecialSeven
{
    public int MiddleValue { get; set; }
    public int NextNumValue { get; set; }

    private List<int> otherValues = new List<int>();
    public List<int> OtherValues { get { return otherValues; } set{ otherValues = value;} }
}

public class UsedSaveForLater
{
    public int LastMoveIndex { get; set; }
    public int StoredValue { get; set; }
    public int NextValue { get; set; }
}

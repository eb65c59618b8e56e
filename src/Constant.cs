using UnityEngine;

/// <summary>
/// The game's settings: each level's countdown (in seconds), reward and objective, and the values
/// that the scenes hand on to each other.
/// </summary>
public static class Constant
{
    public const int timeLevel1 = 60, timeLevel2 = 70, timeLevel3 = 80, timeLevel4 = 90, timeLevel5 = 100;
    public const int timeLevel6 = 110, timeLevel7 = 120, timeLevel8 = 130, timeLevel9 = 140, timeLevel10 = 150;

    public const int level1Reward = 100, level2Reward = 150, level3Reward = 200, level4Reward = 250, level5Reward = 300;
    public const int level6Reward = 350, level7Reward = 400, level8Reward = 450, level9Reward = 500, level10Reward = 550;

    public const string PickObjective1 = "Level 1: drive through the checkpoints to the finish.";
    public const string PickObjective2 = "Level 2: reach the finish before the time runs out.";
    public const string PickObjective3 = "Level 3: keep clear of the rocks on the way to the finish.";
    public const string PickObjective4 = "Level 4: keep clear of the walls on the way to the finish.";
    public const string PickObjective5 = "Level 5: collect the coins and reach the finish.";
    public const string PickObjective6 = "Level 6: wait for the barrier to open, then drive on.";
    public const string PickObjective7 = "Level 7: hit nothing on the road to the finish.";
    public const string PickObjective8 = "Level 8: pass every checkpoint in time.";
    public const string PickObjective9 = "Level 9: drive the long road to the finish.";
    public const string PickObjective10 = "Level 10: the last road: reach the finish.";

    // Frames in one second of the countdown.
    public const int multiplier = 60;

    // The store id that RateUs opens; none is known, so this is a placeholder.
    public const string Package_Name = "com.example.cardriving";

    public static float PayerCurrentXP;

    public const string HomeScreen = "HomeScreen";
    public static string CurrentScene;

    public static bool Isnext;
    public static int Selected_Level = 1;

    public static bool GetRateUsStatus()
    {
        return PlayerPrefs.GetInt("RateUsStatus", 0) == 1;
    }

    public static void SetRateUsStatus(bool status)
    {
        PlayerPrefs.SetInt("RateUsStatus", status ? 1 : 0);
    }
}

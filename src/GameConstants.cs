/// <summary>
/// Flags and values that outlive a scene load: which screen to open, the level being played and how
/// it ended.
/// </summary>
public static class GameConstants
{
    #region screen flags
    public static bool TakeToSs;
    public static bool PlayLevel;
    public static bool takeToMm;
    public static bool gameJustStarted;
    #endregion

    #region level state
    public static bool isShowingWarning;
    public static bool levelFailed;
    public static bool levelComplete;
    public static bool isWatchVideoLevel;
    public static bool unlockNextLevel;
    public static int currentLevel;
    public static int currentRobot;
    public static int reasonOfFailure;
    public static int levelFailCount;
    #endregion

    /// <summary>
    /// Story levels run from 0 to TotalLevels; a higher index is an endless Robots War level.
    /// </summary>
    public const int TotalLevels = 15;
}

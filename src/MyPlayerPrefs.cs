/// <summary>
/// Keys of the values kept in PlayerPrefs.
/// </summary>
public static class MyPlayerPrefs
{
    public const string LevelsUnlocked = "LevelsUnlocked";
    public const string coins = "coins";
    public const string doubleTime = "doubleTime";
    public const string doubleHealth = "doubleHealth";
    public const string doubleStamina = "doubleStamina";
}

using UnityEngine;

/// <summary>
/// Holds every level's settings and, at the start, hands the current level's to the game through
/// static events and turns on that level's own objects.
/// </summary>
public class LevelHandler : MonoBehaviour
{
    #region data members
    public LevelModel[] levels;
    public GameObject underWaterEnemies;
    public GameObject enemySpawner;

    public delegate void LevelType(int type);
    public static event LevelType SetLevelType;

    public delegate void LevelObjectiveText(string objectiveText);
    public static event LevelObjectiveText SetLevelObjectiveText;

    public delegate void Weaponary();
    public static event Weaponary ShowWeaponary;

    public delegate void StartPosition(Transform startPosition);
    public static event StartPosition SetStartPosition;

    public delegate void EnemiesToKill(int enemyCount);
    public static event EnemiesToKill SetEnemiesToKill;

    public delegate void PickUpPosition(Transform pickingPosition);
    public static event PickUpPosition SetPickUpPosition;

    /// <summary>
    /// The current level's settings, read from the array each time so that any Awake can use it.
    /// </summary>
    public LevelModel levelModel
    {
        get { return levels[GameConstants.currentLevel]; }
    }
    #endregion

    #region UnityMethods
    /// <summary>
    /// The level's own objects come on last, so their handlers' events follow the level's settings.
    /// </summary>
    void Start()
    {
        if (SetLevelType != null)
            SetLevelType(levelModel.levelType);
        SetObjectiveText();
        if (levelModel.showWeaponary && ShowWeaponary != null)
            ShowWeaponary();
        if (SetStartPosition != null)
            SetStartPosition(levelModel.startPosition);
        if (SetEnemiesToKill != null)
            SetEnemiesToKill(levelModel.enemiesToKill);
        if (SetPickUpPosition != null)
            SetPickUpPosition(levelModel.pickUpPosition);
        levelModel.levelObjects.SetActive(true);
    }
    #endregion

    #region Public Methods
    public void SetObjectiveText()
    {
        if (SetLevelObjectiveText != null)
            SetLevelObjectiveText(levelModel.objectiveText);
    }

    public void EnableUnderWaterEnemies(bool status)
    {
        underWaterEnemies.SetActive(status);
    }

    public void EnableEnemySpawner(bool status)
    {
        enemySpawner.SetActive(status);
    }

    public void UpdateEnemiesTarget(string selectedTag)
    {
        SetEnemiesTargetTag(selectedTag);
    }

    public void UpdateEnemyTargetForShot(string selectedTag)
    {
        SetEnemiesTargetTag(selectedTag);
    }

    public void UpdateEnemiesTargetTracer(string selectedTag)
    {
        SetEnemiesTargetTag(selectedTag);
    }
    #endregion

    #region Private Methods
    void SetEnemiesTargetTag(string selectedTag)
    {
        foreach (NPCAttack enemy in levelModel.enemies)
        {
            enemy.targetTag = selectedTag;
        }
    }
    #endregion
}

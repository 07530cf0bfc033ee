using UnityEngine;

/// <summary>
/// Settings of one level, as LevelHandler hands them to the game at the start.
/// </summary>
[System.Serializable]
public class LevelModel
{
    public int levelType;
    public string objectiveText;
    public bool showWeaponary;
    public Transform startPosition;
    public int enemiesToKill;
    public Transform pickUpPosition;
    public GameObject levelObjects;
    public NPCAttack[] enemies = new NPCAttack[0];

    public TorvonoScriptsHandler.CurrentTransformation _CurrentTransformation;
    public bool canJetShoot;
    public bool canBikeShoot;
    public bool isFlyingLevel;
    public int criminalCountOnGround;
    public int sharkTransformationTargetLevel;
}

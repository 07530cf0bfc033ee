// The example host's GamePlay scene, built in code as the Unity scene holds it: one object for each
// object field of the scripts, by the field's name (fields that mean the same object share it), with the
// components the scripts look up, the level settings and each level's objects.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.PostProcessing;
using UnityEngine.UI;

public static class GamePlayScene
{
    /// <summary>
    /// Maps a field name to the object it shares. Each string is "fieldName objectName" split at
    /// the space, so a field named RCC_Cam gets the object busCam. A repeated field name would make
    /// ToDictionary throw when the class is first used.
    /// </summary>
    static readonly Dictionary<string, string> Aliases = new[]
    {
        "myPlayer robot", "Robot robot", "mainCam playerCam", "RobotCam playerCam", "robotControls robotCanvas",
        "RCC_bus bus", "RCC_car bus", "ByPlayer bus", "RCC_Cam busCam", "RCC_car_Cam busCam", "RCC_Car car",
        "CarPlayer car", "RCC_Cam2 carCam", "Rcc_car_cam carCam", "rccCanvas RCC_Canvas", "jetCanvas jetControls",
        "bike groundBike", "bikecam bikeCamera", "BikeCamera bikeCamera", "bikeCam bikeCamera", "Target robot",
        "_GamePlayManager gpManager", "_LevelHandler levelHandler", "FlightSystemhandler jet", "miniGunFireHandler miniGun",
        "miniGunFireHandler2 miniGun2", "rocketLauncherHandler rocketLauncher", "Movable _submarine",
        "Submarine _submarine", "_MoveTowardsTarget pathFollower"
    }.Select(p => p.Split(' ')).ToDictionary(p => p[0], p => p[1]);

    /// <summary>
    /// Names of objects created inactive. Obj checks a name with trailing 0, 1 and 2 removed, so
    /// the numbered array objects tips0, tips1 and tips2 are hidden through the entry tips.
    /// </summary>
    static readonly HashSet<string> Hidden = new HashSet<string>((
        "levelHandler gpManager gpUiManager mainMenu ssDetails Environment EnvironmentTorvono character npcManager " +
        "convertToJetButton groundBike bikeCamera bus busCam car carCam RCC_Canvas bus_conversion_btn car_conversion_btn " +
        "Conversion_btn dailyAwardDialogue robotToSubmarine busTorobot robotToBus CartoRobo RoboToCar _submarine " +
        "_submarineCam dustParticles convertedBike jet jetcam transferRobo jetControls enemySpawner underWaterEnemies " +
        "jetParent groundcarParent boostParticles robotDeathScene objectiveDialogue levelCompleteDialogue pauseDialogue " +
        "levelFailDialogue realLoading dummyLoading tutorialEndDialogue watchVideoToUnlock coinField coinField2 GlowImage " +
        "doubleHealthButton doubleTimeButton reasonsOfLevelFail submarineCanvas miniGun miniGun2 rocketLauncher " +
        "flyParticles _jumpintowaterDialog groundcarbutton TransformerRobo RobotButton BikeCanvas tips realCriminals " +
        "realOfficers rocketCooldown cockpitCam jetEndCam robocarConversionButtons RobotToCarButton _healthBar vehicle").Split(' '));

    /// <summary>
    /// One level type per level, by level number. Its length, 18, sets how many LevelModels Build
    /// makes and how many submarine health values there are. Type 1 gets the criminals objective
    /// text; every other type gets the rescue text.
    /// </summary>
    static readonly int[] LevelTypes = { 2, 1, 2, 2, 2, 1, 2, 1, 1, 1, 1, 3, 1, 1, 1, 1, 1, 1 };
    /// <summary>
    /// Runs parallel to LevelTypes: the script Build puts on a child named level&lt;n&gt;Handler of
    /// level n. A null entry means that level gets no such child.
    /// </summary>
    static readonly Type[] LevelHandlers =
    {
        typeof(AccidentHandler), typeof(petrolPumpBlastHandler), typeof(PersonHitHandler), typeof(AmbulanceHandler),
        typeof(RoofTopFireHandler), typeof(HiestHandler), typeof(TriosLevelHandler), null, null, null, null, null,
        typeof(HiestHandler), typeof(HiestHandler), null, null, typeof(RobotBattleHandler), null
    };

    /// <summary>
    /// The scene's objects by name, filled by Obj and Prefab. Build replaces it, so every other
    /// member needs Build to have run first.
    /// </summary>
    static Dictionary<string, GameObject> named;
    /// <summary>
    /// Every scene component that Part has returned, each listed once. Wire visits these and
    /// nothing else.
    /// </summary>
    static List<Component> parts;

    /// <summary>Loads a level as the level-selection screen does.</summary>
    public static void LoadLevel(int level)
    {
        // The constants are set before the load so that the scene's scripts see the chosen level.
        // GamePlay is built by Build, as Program registers it.
        GameConstants.currentLevel = level;
        GameConstants.PlayLevel = true;
        Engine.Load("GamePlay");
    }

    public static GameObject Obj(string name)
    {
        // Aliases are resolved first, so Obj("Target") and Obj("robot") return one object.
        name = Aliases.TryGetValue(name, out string alias) ? alias : name;
        if (!named.TryGetValue(name, out GameObject go))
        {
            // Activity is decided only here, at creation: Obj("busCam") starts inactive, while
            // Obj("jetPart1") trims to jetPart and starts active.
            named[name] = go = new GameObject(name);
            go.SetActive(!Hidden.Contains(name.TrimEnd('0', '1', '2')));
        }
        return go;
    }

    /// <summary>
    /// Returns the object's existing component of type T, or adds one, and records it for Wire.
    /// </summary>
    public static T Get<T>(string name) where T : Component => (T)Part(Obj(name), typeof(T));

    static T Get<T>(GameObject go) where T : Component => (T)Part(go, typeof(T));

    static Component Part(GameObject go, Type type)
    {
        // GetComponent before AddComponent keeps one component of each type per object, so calling
        // Get twice on a name returns the same script.
        Component c = go.GetComponent(type) ?? go.AddComponent(type);
        if (!parts.Contains(c))
            parts.Add(c);
        return c;
    }

    /// <summary>
    /// Creates or reuses the object, reparents it, then sets its position relative to the parent.
    /// Reusing a name moves an existing object under the new parent.
    /// </summary>
    static GameObject Child(string parent, string name, float x = 0, float y = 0, float z = 0)
    {
        GameObject go = Obj(name);
        go.transform.parent = Obj(parent).transform;
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    /// <summary>
    /// Sets the world position and the tag, then the Collider's radius and trigger flag, adding a
    /// Collider if the object has none.
    /// </summary>
    static GameObject Place(string name, float x, float y, float z, float radius, string tag = "Untagged", bool trigger = false)
    {
        GameObject go = Obj(name);
        go.transform.position = new Vector3(x, y, z);
        go.tag = tag;
        Collider c = Get<Collider>(go);
        c.radius = radius;
        c.isTrigger = trigger;
        return go;
    }

    /// <summary>
    /// Adds one clip of the given length under each name to the object's Animation, which is added
    /// if missing.
    /// </summary>
    static void Clips(string name, float length, params string[] clips)
    {
        foreach (string clip in clips)
            Get<Animation>(name).AddClip(new AnimationClip { length = length }, clip);
    }

    /// <summary>Gives each object field of a script its object, by the field's name, and each script found so on.</summary>
    static void Wire()
    {
        // An indexed loop, because Part appends to parts while fields are wired. Re-reading Count
        // lets scripts added this way have their own fields wired in turn, where a foreach would
        // throw on the changed list.
        for (int i = 0; i < parts.Count; i++)
            foreach (FieldInfo f in parts[i].GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                Type t = f.FieldType;
                object value = f.GetValue(parts[i]);
                // Only null fields and empty arrays are filled, so anything Build set beforehand
                // is kept. Fields marked HideInInspector are skipped.
                if (f.IsDefined(typeof(HideInInspector)) || value is Array a && a.Length > 0 || value != null && !(value is Array))
                    continue;
                if (t == typeof(GameObject))
                    f.SetValue(parts[i], Obj(f.Name));
                else if (t == typeof(Transform))
                    f.SetValue(parts[i], Obj(f.Name).transform);
                else if (typeof(Component).IsAssignableFrom(t))
                    f.SetValue(parts[i], Part(Obj(f.Name), t));
                else if (t == typeof(GameObject[]))
                    f.SetValue(parts[i], Enumerable.Range(0, 3).Select(n => Obj(f.Name + n)).ToArray());
                else if (t == typeof(Transform[]))
                    f.SetValue(parts[i], Enumerable.Range(0, 3).Select(n => Obj(f.Name + n).transform).ToArray());
            }
    }

    /// <summary>
    /// Makes the object directly rather than through Obj, so its name is neither aliased nor
    /// checked against Hidden. Its components never reach parts, which is why Build sets their
    /// fields by hand.
    /// </summary>
    static GameObject Prefab(string name, float radius, params Type[] components)
    {
        var go = new GameObject(name, components);
        go.AddComponent<Collider>().radius = radius;
        named[name] = go;
        return Engine.Prefab(go);
    }

    public static void Build()
    {
        // Fresh maps on every build, so a reload of GamePlay starts with new objects rather than
        // those of the last build.
        named = new Dictionary<string, GameObject>();
        parts = new List<Component>();
        Get<SoundManager>("soundManager");
        Get<GameManager>("gameManager");
        Get<GamePlayManager>("gpManager").timeToTransform = 1.5f;
        GpUiManager ui = Get<GpUiManager>("gpUiManager");
        ui.timeDecreaseAmount = 0.005f;
        ui.staminaDecreaseAmount = 0.1f;
        ui.staminaIncreaseAmount = 0.05f;
        Get<ObjectiveDialogueHandler>("objectiveDialogue");
        Get<LevelEndHandler>("levelCompleteDialogue");
        Get<LevelEndHandler>("levelFailDialogue");
        Get<PauseHandler>("pauseDialogue");
        Get<TorvonoSharkButtonLockHandler>("sharkButtonLock");
        Get<GameManagerBike>("gameManagerBike");
        Get<ShowFps>("fps");

        // The hero, its weaponry and its camera.
        Place("robot", 0, 0, -3, 1, "Player");
        Get<HeroCtrl>("robot");
        Get<HeroCamera>("robot");
        HeroControllerExtension hero = Get<HeroControllerExtension>("robot");
        hero.healthLeft = hero.totalHealth = 100;
        Child("robot", "robotModel");
        Child("robot", "miniGun");
        Child("robot", "miniGun2");
        Child("robot", "rocketLauncher").tag = "Launcher";
        Child("robot", "TransformerRobo");
        Child("rocketLauncher", "rocketSpawn_Point", 0, 0, 3);
        Get<MiniGun_FireScript_Handler>("miniGun");
        Get<MiniGun_FireScript_Handler>("miniGun2");
        Child("groundcarParent", "groundBike");
        Child("groundBike", "torvonoMiniGunFireHandler");
        Child("groundBike", "torvonoMiniGunFireHandler2");
        Child("playerCam", "camRig");
        Child("playerCam", "camPivot");
        Child("camPivot", "camArm");
        Child("camArm", "crosshair");

        // The jet: nine children, the cockpit camera first and the end camera last.
        Place("jet", 0, 0, 0, 1.5f);
        // These are added through Part so that Wire also fills these scripts' object fields.
        foreach (Type t in new[] { typeof(FlightSystem), typeof(DamageManager), typeof(Plane_Player), typeof(PlayerDead), typeof(BikeWeaponHandler), typeof(JetToRobotConversionTriger) })
            Part(Obj("jet"), t);
        Child("jet", "cockpitCam");
        for (int i = 1; i < 8; i++)
            Child("jet", "jetPart" + i);
        Child("jet", "jetEndCam");
        Get<Indicator>("jet").CockpitCamera = new[] { Get<Camera>("cockpitCam") };
        Get<FlightView>("flightView").AddCamera(Obj("jetcam"));
        Get<PostProcessingBehaviour>("jetcam").profile = new PostProcessingProfile();
        foreach (string cam in "playerCam jetcam bikeCamera busCam carCam _submarineCam jetEndCam".Split(' '))
            Get<Camera>(cam).tag = "MainCamera";

        // The submarine.
        SubmarineController sub = Get<SubmarineController>("_submarine");
        sub.ForwardSpeed = sub.DownSpeed = 10;
        sub.BackWardSpeed = sub.UpSpeed = 5;
        sub.turnSpeed = 45;
        sub.totalHealth = Enumerable.Repeat(100f, LevelTypes.Length).ToArray();
        Place("_submarine", 0, 0, 0, 2);
        Get<PlayerControllerShark>("_submarine");
        Child("_submarine", "_Shark");
        Get<Animator>("_Shark");
        Clips("_rocketButton", 1, "pulse");

        // Transformation models and their animations.
        Child("convertedBike", "flyingBikeModel");
        Child("transferRobo", "roboBikeModel");
        Clips("flyingBikeModel", 1.5f, "StartFly", "CloseFly");
        Clips("roboBikeModel", 1.5f, "converttobike", "converttorobot");
        Clips("Gun", 0.7f, "gun_open", "gun_close");
        Clips("Gun1", 0.7f, "gun_open", "gun_close");
        Clips("TransformerRobo", 2, "RobotToBike", "BikeToRobot");
        Get<BikeCamera>("bikeCamera");
        Child("rocketLauncherButton", "rocketCooldown");
        Get<Image>("rocketCooldown");
        foreach (string button in "robotButton bikeButton jetButton submarineButton flyingcarActiveButton RobotToCarButton RobotToBusButton".Split(' '))
            Get<Button>(Child("_transformButtonsParent", button));

        // Prefabs: shots of the jet and the submarine, the homing rocket and its explosion.
        foreach (string shot in new[] { "bullet", "jetRocket" })
        {
            GameObject go = Prefab(shot, 0.3f, typeof(MoverBullet), typeof(Rigidbody));
            go.GetComponent<MoverBullet>().Lifetime = 3;
        }
        // Explosions and their debris set off no collisions: their colliders are triggers.
        Prefab("debris", 0.2f, typeof(Rigidbody)).GetComponent<Collider>().isTrigger = true;
        GameObject explosion = Prefab("explosion", 0.1f, typeof(ExplosionObject), typeof(Explosion), typeof(DeadTime));
        explosion.GetComponent<Collider>().isTrigger = true;
        explosion.GetComponent<Explosion>().Radius = 10;
        explosion.GetComponent<Explosion>().Force = 500;
        // named["debris"] is the debris prefab made just above, so debris must exist before the
        // explosion is made.
        explosion.GetComponent<ExplosionObject>().Prefab = named["debris"];
        explosion.GetComponent<ExplosionObject>().Num = 3;
        GameObject rocket = Prefab("rocket", 0.5f, typeof(HomingMissile_Launcher), typeof(AudioSource), typeof(MeshRenderer));
        rocket.GetComponent<HomingMissile_Launcher>().velocity = 1;
        // Each rocket carries the explosion prefab, which in turn carries the debris, so the order
        // debris, explosion, rocket is needed.
        rocket.GetComponent<HomingMissile_Launcher>().explosion = explosion;
        new GameObject("rocketTrail").transform.parent = rocket.transform;
        Engine.Prefab(rocket);
        // The jet and _submarine get the same two shot prefabs. Setting them before Wire means
        // Wire leaves them alone.
        foreach (string launcher in new[] { "jet", "_submarine" })
        {
            WeaponController weapons = Get<WeaponController>(launcher);
            weapons.Bullet = named["bullet"];
            weapons.Rocket = named["jetRocket"];
        }

        // The enemies and the places that the levels use.
        var enemies = new NPCAttack[3];
        for (int i = 0; i < 3; i++)
        {
            // For i 0, 1 and 2, x is 0, 15 and -15 and z is 12, 30 and 30. enemy0 at (0, 0, 12) is
            // 15 units from the robot's start at (0, 0, -3), exactly the range set below, while
            // the other two are about 36 units away.
            GameObject enemy = Place("enemy" + i, 15 * (i == 0 ? 0 : i == 1 ? 1 : -1), 0, i == 0 ? 12 : 30, 1, "Enemy");
            enemy.transform.parent = Obj("npcManager").transform;
            Get<CharacterDamage>(enemy).hitPoints = 20;
            enemies[i] = Get<NPCAttack>(enemy);
            enemies[i].damage = 2;
            enemies[i].range = 15;
        }
        Child("enemy0", "aimPoint").tag = "Target";
        Place("enemyJet", 0, 3, 60, 2);
        Get<DamageManager>("enemyJet").HP = 20;
        Get<EnemyDead>("enemyJet");
        Get<Plane_AI>("enemyJet");
        Place("yacht", 40, 0, 60, 3);
        Get<DamageManager>("yacht").HP = 20;
        Get<YachtController>("yacht");
        // These triggers are Untagged. DropPerson and FinalSpotHandler react only to colliders
        // tagged Player, which the robot is.
        Get<PickUpHandler>(Place("pickUpSpot", 0, 0, -10, 2, "Untagged", true));
        Get<DropPerson>(Place("dropSpot", 10, 0, -20, 2, "Untagged", true));
        Get<FinalSpotHandler>(Place("finalSpot", 0, 0, -40, 2, "Untagged", true));
        Place("conversionZone", 0, 3, 25, 4, "conversion", true);
        Place("inRangeZone", 0, -25, 0, 10, "InRange", true);
        Obj("rocketDistraction").tag = "RocketDistraction";
        Obj("pickUpPosition").transform.position = new Vector3(0, 0, -12);
        Place("pathFollower", -40, 0, 0, 1);
        // The path holds the transforms themselves, so the positions set on the next two lines
        // still count. TurnPath steps through the two points and back to the first.
        Get<MoveTowardsTarget>("pathFollower").path = new[] { Obj("pathPoint0").transform, Obj("pathPoint1").transform };
        Obj("pathPoint0").transform.position = new Vector3(-40, 0, 20);
        Obj("pathPoint1").transform.position = new Vector3(-20, 0, 20);
        Get<PathFollwerHandler>("pathFollower");
        Place("pathMarker", -40, 0, 20, 1, "FollowPath", true);

        // Scenery with the effect scripts.
        Get<RotateBehaviour>("radar").RotationAmount = new Vector3(0, 90, 0);
        Get<MeshRenderer>("water").sharedMaterials = new[] { new Material() };
        Get<ScrollBehaviour>("water");
        Get<LookAtBehaviour>("turret").transform.position = new Vector3(10, 0, 0);
        Get<LookAtCameraBehaviour>("nameTag").transform.position = new Vector3(0, 5, 10);

        // The levels.
        var levels = new LevelModel[LevelTypes.Length];
        for (int n = 0; n < levels.Length; n++)
        {
            // Levels 0 to 4, 7 and 8 start as the bus without weaponry. The rest, such as level 5,
            // start as the robot and show it.
            bool vehicle = n < 5 || n == 7 || n == 8;
            levels[n] = new LevelModel
            {
                levelType = LevelTypes[n],
                objectiveText = "Level " + (n + 1) + ": " + (LevelTypes[n] == 1 ? "stop the criminals" : "rescue the people"),
                showWeaponary = !vehicle,
                startPosition = Obj("startPosition").transform,
                enemiesToKill = n == 9 || n == 16 ? 5 : 3,
                pickUpPosition = Obj("pickUpPosition").transform,
                levelObjects = Obj("level" + n),
                enemies = enemies,
                _CurrentTransformation = vehicle ? TorvonoScriptsHandler.CurrentTransformation.bus : TorvonoScriptsHandler.CurrentTransformation.robot,
                canJetShoot = true,
                canBikeShoot = true,
                isFlyingLevel = n == 9,
                criminalCountOnGround = 3,
                sharkTransformationTargetLevel = 10
            };
            // Every level's objects start off, and the handler is added below while they are off.
            // So handlers such as AccidentHandler run OnEnable only when LevelHandler turns on the
            // current level's objects.
            Obj("level" + n).SetActive(false);
            if (LevelHandlers[n] != null)
                Part(Child("level" + n, "level" + n + "Handler"), LevelHandlers[n]);
        }
        Get<LevelHandler>("levelHandler").levels = levels;
        Get<TutorialHandler>(Child("level0", "tutorial"));
        Get<TriosLevelHandler>("level6Handler").pickingPosition = Obj("triosPickingPosition").transform;
        Obj("triosPickingPosition").transform.position = new Vector3(0, 0, -14);
        // The handler keeps its own count of 3, while level 16's LevelModel asks for 5.
        Get<RobotBattleHandler>("level16Handler").enemiesToKill = 3;

        // Wire runs after every hand-set field so those are kept. It runs before the manager's
        // texture and material fields, which are neither objects nor components and so are set by
        // hand.
        Wire();
        GamePlayManager gpm = Get<GamePlayManager>("gpManager");
        gpm.robotBodyTexture = gpm.bikeTexture = new[] { new Texture(), new Texture(), new Texture() };
        gpm.robotBody = new Material();
        gpm.bikeMat = new Material();
    }
}

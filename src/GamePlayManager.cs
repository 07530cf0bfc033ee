/*
 * Routes gameplay events between the level, UI, weapon, enemy and hero scripts, and switches the
 * player between robot, ground bike, flying jet, submarine, bus and car forms. OnEnable subscribes
 * handlers to static events, and OnDisable removes every one of them. Kill counts from EnemyKilled
 * drive the enemy bar and level completion, with slow motion on the final kill. A conversion
 * usually shows an animated in-between model, waits timeToTransform in a coroutine, then activates
 * the target model, its camera, minimap target and controls, and unlocks transformation buttons
 * after a further delay. The current form is kept in
 * _TorvonoScriptsHandler._CurrentTransformation, which the dispatch methods read before choosing a
 * conversion path.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.PostProcessing;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// class to manage game controls and follow flow of the game
/// </summary>
public class GamePlayManager : MonoBehaviour {
	
	//variable to hold a reference of this class object
	public static GamePlayManager instance;
	//boolean check to enable boosting effects
	public static bool isBoost;
	/// <summary>
	/// Holds the shared transformation mode and the button helpers that every conversion path uses
	/// to lock or unlock buttons.
	/// </summary>
	public TorvonoScriptsHandler _TorvonoScriptsHandler;
	public GameObject torvonoJet;
	public GameObject torvonoJetParent;
	public bool isSharkUnderWater;
	public GameObject robotToSubmarine;
	public GameObject busTorobot;
	public GameObject robotToBus;
	public GameObject CartoRobo;
	public GameObject RoboToCar;
	public GameObject Rcc_car_cam;
	public GameObject _submarine;
	public GameObject _submarineCam;
	private HeroCamera playerCamera;// reference to the hero camera script to manage camera view 
	private HeroCtrl playerController;// reference to the hero controller script to manage hero controls
	private HeroControllerExtension playerControllerExtension;// reference to the hero controller extension script to manage extra features of hero like, fire etc.
	public GameObject myPlayer;// reference to the hero game object
	public GameObject ByPlayer;// reference to the Bus game object
	public GameObject CarPlayer;// reference to the Car player game object
	public GameObject playerCam;// reference to the player camera
	public GameObject RCC_car;
	public GameObject RCC_car_Cam;
	public GameObject RCC_Canvas;
	private ShakeCamera camObj;// to shake camera while crash ,moving, or specific height position
	public GameObject dustParticles;// particles to be spawned at the time of landing
	public MiniGun_FireScript_Handler miniGunFireHandler;// minigun fire script handler reference
	public MiniGun_FireScript_Handler miniGunFireHandler2;// minigun fire script handler reference 2 (gun 2)
	public LauncherMechanics_Handler rocketLauncherHandler;// rocket launcher handler reference
	public MiniGun_FireScript_Handler torvonoMiniGunFireHandler;// minigun fire script handler reference
	public MiniGun_FireScript_Handler torvonoMiniGunFireHandler2;// minigun fire script handler reference 2 (gun 2)
	public LauncherMechanics_Handler torvonoRocketLauncherHandler;// rocket launcher handler reference
	
	public GpUiManager gpUiManager;
	public LevelHandler levelHandler;// level handler to manage level
	
	private Transform pickingUpPosition;//to hold the position where the player is supposed to pickup
	
	private int totalEnemiesToKill;//to hold total enemies to be killed in the level
	private int enemiesKilledSoFar;// to hold total killed enemies
	private int currentLevelType;// to hold the current level type
	/// <summary>
	/// Indexed by GameConstants.currentRobot in SetTexture, together with bikeTexture, so both
	/// arrays need an entry for every robot index.
	/// </summary>
	public Texture[] robotBodyTexture;
	public Texture[] bikeTexture;
	public Material bikeMat;
	public Material robotBody;
	
	public GameObject groundBike;
	public GameObject convertedBike;
	public Animation convertedFlyingbikeAnim;
	public Animation convertedRoboBikeAnim;
	public GameObject bikeCamera;
	public GameObject jet;
	public GameObject jetcam;
	public GameObject transferRobo;
	public GameObject jetControls;
	public GameObject enemySpawner;
	
	
	public GameObject flyingcarActiveButton;
	public GameObject flyingcarDeActiveButton;
	
	public GameObject bikeButton;
	public GameObject robotButton;
	public GameObject jetButton;
	public GameObject submarineButton;
	
	public GameObject Bus_robo;
	public GameObject RobotToCarButton;
	public GameObject RobotToBusButton;
	
	public GameObject jetParent;
	public GameObject groundcarParent;
	public GameObject dummyEnv;
	
	public AudioSource robotConversionSound;
	
	//private variables to hold animations of the models while transformation
	private Animation jetToRobotAnim;
	private Animation robotToJetAnim;
	
	
	public GameObject boostButton;
	public AudioSource boostSound;
	public GameObject boostParticles;
	
	public Image healthBarFiller;
	public Animation Gun;
	public Animation Gun1;
	public Animation torvonoBikeGun;
	public Animation torvonoBikeGun1;
	
	public GameObject map;
	/// <summary>
	/// Delay in seconds that each conversion coroutine waits while the in-between model animates,
	/// before the target model is shown.
	/// </summary>
	public float timeToTransform;
	
	public GameObject robotDeathScene;
	public GameObject flareParticles;
	
	public bl_MiniMap bl_MiniMaphandler;
	
	public GameObject flyingConversionButtons;
	public GameObject robocarConversionButtons;
	
	public GameObject dummyenv;

	public Transform _healthBar;
	
	#region subscribers:
	
	/// <summary>
	/// Each handler added here is removed again in OnDisable. A static event keeps a delegate to
	/// this object after the scene reloads unless it is removed.
	/// </summary>
	void OnEnable(){
		
		LevelHandler.SetPickUpPosition += SetPickUpPosition;
		LevelHandler.SetLevelType += SetLevelType;
		LevelHandler.SetLevelObjectiveText += SetLevelObjectiveText;
		LevelHandler.ShowWeaponary += ShowWeaponary;
		LevelHandler.SetStartPosition += SetStartPosition;
		LevelHandler.SetEnemiesToKill += SetEnemiesToKill;
		RobotBattleHandler.SetEnemiesToKill += SetEnemiesToKill;
		RobotBattleHandler.ShowLevelObjective += ShowLevelObjective;
		GpUiManager.OnFlyPressed += OnFlyPressed;
		GpUiManager.OnFirePressed += OnFirePressed;
		GpUiManager.OnEquipWeaponPressed += OnEquipWeaponPressed;
		GpUiManager.OnRocketFirePressed += OnRocketFirePressed;
		GpUiManager.OnPickUpPressed += OnPickUpPressed;
		GpUiManager.DisableJoyStick += DisableJoyStick;
		GpUiManager.StopRobotFlying += StopRobotFlying;
		GpUiManager.ShowWarning+=ShowWarning;
		GpUiManager.CancelWarning+=CancelWarning;
		GpUiManager.OnRobotDied+=OnRobotDied;

		TorvonoSharkButtonLockHandler.OnSwitchToSubmarineMode += ConverToSubmarine;
		LauncherMechanics_Handler.SetRocketButton+=SetRocketButton;
				
		HeroControllerExtension.NormalizedHealthLeft += NormalizedHealthLeft;
		HeroControllerExtension.HasPickedUpPerson += HasPickedUpPerson;
		HeroControllerExtension.OnLandingEffect += OnLandingEffect;
		
		NPCAttack.ConsumePlayerHealth += ConsumePlayerHealth;
		MiniGun_FireScript_Handler.GunBulletsFired += GunBulletsFired;
		MiniGun_FireScript_Handler.SetYAxis += SetYAxis;
		HomingMissile_Launcher.RocketFired += RocketFired;
		
		ObjectiveDialogueHandler.ShowControls += ShowControls;
		PickUpHandler.OnPickingPosition += OnPickingPosition;
		
		//subscribing for levels' events
		AccidentHandler.ShowLevelObjective+=ShowLevelObjective;
		HiestHandler.ShowLevelObjective += ShowLevelObjective;
		petrolPumpBlastHandler.ShowLevelObjective += ShowLevelObjective;
		PersonHitHandler.ShowLevelObjective += ShowLevelObjective;
		AmbulanceHandler.ShowLevelObjective += ShowLevelObjective;
		RoofTopFireHandler.ShowLevelObjective += ShowLevelObjective;
		TriosLevelHandler.ShowLevelObjective += ShowLevelObjective;
		
		FinalSpotHandler.LevelCompleteHandler += LevelCompleteHandler;
		CharacterDamage.EnemyKilled += EnemyKilled;
		YachtController.EnemyKilled += EnemyKilled;
		
		LevelEndHandler.OnNextPressed += OnNextPressed;
		LevelEndHandler.OnRestartPressed += OnRestartPressed;
		
		HeroCtrl.RobotFlyingStopped += RobotFlyingStopped;
		
		PauseHandler.ShowGameControls+=ShowControls;
		PauseHandler.OnRestartPressed+=OnRestartPressed;
		
		TutorialHandler.LevelCompleteHandler += TutuorialEnd;
		TutorialHandler.DisableJoyStick += DisableJoyStick;
		
		TriosLevelHandler.SetPickUpPosition+=SetPickUpPosition;
		DropPerson.OnDropingPosition+=OnDropingPosition;
		
		GpUiManager.OnSwitchToTorvonoRobotMode += ConverToTorvonoRobot;
		
		GpUiManager.OnSwitchToRobotMode += ConverToRobot;
		GpUiManager.OnSwitchTojetMode+= ConvertToGroundBike;
		GpUiManager.OnSwitchToZeejetMode+= ConvertToTorvonoJet;
		
		GpUiManager.OnFlyingCarMode += FlyingBikeActive;
		GpUiManager.OnGroundCarMode += GroundCarActive;
		GpUiManager.OnBoost += BoostActive;
		GpUiManager.OnBoostDeactive += BoostDeActive;
	}

	void OnDisable(){
		GpUiManager.OnFlyPressed -= OnFlyPressed;
		GpUiManager.OnFirePressed -= OnFirePressed;
		GpUiManager.OnEquipWeaponPressed -= OnEquipWeaponPressed;
		GpUiManager.OnRocketFirePressed -= OnRocketFirePressed;
		GpUiManager.OnPickUpPressed -= OnPickUpPressed;
		GpUiManager.DisableJoyStick -= DisableJoyStick;
		GpUiManager.StopRobotFlying -= StopRobotFlying;
		GpUiManager.CancelWarning-=CancelWarning;
		GpUiManager.ShowWarning-=ShowWarning;
		GpUiManager.OnRobotDied-=OnRobotDied;

		TorvonoSharkButtonLockHandler.OnSwitchToSubmarineMode -= ConverToSubmarine;
		LauncherMechanics_Handler.SetRocketButton-=SetRocketButton;
		HeroControllerExtension.NormalizedHealthLeft -= NormalizedHealthLeft;
		HeroControllerExtension.HasPickedUpPerson -= HasPickedUpPerson;
		HeroControllerExtension.OnLandingEffect -= OnLandingEffect;
		NPCAttack.ConsumePlayerHealth -= ConsumePlayerHealth;
		MiniGun_FireScript_Handler.GunBulletsFired -= GunBulletsFired;
		MiniGun_FireScript_Handler.SetYAxis -= SetYAxis;
		HomingMissile_Launcher.RocketFired -= RocketFired;
		LevelHandler.SetLevelType -= SetLevelType;
		LevelHandler.SetLevelObjectiveText -= SetLevelObjectiveText;
		LevelHandler.ShowWeaponary -= ShowWeaponary;
		LevelHandler.SetStartPosition -= SetStartPosition;
		LevelHandler.SetPickUpPosition -= SetPickUpPosition;
		LevelHandler.SetEnemiesToKill -= SetEnemiesToKill;
		ObjectiveDialogueHandler.ShowControls -= ShowControls;
		PickUpHandler.OnPickingPosition -= OnPickingPosition;
		
		//unsubscribing from levels' events
		AccidentHandler.ShowLevelObjective-=ShowLevelObjective;
		HiestHandler.ShowLevelObjective -= ShowLevelObjective;
		petrolPumpBlastHandler.ShowLevelObjective -= ShowLevelObjective;
		PersonHitHandler.ShowLevelObjective -= ShowLevelObjective;
		AmbulanceHandler.ShowLevelObjective -= ShowLevelObjective;
		RoofTopFireHandler.ShowLevelObjective -= ShowLevelObjective;
		
		FinalSpotHandler.LevelCompleteHandler -= LevelCompleteHandler;
		TriosLevelHandler.ShowLevelObjective -= ShowLevelObjective;
		CharacterDamage.EnemyKilled -= EnemyKilled;
		YachtController.EnemyKilled -= EnemyKilled;

		LevelEndHandler.OnNextPressed -= OnNextPressed;
		LevelEndHandler.OnRestartPressed -= OnRestartPressed;
		
		HeroCtrl.RobotFlyingStopped -= RobotFlyingStopped;
		
		PauseHandler.ShowGameControls-=ShowControls;
		PauseHandler.OnRestartPressed-=OnRestartPressed;
		
		TutorialHandler.LevelCompleteHandler -= TutuorialEnd;
		TutorialHandler.DisableJoyStick -= DisableJoyStick;
		
		TriosLevelHandler.SetPickUpPosition-=SetPickUpPosition;
		DropPerson.OnDropingPosition-=OnDropingPosition;

		RobotBattleHandler.SetEnemiesToKill -= SetEnemiesToKill;
		RobotBattleHandler.ShowLevelObjective -= ShowLevelObjective;

		GpUiManager.OnSwitchToTorvonoRobotMode -= ConverToTorvonoRobot;

		GpUiManager.OnSwitchToRobotMode -= ConverToRobot;
		GpUiManager.OnSwitchTojetMode-= ConvertToGroundBike;
		GpUiManager.OnSwitchToZeejetMode-= ConvertToTorvonoJet;

		GpUiManager.OnFlyingCarMode -= FlyingBikeActive;
		GpUiManager.OnGroundCarMode -= GroundCarActive;
		GpUiManager.OnBoost -= BoostActive;
		GpUiManager.OnBoostDeactive -= BoostDeActive;

	}

	
	#endregion
	
	#region Unity Methods

	//setting the reference
	void Awake(){
		dummyEnv.SetActive(false);
		// A destroyed UnityEngine.Object compares equal to null, so after a scene reload the
		// static field is taken over by the new manager.
		if (instance == null) {
			instance = this;
		}
		// myPlayer must carry HeroCtrl, HeroControllerExtension and HeroCamera, because later
		// handlers use these references without null checks.
		playerController = myPlayer.GetComponent<HeroCtrl> ();
		playerControllerExtension = myPlayer.GetComponent<HeroControllerExtension> ();
		playerCamera = myPlayer.GetComponent<HeroCamera> ();
		SetTexture ();
	}
	
	/// <summary>
	/// setting initial states,
	/// spawning enemies,
	/// and setup UI
	/// </summary>
void Start () {
		
		dummyenv.SetActive (false);

		SoundManager.instance.SetGp (true);
		// Refreshes the enemy bar after 10 s of scaled time, picking up whatever totals the level
		// events have set by then.
		StartCoroutine (UpdateEnemyBar (10f));

		//initializing animation 
		convertedFlyingbikeAnim = convertedBike.transform.GetChild(0).GetComponent<Animation>();
		convertedRoboBikeAnim = transferRobo.transform.GetChild (0).GetComponent<Animation> ();
		
		map.SetActive (true);
		
		levelHandler.EnableUnderWaterEnemies (true);
		
		// Starts in the form the level model asks for, so the dispatch methods choose the correct
		// path from the first button press.
		_TorvonoScriptsHandler._CurrentTransformation = levelHandler.levelModel._CurrentTransformation;
		StartCoroutine (ConversionButtonsHandler ());

	}


	IEnumerator ConversionButtonsHandler()
	{
		// In levels 0–4, 7 and 8 the robot, its camera, the robot/car buttons and the health bar
		// are hidden after 2 s. In every other level they are shown after the same delay.
		if (GameConstants.currentLevel == 0 ||
			GameConstants.currentLevel == 1 ||
			GameConstants.currentLevel == 2 ||
			GameConstants.currentLevel == 3||
			GameConstants.currentLevel == 4 ||
			GameConstants.currentLevel == 7 ||
			GameConstants.currentLevel == 8) 
		{
			yield return new WaitForSeconds (2f);
			playerCam.SetActive (false);
			myPlayer.SetActive (false);
			robocarConversionButtons.SetActive (false);
			_healthBar.gameObject.SetActive (false);
		}		
		else 
		{
			yield return new WaitForSeconds (2f);
			playerCam.SetActive (true);
			RobotToCarButton.SetActive (true);
			robocarConversionButtons.SetActive (true);
			_healthBar.gameObject.SetActive (true);
		}
	}

	#endregion
	void OnRobotDied()
	{
		// The death scene copies the robot's pose before the robot is hidden, so the effect plays
		// where the robot stood.
		robotDeathScene.transform.position = myPlayer.transform.position;
		robotDeathScene.transform.rotation = myPlayer.transform.rotation;
		myPlayer.SetActive (false);
		robotDeathScene.SetActive (true);
		
		StartCoroutine (ManageDeathScene ());
	}
	
	/// <summary>
	/// Sparks play for 3 s, then the robot-off sound plays for 1 s, and the fail dialogue opens
	/// when it stops, about 4 s after death.
	/// </summary>
	IEnumerator ManageDeathScene()
	{
		SoundManager.instance.PlaySparkSound (true);
		yield return new WaitForSeconds(3f);
		SoundManager.instance.PlaySparkSound (false);
		SoundManager.instance.PlayRobotOffSound (true);
		flareParticles.SetActive (false);
		yield return new WaitForSeconds(1f);
		SoundManager.instance.PlayRobotOffSound (false);
		gpUiManager.ShowLevelFailDialogue ();
	}
	
	public void LevelFailHandler()
	{
		// Only this path sets the failure reason code. The OnRobotDied path opens the same
		// dialogue without setting it.
		GameConstants.reasonOfFailure = 1;
		gpUiManager.ShowLevelFailDialogue ();
	}
	
	void ShowWarning()
	{
		// The flag makes repeated warnings a no-op while one is already showing, so the beep and
		// its timers are not started twice.
		if (!GameConstants.isShowingWarning) 
		{
			GameConstants.isShowingWarning = true;
			SoundManager.instance.PlayWarningBeepSound (true);
			StartCoroutine (DisplayWarning ());
			// Started by name so that CancelWarning can stop it with the string form of
			// StopCoroutine.
			StartCoroutine ("OffBeepSound");
		}
	}
	
	void CancelWarning()
	{
		GameConstants.isShowingWarning = false;
		SoundManager.instance.PlayWarningBeepSound (false);
		StopCoroutine (DisplayWarning ());
		StopCoroutine ("OffBeepSound");
		SetTexture();
	}
	
	/// <summary>
	/// While the flag stays true, this waits 1.5 s and then starts a fresh copy of itself. The
	/// first copy that finds the flag false ends the chain.
	/// </summary>
	IEnumerator DisplayWarning()
	{
		if (GameConstants.isShowingWarning) 
		{
			yield return new WaitForSeconds (.75f);
			yield return new WaitForSeconds (.75f);
			StartCoroutine (DisplayWarning ());
			
		}
	}
	
	/// <summary>
	/// The beep stops by itself after 10 s even if the warning is never cancelled; the flag stays
	/// set until CancelWarning, which also stops this timer.
	/// </summary>
	IEnumerator OffBeepSound()
	{
		yield return new WaitForSeconds (10f);
		SoundManager.instance.PlayWarningBeepSound (false);
	}
	
	
	void SetTexture()
	{
		// For example, currentRobot 2 applies bikeTexture[2] and robotBodyTexture[2]. These are
		// shared materials, so every renderer that uses them changes, and an index past either
		// array's end throws.
		bikeMat.mainTexture = bikeTexture [GameConstants.currentRobot];
		robotBody.mainTexture = robotBodyTexture [GameConstants.currentRobot];
	}
	
	#region Callbacks
	
	//function call to handle fly button event
	void OnFlyPressed(){
		// PlayerState is read again after StartFlying or StopFlying, so the UI shows the state the
		// controller actually ended up in, not the state that was requested.
		if (!playerController.PlayerState ()) {
			playerController.StartFlying ();
			SetFlying(playerController.PlayerState());
		} else {
			playerController.StopFlying ();
			SetFlying(playerController.PlayerState());
		}
	}
	
	IEnumerator flyHandler() {
		yield return new WaitForSeconds(.1f);
		playerController.doFly=!playerController.doFly;
		SetFlying(playerController.PlayerState());
	}
	
	//function call to evoke to set the darg of player camera on the y axis
	void SetYAxis(int minY, int maxY){
		playerCamera.minAngleY = minY;
		playerCamera.maxAngleY = maxY;
	}
	//function call to handle normal fire button state
	void OnFirePressed(bool check){
		// Both miniguns always receive the same button state, so they fire and stop together.
		miniGunFireHandler.fireButton_State (check);
		miniGunFireHandler2.fireButton_State(check);//gun 2
	}
	
	void OnTorvonoBikeFirePressed(bool check)
	{
		torvonoMiniGunFireHandler.fireButton_State (check);
		torvonoMiniGunFireHandler2.fireButton_State(check);//gun 2
	}
	
	/// <summary>
	/// Kept so that a release can cancel a fire that has not started yet.
	/// </summary>
	Coroutine ZeefireCo;
	public void OnTorvonoBikeFireDown()
	{
		ZeefireCo = StartCoroutine (TorvonoFireCoroutine());
	}
	
	IEnumerator TorvonoFireCoroutine()
	{
		// A zero wait defers the fire to a later frame instead of firing inside the press
		// callback.
		yield return new WaitForSeconds(0f);
		OnTorvonoBikeFirePressed (true);
	}
	
	public void OnTorvonoBikeFireUp()
	{
		if(ZeefireCo != null)
			StopCoroutine (ZeefireCo);
		OnTorvonoBikeFirePressed (false);
	}
	
	/// <summary>
	/// Kept so that OnFireUp can stop the 0.7 s gun-open delay. A press released within 0.7 s never
	/// starts firing.
	/// </summary>
	Coroutine fireCo;
	public void OnFireDown()
	{
		fireCo = StartCoroutine(FireCoroutine());
	}
	
	IEnumerator FireCoroutine()
	{
		// The clips "gun_open" and "gun_close" must exist on both Animation components, because
		// the indexer is used before Play.
		Gun ["gun_open"].speed = 5f;
		Gun.Play("gun_open");
		Gun1 ["gun_open"].speed = 5f;
		Gun1.Play("gun_open");
		yield return new WaitForSeconds (0.7f);
		OnFirePressed(true);
	}
	
	public void OnFireUp()
	{
		if (fireCo != null)
			StopCoroutine(fireCo);
		// Fire is always stopped and the guns closed on release, whether or not FireCoroutine had
		// reached its fire step.
		OnFirePressed(false);
		Gun ["gun_close"].speed = 5f;
		Gun.Play("gun_close");
		Gun1 ["gun_close"].speed = 5f;
		Gun1.Play("gun_close");
	}
	
	//function call to pickup a person from wreck
	void OnPickUpPressed(){
		playerController.PickUpPerson();
	}
	//function call to handle equip weapon event
	void OnEquipWeaponPressed(){
		// Flips doCombat and flips it back 0.1 s later in equipWeaponHandler, so HeroCtrl sees a
		// short pulse instead of a lasting toggle.
		playerController.doCombat = !playerController.doCombat;
		StartCoroutine ("equipWeaponHandler");
	}
	IEnumerator equipWeaponHandler() {
		yield return new WaitForSeconds(.1f);
		playerController.doCombat = !playerController.doCombat;
	}


	//function call to handle when a player press rocket launcher button
	void OnRocketFirePressed(){
		rocketLauncherHandler.rocketLauncher_Clicked();
	}
	//function call to enable and disable button
	void SetRocketButton(bool check)
	{
		gpUiManager.setRocketLauncherButton (check);
	}
	//function call to consume health on damage case
	void ConsumePlayerHealth (float damage){
		playerControllerExtension.ApplyDamage (damage);
	}
	
	/// <summary>
	/// Takes the submarine's normalized health left, not damage, and passes it straight to the
	/// health bar.
	/// </summary>
	public void ConsumeSubmarineHealth(float healthLeft)
	{
		// Takes the fraction of health that is left, not an amount of damage.
		NormalizedHealthLeft(healthLeft);
	}
	
	//function call to update healthBar in UI
	void NormalizedHealthLeft(float healthLeft){
		gpUiManager.UpdateHealthBar (healthLeft);
	}
	
	//function call to evoke to remove enemy from the scene
	void GunBulletsFired(GameObject enemy){
		// The int overload of Random.Range excludes its upper bound, so each hit deals 3 to 7
		// damage. The enemy must have a CharacterDamage component.
		enemy.GetComponent<CharacterDamage> ().ApplyDamage (Random.Range(3,8), Vector3.zero, Vector3.zero, myPlayer.transform, true,false);
	}
	
	//function call to evoke to remove enemy from the scene
	void RocketFired(GameObject enemy, HomingMissile_Launcher referenceObject){
		// The missile is removed before the 2000 damage is applied to the enemy's CharacterDamage.
		referenceObject.DestroyGameobject ();
		enemy.GetComponent<CharacterDamage> ().ApplyDamage (2000f, Vector3.zero, Vector3.zero, myPlayer.transform, true,false);
	}
	
	//function call to get level type data from level handler
	void SetLevelType (int type)
	{
		// Stored for EnemyKilled, where type 3 skips the level-completion sequence.
		currentLevelType = type;
		gpUiManager.SetLevelType (type);
	}
	//function call to set level objective daialogue text in level initializing
	void SetLevelObjectiveText(string objectiveText)
	{
		gpUiManager.ShowObjectiveDialogue (objectiveText);
	}
	void ShowControls(GameObject dialogueReference)
	{
		gpUiManager.ShowControls (dialogueReference);
	}
	//function call to show robot weaponry
	void ShowWeaponary(){
		playerControllerExtension.ShowWeaponary ();
	}
	
	//function call to set the initinal position of the hero, where he was supposed to be initialized
	void SetStartPosition(Transform startPosition){
		myPlayer.transform.position = startPosition.position;
		myPlayer.transform.rotation = startPosition.rotation;
	}
	
	//function call to receive the position to pick up a person and store it in a variable 
	void SetPickUpPosition(Transform pickingPosition){
		pickingUpPosition = pickingPosition;
	}
	
	//function call to evoke when he player pick up a person and teleport it to that position
	void OnPickingPosition(){
		gpUiManager.ManagePickUp ();
		// Uses the transform saved by the last SetPickUpPosition event, so that event must arrive
		// before any pick-up.
		myPlayer.transform.position = pickingUpPosition.position;
		myPlayer.transform.rotation = pickingUpPosition.rotation;
		SetFlying(playerController.PlayerState());
	}
	
	void OnDropingPosition()
	{
	}
	
	//function call to notify player has picked up the person
	void HasPickedUpPerson(){
		gpUiManager.HasPickedUp ();
	}
	//function call to notify player joy stick has deactivated
	void DisableJoyStick(){
		// Zeroing both input axes stops the hero even while the joystick is hidden.
		playerController.h=0;
		playerController.v=0;
	}
	//function call to show level objective dialogue
	void ShowLevelObjective(){
		levelHandler.SetObjectiveText ();
	}
	//function call to notify all enemies in the level has eliminated
	public void LevelCompleteHandler(){
		gpUiManager.ShowLevelCompleteDialogue ();
	}
	//function call to notify tutor
	void TutuorialEnd()
	{
	}
	
	#endregion
	
	#region EnemyManagement
	//function call to get total number of enemies in this level from level handler
	void SetEnemiesToKill (int enemyCount)
	{
		
		// The bar refreshes on the next frame via a zero-second wait, showing for example "0/8"
		// for eight enemies.
		totalEnemiesToKill = enemyCount;
		StartCoroutine (UpdateEnemyBar (0f));
	}
	
	//function call to update progress od eliminated enemy
	public void EnemyKilled()
	{
		// Counted for every kill, including kills routed through the static EnemyDied.
		enemiesKilledSoFar++;
		
		// Levels up to TotalLevels track objectives; higher level numbers use the health-reward
		// branch below.
		if (GameConstants.currentLevel <= GameConstants.TotalLevels) 
		{
			StartCoroutine (UpdateEnemyBar (0f));
			
			
			// Uses == so only the exact final kill triggers. With a total of 5, the fifth kill
			// triggers and a sixth does nothing. If no total was set (0), this branch never fires.
			if (enemiesKilledSoFar == totalEnemiesToKill) 
			{
				// Level type 3 reaches its total with no slow motion and no completion dialogue
				// from here.
				if (currentLevelType == 3) 
				{
					
				}
				else
				{
					// Slow motion starts here and is reset to 1 by JetEndCamActive or, in the levels
					// without the jet end camera, by the level-end buttons, so the level-complete
					// dialogue invoked below also runs on scaled time (2.5 s at 0.3 speed takes
					// longer in real time).
					Time.timeScale=0.3f;
					
					//Here camera of jet start 	
					if(GameConstants.currentLevel!=0 && GameConstants.currentLevel!=3 && GameConstants.currentLevel!=5 && GameConstants.currentLevel!=8)
					{
						StartCoroutine(JetEndCamActive());
					}
					Invoke ("LevelCompleteHandler",2.5f);
				}
			} 
			else if (levelHandler.levelModel.isFlyingLevel && enemiesKilledSoFar == levelHandler.levelModel.criminalCountOnGround) 
			{
				PlayerPrefs.SetInt ("flyingTutorialStatus", 1);
				PlayerPrefs.Save ();
				
				levelHandler.EnableEnemySpawner (true);
				
			}
		} 
		else 
		{
			
			if (enemiesKilledSoFar == totalEnemiesToKill) 
			{
				// Resetting the count starts a new wave at 0. Each full wave adds 20 health, or 10
				// in level 17 where the second AddHealth is skipped. The bar is not refreshed in
				// this branch.
				enemiesKilledSoFar = 0;
				playerControllerExtension.AddHealth(10f);
				if(GameConstants.currentLevel==17){}
				else{
					playerControllerExtension.AddHealth(10f);
				}
			}
		}
	}
	
	//funcion call to set progress 0f
	IEnumerator UpdateEnemyBar(float wait)
	{
		// WaitForSeconds uses scaled time, so the delay stretches while timeScale is below 1.
		yield return new WaitForSeconds (wait);
		// Formats as killed/total, for example "3/10".
		gpUiManager.UpdateEnemyBar (enemiesKilledSoFar.ToString () + "/" + totalEnemiesToKill.ToString ());
	}
	#endregion
	
	#region Level Completion Dialogue functionalities
	
	//function to reload the current level
	void OnNextPressed(){
		// Next and restart both reload the "GamePlay" scene; which level appears is not chosen in
		// this method.
		gpUiManager.ShowLoading ();
		Application.LoadLevel ("GamePlay");
	}
	//function to reload the current level
	void OnRestartPressed(){
		gpUiManager.ShowLoading ();
		Application.LoadLevel ("GamePlay");
	}
	
	#endregion
	
	#region Robot Flying Functionalities
	
	//function call to stop the robot from flying when clicked
	void StopRobotFlying(){
		playerController.StopFlying ();
	}
	//function call to set model states
	void SetFlying(bool value){
		// Every change of flying state goes through here so the fly button shows the state
		// PlayerState reports.
		gpUiManager.SetFlying (value);
	}
	//function call to set game paused value
	void SetGamePaused(bool value){
		gpUiManager.SetGamePaused (value);
	}
	
	//function call to notify Hero Control Script that robot has stopped flying 
	void RobotFlyingStopped(){
		SetFlying (playerController.PlayerState ());
	}
	
	#endregion
	
	#region Effects
	void OnLandingEffect()
	{
		Debug.Log ("ShakingCam");
		// The dust object is shown for 0.5 s by HideParticles and then hidden again.
		dustParticles.SetActive (true);
		StartCoroutine (HideParticles ());
	}
	
	IEnumerator HideParticles()
	{
		yield return new WaitForSeconds(.5f);
		dustParticles.SetActive (false);
	}
	#endregion
	
	public static void EnemyDied()
	{
		// Lets scripts without a reference report a kill. It needs instance to have been set by
		// Awake.
		instance.EnemyKilled ();
	}
	
	//To manage the jets HP
	public void JethealthBar()
	{
		if (jet.GetComponent<DamageManager> ().HP > 0) 
		{
			// Each call while HP is above 0 removes a fifth of the bar, so five calls empty it
			// from full. The bar is not read from the HP value.
			healthBarFiller.fillAmount -= 0.2f;
			
		}
	}
	
	
	//Converting bike to robot -- start
	
	public void ConverToRobot()
	{
		// The mode is set before the animation, so dispatch methods already see robot while the
		// morph plays.
		_TorvonoScriptsHandler._CurrentTransformation = TorvonoScriptsHandler.CurrentTransformation.robot;
		
		//Controls
		gpUiManager.RccControlsHide();
		
		// The morph model starts at the bike's local position so the change appears to happen in
		// place.
		transferRobo.transform.localPosition = groundBike.transform.localPosition;
		transferRobo.SetActive(true);
		convertedRoboBikeAnim ["converttorobot"].speed = 1.2f;
		convertedRoboBikeAnim.Play ("converttorobot");
		robotConversionSound.Play ();
		groundcarParent.SetActive (false);
		
		StartCoroutine(ActivateRobot());
	}
	
	IEnumerator ActivateRobot()
	{
		// After the morph, the robot takes the morph model's position. Controls, camera and
		// minimap switch at once, and the bike and submarine buttons unlock 2 s later.
		yield return new WaitForSeconds (timeToTransform);
		myPlayer.transform.localPosition = transferRobo.transform.localPosition;
		transferRobo.SetActive(false);
		playerCam.SetActive (true);
		myPlayer.SetActive (true);
		bikeCamera.SetActive (false);
		bl_MiniMaphandler.m_Target = myPlayer;
		
		gpUiManager.RobotControlsActive ();
		
		_TorvonoScriptsHandler.EnableShootingControsl (true);
		
		yield return new WaitForSeconds (2f);
		RobotToCarButton.SetActive (true);
		_TorvonoScriptsHandler.InteractableTransformationButton(bikeButton,true);
		_TorvonoScriptsHandler.InteractableTransformationButton(submarineButton,true);
		
		// Enemies shooting at the player switch back to targets tagged "Player".
		UpdateEnemiesTargetForShot ("Player");
		
	}
	
	public void ConvertToTorvonoJet (){
		
		// Robot goes to the jet through TorvonoNewJet, and bike goes to the jet through
		// FlyingBikeActive. Other modes ignore the request.
		if (_TorvonoScriptsHandler._CurrentTransformation == TorvonoScriptsHandler.CurrentTransformation.robot) {
			TorvonoNewJet ();
		} else if (_TorvonoScriptsHandler._CurrentTransformation == TorvonoScriptsHandler.CurrentTransformation.bike) {
			FlyingBikeActive ();
		}
	}
	
	
	//Robot to Jet
	public void TorvonoNewJet()
	{
		_TorvonoScriptsHandler._CurrentTransformation = TorvonoScriptsHandler.CurrentTransformation.jet;
		
		groundBike.SetActive (false);
		// The ground bike is parked where the robot stood, and the flying model starts 3 units
		// above it so it lifts off from there.
		transferRobo.transform.position = myPlayer.transform.position;
		groundBike.transform.localPosition = transferRobo.transform.localPosition;
		convertedBike.transform.localPosition = new Vector3 (groundBike.transform.localPosition.x, groundBike.transform.localPosition.y + 3f, groundBike.transform.localPosition.z);
		
		groundcarParent.SetActive (true);
		
		//Control Conversion
		gpUiManager.RobotControlsHide();
		
		// The jet's flight speed is reset so every conversion starts the jet from rest.
		jet.GetComponent<FlightSystem> ().Speed = 0;
		boostSound.Play ();
		convertedBike.SetActive (true);
		convertedFlyingbikeAnim.Play ("StartFly");
		myPlayer.SetActive (false);
		
		StartCoroutine(ActivateTorvonoJet());
	}
	
	IEnumerator ActivateTorvonoJet()
	{
		// After the lift-off animation, the jet takes the flying model's position and becomes the
		// camera and minimap target.
		yield return new WaitForSeconds (timeToTransform);
		jet.transform.localPosition = convertedBike.transform.localPosition;
		jetParent.SetActive (true);
		jetcam.SetActive (true);
		playerCam.SetActive (false);
		jet.SetActive (true);
		bl_MiniMaphandler.m_Target = jet;
		convertedBike.SetActive (false);
		
		gpUiManager.JetControlsActive ();
		
		yield return new WaitForSeconds (2f);
		
		// Whether the jet may shoot comes from the level model. Buttons unlock 2 s after the jet
		// appears, with the submarine locked while airborne.
		_TorvonoScriptsHandler.EnableShootingControsl (levelHandler.levelModel.canJetShoot);
		_TorvonoScriptsHandler.InteractableTransformationButton(robotButton,true);
		_TorvonoScriptsHandler.InteractableTransformationButton(bikeButton,true);
		_TorvonoScriptsHandler.InteractableTransformationButton(submarineButton,false);
		
		_TorvonoScriptsHandler._transformButtonsParent.gameObject.SetActive (true);
		_TorvonoScriptsHandler.EnableAirCraft(false);
	}
	
	
	
	//Jet to Robot
	public void ConverToTorvonoRobot()
	{
		// Jet goes to the robot through TorvonoRobotNew, and bike goes to the robot through
		// ConverToRobot. Other modes ignore the request.
		if (_TorvonoScriptsHandler._CurrentTransformation == TorvonoScriptsHandler.CurrentTransformation.jet) {
			TorvonoRobotNew ();
		} else if (_TorvonoScriptsHandler._CurrentTransformation == TorvonoScriptsHandler.CurrentTransformation.bike) {
			
			ConverToRobot ();
		}
		
	}
	
	public void TorvonoRobotNew()
	{
		_TorvonoScriptsHandler._CurrentTransformation = TorvonoScriptsHandler.CurrentTransformation.robot;
		
		// The robot button is locked at once so it cannot be pressed again during the morph;
		// ActivateTorvonoRobot unlocks only the jet and submarine buttons.
		_TorvonoScriptsHandler.InteractableTransformationButton(robotButton,false);
		//Control Conversion
		gpUiManager.JetControlsHide();
		
		jet.GetComponent<FlightSystem> ().Speed = 0;
		
		//Controls
		gpUiManager.RccControlsHide();
		
		// The morph model appears at the jet's position, and the jet is hidden in the same step.
		transferRobo.transform.localPosition = jet.transform.localPosition;
		transferRobo.SetActive(true);
		
		jet.SetActive (false);
		jetcam.SetActive (false);
		convertedRoboBikeAnim ["converttorobot"].speed = 1.2f;
		convertedRoboBikeAnim.Play ("converttorobot");
		robotConversionSound.Play ();
		groundcarParent.SetActive (false);
		
		StartCoroutine(ActivateTorvonoRobot());
	}
	
	IEnumerator ActivateTorvonoRobot()
	{
		
		// Same timing as ActivateRobot: robot and controls after timeToTransform, and the jet and
		// submarine buttons 2 s later.
		yield return new WaitForSeconds (timeToTransform);
		myPlayer.transform.localPosition = transferRobo.transform.localPosition;
		transferRobo.SetActive(false);
		playerCam.SetActive (true);
		myPlayer.SetActive (true);
		jetcam.SetActive (false);
		bl_MiniMaphandler.m_Target = myPlayer;
		
		gpUiManager.RobotControlsActive ();
		
		_TorvonoScriptsHandler.EnableShootingControsl (true);
		
		yield return new WaitForSeconds (2f);
		_TorvonoScriptsHandler.InteractableTransformationButton(jetButton,true);
		_TorvonoScriptsHandler.InteractableTransformationButton(submarineButton,true);
		
		UpdateEnemiesTargetForShot ("Player");      
		
	}
	
	//Robot to Any of the Vehicle (Bike,Jet)
	public void ConvertToGroundBike()
	{
		// Only a robot can become the ground bike; other modes ignore this request.
		if (_TorvonoScriptsHandler._CurrentTransformation == TorvonoScriptsHandler.CurrentTransformation.robot) {
			
			TorvonoNewGroundBike ();
		}
	}
	
	//Robot to Any of the Vehicle (Bike,Jet)
	public void TorvonoNewGroundBike()
	{
		_TorvonoScriptsHandler._CurrentTransformation = TorvonoScriptsHandler.CurrentTransformation.bike;
		
		// The morph starts at the robot's world position, and the bike is later placed at the
		// morph model's local position.
		transferRobo.transform.position = myPlayer.transform.position;
		
		//Controls Conversion
		gpUiManager.RobotControlsHide();
		
		jet.GetComponent<FlightSystem> ().Speed = 0;
		
		
		transferRobo.SetActive(true);
		// The same morph model plays "converttobike" here and "converttorobot" in the opposite
		// direction, each at 1.2x speed.
		convertedRoboBikeAnim ["converttobike"].speed = 1.2f;
		convertedRoboBikeAnim.Play ("converttobike");
		robotConversionSound.Play ();
		playerCam.SetActive (false);
		myPlayer.SetActive (false);
		
		StartCoroutine(ActivategroundedBike());
	}
	
	IEnumerator ActivategroundedBike()
	{
		yield return new WaitForSeconds (timeToTransform);
		groundBike.transform.localPosition = transferRobo.transform.localPosition;
		groundcarParent.SetActive (true);
		transferRobo.SetActive(false);
		groundBike.SetActive (true);
		bikeCamera.SetActive (true);
		// The bike camera must be pointed at the bike, because it is shared with the
		// flying-to-ground path.
		bikeCamera.GetComponent<BikeCamera> ().target = groundBike.transform;
		bl_MiniMaphandler.m_Target = groundBike;
		
		gpUiManager.RccControlsActive ();
		
		_TorvonoScriptsHandler.EnableShootingControsl (levelHandler.levelModel.canBikeShoot);
		
		yield return new WaitForSeconds (2f);
		// The robot/car button is hidden while on the bike, and the robot button unlocks 2 s after
		// the bike appears.
		RobotToCarButton.SetActive (false);
		_TorvonoScriptsHandler.InteractableTransformationButton(robotButton,true);
		_TorvonoScriptsHandler.InteractableTransformationButton(submarineButton,false);
		
		_TorvonoScriptsHandler._transformButtonsParent.gameObject.SetActive (true);
		
		// Enemies aim at targets tagged "Vehicle" while the player rides the bike.
		UpdateEnemiesTargetForShot ("Vehicle");
		
	}
	
	//Converting bike to robot -- End
	
	//Flying bike active and deactive
	public void FlyingBikeActive()
	{
		// Called directly by the flying-car event, so unlike ConvertToTorvonoJet it does not check
		// the current mode first.
		_TorvonoScriptsHandler._CurrentTransformation = TorvonoScriptsHandler.CurrentTransformation.jet;
		
		
		// The flying model starts 3 units above the bike with the same heading, for example a bike
		// at y = 1 gives y = 4.
		convertedBike.transform.localPosition = new Vector3 (groundBike.transform.localPosition.x,groundBike.transform.localPosition.y + 3f, groundBike.transform.localPosition.z);
		convertedBike.transform.localEulerAngles = groundBike.transform.localEulerAngles;
		
		
		//Controls Conversion
		gpUiManager.RccControlsHide();
		
		
		jet.GetComponent<FlightSystem> ().Speed = 0;
		boostSound.Play ();
		convertedBike.SetActive (true);
		convertedFlyingbikeAnim.Play ("StartFly");
		groundBike.SetActive (false);
		
		StartCoroutine(ActivateFlyingBike());
	}
	
	IEnumerator ActivateFlyingBike()
	{
		yield return new WaitForSeconds (timeToTransform);
		// The jet takes both the position and the rotation of the flying model, so the player
		// keeps the bike's heading.
		jet.transform.localPosition = convertedBike.transform.localPosition;
		jet.transform.localEulerAngles = convertedBike.transform.localEulerAngles;
		jetParent.SetActive (true);
		jetcam.SetActive (true);
		bikeCamera.SetActive (false);
		jet.SetActive (true);
		bl_MiniMaphandler.m_Target = jet;
		convertedBike.SetActive (false);
		
		gpUiManager.JetControlsActive ();
		
		_TorvonoScriptsHandler.EnableShootingControsl (levelHandler.levelModel.canJetShoot);
		
		yield return new WaitForSeconds (2f);
		_TorvonoScriptsHandler.InteractableTransformationButton(bikeButton,true);
		_TorvonoScriptsHandler.InteractableTransformationButton(submarineButton,false);
		_TorvonoScriptsHandler._transformButtonsParent.gameObject.SetActive (true);
	}
	//Flying bike deactive and active
	public void GroundCarActive()
	{
		// Jet back to bike. The flying model is placed at the jet so the closing animation plays
		// where the jet was.
		_TorvonoScriptsHandler._CurrentTransformation = TorvonoScriptsHandler.CurrentTransformation.bike;
		
		//Control conversion
		gpUiManager.JetControlsHide();
		
		jet.GetComponent<FlightSystem> ().Speed = 0;
		robotConversionSound.Play ();
		
		convertedBike.transform.localPosition = jet.transform.localPosition;
		StartCoroutine(groundcarpos());
	}
	
	IEnumerator groundcarpos()
	{
		
		// Unlike the other conversions, the swap happens before the wait. The bike appears after
		// timeToTransform, controls come 1 s later, and buttons 1 s after that, so the whole
		// change takes timeToTransform plus 2 s.
		groundBike.transform.localPosition = convertedBike.transform.localPosition;
		groundcarParent.SetActive (true);
		jet.SetActive (false);
		convertedBike.SetActive (true);
		convertedFlyingbikeAnim.Play ("CloseFly");
		jetcam.SetActive (false);
		yield return new WaitForSeconds (timeToTransform);
		convertedBike.SetActive (false);
		bikeCamera.SetActive (true);
		bikeCamera.GetComponent<BikeCamera> ().target = groundBike.transform;
		groundBike.SetActive (true);
		bl_MiniMaphandler.m_Target = groundBike;
		
		yield return new WaitForSeconds (1f);
		
		gpUiManager.RccControlsActive ();
		
		_TorvonoScriptsHandler.EnableShootingControsl (levelHandler.levelModel.canBikeShoot);
		
		yield return new WaitForSeconds (1f);
		
		_TorvonoScriptsHandler.InteractableTransformationButton(flyingcarActiveButton,true);
		_TorvonoScriptsHandler.InteractableTransformationButton(submarineButton,false);
		_TorvonoScriptsHandler._transformButtonsParent.gameObject.SetActive (true);
	}
	
	
	//FLying Boost
	public void BoostActive()
	{
		// The effect is turned on in the profile of the jet camera's post-processing, and
		// BoostDeActive turns it back off.
		jetcam.GetComponent<PostProcessingBehaviour>().profile.chromaticAberration.enabled = true;
		boostParticles.SetActive (true);
		boostSound.Play ();
		isBoost = true;
	}
	
	//FLying Boost Deactive
	public void BoostDeActive()
	{
		boostParticles.SetActive (false);
		jetcam.GetComponent<PostProcessingBehaviour>().profile.chromaticAberration.enabled = false;
		isBoost = false;
	}
	
	
	
	IEnumerator JetEndCamActive()
	{
		// GetChild(8) requires the jet to have at least nine children. The child shown replaces
		// the jet camera while the jet controls are hidden.
		jet.transform.GetChild (8).gameObject.SetActive (true);
		jetcam.SetActive (false);
		gpUiManager.JetControlsHide();
		
		// This wait runs in scaled time. At the 0.3 scale set by EnemyKilled, 0.2 s takes about
		// 0.67 s of real time. The next 2 s at 0.6 take about 3.3 s before normal speed returns,
		// 0.3 scaled seconds before the 2.5 s completion dialogue.
		yield return new  WaitForSeconds (0.2f);
		Time.timeScale = 0.6f;
		
		yield return new WaitForSeconds (2f);
		Time.timeScale = 1f;
	}
	
	
	
	//Update _enemies tafget
	public void UpdateEnemiesTarget(string selectedTag)
	{
		// These three methods forward a tag to different enemy-targeting methods in the level
		// handler; each conversion path calls the variant it needs.
		levelHandler.UpdateEnemiesTarget (selectedTag);
	}
	
	public void UpdateEnemiesTargetForShot(string selectedTag)
	{
		levelHandler.UpdateEnemyTargetForShot(selectedTag);
	}
	
	public void UpdateEnemiesTargetTracer(string selectedTag)
	{
		levelHandler.UpdateEnemiesTargetTracer(selectedTag);
	}
    
	
	public void ConverToSubmarine(){
		
		// The submarine button is locked first so a repeated event cannot start a second
		// conversion.
		_TorvonoScriptsHandler.InteractableTransformationButton(submarineButton,false);
		
		robotToSubmarine.transform.localPosition = myPlayer.transform.localPosition;
		robotToSubmarine.transform.localRotation = myPlayer.transform.localRotation;
		
		gpUiManager.RobotControlsHide();
		// The morph model starts at the robot's pose, raised 10 units.
		robotToSubmarine.transform.localPosition = new Vector3 (robotToSubmarine.transform.localPosition.x, robotToSubmarine.transform.localPosition.y+10, robotToSubmarine.transform.localPosition.z);
		
		if (robotConversionSound)
		{
			robotConversionSound.Play();
		}
		
		robotToSubmarine.SetActive (true);
		myPlayer.SetActive (false);
		playerCam.SetActive (false);
		StartCoroutine(ActivateSubmarine());
	}
	
	IEnumerator ActivateSubmarine()
	{
		// StartCoroutine runs up to the first yield at once, so the mode changes to shark before
		// ConverToSubmarine returns.
		_TorvonoScriptsHandler._CurrentTransformation = TorvonoScriptsHandler.CurrentTransformation.shark;
		yield return new WaitForSeconds (timeToTransform);
		_submarine.transform.localPosition = robotToSubmarine.transform.localPosition;
		_submarineCam.SetActive (true);
		_submarine.SetActive (true);
		robotToSubmarine.SetActive (false);
		gpUiManager.SubmarineControlsActive ();
		bl_MiniMaphandler.m_Target = _submarine;
		
		// The robot, bike and jet buttons are locked once the submarine is active.
		_TorvonoScriptsHandler.InteractableTransformationButton(robotButton,false);
		_TorvonoScriptsHandler.InteractableTransformationButton(bikeButton,false);
		_TorvonoScriptsHandler.InteractableTransformationButton(jetButton,false);
		
		_TorvonoScriptsHandler._transformButtonsParent.gameObject.SetActive (true);
		_TorvonoScriptsHandler.EnableAirCraft(false);
	}
	
	
	
	
	public void ConverT_Bus_robo(){
		// Bus back to robot. The mode is set to robot at once, and the morph model takes the bus's
		// pose.
		_TorvonoScriptsHandler._CurrentTransformation = TorvonoScriptsHandler.CurrentTransformation.robot;
		busTorobot.transform.localPosition = ByPlayer.transform.localPosition;
		busTorobot.transform.localRotation = ByPlayer.transform.localRotation;
		gpUiManager.rccCanvas.SetActive (false);
		if (robotConversionSound) {
			robotConversionSound.Play ();
		}
		busTorobot.SetActive (true);
		ByPlayer.SetActive (false);
		
		RCC_car_Cam.SetActive(false);
		
		
		
		StartCoroutine (ActivateBus_Robot ());
	}
	IEnumerator ActivateBus_Robot(){
		RCC_car_Cam.SetActive(false);
		yield return new WaitForSeconds (timeToTransform);
		
		// The robot appears at the bus's last position; its transform is still readable while the
		// bus is inactive.
		myPlayer.transform.localPosition = ByPlayer.transform.localPosition;
		busTorobot.SetActive (false);
		playerCam.SetActive (true);
		myPlayer.SetActive (true);
		_healthBar.gameObject.SetActive (true);
		bl_MiniMaphandler.m_Target = myPlayer;
		
		gpUiManager.RobotControlsActive ();
		
		_TorvonoScriptsHandler.EnableShootingControsl (true);
		
		yield return new WaitForSeconds (2f);
		// The bus canvas and RCC_car are hidden only 2 s after the robot appears.
		RCC_Canvas.SetActive(false);
		RCC_car.SetActive (false);
		RobotToCarButton.SetActive (true);
		
		_TorvonoScriptsHandler.InteractableTransformationButton (RobotToCarButton, true);
		_TorvonoScriptsHandler.InteractableTransformationButton (bikeButton, true);
		_TorvonoScriptsHandler.InteractableTransformationButton (submarineButton, true);
		
		// This path updates both the general target and the tracer target, whereas the other robot
		// conversions update the shot target.
		UpdateEnemiesTarget ("Player");
		UpdateEnemiesTargetTracer ("Player");
	}
	
	
	/// converting Robo to Bus
	public void ConverT_Robo_Bus(){
		// The morph model starts 3 units above the robot with the same rotation.
		// _CurrentTransformation is not changed, so dispatch methods still see the previous mode.
		robotToBus.transform.localPosition = new Vector3(myPlayer.transform.localPosition.x,myPlayer.transform.localPosition.y + 3f,myPlayer.transform.localPosition.z);
		robotToBus.transform.localRotation = myPlayer.transform.localRotation;
		gpUiManager.RobotControlsHide ();
		if (robotConversionSound) {
			robotConversionSound.Play ();
		}
		robotToBus.SetActive (true);
		playerCam.SetActive (false);
		myPlayer.SetActive (false);
		
		StartCoroutine (ActivateRobot_Bus ());
	}
	
	IEnumerator ActivateRobot_Bus(){
		yield return new WaitForSeconds (timeToTransform);
		// The vehicle shown is RCC_car, placed 3 units above the robot's last position, and the
		// health bar is hidden while driving.
		RCC_car.transform.localPosition = new Vector3(myPlayer.transform.localPosition.x,myPlayer.transform.localPosition.y + 3f,myPlayer.transform.localPosition.z);
		
		robotToBus.SetActive (false);
		RCC_car_Cam.SetActive(true);
		RCC_car.SetActive (true);
		_healthBar.gameObject.SetActive(false);
		bl_MiniMaphandler.m_Target = RCC_car;
		gpUiManager.RobotControlsHide ();
		
		yield return new WaitForSeconds (0.5f);
		// The driving canvas appears 0.5 s after the vehicle, and the bus, bike and submarine
		// buttons are then locked.
		RCC_Canvas.SetActive (true);
		
		_TorvonoScriptsHandler.InteractableTransformationButton (RobotToBusButton, false);
		_TorvonoScriptsHandler.InteractableTransformationButton (bikeButton, false);
		_TorvonoScriptsHandler.InteractableTransformationButton (submarineButton, false);
		
		UpdateEnemiesTargetForShot ("Player");
	}
	
	public void ConverT_Car_robo(){
		// Car back to robot. The mode is set to robot, and the morph model takes the car's pose
		// while the car's camera and canvas are hidden.
		_TorvonoScriptsHandler._CurrentTransformation = TorvonoScriptsHandler.CurrentTransformation.robot;
		CartoRobo.transform.localPosition = CarPlayer.transform.localPosition;
		CartoRobo.transform.localRotation = CarPlayer.transform.localRotation;
		gpUiManager.rccCanvas.SetActive (false);
		
		if (robotConversionSound) {
			robotConversionSound.Play ();
		}
		CartoRobo.SetActive (true);
		CarPlayer.SetActive (false);
		Rcc_car_cam.SetActive(false);
		RCC_Canvas.SetActive(false);
		
		StartCoroutine (ActivateCar_Robot ());
	}
	
	IEnumerator ActivateCar_Robot(){
		yield return new WaitForSeconds (timeToTransform);
		
		// The robot appears at the car's last position, and RCC_car is hidden 0.5 s later.
		myPlayer.transform.localPosition = CarPlayer.transform.localPosition;
		CartoRobo.SetActive (false);
		playerCam.SetActive (true);
		myPlayer.SetActive (true);
		_healthBar.gameObject.SetActive(true);
		bl_MiniMaphandler.m_Target = myPlayer;
		
		gpUiManager.RobotControlsActive ();
		
		_TorvonoScriptsHandler.EnableShootingControsl (true);
		Rcc_car_cam.SetActive(false);
		Rcc_car_cam.SetActive(false);
		yield return new WaitForSeconds (0.5f);
		RCC_car.SetActive (false);
		
		RobotToCarButton.SetActive (true);
		_TorvonoScriptsHandler.InteractableTransformationButton (RobotToCarButton, true);
		_TorvonoScriptsHandler.InteractableTransformationButton (bikeButton, true);
		_TorvonoScriptsHandler.InteractableTransformationButton (submarineButton, true);
		
		UpdateEnemiesTargetForShot ("Player");
	}
	
	//Robo to Car
	public void ConverT_Robo_Car(){
		// The morph model starts 3 units above the robot. Controls and the bike and submarine
		// buttons are locked before the wait, and the mode is left unchanged.
		RoboToCar.transform.localPosition = new Vector3(myPlayer.transform.localPosition.x,myPlayer.transform.localPosition.y + 3f,myPlayer.transform.localPosition.z);
		RoboToCar.transform.localRotation = myPlayer.transform.localRotation;
		gpUiManager.RobotControlsHide ();
		if (robotConversionSound) {
			robotConversionSound.Play ();
		}
		RoboToCar.SetActive (true);
		playerCam.SetActive (false);
		myPlayer.SetActive (false);
		gpUiManager.RobotControlsHide ();
		// The bus conversion button is hidden until the car is active; the car conversion button
		// is shown 0.5 s after the car appears.
		GameManager.gameManager.bus_conversion_btn.SetActive (false);
		_TorvonoScriptsHandler.InteractableTransformationButton (bikeButton, false);
		_TorvonoScriptsHandler.InteractableTransformationButton (submarineButton, false);
		StartCoroutine (ActivateRobot_Car ());
		
	}
	
	IEnumerator ActivateRobot_Car(){
		yield return new WaitForSeconds (timeToTransform);
		// The car is placed 3 units above the robot's last position, and the health bar is hidden
		// while driving.
		CarPlayer.transform.localPosition = new Vector3(myPlayer.transform.localPosition.x,myPlayer.transform.localPosition.y + 3f,myPlayer.transform.localPosition.z);
		
		RoboToCar.SetActive (false);
		Rcc_car_cam.SetActive(true);
		CarPlayer.SetActive (true);
		_healthBar.gameObject.SetActive(false);
		bl_MiniMaphandler.m_Target = CarPlayer;
		yield return new WaitForSeconds (0.5f);
		
		GameManager.gameManager.car_conversion_btn.SetActive (true);
		RCC_Canvas.SetActive (true);
		
		
		UpdateEnemiesTargetForShot ("Player");
	}
}

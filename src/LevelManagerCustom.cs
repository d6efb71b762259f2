/*
 * Extends the Infinite Runner LevelManager to run one game. It covers a delayed start, a loadout
 * stage that applies heart and motorcycle boosts, and a curve-driven speed ramp from InitialSpeed
 * to MaximumSpeed. It also handles timed switching between event configs, mystery-box eligibility,
 * and lives and game-over. Update is the hub: it advances distance, the mystery-box timer, the
 * speed ramp or boost countdown and the event timer, and tells sectorSpawner which FSM state to
 * enter. The flags manualSpeedOverride and disableEventTimer are set by PrepareStart and released
 * by TriggerActiveEvent(int). Boosts and currency are read from CoreGameKit world variables by
 * name, and the mystery-box game count persists in PlayerPrefs.
 */
using ShockUI;
using DG.Tweening;
using UnityEngine;
using DarkTonic.CoreGameKit;
using MoreMountains.Tools;
using DarkTonic.MasterAudio;
using UnityEngine.Events;
using DarkTonic.MasterAudio.KickStarter;
using System.Collections;
using System;
using System.Collections.Generic;
using MoreMountains.InfiniteRunnerEngine;
using Lantevia.Games;
using com.ootii.Messages;


public class LevelManagerCustom : LevelManager
{
    /// <summary>
    /// Source of speeds, health, boost durations and event timing; Awake reads it first, so it has
    /// to be assigned before the object wakes.
    /// </summary>
    public GameConfig gameConfig;

    /// <summary>
    /// Supplies gamesBeforeNextSpawn, checked against the PlayerPrefs counter in PrepareStart, and
    /// gameTimeBeforeSpawn, checked against mysteryBoxTimer in Update.
    /// </summary>
    public MysteryBoxConfig mysBoxConfig;

    public bool hasMysteryBox;

    public bool canSpawnMysteryBox;

    /// <summary>
    /// True when too few games have passed since a box was last collected; while it is true, Update
    /// does not advance mysteryBoxTimer.
    /// </summary>
    public bool blockMysteryBox;

    private float mysteryBoxTimer;

    public EventConfig[] eventConfigs;

    /// <summary>
    /// Config chosen by the last event trigger; DoTransition and ShowKeyItems read its keyItems, so
    /// an event has to have been triggered before they are called.
    /// </summary>
    public EventConfig activeConfig;

    private bool disableEventTimer;

    private float eventTimer;

    public bool hasActiveEvent;

    /// <summary>
    /// Random wait in seconds, between minTimeBetweenEvents and maxTimeBetweenEvents, before the
    /// event timer fires the next event.
    /// </summary>
    private float nextEventInterval;

    /// <summary>
    /// -1 means no event has run yet, so every config is a candidate for the random pick.
    /// </summary>
    private int lastTriggeredEvent = -1;

    /// <summary>
    /// Index forced by TriggerActiveEvent(int) for a single call; -1 makes the private overload
    /// pick at random.
    /// </summary>
    private int specifiedEventIdx = -1;

    /// <summary>
    /// Set by EventFinished and consumed on the next Update, which moves the spawner to its event
    /// sector state.
    /// </summary>
    private bool endEvent;

    public DistanceSpawnerCustom sectorSpawner;

    public GameObject hitFX;

    public GameObject mysteryBoxFX;

    /// <summary>
    /// While true, Update leaves Speed alone, so loadout, boost and tween code can set it directly.
    /// </summary>
    public bool manualSpeedOverride;

    public GameObject gameElements;

    public Spine.Unity.SkeletonAnimator cardoAnimator;

    public ShockUI.MadSceneLoader sceneLoader;

    public GameObject motorcycleFx;

    public NodeCanvas.StateMachines.FSMOwner pauseFsmOwner;

    /// <summary>
    /// Becomes true in HandleBoosts; only after that do focus loss and app pause open the in-game
    /// settings.
    /// </summary>
    public bool loadoutDone;

    public UnityEvent OnDamaged;

    public DispatchEventKeyItemArray OnTransition;

    public DispatchEventKeyItemArray OnShowKeyItems;

    private float speedBoostTimer;

    /// <summary>
    /// Seconds into the speed ramp, clamped in Update to the range 0 to TimeToMaximumSpeed.
    /// </summary>
    private float speedTimer;

    public enum DeathType
    {
        GAP,
        ENEMY
    }

    /// <summary>
    /// Each boost counts as active while its world variable is above zero.
    /// </summary>
    private bool IsMotorcycleBoosted
    {
        get
        {
            return WorldVariableTracker.GetWorldVariable("MotorcycleBoost").CurrentIntValue > 0;
        }
    }

    private bool IsHeartBoosted
    {
        get
        {
            return WorldVariableTracker.GetWorldVariable("HeartBoost").CurrentIntValue > 0;
        }
    }

    private bool IsBoosted
    {
        get
        {
            return IsMotorcycleBoosted || IsHeartBoosted;
        }
    }

    private bool IsFinishedSpeedBoosting
    {
        get
        {
            return speedBoostTimer > gameConfig.SpeedBoostDuration;
        }
    }

    /// <summary>
    /// Ramp progress as a fraction of TimeToMaximumSpeed: with TimeToMaximumSpeed 60 and speedTimer
    /// 30, the getter gives 0.5. The setter converts back, so assigning 0.5 sets speedTimer to 30.
    /// </summary>
    public float SpeedTimerFactor
    {
        get
        {
            return speedTimer / (gameConfig.TimeToMaximumSpeed);
        }

        private set
        {
            speedTimer = gameConfig.TimeToMaximumSpeed * value;
        }
    }

    /// <summary>
    /// The first playable character, read through the LevelManager singleton; the as-cast yields
    /// null if that character is not a JumperCustom.
    /// </summary>
    private JumperCustom jumperCustom {
        get {
        return LevelManager.Instance.CurrentPlayableCharacters[0] as JumperCustom;
        }
    }

    /// <summary>
    /// Losing focus and being paused send the same FSM event, but only once the loadout is done,
    /// the pause FSM object is active and the game is not over.
    /// </summary>
    void OnApplicationFocus(bool hasFocus) {
        if(!hasFocus) {
            if(pauseFsmOwner != null && pauseFsmOwner.gameObject.activeSelf && loadoutDone) {
                if(GameManager.Instance.Status != GameManager.GameStatus.GameOver) pauseFsmOwner.SendEvent("ON_TAPPED_INGAMESETTINGS");
            }
        }
    }
    void OnApplicationPause(bool isPaused) {
        if(isPaused) {
            if(pauseFsmOwner != null && pauseFsmOwner.gameObject.activeSelf && loadoutDone) {
                if(GameManager.Instance.Status != GameManager.GameStatus.GameOver) pauseFsmOwner.SendEvent("ON_TAPPED_INGAMESETTINGS");
            }
        }
    }

    void Awake() {
        InitialSpeed = gameConfig.InitialSpeed;
        MaximumSpeed = gameConfig.MaximumSpeed;
        speedTimer = 0;
    }

    void OnEnable()
    {
        // For each config missing either sector prefab, both are searched for in
        // Resources/Sectors. Any name containing Transition becomes the transition sector, with
        // the last match winning. The event sector needs both Event and the config's name. Names
        // containing KeyItems or Loadout pass the filter but assign nothing.
        foreach (var config in eventConfigs)
        {
            if (config.transitionSectorPrefab == null || config.eventSectorPrefab == null)
            {
                UnityEngine.Object[] foundSectors = Resources.LoadAll("Sectors");
                foreach (UnityEngine.Object sector in foundSectors)
                {
                    if (!sector.name.Contains("Transition") && !sector.name.Contains("KeyItems") && !sector.name.Contains("Event")
                        && !sector.name.Contains("Loadout"))
                        continue;

                    if (sector.name.Contains("Transition"))
                    {
                        config.transitionSectorPrefab = (sector as GameObject).GetComponent<Sector>();
                    }
                    else if (sector.name.Contains("Event") && sector.name.Contains(config.name))
                    {
                        config.eventSectorPrefab = (sector as GameObject).GetComponent<Sector>();
                    }
                }
            }
        }
        // Reset on each enable, so pausing on focus loss waits for the next HandleBoosts.
        loadoutDone = false;
    }

    /// <summary>
    /// Lowers gameElements to y -1.4, shows the character that WaitThenInit hid, starts the run and
    /// applies the equipped skin.
    /// </summary>
    public void MoveGameElementsToPlace() {
        gameElements.transform.localPosition = new Vector3(gameElements.transform.localPosition.x, -1.4f, gameElements.transform.localPosition.z);
        CurrentPlayableCharacters[0].gameObject.SetActive(true);
        StartGame();
        jumperCustom.SetEquippedSkin();
    }

    protected override void Start()
    {
        // Defers base initialisation by one second through the WaitThenInit coroutine.
        StartCoroutine("WaitThenInit");
    }

    IEnumerator WaitThenInit()
    {
        yield return new WaitForSeconds(1);
        base.Start();
        CurrentPlayableCharacters[0].gameObject.SetActive(false);
    }


    /// <summary>
    /// Puts the run in a waiting state: zero speed, event timer off and speed override on, until
    /// TriggerActiveEvent(int) releases them.
    /// </summary>
    protected override void PrepareStart()
    {
        GameManager.Instance.SetStatus(GameManager.GameStatus.BeforeGameStart);
        Speed = 0f;

        GetNewEventInterval();
        disableEventTimer = true;
        manualSpeedOverride = true;

        hasMysteryBox = false;
        // GAMES_SINCE_BOX_SPAWN counts games since a box was collected. With gamesBeforeNextSpawn
        // 3, a stored 1 blocks boxes and becomes 2, while a stored 3 unblocks and stays until
        // ResetMysteryBoxCounter writes 0. A missing key is seeded at the threshold so the first
        // game can spawn a box.
        if(PlayerPrefs.HasKey("GAMES_SINCE_BOX_SPAWN")) {
            int gamesSinceBoxSpawn = PlayerPrefs.GetInt("GAMES_SINCE_BOX_SPAWN");
            if(gamesSinceBoxSpawn >= mysBoxConfig.gamesBeforeNextSpawn) {
                blockMysteryBox = false;
            } else {
                blockMysteryBox = true;
                gamesSinceBoxSpawn++;
                PlayerPrefs.SetInt("GAMES_SINCE_BOX_SPAWN", gamesSinceBoxSpawn);
            }
        } else {
            PlayerPrefs.SetInt("GAMES_SINCE_BOX_SPAWN", mysBoxConfig.gamesBeforeNextSpawn);
            blockMysteryBox = false;
        }
    }

    public void ResetMysteryBoxCounter() {
        PlayerPrefs.SetInt("GAMES_SINCE_BOX_SPAWN", 0);
    }

    public void ManualStart() {
        base.Start();
    }

    public void StartGame()
    {
        GameManager.Instance.AutoIncrementScore(true);

        InGameWorldVariable mysteryBoxCounter = WorldVariableTracker.GetWorldVariable("MysteryBox");
        mysteryBoxCounter.CurrentIntValue = 0;

        Speed = InitialSpeed;
        GameManager.Instance.SetStatus(GameManager.GameStatus.GameInProgress);
    }

    /// <summary>
    /// Called after the loadout: sets lives according to the heart boost, then starts either the
    /// motorcycle boost or the normal run with event 0.
    /// </summary>
    public void HandleBoosts() {
        loadoutDone = true;
        if(IsHeartBoosted) {
            // The heart boost adds HealthBoostModifier lives on top of DefaultHealth; for example,
            // 3 plus 1 gives 4.
            GameManager.Instance.TotalLives = gameConfig.DefaultHealth + gameConfig.HealthBoostModifier;
            AnalyticsClass.Instance.SendEvent("Items", "Items", "Heart boost used", 1);
        }
        else {
            GameManager.Instance.TotalLives = gameConfig.DefaultHealth;
        }
        GameManager.Instance.SetLives(GameManager.Instance.TotalLives);

        // Motorcycle path: the player is invulnerable, status is SpeedBoosting, speed is
        // MaximumSpeed scaled by SpeedBoostModifier, and the spawner enters its motorcycle state.
        // No event is triggered here, so manualSpeedOverride keeps the value PrepareStart gave it.
        if(IsMotorcycleBoosted) {
            jumperCustom.isInvulnerable = true;
            GameManager.Instance.SetStatus(GameManager.GameStatus.SpeedBoosting);
            Speed = MaximumSpeed * gameConfig.SpeedBoostModifier;
            sectorSpawner.SetFSMState("Motorcycle Sector");
            motorcycleFx.SetActive(true);
            AnalyticsClass.Instance.SendEvent("Items", "Items", "Motorcycle boost used", 1);
        }
        else {
            GameManager.Instance.SetStatus(GameManager.GameStatus.GameInProgress);
            Speed = InitialSpeed;
            // Triggering event 0 also enables the event timer and hands Speed to the ramp in
            // Update.
            TriggerActiveEvent(0);
        }
        
        AnalyticsClass.Instance.StartGameTimer();
        AnalyticsClass.Instance.StartTotalGameTimer();
        AnalyticsClass.Instance.SendEvent("Items", "Items", "Used costume " + InventoryMaintainer.Instance.currentEquipped[0].equipmentId, 1);
    }

    public override void Update()
    {
        _started = DateTime.UtcNow;

        // Distance and running time grow every frame before the status check; that check then
        // zeroes Speed while waiting to start or after game over, so distance stops growing from
        // the next frame.
        DistanceTraveled = DistanceTraveled + Speed * Time.deltaTime;
        RunningTime += Time.deltaTime;
        if (GameManager.Instance.Status == GameManager.GameStatus.BeforeGameStart || GameManager.Instance.Status == GameManager.GameStatus.GameOver)
        {
            Speed = 0f;
            return;
        }

        // The box timer runs only in unblocked games and only past the status check above.
        if(!blockMysteryBox) {
            mysteryBoxTimer += Time.deltaTime;
            if(mysteryBoxTimer >= mysBoxConfig.gameTimeBeforeSpawn) {
                canSpawnMysteryBox = true;
            }
        }

        // Normal ramp: speedTimer advances and Speed follows the curve through EvaluateSpeed, but
        // only in GameInProgress with the override off.
        if(GameManager.Instance.Status == GameManager.GameStatus.GameInProgress && !manualSpeedOverride) {
            speedTimer += Time.deltaTime;
            speedTimer = Mathf.Clamp(speedTimer, 0f, gameConfig.TimeToMaximumSpeed);
            Speed = EvaluateSpeed(SpeedTimerFactor);

        } else if(GameManager.Instance.Status == GameManager.GameStatus.SpeedBoosting && !IsFinishedSpeedBoosting) {
            speedBoostTimer += Time.deltaTime;

            // Status returns to GameInProgress, but on the motorcycle path nothing in this class
            // has cleared manualSpeedOverride, so the ramp branch stays idle. The tween eases
            // Speed to the curve value at SpeedTimerFactorAtEndOfSpeedBoost over
            // SlowDownDurationAtEndOfBoost and sets the ramp to that factor. It then waits
            // InvulDurationAfterSpeedBoost, ends invulnerability and triggers event 0, which
            // releases the override.
            if(IsFinishedSpeedBoosting) {
                GameManager.Instance.SetStatus(GameManager.GameStatus.GameInProgress);
                jumperCustom.DoBlinkAnimation(gameConfig.InvulDurationAfterSpeedBoost + gameConfig.SlowDownDurationAtEndOfBoost);

                DG.Tweening.Sequence sequence = DOTween.Sequence();
                sequence.Append(DOTween.To(() => Speed, x => Speed = x, EvaluateSpeed(gameConfig.SpeedTimerFactorAtEndOfSpeedBoost),
                    gameConfig.SlowDownDurationAtEndOfBoost)).AppendCallback(() =>
                    SpeedTimerFactor = gameConfig.SpeedTimerFactorAtEndOfSpeedBoost)
                    .AppendInterval(gameConfig.InvulDurationAfterSpeedBoost).OnComplete(() =>
                    {
                        jumperCustom.isInvulnerable = false;
                        SpeedTimerFactor = gameConfig.SpeedTimerFactorAtEndOfSpeedBoost;
                        TriggerActiveEvent(0);
                    });
                motorcycleFx.SetActive(false);
            }
        }

        #region CHEAT
        // Releasing the P key kills the first playable character.
        if (Input.GetKeyUp(KeyCode.P)) {
            KillCharacter(CurrentPlayableCharacters[0]);
        }

        #region EVENT STUFF
        // A finished event moves the spawner to its event sector state once. Otherwise, with no
        // active event and the timer enabled, eventTimer counts toward nextEventInterval and then
        // triggers a randomly picked event.
        if(endEvent) {
            sectorSpawner.SetFSMState("Event Sector");
            endEvent = false;
        } else
        if(!hasActiveEvent && !disableEventTimer) {
            eventTimer += Time.deltaTime;
            if(eventTimer >= nextEventInterval) {
                TriggerActiveEvent();
            }
        } 
        #endregion
        #endregion        
    }

    /// <summary>
    /// Maps a ramp fraction to a speed: with InitialSpeed 10, MaximumSpeed 20 and a curve value of
    /// 0.5, the result is 10 + 0.5 × 10 = 15.
    /// </summary>
    private float EvaluateSpeed(float speedFactor) {
        return InitialSpeed + (gameConfig.SpeedCurve.Evaluate(speedFactor) * (MaximumSpeed - InitialSpeed));
    }

    /// <summary>
    /// The index is used for this one trigger and recorded as the last event, then cleared so later
    /// timer triggers pick at random. This call also releases the event timer and speed override
    /// that PrepareStart set, and initialises the GUI.
    /// </summary>
    public void TriggerActiveEvent(int eventIdx)
    {
        specifiedEventIdx = eventIdx;
        lastTriggeredEvent = eventIdx;
        TriggerActiveEvent();
        specifiedEventIdx = -1;

        disableEventTimer = false;
        manualSpeedOverride = false;
        GUIManager.Instance.Initialize();
    }

    /// <summary>
    /// Marks an event active, draws a new interval and resets eventTimer. Random picks exclude the
    /// last event; with a single config the candidate list is empty, so index 0 is chosen again.
    /// The chosen config goes to EventTracker and the spawner enters its transition state.
    /// </summary>
    private void TriggerActiveEvent() {
        hasActiveEvent = true;
        GetNewEventInterval();

        // active event configs
        if(specifiedEventIdx < 0) {
            List<int> possibleEvents = new List<int>();
            for(int i = 0; i < eventConfigs.Length; i++) {
                if(lastTriggeredEvent != i) possibleEvents.Add(i);
            }

            int nextEvent = -1;
            if(possibleEvents.Count < 1) nextEvent = 0;
            else nextEvent = possibleEvents[UnityEngine.Random.Range(0, possibleEvents.Count)];

            lastTriggeredEvent = nextEvent;

            activeConfig = eventConfigs[nextEvent];
        } else {
            activeConfig = eventConfigs[specifiedEventIdx];
        }

        EventTracker.Instance.SetEvent(activeConfig);

        eventTimer = 0;
        sectorSpawner.SetFSMState("Transition Sector");
    }

    public bool HasActiveEvent()
    {
        return hasActiveEvent;
    }

    #region OLD KILL STUFF
    /// <summary>
    /// Enemy deaths cost a life only when GameManager reports no invulnerability; gap deaths go to
    /// AllCharactersAreDead regardless.
    /// </summary>
    public void CharacterDeath(DeathType dType) {
        switch(dType) {
            case DeathType.ENEMY:
                if(!GameManager.Instance.IsPlayerInvulnerable)  EnemyHit();
                break;
            case DeathType.GAP:
                AllCharactersAreDead();
                break;
            default: break;
        }
    }
    
    /// <summary>
    /// Spawns the explosion at the camera's x and y, costs one life and fires OnDamaged, then
    /// branches on the lives left.
    /// </summary>
    public void EnemyHit()
    {
        if (LifeLostExplosion != null)
        {
            GameObject go = Instantiate(LifeLostExplosion);
            go.transform.position = new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y, 0f);
        }
        MMEventManager.TriggerEvent("LifeLost");
        _started = DateTime.UtcNow;
        GameManager.Instance.LoseLives(1);
        if(OnDamaged != null) OnDamaged.Invoke();

        if (GameManager.Instance.CurrentLives <= 0)
        {
            // if current lives 0, game over 
            GUIManager.Instance.SetGameOverScreen(true);
            GameManager.Instance.SetStatus(GameManager.GameStatus.GameOver);
            MMEventManager.TriggerEvent("GameOver");
            MessageDispatcher.SendMessage("CharacterDeath", 0f);
            MasterAudio.StopBus("Heartbeat");
            MasterAudio.StopBus("Slide");

            AnalyticsClass.Instance.StopGameTimer();
            AnalyticsClass.Instance.SendEvent("Gameplay", "Gameplay", "Game length when user died", Mathf.RoundToInt(AnalyticsClass.Instance.gameTimer));
        }
        else
        {
            // Dropping to exactly one life plays a heartbeat sound once.
            if (GameManager.Instance.CurrentLives == 1)
                MasterAudio.PlaySoundAndForget("SFX_Heartbeat", 1f, 1f);

            MessageDispatcher.SendMessage("CharacterHit", 0f);
        }
    }
    #endregion OLD KILLL STUFF

    private void GetNewEventInterval()
    {
        nextEventInterval = UnityEngine.Random.Range(gameConfig.minTimeBetweenEvents, gameConfig.maxTimeBetweenEvents);
    }

    public void DoTransition()
    {
        if(OnTransition != null) OnTransition.Invoke(activeConfig.keyItems);        
    }

    public void ShowKeyItems()
    {
        if (OnShowKeyItems != null) OnShowKeyItems.Invoke(activeConfig.keyItems);
    }

    public void EventFinished()
    {
        endEvent = true;
    }

    /// <summary>
    /// Passes the full current life count to LoseLives, so a gap death reaches the game-over branch
    /// in one step. Unlike EnemyHit, it sends GameOver rather than CharacterDeath and does not
    /// invoke OnDamaged.
    /// </summary>
    protected override void AllCharactersAreDead()
    {
        if (LifeLostExplosion != null)
        {
            GameObject go = Instantiate(LifeLostExplosion);
            go.transform.position = new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y, 0f);
        }

        _started = DateTime.UtcNow;
        GameManager.Instance.LoseLives(GameManager.Instance.CurrentLives);        
        if (GameManager.Instance.CurrentLives <= 0)
        {
            GUIManager.Instance.SetGameOverScreen(true);
            GameManager.Instance.SetStatus(GameManager.GameStatus.GameOver);
            MMEventManager.TriggerEvent("GameOver");
            MessageDispatcher.SendMessage("GameOver", 0f);
            MasterAudio.StopBus("Heartbeat");
            MasterAudio.StopBus("Slide");
            
            AnalyticsClass.Instance.StopGameTimer();
            AnalyticsClass.Instance.SendEvent("Gameplay", "Gameplay", "Game length when user died", Mathf.RoundToInt(AnalyticsClass.Instance.gameTimer));            
        }
    }

    /// <summary>
    /// Replaces the character with a fresh instance and restores DefaultHealth without the heart
    /// boost. It restarts the speed ramp from zero and keeps the player invulnerable until the
    /// InvulTimeOnRevive blink completes.
    /// </summary>
    public void RevivePlayer()
    {
        speedTimer = 0;
        if (CurrentPlayableCharacters.Count != 0)
            KillCharacter(CurrentPlayableCharacters[0]);

        InstantiateCharacters();
        jumperCustom.isInvulnerable = true;
        GUIManager.Instance.SetGameOverScreen(false);
        GameManager.Instance.SetStatus(GameManager.GameStatus.GameInProgress);
        GameManager.Instance.SetTotalLives(gameConfig.DefaultHealth);
        GameManager.Instance.SetLives(gameConfig.DefaultHealth);
        if (CurrentPlayableCharacters[0] is JumperCustom)
            (CurrentPlayableCharacters[0] as JumperCustom).DoBlinkAnimation(gameConfig.InvulTimeOnRevive, () =>
            {
                jumperCustom.isInvulnerable = false;
            });
        jumperCustom.SetEquippedSkin();

    }

    /// <summary>
    /// Records the pickup and asks the spawner to clear the remaining mystery boxes.
    /// </summary>
    public void GetMysteryBox()
    {
        hasMysteryBox = true;
        sectorSpawner.BroadcastClearMysteryBoxes();
    }

    public void LoadSceneAsync(string value)
    {
        sceneLoader.LoadSceneAsync(value);
    }

    public bool CanBuyBoosts() {
        InGameWorldVariable coins = WorldVariableTracker.GetWorldVariable("Coins");
        InGameWorldVariable gems = WorldVariableTracker.GetWorldVariable("Gems");
        Debug.Log(coins + "|" + gems);
        LoadoutHandler loadout = LoadoutHandler.Instance;
        // Falls back to a scene search when the LoadoutHandler singleton is not set.
        if(loadout == null) {
            loadout = FindObjectOfType<LoadoutHandler>();
        }
        
        // Coins plus gems converted at gemToCoinConversion; for example, 100 coins and 5 gems at
        // 50 give 350. The result is true when gems alone reach motorcycleCost or the combined
        // amount reaches heartsCost.
        int currency = coins.CurrentIntValue + (gems.CurrentIntValue * loadout.boostConfig.gemToCoinConversion);
        int gemCount = gems.CurrentIntValue;
        if (gemCount >= loadout.boostConfig.motorcycleCost || currency >= loadout.boostConfig.heartsCost) {
            return true;
        }

        return false;
    }
}

/*
 * Plays runs in the shared test scene frame by frame to check run start, boosts, the speed ramp,
 * events, damage, revive, pause, input and the mystery box. Helpers feed input as a player gives
 * it: Tap presses and releases a key over two frames, Touch raises an EasyTouch start on one
 * screen half, and Land and Blinks step at 60 frames per second while watching the character.
 * Expression-bodied properties reread the scene on every access, which matters once a revive
 * replaces the character. Config values are used by name, so the assertions follow whatever the
 * game config holds.
 */
using System.Linq;
using DarkTonic.CoreGameKit;
using DarkTonic.MasterAudio;
using HedgehogTeam.EasyTouch;
using Lantevia.Games;
using MoreMountains.InfiniteRunnerEngine;
using NodeCanvas.Framework;
using NodeCanvas.StateMachines;
using UnityEngine;
using Xunit;

public class RunFlowTests : SceneTest
{
    /// <summary>
    /// One frame at 60 fps; every manual step uses it.
    /// </summary>
    const float Frame = 1f / 60f;

    GameConfig Config => scene.config;
    GameManager Game => scene.gameManager;
    /// <summary>
    /// Read from the scene on each access, so these follow the new character after a revive.
    /// </summary>
    JumperCustom Jumper => scene.Jumper;
    Animator Anim => scene.Jumper._animators[0];
    /// <summary>
    /// Vertical velocity: positive while rising, negative while falling.
    /// </summary>
    float Rise => scene.Jumper.GetComponent<Rigidbody2D>().velocity.y;
    string SectorState => scene.sectorFSM.ActiveStateName;

    static void Tap(string button)
    {
        // Press and release fall in separate frames, so the input code sees a key down and then a
        // key up.
        Input.Press(button);
        EngineLoop.Step(Frame);
        Input.Release(button);
        EngineLoop.Step(Frame);
    }

    /// <summary>Finger 0 (or another) touches down at x, on nothing (or on a UI element); then a frame.</summary>
    static void Touch(float x, int finger = 0, GameObject ui = null)
    {
        // y is fixed at 500; the tests use x = 100 on the left half, which jumps, and x = 1000 on
        // the right half, which slides.
        EasyTouch.Raise(EasyTouch.Evt.TouchStart, new Gesture { fingerIndex = finger, position = new Vector2(x, 500f), pickedUIElement = ui });
        EngineLoop.Step(Frame);
    }

    void Land()
    {
        // Capped at 600 frames, 10 s, so the loop ends even if the character never lands.
        for (int i = 0; i < 600 && !Jumper.IsGrounded; i++)
        {
            EngineLoop.Step(Frame);
        }
    }

    /// <summary>Runs the seconds; true when the character's renderer was off in some frame.</summary>
    bool Blinks(float seconds)
    {
        bool off = false;
        for (float t = 0f; t < seconds; t += Frame)
        {
            EngineLoop.Step(Frame);
            // Any single frame with the renderer off counts as a blink.
            off |= !Jumper.GetComponent<Renderer>().enabled;
        }
        return off;
    }

    static int Count(string name)
    {
        // Counts objects by name, used for spawned clones such as LandingDust and HitFX.
        return Object.FindObjectsOfType<Transform>().Count(t => t.name == name);
    }

    [Fact]
    public void RunStartHidesTheCharacterUntilTheIntroPlacesIt()
    {
        // Before about 1 s no playable character exists; by 1.1 s it exists but is inactive and
        // the game has not started.
        EngineLoop.Run(0.9f);
        Assert.Empty(scene.level.CurrentPlayableCharacters);

        EngineLoop.Run(0.2f);
        Assert.False(scene.Jumper.gameObject.activeSelf);
        Assert.Equal(GameManager.GameStatus.BeforeGameStart, scene.gameManager.Status);
        Assert.Equal(0f, scene.level.Speed);
        Assert.False(scene.level.blockMysteryBox);

        // MoveGameElementsToPlace activates the character, starts the game at the initial speed
        // and applies the costume skin.
        scene.level.MoveGameElementsToPlace();
        Assert.True(scene.Jumper.gameObject.activeSelf);
        Assert.Equal(GameManager.GameStatus.GameInProgress, scene.gameManager.Status);
        Assert.Equal(scene.config.InitialSpeed, scene.level.Speed);
        Assert.Equal(GameScene.Costume, scene.Jumper.ownSkeleton.Skeleton.Skin.Name);
    }

    [Fact]
    public void BoostsAddLivesAndRideTheMotorcycleUntilTheBoostEnds()
    {
        // One heart adds HealthBoostModifier lives; one motorcycle starts a speed boost at
        // MaximumSpeed × SpeedBoostModifier with invulnerability in the motorcycle sector and no
        // event yet.
        StartPlay(heart: 1, motorcycle: 1);
        Assert.Equal(Config.DefaultHealth + Config.HealthBoostModifier, Game.CurrentLives);
        Assert.Equal(GameManager.GameStatus.SpeedBoosting, Game.Status);
        Assert.Equal(Config.MaximumSpeed * Config.SpeedBoostModifier, scene.level.Speed);
        Assert.True(Game.IsPlayerInvulnerable);
        Assert.Equal("Motorcycle Sector", SectorState);
        Assert.False(scene.level.hasActiveEvent);

        // The speed eases down to the curve at the end-of-boost factor, then the character blinks.
        EngineLoop.Run(Config.SpeedBoostDuration + Config.SlowDownDurationAtEndOfBoost);
        Assert.Equal(GameManager.GameStatus.GameInProgress, Game.Status);
        Assert.Equal((Config.InitialSpeed + Config.MaximumSpeed) / 2f, scene.level.Speed, 1);
        // Blinking lasts InvulDurationAfterSpeedBoost; stopping 0.1 s short of it keeps the check
        // inside the invulnerable window.
        Assert.True(Blinks(Config.InvulDurationAfterSpeedBoost - 0.1f));
        Assert.True(Game.IsPlayerInvulnerable);
        Assert.False(scene.level.hasActiveEvent);

        // 0.2 s later invulnerability is over, the renderer is on, and the first event config is
        // active in its transition sector.
        EngineLoop.Run(0.2f);
        Assert.False(Game.IsPlayerInvulnerable);
        Assert.True(Jumper.GetComponent<Renderer>().enabled);
        Assert.Same(scene.eventConfig, scene.level.activeConfig);
        Assert.Equal("Transition Sector", SectorState);
        // The ramp goes on from the end-of-boost factor, not from the start.
        EngineLoop.Run(1f);
        Assert.InRange(scene.level.Speed, 10.5f, 11.5f);
    }

    [Fact]
    public void SpeedFollowsTheCurveUpToMaximumOnceTheLoadoutIsDone()
    {
        // At half of TimeToMaximumSpeed this curve gives 0.8, so the speed is InitialSpeed + 0.8 ×
        // (MaximumSpeed − InitialSpeed).
        GameScene.Set(Config, "speedCurve", new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(0.5f, 0.8f), new Keyframe(1f, 1f)));
        StartRun();
        EngineLoop.Run(1f);
        // Until the loadout is done the speed stays at InitialSpeed.
        Assert.Equal(Config.InitialSpeed, scene.level.Speed);

        // HandleBoosts with no boosts bought finishes the loadout and starts the ramp.
        scene.level.HandleBoosts();
        EngineLoop.Run(Config.TimeToMaximumSpeed / 2f);
        Assert.Equal(Config.InitialSpeed + 0.8f * (Config.MaximumSpeed - Config.InitialSpeed), scene.level.Speed, 1);
        EngineLoop.Run(Config.TimeToMaximumSpeed);
        Assert.Equal(Config.MaximumSpeed, scene.level.Speed);
        float distance = scene.level.DistanceTraveled;
        EngineLoop.Run(1f);
        // At maximum speed one second adds MaximumSpeed to the distance.
        Assert.Equal(distance + Config.MaximumSpeed, scene.level.DistanceTraveled, 1);
    }

    [Fact]
    public void EventsFinishWhenTheirItemsAreInAndTheNextOneIsAnother()
    {
        // A second event that shares the sector prefabs but needs only the second key item.
        EventConfig flood = ScriptableObject.CreateInstance<EventConfig>();
        flood.name = "Flood";
        flood.transitionSectorPrefab = scene.eventConfig.transitionSectorPrefab;
        flood.eventSectorPrefab = scene.eventConfig.eventSectorPrefab;
        flood.keyItems = new[] { scene.eventConfig.keyItems[1] };
        scene.level.eventConfigs = new[] { scene.eventConfig, flood };
        StartPlay();
        // The first event is the scene's config, whose key items the tracker now expects.
        Assert.Equal(scene.eventConfig.keyItems, scene.tracker.keyItemsToCollect);

        foreach (EventKeyItem item in scene.eventConfig.keyItems)
        {
            scene.tracker.RetrievedItem(item);
        }
        // Collecting every item moves the sector machine to the transition sector, and the next
        // frame to the event sector.
        Assert.Equal("Transition Sector", SectorState);
        EngineLoop.Step(Frame);
        Assert.Equal("Event Sector", SectorState);

        // Once the citizen is rescued the timer runs: a new event within the interval, never the last one.
        scene.level.hasActiveEvent = false;
        // No new event starts before minTimeBetweenEvents.
        EngineLoop.Run(Config.minTimeBetweenEvents - 0.5f);
        Assert.Same(scene.eventConfig, scene.level.activeConfig);
        // By 0.5 s past maxTimeBetweenEvents the flood config is active, with its own items and a
        // transition sector.
        EngineLoop.Run(Config.maxTimeBetweenEvents - Config.minTimeBetweenEvents + 1f);
        Assert.Same(flood, scene.level.activeConfig);
        Assert.True(scene.level.hasActiveEvent);
        Assert.Equal(flood.keyItems, scene.tracker.keyItemsToCollect);
        Assert.Equal("Transition Sector", SectorState);
    }

    [Fact]
    public void EnemiesCostALifeEachUntilGameOver()
    {
        // With two lives the first enemy only hurts; the second ends the game.
        GameScene.Set(Config, "defaultHealth", 2);
        StartPlay();
        Hit(Trigger("Enemy"));
        Assert.Equal(1, Game.CurrentLives);
        Assert.Equal(GameManager.GameStatus.GameInProgress, Game.Status);
        Assert.Contains("Hit", Anim.firedTriggers);
        Assert.Contains(MasterAudio.Played, s => s.Group == "SFX_Heartbeat");
        Assert.False(scene.gui.GameOverScreen.activeSelf);

        Hit(Trigger("Enemy"));
        Assert.Equal(0, Game.CurrentLives);
        Assert.Equal(GameManager.GameStatus.GameOver, Game.Status);
        Assert.True(scene.gui.GameOverScreen.activeSelf);
        Assert.Contains("Death", Anim.firedTriggers);
        // Game over stops the Heartbeat and Slide buses.
        Assert.Equal(new[] { "Heartbeat", "Slide" }, MasterAudio.StoppedBuses);
        // The isDead flag reaches the animator on the next frame.
        EngineLoop.Step(Frame);
        Assert.True(Anim.GetBool("isDead"));
    }

    [Fact]
    public void ReviveChargesGemsAndBringsBackABlinkingCharacter()
    {
        // Revive cost 3 with increment 2: paying 3 of 10 gems leaves 7, and the stored cost rises
        // to 5.
        GameScene.Set(Config, "reviveCost", 3);
        GameScene.Set(Config, "reviveCostIncrement", 2);
        GameScene.Set(Config, "defaultHealth", 1);
        WorldVariableTracker.Declare("ReviveCost", 0);
        SetVar("Gems", 10);
        StartPlay();
        Hit(Trigger("Enemy"));
        JumperCustom dead = Jumper;

        BBParameter<int> increment = new BBParameter<int>();
        // The initializer stores the increment in the blackboard parameter that RevivePlayer then
        // reads.
        new InitializeGameOverManagerFSM { gameConfig = Config, reviveCostWorldVariableName = "ReviveCost", saveReviveCostIncrementAs = increment }.Execute();
        new RevivePlayer { reviveCostIncrement = increment, gemWorldVariableName = "Gems", reviveCostWorldVariableName = "ReviveCost", levelManagerCustom = scene.level }.Execute();
        Assert.Equal(7, Var("Gems"));
        Assert.Equal(5, Var("ReviveCost"));
        // The dead character is destroyed and a new one spawned, so Jumper now reads the new
        // object.
        Assert.True(dead == null);
        Assert.NotNull(Jumper);
        Assert.Equal(GameManager.GameStatus.GameInProgress, Game.Status);
        Assert.Equal(Config.DefaultHealth, Game.CurrentLives);
        Assert.False(scene.gui.GameOverScreen.activeSelf);
        Assert.Equal(GameScene.Costume, Jumper.ownSkeleton.Skeleton.Skin.Name);

        // The revived character blinks and stays invulnerable for InvulTimeOnRevive.
        Assert.True(Blinks(Config.InvulTimeOnRevive - 0.1f));
        Assert.True(Game.IsPlayerInvulnerable);
        EngineLoop.Run(0.2f);
        Assert.False(Game.IsPlayerInvulnerable);
        Assert.True(Jumper.GetComponent<Renderer>().enabled);
    }

    [Fact]
    public void LosingFocusAfterTheLoadoutOpensThePauseMenu()
    {
        FSMOwner pauseFsm = GameScene.Make("InGameSettings").AddComponent<FSMOwner>();
        pauseFsm.gameObject.SetActive(true);
        scene.level.pauseFsmOwner = pauseFsm;
        StartRun();
        // Losing focus before the loadout is done sends no pause event.
        scene.level.SendMessage("OnApplicationFocus", false);
        Assert.Empty(pauseFsm.ReceivedEvents);

        scene.level.HandleBoosts();
        // After HandleBoosts, regaining focus sends nothing and a pause sends
        // ON_TAPPED_INGAMESETTINGS once.
        scene.level.SendMessage("OnApplicationFocus", true);
        scene.level.SendMessage("OnApplicationPause", true);
        Assert.Equal(new[] { "ON_TAPPED_INGAMESETTINGS" }, pauseFsm.ReceivedEvents);

        // Pausing sets the time scale to 0; unpausing restores 1.
        new GameManagerPause().Execute();
        Assert.Equal(GameManager.GameStatus.Paused, Game.Status);
        Assert.Equal(0f, Time.timeScale);
        new GameManagerUnpause().Execute();
        Assert.Equal(GameManager.GameStatus.GameInProgress, Game.Status);
        Assert.Equal(1f, Time.timeScale);

        // After game over, losing focus sends no further event.
        Game.SetStatus(GameManager.GameStatus.GameOver);
        scene.level.SendMessage("OnApplicationFocus", false);
        Assert.Single(pauseFsm.ReceivedEvents);
    }

    [Fact]
    public void KeysAndScreenHalvesJumpSlideDropAndKill()
    {
        StartPlay();
        EngineLoop.Run(0.5f);
        // A key jump leaves one of two jumps; a left-half touch uses the second.
        Tap("Up");
        Assert.True(Rise > 0f);
        Assert.Equal(1, Jumper._numberOfJumpsLeft);
        Touch(100f);
        Assert.Equal(0, Jumper._numberOfJumpsLeft);

        // Down in the air sets the vertical velocity to −9.8 at once.
        Input.Press("Down");
        EngineLoop.Step(Frame);
        Assert.Equal(-9.8f, Rise);
        Input.Release("Down");
        Land();
        // On the ground a right-half touch starts a slide, and lifting that finger ends it.
        Touch(1000f);
        Assert.True(Jumper.IsSliding);
        EasyTouch.Raise(EasyTouch.Evt.TouchUp, new Gesture { fingerIndex = 0, position = new Vector2(100f, 500f) });
        Assert.False(Jumper.IsSliding);

        // P removes the character and ends the game.
        Input.Press(KeyCode.P);
        EngineLoop.Step(Frame);
        Input.Release(KeyCode.P);
        EngineLoop.Step(Frame);
        Assert.Empty(scene.level.CurrentPlayableCharacters);
        Assert.Equal(GameManager.GameStatus.GameOver, Game.Status);
    }

    [Fact]
    public void CharacterStateReachesTheAnimatorEachFrame()
    {
        StartPlay(motorcycle: 1);
        // One frame pushes the motorcycle state to the animator: isOnBike, the OnBike trigger, the
        // bike collider, engine particles and the level speed.
        EngineLoop.Step(Frame);
        Assert.True(Anim.GetBool("isOnBike"));
        Assert.Contains("OnBike", Anim.firedTriggers);
        Assert.True(Jumper.motorcycleCollider.activeSelf);
        Assert.True(Jumper.motorParticle.isPlaying);
        Assert.Equal(scene.level.Speed, Anim.GetFloat("LevelSpeed"));

        // When the boost ends the character is back on foot and grounded.
        EngineLoop.Run(Config.SpeedBoostDuration);
        Assert.False(Anim.GetBool("isOnBike"));
        Assert.Contains("OnFoot", Anim.firedTriggers);
        Assert.False(Jumper.motorcycleCollider.activeSelf);
        Assert.True(Anim.GetBool("Grounded"));

        Tap("Up");
        Assert.True(Anim.GetBool("Jumping"));
        Assert.False(Anim.GetBool("Grounded"));
        EngineLoop.Run(0.5f);
        Assert.True(Anim.GetBool("Falling"));
        int dust = Count("LandingDust(Clone)");
        Land();
        Assert.True(Anim.GetBool("Grounded"));
        EngineLoop.Run(0.1f);
        // Landing spawns one more LandingDust clone within 0.1 s and plays SFX_Land.
        Assert.Equal(dust + 1, Count("LandingDust(Clone)"));
        Assert.Contains(MasterAudio.Played, s => s.Group == "SFX_Land");

        Input.Press("Down");
        // Holding Down for two frames sets Sliding.
        EngineLoop.Step(Frame);
        EngineLoop.Step(Frame);
        Assert.True(Anim.GetBool("Sliding"));
    }

    [Fact]
    public void JumpsAreCountedCooledDownAndRefilledOnLanding()
    {
        StartPlay();
        EngineLoop.Run(0.5f);
        // With a 0.2 s cooldown the second tap right after the first is ignored, leaving one jump.
        Jumper.CooldownBetweenJumps = 0.2f;
        Tap("Up");
        Tap("Up");
        Assert.Equal(1, Jumper._numberOfJumpsLeft);
        EngineLoop.Run(0.2f);
        Tap("Up");
        Assert.Equal(0, Jumper._numberOfJumpsLeft);
        EngineLoop.Run(0.2f);
        float rise = Rise;
        // With no jumps left a tap starts nothing and the rise keeps slowing.
        Tap("Up");
        Assert.Equal(0, Jumper._numberOfJumpsLeft);
        Assert.True(Rise < rise);
        Land();
        // Landing refills both jumps.
        Assert.Equal(2, Jumper._numberOfJumpsLeft);
    }

    [Fact]
    public void SlideLastsItsDurationOrUntilReleasedAndADropHeldDownSlidesOnLanding()
    {
        StartPlay();
        EngineLoop.Run(0.5f);
        Input.Press("Down");
        // Held Down slides for slideDuration with the obstacle collider at half height, then the
        // scale returns to 1 even while Down is held.
        EngineLoop.Run(Jumper.slideDuration - 0.1f);
        Assert.True(Jumper.IsSliding);
        Assert.Equal(0.5f, Jumper.obsColliderPivot.transform.localScale.y);
        EngineLoop.Run(0.2f);
        Assert.False(Jumper.IsSliding);
        Assert.Equal(1f, Jumper.obsColliderPivot.transform.localScale.y);
        Input.Release("Down");
        // A tap of Down ends with the key released, and no slide is left afterwards.
        Tap("Down");
        Assert.False(Jumper.IsSliding);

        Tap("Up");
        // Down held in the air does not slide; landing with it still held starts a slide on the
        // next frame.
        Input.Press("Down");
        EngineLoop.Step(Frame);
        Assert.False(Jumper.IsSliding);
        Land();
        EngineLoop.Step(Frame);
        Assert.True(Jumper.IsSliding);
    }

    [Fact]
    public void NoInputWhenBlockedOrFromUiTouchesAndASecondFinger()
    {
        StartPlay();
        EngineLoop.Run(0.5f);
        GameObject button = new GameObject("SettingsButton");
        // Touches on a UI element, a second finger, disabled control, a pause and game over each
        // leave both jumps and no slide.
        Touch(100f, ui: button);
        Touch(1000f, ui: button);
        Touch(100f, finger: 1);
        scene.input.disableControl = true;
        Tap("Up");
        Touch(100f);
        scene.input.disableControl = false;
        new GameManagerPause().Execute();
        Tap("Up");
        Touch(1000f);
        new GameManagerUnpause().Execute();
        Game.SetStatus(GameManager.GameStatus.GameOver);
        Tap("Up");
        Touch(100f);
        Assert.Equal(2, Jumper._numberOfJumpsLeft);
        Assert.False(Jumper.IsSliding);
    }

    [Fact]
    public void InvulnerableCharacterLosesNoLife()
    {
        StartPlay(motorcycle: 1);
        // During the motorcycle boost a hit costs no life, spawns no HitFX and fires no Hit
        // trigger.
        Hit(Trigger("Enemy"));
        Assert.Equal(Config.DefaultHealth, Game.CurrentLives);
        Assert.Equal(0, Count("HitFX(Clone)"));
        Assert.DoesNotContain("Hit", Anim.firedTriggers);

        // Once boost, slow-down and post-boost invulnerability have all passed, the same hit costs
        // one life.
        EngineLoop.Run(Config.SpeedBoostDuration + Config.SlowDownDurationAtEndOfBoost + Config.InvulDurationAfterSpeedBoost + 0.2f);
        Hit(Trigger("Enemy"));
        Assert.Equal(Config.DefaultHealth - 1, Game.CurrentLives);
        Assert.Equal(1, Count("HitFX(Clone)"));
    }

    [Fact]
    public void MysteryBoxWaitsForEnoughGamesSinceTheLastOne()
    {
        // Each pass rebuilds the scene from a fresh engine loop with the stored games count.
        int games = 1;
        foreach (bool blocked in new[] { true, false })
        {
            EngineLoop.Reset();
            PlayerPrefs.SetInt("GAMES_SINCE_BOX_SPAWN", games);
            GameScene s = GameScene.Build();
            EngineLoop.Run(1.1f);
            s.level.MoveGameElementsToPlace();
            // One game since the last box keeps it blocked and raises the count to 2; with 2 the
            // box may spawn and the count stays 2.
            EngineLoop.Run(s.boxConfig.gameTimeBeforeSpawn + 0.1f);
            Assert.Equal(blocked, s.level.blockMysteryBox);
            Assert.Equal(!blocked, s.level.canSpawnMysteryBox);
            games = PlayerPrefs.GetInt("GAMES_SINCE_BOX_SPAWN");
        }
        Assert.Equal(2, games);
    }

    [Fact]
    public void FallingOutOfTheLevelEndsTheRunWhateverTheLives()
    {
        StartPlay(heart: 1);
        // With the ground gone the character falls out of the level; the extra heart does not save
        // it.
        Object.Destroy(scene.ground);
        EngineLoop.Run(2f);
        Assert.Empty(scene.level.CurrentPlayableCharacters);
        Assert.Equal(0, Game.CurrentLives);
        Assert.Equal(GameManager.GameStatus.GameOver, Game.Status);
        Assert.True(scene.gui.GameOverScreen.activeSelf);
        Assert.Equal(new[] { "Heartbeat", "Slide" }, MasterAudio.StoppedBuses);
        // A fall also sends the game length hit for a death.
        Assert.Contains(scene.analytics.gaObject.Sent, h => h.Label == "Game length when user died");
    }
}

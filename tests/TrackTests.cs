/*
 * Exercises the runner's track pieces inside a SceneTest scene: pooled sectors, key items, mystery
 * boxes, rescue groups, obstacles, trigger tags and sprite shadows. Most tests call Track first,
 * so the key item pool, the VFX pool and the HUD listener exist before StartPlay. They then drive
 * the game through Hit, EngineLoop steps and simulated input. Results are read back through pools,
 * MasterAudio.Played, PlayerPrefs and Var counters. The helpers build inactive trigger parts and
 * fully wired shadows, so each test only adds the pieces its behaviour needs.
 */
using System.Linq;
using DarkTonic.MasterAudio;
using Lantevia.Games;
using MoreMountains.InfiniteRunnerEngine;
using PathologicalGames;
using Spine.Unity;
using UnityEngine;
using UnityEngine.Events;
using Xunit;

public class TrackTests : SceneTest
{
    /// <summary>
    /// Assigned only by Track; tests that skip Track leave it null and never read HUD state.
    /// </summary>
    GameUIManager hud;

    /// <summary>
    /// Looked up by name on every access, so it resolves only after Track has created the
    /// KeyItemSpawner pool.
    /// </summary>
    SpawnPool KeyPool => PoolManager.Pools["KeyItemSpawner"];
    /// <summary>
    /// This is the prefab, not a spawned copy, so parts added to it before spawning are carried
    /// into every sector instantiated from it afterwards.
    /// </summary>
    Sector Transition => scene.eventConfig.transitionSectorPrefab;

    /// <summary>
    /// The group of the most recent sound; Last throws if nothing has played yet.
    /// </summary>
    static string LastSound => MasterAudio.Played.Last().Group;

    static SpawnPool Pool(string name, params GameObject[] prefabs)
    {
        GameObject go = GameScene.Make(name);
        // The prefab list is filled before SetActive(true), so the pool already holds it when it
        // activates.
        go.AddComponent<SpawnPool>().prefabs = prefabs.Select(p => p.transform).ToList();
        go.SetActive(true);
        return go.GetComponent<SpawnPool>();
    }

    // The pools, key item HUD and inspector wiring that GameScene lacks.
    void Track()
    {
        // Registers every configured key item, so KeyPool.Spawn works with a key item's name.
        Pool("KeyItemSpawner", scene.eventConfig.keyItems.Select(k => k.gameObject).ToArray());
        // Created before the VFX pool is built so it can be registered there; the mystery box test
        // identifies the spawned effect by this name.
        scene.level.mysteryBoxFX = GameScene.Make("BoxFX");
        Pool("VFXSpawner", scene.jumperPrefab.itemGetParticle, scene.level.mysteryBoxFX);
        hud = Hud();
        (scene.level.OnTransition = new DispatchEventKeyItemArray()).AddListener(hud.ShowKeyItems);
    }

    static KeyItemLocation Loc(Sector sector)
    {
        // Each call adds another location to the sector, and tests read them back by index in call
        // order.
        KeyItemLocation loc = GameScene.Child<KeyItemLocation>(sector.gameObject, "KeyLoc");
        loc.ownRenderer = loc.gameObject.AddComponent<SpriteRenderer>();
        sector.keyItemLocations.Add(loc.gameObject);
        return loc;
    }

    // An inactive child with a trigger collider.
    static GameObject Part(GameObject parent, string name, string tag = "Untagged")
    {
        // A null parent is allowed; the obstacle test builds a free-standing rock this way.
        GameObject go = GameScene.Make(name, parent);
        go.tag = tag;
        go.AddComponent<BoxCollider2D>().isTrigger = true;
        // Starting inactive lets the tests prove that spawning or OnEnable switched the part on.
        go.SetActive(false);
        return go;
    }

    /// <summary>
    /// GetComponentsInChildren skips inactive objects by default, so only sectors currently in play
    /// are returned and idle pooled copies are not.
    /// </summary>
    Sector[] LiveSectors() => scene.pool.GetWaitingPool().GetComponentsInChildren<Sector>();

    // Cast down from origin onto the ground; scale 1 near to 0.2 at 4 and beyond.
    static SpriteShadow Shadow(GameObject parent, string name, Transform origin)
    {
        SpriteShadow shadow = GameScene.Child<SpriteShadow>(parent, name);
        shadow.ownRenderer = GameScene.Child<SpriteRenderer>(shadow.gameObject, "Sprite");
        // Fields are set by name through GameScene.Set. The mask holds only the ground layer, and
        // the curve maps 0..1 to a scale of 1..0.2.
        foreach (var (field, value) in new (string, object)[] { ("raycastOrigin", origin), ("spriteContainer", shadow.ownRenderer.transform),
            ("layerMask", (LayerMask)(1 << GameScene.GroundLayer)), ("minRange", 0.5f), ("maxRange", 4f), ("raycastDistance", 8f),
            ("scalingCurve", AnimationCurve.Linear(0f, 1f, 1f, 0.2f)) })
        {
            GameScene.Set(shadow, field, value);
        }
        return shadow;
    }

    [Fact]
    public void SpawnedSectorWakesItsPartsAndPlacesAKeyItemAndABox()
    {
        Track();
        Loc(Transition);
        Transition.enemies.Add(Part(Transition.gameObject, "Enemy"));
        Transition.eventTargets.Add(Part(Transition.gameObject, "Target"));
        Transition.mysteryBoxLocations.Add(Part(Transition.gameObject, "Box"));
        // Random.Range(0, 100) never exceeds 99, and a chance equal to the roll still spawns, so
        // the roll itself cannot refuse the box here.
        scene.boxConfig.chanceForSpawn = 99;
        StartPlay();
        // Two seconds is enough for the spawner to put out exactly one sector.
        EngineLoop.Run(2f);

        Sector live = Assert.Single(LiveSectors());
        Assert.StartsWith("TransitionSector-", live.name);
        Assert.Equal(scene.spawner.transform.position, live.transform.position);
        // All three part lists were inactive on the prefab, so spawning the sector is what enabled
        // them.
        Assert.True(live.enemies[0].activeSelf && live.eventTargets[0].activeSelf && live.mysteryBoxLocations[0].activeSelf);
        Transform loc = live.keyItemLocations[0].transform, item = loc.GetComponent<KeyItemLocation>().objectReference.transform;
        Assert.True(KeyPool.IsSpawned(item));
        // The key item is reparented to the sector and placed exactly on its location.
        Assert.Equal((live.transform, loc.position), (item.parent, item.position));
    }

    [Fact]
    public void KeyItemPickupIsShownAndTheLastOneFinishesTheEvent()
    {
        Track();
        Loc(Transition);
        StartPlay();
        // Starts the event; Track's OnTransition listener fills the HUD with one icon per key
        // item.
        Hit(Trigger("Transition"));
        EngineLoop.Run(2f);
        EventKeyItem first = LiveSectors()[0].GetComponentInChildren<EventKeyItem>();

        // The pickup runs through OnTriggerStay2D, not only through OnTriggerEnter2D.
        Hit(first, "OnTriggerStay2D");
        Assert.False(first.gameObject.activeSelf || KeyPool.IsSpawned(first.transform));
        // Two key items are configured, so one is still left to collect after the first pickup.
        EventKeyItem left = Assert.Single(scene.tracker.keyItemsToCollect);
        KeyItem[] icons = hud.keyItemsGroup.GetComponentsInChildren<KeyItem>();
        Assert.Single(icons, i => i.checkMark.enabled);
        Assert.Equal("SFX_ObjectiveComplete", LastSound);
        // The pickup effect is spawned at the collected item's position.
        Assert.Equal(first.transform.position, PoolManager.Pools["VFXSpawner"].transform.GetChild(0).position);

        // A fresh pool copy of the remaining item counts as collecting it.
        Hit(KeyPool.Spawn(left.name));
        Assert.Empty(scene.tracker.keyItemsToCollect);
        Assert.All(icons, i => Assert.True(i.checkMark.enabled));
        // One step lets the sector state machine move to Event Sector after the last pickup.
        EngineLoop.Step(0.02f);
        Assert.Equal("Event Sector", scene.sectorFSM.ActiveStateName);
    }

    [Fact]
    public void RescueAnimatesTheGroupAndAwardsStars()
    {
        Track();
        AchievementsTracker goals = scene.gameManager.gameObject.AddComponent<AchievementsTracker>();
        // The order matters: the expected values are the rescued count, then the star count.
        goals.allGoals = new[] { Goal("citizens"), Goal("stars") };
        EventGroup group = GameScene.Make("Citizen").AddComponent<EventGroup>();
        (group.animators, group.triggerName, group.resetName) = (new[] { group.gameObject.AddComponent<Animator>() }, "rescued", "reset");
        (group.OnPlayerEnter = new UnityEvent()).AddListener(() => MasterAudio.PlaySoundAndForget("Cheer"));
        group.childTrigger = Part(group.gameObject, "Target", "EventTarget");
        group.childTrigger.AddComponent<EventGroupTrigger>().parentEvent = group;
        StartPlay();
        // Activated only after StartPlay, so the group starts up in a running game.
        group.gameObject.SetActive(true);

        Hit(group.childTrigger.transform);
        Assert.Equal(("rescued", "Cheer"), (group.animators[0].firedTriggers.Last(), LastSound));
        // The trigger is switched off and no event remains active afterwards.
        Assert.False(group.childTrigger.activeSelf || scene.level.HasActiveEvent());
        int stars = Var("Coins_Earned");
        // The star award varies from rescue to rescue but always falls between 1 and 3.
        Assert.InRange(stars, 1, 3);
        Assert.Equal((1, stars.ToString()), (Var("Rescued"), hud.starsText.text));
        Assert.Equal(new[] { 1, stars }, goals.allGoals.Select(g => g.currentValue));
    }

    [Fact]
    public void MysteryBoxPickupClearsTheOtherBoxesAndResetsTheGamesCounter()
    {
        Track();
        Sector basic = scene.pool.basicSectorPrefabs[0];
        basic.mysteryBoxLocations.Add(Part(basic.gameObject, "Box0", "MysteryBox"));
        basic.mysteryBoxLocations.Add(Part(basic.gameObject, "Box1", "MysteryBox"));
        scene.boxConfig.chanceForSpawn = 99;
        StartPlay();
        // Forcing Base Sector makes the spawner use the basic prefab that now carries the two
        // boxes.
        scene.sectorFSM.SetState("Base Sector");
        EngineLoop.Run(3.6f);
        GameObject[] boxes = LiveSectors().SelectMany(s => s.mysteryBoxLocations).ToArray();
        GameObject[] shown = boxes.Where(b => b.activeSelf).ToArray();
        // 3.6 seconds yields two live sectors: 2 × 2 = 4 box locations, of which only two are
        // shown.
        Assert.Equal((4, 2), (boxes.Length, shown.Length));

        Hit(shown[0].transform);
        // Picking one box hides every box location in all live sectors, not only the one taken.
        Assert.All(boxes, b => Assert.False(b.activeSelf));
        Transform fx = PoolManager.Pools["VFXSpawner"].transform.GetChild(0);
        // The pickup also resets the persisted GAMES_SINCE_BOX_SPAWN counter to 0.
        Assert.Equal((1, "SFX_MysteryBox", 0, "BoxFX"), (Var("MysteryBox"), LastSound, PlayerPrefs.GetInt("GAMES_SINCE_BOX_SPAWN"), fx.name));
        Assert.Equal(shown[0].transform.position, fx.position);
    }

    [Fact]
    public void ObstacleVariesOnEnableAndIsBashedOnlyByTheMotorcycle()
    {
        CameraShake shake = Camera.main.gameObject.AddComponent<CameraShake>();
        MotorcycleCollider bike = scene.jumperPrefab.motorcycleCollider.GetComponent<MotorcycleCollider>();
        (bike.hitFx, bike.OnBashed) = (GameScene.Make("BashFX"), new UnityEvent());
        GameObject rock = Part(null, "Rock", "Enemy");
        ObstacleBehavior look = rock.AddComponent<ObstacleBehavior>();
        (look.obstacleSprites, look.ownRenderer, look.ownAnimator) = (new[] { new Sprite(), new Sprite() }, rock.AddComponent<SpriteRenderer>(), rock.AddComponent<Animator>());
        ObstacleBoxCollider box = rock.AddComponent<ObstacleBoxCollider>();
        (box.myCollider, box.spineAnimator) = (rock.GetComponent<Collider2D>(), GameScene.Child<SkeletonAnimator>(rock, "Spine"));
        box.spineAnimator.skeletonDataAsset = ScriptableObject.CreateInstance<SkeletonDataAsset>();
        string[] skins = box.spineAnimator.skeletonDataAsset.skinNames = new[] { "red", "blue" };
        box.spineAnimator.gameObject.AddComponent<ObstacleSpineBehavior>().obstacleSpineSkinNames = skins;
        // DisableShadow gets its own shadow, which is cast from the rock itself.
        SpriteShadow shadow = rock.AddComponent<DisableShadow>().shadow = Shadow(rock, "Shadow", rock.transform);
        ObstacleTrigger near = GameScene.Child<ObstacleTrigger>(rock, "Near");
        near.gameObject.AddComponent<CircleCollider2D>();
        (near.animator, near.TagToCompare, near.TriggerAnimName, near.colliderOffSet) = (look.ownAnimator, "Player", "attack", 0.2f);
        // The player starts on the motorcycle, which the bash needs.
        StartPlay(motorcycle: 1);
        rock.SetActive(true);
        EngineLoop.Run(0.1f);
        // OnEnable picks a random sprite and a random Spine skin from the supplied lists.
        Assert.Contains(look.ownRenderer.sprite, look.obstacleSprites);
        Assert.Contains(box.spineAnimator.skeleton.Skin.Name, skins);
        near.SendMessage("OnTriggerEnter2D", Trigger("Player"));
        Assert.Equal((scene.level.Speed * 0.2f, "attack"), (near.GetComponent<CircleCollider2D>().radius, look.ownAnimator.firedTriggers.Last()));

        Vector3 rest = shake.transform.localPosition;
        // Feeding the rock's collider to the motorcycle collider triggers the bash.
        scene.Jumper.motorcycleCollider.SendMessage("OnTriggerEnter2D", box.myCollider);
        Assert.Equal("bashed", look.ownAnimator.firedTriggers.Last());
        Assert.NotEqual(rest, shake.transform.localPosition);
        // A bash spawns a BashFX clone and turns off both the shadow and its renderer.
        Assert.False(GameObject.Find("BashFX(Clone)") == null || shadow.enabled || shadow.ownRenderer.enabled);
        box.SpineFade();
        EngineLoop.Run(0.5f);
        // After half a second the camera shake is back at rest and the faded skeleton's alpha is
        // 0.
        Assert.Equal((rest, 0f), (shake.transform.localPosition, box.spineAnimator.skeleton.a));
        box.SpineReset();
        // The collider is disabled by hand so the test can show that re-enabling the rock turns it
        // back on.
        box.myCollider.enabled = false;
        rock.SetActive(false);
        rock.SetActive(true);
        // Toggling the rock runs OnEnable, which restores alpha, collider and shadow.
        Assert.True(box.spineAnimator.skeleton.a == 1f && box.myCollider.enabled && shadow.enabled && shadow.ownRenderer.enabled);
    }

    [Fact]
    public void ApplauseSoundAndTransitionTagsRaiseTheirEvents()
    {
        Track();
        StartPlay();
        Collider2D applause = Trigger("Applause"), sound = Trigger("Sound");
        (applause.gameObject.AddComponent<ApplauseTrigger>().onTrigger = new UnityEvent()).AddListener(() => MasterAudio.PlaySoundAndForget("Applause"));
        (sound.gameObject.AddComponent<PlaySoundTrigger>().onTrigger = new UnityEvent()).AddListener(() => MasterAudio.PlaySoundAndForget("Siren"));

        Hit(applause);
        Hit(sound);
        Hit(Trigger("Transition"));
        // Each tag raises its own UnityEvent, in the order the triggers were hit.
        Assert.Equal(new[] { "Applause", "Siren" }, MasterAudio.Played.TakeLast(2).Select(p => p.Group));
        // The Transition tag fills the HUD mapping with the configured key items in order.
        Assert.Equal(new[] { "Bucket", "Hose" }, hud.keyItemDisplayMapping.Keys);
    }

    [Fact]
    public void ShadowSitsUnderTheCharacterAndOnlyTheRightOneIsOn()
    {
        GameObject body = scene.jumperPrefab.gameObject;
        ShadowSwitcher switcher = GameScene.Child<ShadowSwitcher>(body, "Shadows");
        switcher.jumper = scene.jumperPrefab;
        SpriteShadow[] shadows = new[] { "Normal", "Bike", "Slide" }.Select(n => Shadow(switcher.gameObject, n, body.transform)).ToArray();
        (switcher.shadowNormal, switcher.shadowBike, switcher.shadowSlide) = (shadows[0], shadows[1], shadows[2]);
        StartPlay();
        EngineLoop.Run(0.5f);
        shadows = scene.Jumper.GetComponentsInChildren<SpriteShadow>();
        // Marks each shadow "1" when it and its renderer are on, "0" when both are off, and "?"
        // when only one is on, so a half-switched shadow fails the check.
        string On() => string.Concat(shadows.Select(s => s.enabled && s.ownRenderer.enabled ? "1" : s.enabled || s.ownRenderer.enabled ? "?" : "0"));
        // Shadows are listed in creation order: normal, bike, slide.
        Assert.Equal("100", On());

        // Holding Down makes the character slide, which selects the slide shadow within one step.
        Input.Press("Down");
        EngineLoop.Step(0.02f);
        Assert.Equal("001", On());
        // Speed boosting stands in for the bike here: after Down is released, the bike shadow is
        // on.
        scene.gameManager.SetStatus(GameManager.GameStatus.SpeedBoosting);
        Input.Release("Down");
        EngineLoop.Run(0.1f);
        Assert.Equal("010", On());
    }

    [Fact]
    public void PoolRebuildsFromResourcesPicksByStateAndFallsBackToTheExactName()
    {
        // Deactivating the pool lets it rebuild from the registered Resources when it is enabled
        // again.
        scene.pool.gameObject.SetActive(false);
        // An empty slot must not stop the rebuild.
        scene.pool.GameObjectsToPool[1] = null;
        foreach (string name in new[] { "Basic", "TransitionSector", "KeyItemsA", "LoadoutA" })
        {
            GameObject prefab = Object.Instantiate(scene.pool.basicSectorPrefabs[0].gameObject);
            prefab.SetActive(false);
            prefab.name = name;
            Resources.Register("Sectors", prefab);
        }
        scene.pool.gameObject.SetActive(true);
        EngineLoop.Step(0.02f);
        string Take(string state, string name)
        {
            scene.sectorFSM.SetState(state);
            GameObject sector = scene.pool.GetPooledGameObject(name);
            // Activating each sector it returns keeps the next call from taking the same object
            // again, which is why the two basic picks differ.
            sector?.SetActive(true);
            return sector?.name;
        }
        // The number in each name is the pooled object's index. Outside the Transition Sector
        // state the requested name is ignored and the current state's sector kind is returned.
        Assert.Equal(new[] { "KeyItemsA-2", "LoadoutA-3", "Basic-0", "Basic-4" },
            new[] { "Key Item Sector", "Loadout Sector", "Motorcycle Sector", "Base Sector" }.Select(state => Take(state, "TransitionSector")));
        // Only in the Transition Sector state is the requested name honoured.
        Assert.Equal("TransitionSector-1", Take("Transition Sector", "TransitionSector"));
        // "Transition" does not match "TransitionSector", so the name must match in full, and null
        // comes back when nothing matches.
        Assert.Null(Take("Event Sector", "Transition"));
    }

    [Fact]
    public void KeyItemComesEveryNthSectorAndTheBoxChanceIsInclusive()
    {
        Track();
        Loc(Transition);
        Transition.mysteryBoxLocations.Add(Part(Transition.gameObject, "Box"));
        // With a count of 3, key items land on sectors 0 and 3 of 5 (true, false, false, true,
        // false).
        scene.config.inbetweenKeySectorCount = 3;
        // The huge gap keeps the spawner from adding sectors, so only the copies made here count.
        scene.spawner.Gap = 1e6f;
        StartPlay();
        bool[] placed = Enumerable.Range(0, 5).Select(_ => Object.Instantiate(Transition).keyItemLocations[0].GetComponent<KeyItemLocation>().objectReference != null).ToArray();
        Assert.Equal(new[] { true, false, false, true, false }, placed);

        // The box check is made with no event active.
        scene.level.hasActiveEvent = false;
        bool Box(int chance)
        {
            scene.boxConfig.chanceForSpawn = chance;
            // Reseeding before each instantiation makes every call draw the same roll.
            Random.InitState(5);
            return Object.Instantiate(Transition).mysteryBoxLocations[0].activeSelf;
        }
        // Just after start, even the maximum chance gives no box; 1.1 seconds of play must pass
        // first.
        Assert.False(Box(99));
        EngineLoop.Run(1.1f);
        Random.InitState(5);
        // Reproduces the roll the box check will draw, so the threshold can be tested on both
        // sides.
        int roll = Random.Range(0, 100);
        Assert.True(Box(roll));
        // A chance equal to the roll spawns a box, while one below it does not, so the comparison
        // is inclusive.
        Assert.False(Box(roll - 1));
    }

    [Fact]
    public void OtherCopiesAreReplacedOrDespawnedAndOnlyPoolItemsAreDespawned()
    {
        Track();
        Loc(Transition);
        Loc(Transition);
        scene.spawner.Gap = 1e6f;
        EngineLoop.Step(0.02f);
        // A sector placed by hand under the waiting pool, holding the two key item locations.
        Sector live = Object.Instantiate(Transition, scene.pool.GetWaitingPool().transform);
        StartPlay();
        Hit(Trigger("Transition"));
        EventKeyItem Spawn(string name) => KeyPool.Spawn(name).GetComponent<EventKeyItem>();
        EventKeyItem hose = scene.eventConfig.keyItems[1], picked = Spawn("Bucket"), copy = Spawn("Bucket");
        copy.transform.position = Vector3.one;
        // Collecting one Bucket despawns the other pooled Bucket and puts a Hose in its place.
        Hit(picked);
        Assert.False(KeyPool.IsSpawned(copy.transform));
        EventKeyItem replaced = KeyPool.GetComponentsInChildren<EventKeyItem>().Single();
        Assert.Equal(("Hose", Vector3.one), (replaced.id, replaced.transform.position));
        EngineLoop.Step(0.02f);
        // A Hose is still to be collected, so the state stays in Transition Sector.
        Assert.Equal("Transition Sector", scene.sectorFSM.ActiveStateName);

        // Hiding the renderer marks this pooled copy as not visible.
        replaced.GetComponent<Renderer>().enabled = false;
        EventKeyItem visible = Spawn("Hose"), foreign = Object.Instantiate(hose);
        KeyItemLocation[] locs = live.GetComponentsInChildren<KeyItemLocation>();
        locs[0].Replace(Spawn("Hose").gameObject);
        locs[1].Replace(Object.Instantiate(hose).gameObject);
        // Collecting a Hose that is not from the pool: the hidden pooled copy is despawned and the
        // pooled copy at the first location is hidden. The visible pooled copy, the non-pool copy
        // at the second location and the hit item stay active.
        Hit(foreign);
        Assert.False(KeyPool.IsSpawned(replaced.transform) || locs[0].objectReference.activeSelf);
        Assert.True(visible.gameObject.activeSelf && locs[1].objectReference.activeSelf && foreign.gameObject.activeSelf);
    }

    [Fact]
    public void ShadowSitsOnTheGroundAndScalesWithTheClampedDistance()
    {
        GameObject body = new GameObject("Body");
        SpriteShadow shadow = Shadow(body, "Shadow", body.transform);
        float ScaleAt(float height)
        {
            // The distance used is height / maxRange, clamped to [minRange, maxRange]: 2 → 0.5 →
            // 0.6, 0.1 clamps to 0.5 → 0.125 → 0.9, and 6 clamps to 4 → 1 → 0.2.
            body.transform.position = new Vector3(2f, height, 0f);
            EngineLoop.Step(0.02f);
            return shadow.ownRenderer.transform.localScale.x;
        }
        Assert.Equal(0.6f, ScaleAt(2f), 3);
        // The sprite is placed where the downward ray meets the ground, directly below the body.
        Assert.Equal(new Vector3(2f, 0f, 0f), shadow.ownRenderer.transform.position);
        Assert.Equal(0.9f, ScaleAt(0.1f), 3);
        Assert.Equal(0.2f, ScaleAt(6f), 3);
        Assert.True(shadow.ownRenderer.enabled);
        // At 9 the ground lies beyond the raycastDistance of 8, so nothing is hit and the renderer
        // is disabled.
        ScaleAt(9f);
        Assert.False(shadow.ownRenderer.enabled);
    }
}

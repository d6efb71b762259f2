using DarkTonic.CoreGameKit;
using PathologicalGames;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty engine and builds the example's game scene; StartRun runs the
/// first second, in which the level instantiates its characters.
/// </summary>
public abstract class SceneTest
{
    protected readonly GameScene scene;

    protected SceneTest()
    {
        EngineLoop.Reset();
        Random.InitState(1);
        scene = GameScene.Build();
    }

    /// <summary>Runs the first second and the intro, so the run is in progress.</summary>
    protected void StartRun()
    {
        EngineLoop.Run(1.1f);
        scene.level.MoveGameElementsToPlace();
    }

    /// <summary>Starts the run, then hands out the boosts bought in the loadout.</summary>
    protected void StartPlay(int heart = 0, int motorcycle = 0)
    {
        StartRun();
        SetVar("HeartBoost", heart);
        SetVar("MotorcycleBoost", motorcycle);
        scene.level.HandleBoosts();
    }

    protected static int Var(string name)
    {
        return WorldVariableTracker.GetWorldVariable(name).CurrentIntValue;
    }

    protected static void SetVar(string name, int value)
    {
        WorldVariableTracker.GetWorldVariable(name).CurrentIntValue = value;
    }

    /// <summary>An active trigger collider with the tag.</summary>
    protected static Collider2D Trigger(string tag)
    {
        GameObject go = new GameObject(tag);
        go.tag = tag;
        BoxCollider2D body = go.AddComponent<BoxCollider2D>();
        body.isTrigger = true;
        return body;
    }

    /// <summary>The other's collider enters (or stays in) the character's obstacle collider.</summary>
    protected void Hit(Component other, string message = "OnTriggerEnter2D")
    {
        scene.Jumper.GetComponentInChildren<ObstacleCollider>().SendMessage(message, other.GetComponent<Collider2D>());
    }

    /// <summary>A 64 by 32 pixel sprite at 32 pixels a unit.</summary>
    protected static Sprite Picture()
    {
        return Sprite.Create(new Texture2D(64, 64), new Rect(0f, 0f, 64f, 32f), new Vector2(0.5f, 0.5f), 32f);
    }

    /// <summary>A goal saved under its name in capitals.</summary>
    protected static Goals Goal(string name, params Goals_Item_AchvKey_Mapping[] mapping)
    {
        return new Goals { name = name, prefsMapping = name.ToUpper(), mapping = mapping };
    }

    /// <summary>The game HUD: key item displays spawned from its pool into the group, and the stars label.</summary>
    protected static GameUIManager Hud()
    {
        GameObject go = GameScene.Make("GameUI");
        GameUIManager ui = go.AddComponent<GameUIManager>();
        ui.gameplayHudName = "GameplayHUD";
        ui.keyItemsGroup = GameScene.Child<GridLayoutGroup>(go, "KeyItems");
        ui.starsText = GameScene.Child<TextMeshProUGUI>(go, "Stars");
        ui.uiSpawner = GameScene.Child<SpawnPool>(go, "UIPool");
        ui.keyItemsDisplay = "KeyItemDisplay";
        GameObject prefab = GameScene.Make(ui.keyItemsDisplay);
        KeyItem k = prefab.AddComponent<KeyItem>();
        k.image = prefab.AddComponent<Image>();
        k.grayer = prefab.AddComponent<_2dxFX_GrayScale>();
        k.grayer.enabled = false;
        k.checkMark = GameScene.Child<Image>(prefab, "Check");
        ui.uiSpawner.prefabs.Add(prefab.transform);
        go.SetActive(true);
        return ui;
    }
}

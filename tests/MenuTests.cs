/*
 * Drives the menu-side components through a shared test scene: the boost loadout and its payment
 * prompts, the entry flow from main menu through the tutorial to the loadout or the HUD, key item
 * icons, the inset dialogue avatar and speech bubble, the splash and intro sequences, the
 * letterbox bars and a capped currency label. Each test builds its component with the static
 * GameScene helpers, wires the serialized fields by hand and activates the object last. It then
 * advances engine time with EngineLoop and checks UI text, shown element names, world variables
 * and PlayerPrefs.
 */
using System.Collections.Generic;
using System.Linq;
using DarkTonic.MasterAudio;
using DoozyUI;
using MoreMountains.InfiniteRunnerEngine;
using Spine.Unity;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static GameScene;

public class MenuTests : SceneTest
{
    /// <summary>
    /// Set by Inset() and compared against the avatar the event updater picks for the inset.
    /// </summary>
    InsetDialogueAvatar avatar;
    /// <summary>
    /// Label the inset manager writes its dialogue into, captured by Inset() so tests can read the
    /// line shown.
    /// </summary>
    TextMeshProUGUI insetText;
    /// <summary>
    /// Counts invocations of the inset's OnInsetHidden event, incremented by the listener Inset()
    /// installs.
    /// </summary>
    int insetsHidden;

    /// <summary>
    /// Names of the UI elements currently shown through UIManager, used for membership checks after
    /// each step.
    /// </summary>
    static HashSet<string> Shown => UIManager.ShownElements;

    /// <summary>The loadout (heart, motorcycle) enabled with these funds.</summary>
    static LoadoutHandler Loadout(int coins, int gems)
    {
        // Funds are stored before the object exists, so the totals checked right after activation
        // match these numbers.
        SIS.DBManager.SetFunds("Coins", coins);
        SIS.DBManager.SetFunds("Gems", gems);
        GameObject go = Make("Loadout");
        LoadoutHandler l = go.AddComponent<LoadoutHandler>();
        l.coinText = Child<TextMeshProUGUI>(go, "Coins");
        l.gemText = Child<TextMeshProUGUI>(go, "Gems");
        l.boostConfig = ScriptableObject.CreateInstance<BoostConfig>();
        // Index 0 is the heart boost, paid in coins, and index 1 the motorcycle boost, paid in
        // gems, as the cost labels of 100 and 10 in the tests show.
        l.boostsGroup = new SelectionGroup[2];
        for (int i = 0; i < 2; i++)
        {
            // Each group gets one check-mark object, whose activeSelf Mark reads as the visible
            // selection state.
            l.boostsGroup[i] = new SelectionGroup { selectedObjects = new[] { Make("Check", go) }, boostCostText = Child<TextMeshProUGUI>(go, "Cost") };
            // A placeholder text, so the tests can tell that the handler wrote the real cost into
            // the label.
            l.boostsGroup[i].boostCostText.text = "replace";
        }
        // Activation comes last, so every field is wired when the handler fills its totals and
        // cost labels.
        go.SetActive(true);
        return l;
    }

    static void Totals(LoadoutHandler l, string coins, string gems)
    {
        Assert.Equal(coins, l.coinText.text);
        Assert.Equal(gems, l.gemText.text);
    }

    /// <summary>
    /// Pairs the group's selected flag with whether its check mark is active; the tests expect both
    /// to move together.
    /// </summary>
    static (bool, bool) Mark(LoadoutHandler l, int i) => (l.boostsGroup[i].isSelected, l.boostsGroup[i].selectedObjects[0].activeSelf);

    [Fact]
    public void LoadoutPaysForBoostsAndCommitsThem()
    {
        // 150 coins and 12 gems cover both boosts: 150 − 100 = 50 coins and 12 − 10 = 2 gems.
        LoadoutHandler l = Loadout(150, 12);
        Totals(l, "150", "12");
        Assert.Equal("100", l.boostsGroup[0].boostCostText.text);
        Assert.Equal("10", l.boostsGroup[1].boostCostText.text);

        l.SelectBoost(0);
        l.SelectBoost(1);
        Totals(l, "50", "2");
        Assert.Equal(((true, true), (true, true)), (Mark(l, 0), Mark(l, 1)));
        // Selecting a selected boost toggles it off and refunds its 10 gems, back to 12, while the
        // heart stays paid.
        l.SelectBoost(1);
        Totals(l, "50", "12");
        Assert.Equal((false, false), Mark(l, 1));

        // CommitPurchases writes the pending funds and the boost counts into the world variables:
        // 50 coins, 12 gems, one heart, no motorcycle.
        l.CommitPurchases();
        Assert.Equal(new[] { 50, 12, 1, 0 }, new[] { "Coins", "Gems", "HeartBoost", "MotorcycleBoost" }.Select(Var));
        // With 12 gems the motorcycle is still affordable; at 9 gems and 54 coins neither the
        // 10-gem nor the 100-coin boost is, so CanBuyBoosts turns false.
        Assert.True(scene.level.CanBuyBoosts());
        SetVar("Gems", 9);
        SetVar("Coins", 54);
        Assert.False(scene.level.CanBuyBoosts());
    }

    [Fact]
    public void GemConversionRoundsUpRefundsExactlyAndCancelUnselects()
    {
        LoadoutHandler l = Loadout(30, 5);
        // At 50 coins per gem, the 70 coins missing for the 100-coin heart need 1.4 gems, which
        // the prompt rounds up to 2.
        l.boostConfig.gemToCoinConversion = 50;
        l.SelectBoost(0);
        UINotification prompt = UIManager.Notifications[0];
        Assert.Equal("Not enough coins! Use 2 gem(s) to purchase?", prompt.message.GetComponent<TextMeshProUGUI>().text);
        // Nothing is charged while the prompt waits for an answer.
        Totals(l, "30", "5");

        prompt.Press("OK");
        // OK spends the 2 gems (5 → 3) and keeps the 30 coins; deselecting then refunds exactly
        // those 2 gems.
        Totals(l, "30", "3");
        Assert.Equal((true, true), Mark(l, 0));
        l.SelectBoost(0);
        Totals(l, "30", "5");

        // The second attempt marks the boost at once, before the prompt is answered, and CANCEL
        // reverts the mark with no charge.
        l.SelectBoost(0);
        Assert.Equal((true, true), Mark(l, 0));
        UIManager.Notifications[1].Press("CANCEL");
        Assert.Equal((false, false), Mark(l, 0));
        Totals(l, "30", "5");
    }

    [Fact]
    public void ShortFundsRevertTheToggleAndShowingAgainDropsSelectionsButKeepsCosts()
    {
        // 10 coins and 1 gem afford neither boost, so each attempt raises an InsufficientFundsSolo
        // notification and the toggle is undone.
        LoadoutHandler l = Loadout(10, 1);
        l.SelectBoost(0);
        l.SelectBoost(1);
        Assert.Equal(2, UIManager.Notifications.Count(n => n.gameObject.name == "InsufficientFundsSolo"));
        Assert.Equal(((false, false), (false, false)), (Mark(l, 0), Mark(l, 1)));
        Totals(l, "10", "1");

        // Lowering the heart cost on the config lets 10 coins pay for it: 10 − 7 = 3.
        l.boostConfig.heartsCost = 7;
        l.SelectBoost(0);
        Totals(l, "3", "1");
        // Disabling and re-enabling the handler drops the pending selection and restores the funds
        // to 10 and 1, while the cost label still reads 100 although the config now says 7.
        l.gameObject.SetActive(false);
        l.gameObject.SetActive(true);
        Assert.Equal("100", l.boostsGroup[0].boostCostText.text);
        Totals(l, "10", "1");
        Assert.Equal((false, false), Mark(l, 0));
        // The dropped selection commits nothing: coins stay 10 and no heart boost is stored.
        l.CommitPurchases();
        Assert.Equal(new[] { 10, 0 }, new[] { "Coins", "HeartBoost" }.Select(Var));
    }

    static TutorialScript Tutorial()
    {
        GameObject go = Make("Tutorial");
        TutorialScript t = go.AddComponent<TutorialScript>();
        t.steps = ScriptableObject.CreateInstance<TutorialSteps>();
        // Two steps, only the second with a screenshot, so advancing shows the holder's sprite
        // being replaced.
        t.steps.steps = new[] { new TutorialStep { stepText = "Jump" }, new TutorialStep { stepText = "Slide", stepScreenshot = Picture() } };
        t.screenshotHolder = Child<Image>(go, "Screenshot");
        t.stepText = Child<TextMeshProUGUI>(go, "Text");
        // Element group the tutorial shows after its last step.
        t.nextUIElemGroup = "LoadoutPopup";
        go.SetActive(true);
        return t;
    }

    [Fact]
    public void EntryFlowShowsMenuTutorialThenLoadoutOrPlay()
    {
        Loadout(0, 0);
        GameUIManager ui = Hud();
        // The main menu appears after 0.45 s but by 0.55 s of engine time.
        EngineLoop.Run(0.45f);
        Assert.DoesNotContain("MainMenu", Shown);
        EngineLoop.Run(0.1f);
        Assert.Contains("MainMenu", Shown);

        StartRun();
        // With the tutorial flag unset, CheckTutorial shows the Tutorial element instead of going
        // on.
        ui.CheckTutorial();
        Assert.Contains("Tutorial", Shown);
        TutorialScript t = Tutorial();
        Assert.Equal("Jump", t.stepText.text);
        t.NextStep();
        Assert.Equal("Slide", t.stepText.text);
        Assert.Same(t.steps.steps[1].stepScreenshot, t.screenshotHolder.sprite);
        // With 100 coins a boost is affordable, so finishing the tutorial opens LoadoutPopup next
        // to the main menu and stores the shown flag as 1.
        SetVar("Coins", 100);
        t.NextStep();
        Assert.Equal(new[] { "LoadoutPopup", "MainMenu" }, Shown.OrderBy(n => n));
        Assert.Equal(1, PlayerPrefs.GetInt(ProbinsyanoConstants.HAS_SHOWN_TUTORIAL));

        // Now the flag is set and coins and gems are both zero, so CheckTutorial skips the
        // tutorial and the loadout, shows the gameplay HUD and marks the loadout done.
        SetVar("Coins", 0);
        ui.CheckTutorial();
        Assert.Contains("GameplayHUD", Shown);
        Assert.True(scene.level.loadoutDone);
    }

    [Fact]
    public void TutorialClosedOutsideAGameSetsNoFlag()
    {
        // Engine time passes the menu delay before the tutorial is shown by hand, with no run
        // started.
        EngineLoop.Run(1.1f);
        UIManager.ShowUiElement("Tutorial");
        // Closing outside a game hides everything and leaves both the flag and the game status
        // untouched.
        Tutorial().CloseTutorial();
        Assert.False(PlayerPrefs.HasKey(ProbinsyanoConstants.HAS_SHOWN_TUTORIAL));
        Assert.Empty(Shown);
        Assert.Equal(GameManager.GameStatus.BeforeGameStart, scene.gameManager.Status);
    }

    [Fact]
    public void KeyItemHudShowsMarksAndClearsItems()
    {
        GameUIManager ui = Hud();
        EventKeyItem[] items = scene.eventConfig.keyItems;
        items[0].icon = Picture();
        // Both configured key items get an icon; the first carries a picture so the test can check
        // it reaches the icon's image.
        ui.ShowKeyItems(items);
        KeyItem[] shown = ui.keyItemsGroup.GetComponentsInChildren<KeyItem>();
        Assert.Equal(2, shown.Length);
        Assert.Same(items[0].icon, shown[0].image.sprite);
        // Fresh items are grayed with no check mark.
        Assert.All(shown, k => Assert.Equal((true, false), (k.grayer.enabled, k.checkMark.enabled)));

        // Removing by name flips only that item to ungrayed with a check mark; the other stays
        // grayed.
        ui.RemoveKeyItem("Hose");
        Assert.Equal((false, true), (shown[1].grayer.enabled, shown[1].checkMark.enabled));
        Assert.True(shown[0].grayer.enabled);

        // Clearing despawns the icons through the UI spawner, so none remain under the group.
        ui.ClearKeyItems();
        Assert.Empty(ui.keyItemsGroup.GetComponentsInChildren<KeyItem>());
        Assert.False(ui.uiSpawner.IsSpawned(shown[0].transform));
    }

    /// <summary>
    /// Each line gets its own sound group, VO_ plus its text, so a played group identifies which
    /// line was voiced.
    /// </summary>
    static DialogueAvatarData Line(string text) => new DialogueAvatarData
    {
        dialogue = text,
        VO_soundGroup = "VO_" + text,
        skeletonDataAsset = ScriptableObject.CreateInstance<SkeletonDataAsset>(),
        animController = new RuntimeAnimatorController()
    };

    InsetUIManager Inset()
    {
        avatar = ScriptableObject.CreateInstance<InsetDialogueAvatar>();
        avatar.dialogues = new List<DialogueAvatarData> { Line("Hi"), Line("Run") };
        // The default line is what the avatar returns for an index outside its list.
        Set(avatar, "defaultDAD", Line("Default"));
        GameObject go = Make("Inset");
        InsetUIManager inset = go.AddComponent<InsetUIManager>();
        Set(inset, "sfxTrigger", go.AddComponent<SFXTriggerBasic>());
        Set(inset, "text", insetText = Child<TextMeshProUGUI>(go, "Text"));
        Set(inset, "animator", go.AddComponent<Animator>());
        Set(inset, "skeletonAnimator", Child<SkeletonAnimator>(go, "Avatar"));
        // The hidden event counts into insetsHidden so the timed hide can be measured.
        UnityEvent hidden = new UnityEvent();
        hidden.AddListener(() => insetsHidden++);
        Set(inset, "OnInsetHidden", hidden);
        // The updater chooses avatarToUse from the active event config; it knows one config and
        // one avatar, and the test expects that config to map to this avatar.
        InsetEventAvatarUpdater updater = go.AddComponent<InsetEventAvatarUpdater>();
        Set(updater, "eventConfigs", new List<EventConfig> { scene.eventConfig });
        Set(updater, "insetAvatars", new List<InsetDialogueAvatar> { avatar });
        go.SetActive(true);
        return inset;
    }

    [Fact]
    public void InsetDialogueShowsTheEventsAvatarAndHides()
    {
        InsetUIManager inset = Inset();
        SpeechBubbleUIManager bubble = Make("Bubble").AddComponent<SpeechBubbleUIManager>();
        Set(bubble, "eventConfigs", new List<EventConfig> { scene.eventConfig });
        Set(bubble, "eventMessages", new List<string> { "Fire!" });
        Set(bubble, "text", Child<TextMeshProUGUI>(bubble.gameObject, "Text"));
        InsetDataLoader loader = Make("Loader").AddComponent<InsetDataLoader>();
        Set(loader, "gameConfig", scene.config);
        loader.gameObject.SetActive(true);
        bubble.gameObject.SetActive(true);
        // One step lets the loader read the inset and speech bubble durations from the game
        // config.
        EngineLoop.Step(0.1f);
        Assert.Equal((1.5f, 0.5f), (loader.insetDuration, loader.speechBubbleDuration));

        // With no active event config the updater finds no avatar.
        scene.level.activeConfig = null;
        inset.GetComponent<InsetEventAvatarUpdater>().UpdateAvatarToUse();
        Assert.Null(inset.avatarToUse);
        scene.level.activeConfig = scene.eventConfig;
        inset.GetComponent<InsetEventAvatarUpdater>().UpdateAvatarToUse();
        // Notifying the bubble that the inset appeared shows the message paired with the active
        // event config, here the only one.
        bubble.OnUIInsetShown();
        Assert.Same(avatar, inset.avatarToUse);
        Assert.Equal("Fire!", bubble.GetComponentInChildren<TextMeshProUGUI>().text);

        // Index 1 selects the second line, so text, animator controller, skeleton asset and VO
        // group must all come from the Run entry.
        inset.ShowInsetWithDialogue(1);
        Animator animator = inset.GetComponent<Animator>();
        SkeletonAnimator skeleton = inset.GetComponentInChildren<SkeletonAnimator>();
        Assert.Equal("Run", insetText.text);
        Assert.Same(avatar.dialogues[1].animController, animator.runtimeAnimatorController);
        Assert.True(animator.GetTrigger("Reset"));
        Assert.Same(avatar.dialogues[1].skeletonDataAsset, skeleton.skeletonDataAsset);
        Assert.NotNull(skeleton.skeleton);
        Assert.Contains("UI_Inset", Shown);
        // The Trigger message reaches the SFX trigger, which plays the selected line's VO group.
        inset.gameObject.SendMessage("Trigger");
        Assert.Equal("VO_Run", MasterAudio.Played[0].Group);

        // Timed hide: nothing at 1.9 s, then one OnInsetHidden call and UI_Inset gone by 2.1 s.
        inset.ShowInsetForNSeconds(2f);
        EngineLoop.Run(1.9f);
        Assert.Equal(0, insetsHidden);
        EngineLoop.Run(0.2f);
        Assert.Equal(1, insetsHidden);
        Assert.DoesNotContain("UI_Inset", Shown);
    }

    [Fact]
    public void InsetGivesTheDefaultOutOfRangeAndTheFirstLineThenRandomOnes()
    {
        InsetUIManager inset = Inset();
        inset.avatarToUse = avatar;
        Assert.Equal("Default", avatar.GetDialogueIndex(-1).dialogue);
        // Index 2 is past the two lines, so the default line is shown.
        inset.ShowInsetWithDialogue(2);
        Assert.Equal("Default", insetText.text);

        HashSet<string> seen = new HashSet<string>();
        // The first random pick is always the first line; the ten after it are random and must
        // cover both lines.
        inset.ShowInsetRandomDialogue();
        Assert.Equal("Hi", insetText.text);
        for (int i = 0; i < 10; i++)
        {
            inset.ShowInsetRandomDialogue();
            seen.Add(insetText.text);
        }
        Assert.Equal(2, seen.Count);
        // Random picks leave the list order unchanged.
        Assert.Equal("Hi", avatar.dialogues[0].dialogue);
    }

    [Fact]
    public void SplashFadesEachSpriteThenLoadsTheNextScene()
    {
        GameObject go = Make("Splash");
        SplashManager splash = go.AddComponent<SplashManager>();
        SpriteRenderer r = splash.ownRenderer = go.AddComponent<SpriteRenderer>();
        // The renderer starts on the first sprite; the second follows once the first has faded
        // out.
        splash.splashSprites = new[] { r.sprite = Picture(), Picture() };
        (splash.timeInterval, splash.lerpDuration, splash.nextScene) = (1f, 0.5f, "Game");
        go.SetActive(true);
        // With a 0.5 s fade, 0.25 s in gives an alpha of about 0.5, checked to one decimal.
        EngineLoop.Run(0.25f);
        Assert.Equal(0.5f, r.color.a, 1);
        EngineLoop.Run(0.3f);
        Assert.Equal((SplashManager.SplashState.SHOWN, 1f), (splash.currentState, r.color.a));
        // Fully shown at 0.55 s and held for the 1 s interval, so hiding has begun by 1.65 s.
        EngineLoop.Run(1.1f);
        Assert.Equal(SplashManager.SplashState.HIDING, splash.currentState);
        EngineLoop.Run(0.5f);
        // After the 0.5 s fade-out the second sprite starts showing.
        Assert.Equal((SplashManager.SplashState.SHOWING, splash.splashSprites[1]), (splash.currentState, r.sprite));
        EngineLoop.Run(2f);
        // Past the last sprite the next scene loads and the splash object is destroyed; Unity's
        // overloaded == makes a destroyed object compare equal to null.
        Assert.Equal("Game", SceneManager.GetActiveScene().name);
        Assert.True(go == null);
    }

    [Fact]
    public void IntroPlaysAndItsAnimationEventsStartTheRun()
    {
        GameObject go = Make("Intro");
        IntroElementBehavior intro = go.AddComponent<IntroElementBehavior>();
        intro.ownAnimator = go.AddComponent<Animator>();
        intro.subAnimator = Child<Animator>(go, "Sub");
        intro.cardoAnimator = Child<Animator>(go, "Cardo");
        intro.bestScore = scene.bestScoreText.gameObject;
        intro.lmc = scene.level;
        go.SetActive(true);
        // The linker under the game manager is what starts the intro animation.
        GameSceneLinker linker = Child<GameSceneLinker>(scene.gameManager.gameObject, "Linker");
        EngineLoop.Run(1.1f);

        linker.StartIntroAnimation();
        Assert.True(intro.ownAnimator.GetTrigger("Play"));
        Assert.Equal(-0.971f, intro.subAnimator.transform.localPosition.y);
        // Each SendMessage call below invokes an animation event handler by name, in the order the
        // test expects the clip to fire them.
        go.SendMessage("OnShowSpeedLines");
        // Speed lines mute five audio buses until OnSpeedLinesFaded unmutes them.
        Assert.Equal(5, MasterAudio.MutedBuses.Count);
        // Moving the elements into place is what starts the game.
        go.SendMessage("MoveGameElementsToPlace");
        Assert.Equal(GameManager.GameStatus.GameInProgress, scene.gameManager.Status);
        go.SendMessage("HideBestScore");
        Assert.Equal(-1000f, scene.bestScoreText.transform.localPosition.x);
        go.SendMessage("StartCardoRun");
        Assert.True(intro.cardoAnimator.GetTrigger("Run"));
        go.SendMessage("OnSpeedLinesFaded");
        Assert.Empty(MasterAudio.MutedBuses);
        go.SendMessage("IntroAnimationDone");
        Assert.False(go.activeSelf);
    }

    /// <summary>Bars out at ±100, in at ±60; a label capped at 999.</summary>
    static (LetterboxHandler, CurrencyCapper) BarsAndCap()
    {
        GameObject go = Make("Letterbox");
        LetterboxHandler bars = go.AddComponent<LetterboxHandler>();
        // Positions are local y values; SetBarVisibility interpolates each bar between its out and
        // in position.
        bars.topBar = Make("Top", go);
        bars.bottomBar = Make("Bottom", go);
        (bars.topBarOutPosition, bars.topBarInPosition, bars.bottomBarOutPosition, bars.bottomBarInPosition) = (100f, 60f, -100f, -60f);
        CurrencyCapper cap = Child<TextMeshProUGUI>(go, "Coins").gameObject.AddComponent<CurrencyCapper>();
        // maxValue is set by name; labels above 999 become 999+.
        Set(cap, "maxValue", 999);
        go.SetActive(true);
        return (bars, cap);
    }

    static (float, float) Bars(LetterboxHandler bars) => (bars.topBar.transform.localPosition.y, bars.bottomBar.transform.localPosition.y);

    [Fact]
    public void BarsLabelCapAndPanelsShowAndHide()
    {
        (LetterboxHandler bars, CurrencyCapper cap) = BarsAndCap();
        Assert.Equal((100f, -100f), Bars(bars));
        // A visibility of 0.25 moves each bar a quarter of the way in: 100 + 0.25 × (60 − 100) =
        // 90 and −100 + 0.25 × 40 = −90.
        LetterboxHandler.Instance.SetBarVisibility(0.25f);
        Assert.Equal((90f, -90f), Bars(bars));
        cap.UpdateText("1000");
        Assert.Equal("999+", cap.GetComponent<TextMeshProUGUI>().text);

        ShopUtil shop = Make("Shop").AddComponent<ShopUtil>();
        shop.transform.localPosition = Vector3.one;
        // Show brings the shop panel to the local origin.
        shop.Show();
        Assert.Equal(Vector3.zero, shop.transform.localPosition);

        // The score goal reads SCORE from PlayerPrefs, which the test panel then shows as 1200.
        PlayerPrefs.SetInt("SCORE", 1200);
        AchievementsTracker goals = Make("Achievements").AddComponent<AchievementsTracker>();
        goals.allGoals = new[] { Goal("score"), Goal("costumes") };
        goals.gameObject.SetActive(true);
        GameObject go = Make("TestPanel");
        PlayServicesTestUI panel = go.AddComponent<PlayServicesTestUI>();
        panel.scoreText = Child<TextMeshProUGUI>(go, "Score");
        panel.costumesText = Child<TextMeshProUGUI>(go, "Costumes");
        // The panel shows the two goals' values and moves to the origin; Hide moves it down to y =
        // −1129.
        panel.Show();
        Assert.Equal(("1200", "1", Vector3.zero), (panel.scoreText.text, panel.costumesText.text, go.transform.localPosition));
        panel.Hide();
        Assert.Equal(-1129f, go.transform.localPosition.y);
    }

    [Fact]
    public void LabelCapsOnlyAboveTheMaximum()
    {
        (_, CurrencyCapper cap) = BarsAndCap();
        // Exactly the maximum is left as it is; only values above it get the plus suffix.
        cap.UpdateText("999");
        Assert.Equal("999", cap.GetComponent<TextMeshProUGUI>().text);
    }
}

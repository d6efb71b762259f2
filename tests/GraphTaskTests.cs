/*
 * Tests graph tasks and scene components: each builds its pieces on inactive objects, sets their
 * serialized fields by name, activates them, then drives them by calling task methods directly or
 * by advancing the engine loop with EngineLoop.Step and EngineLoop.Run. Every UnityEvent a test
 * wires in appends to one shared log, so the order of callbacks is checked with a single
 * Assert.Equal. Messaging goes through MessageDispatcher, where a zero-delay send reaches every
 * listener of the type before the send returns. Timing tests set Time.timeScale to 0 to show that
 * unscaled waits and countdowns still move on.
 */
using System.Collections.Generic;
using DarkTonic.CoreGameKit;
using DarkTonic.MasterAudio;
using DoozyUI;
using Lantevia.Games;
using NodeCanvas.Tasks.CoreGameKit;
using Spine;
using Spine.Unity;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

/// <summary>Graph tasks run as a graph runs them (Execute; the loop ticks them); components built as a scene would.</summary>
public class GraphTaskTests : SceneTest
{
    /// <summary>
    /// xUnit makes a new instance of the class for each test, so each test starts with an empty
    /// log.
    /// </summary>
    readonly List<string> log = new List<string>();

    /// <summary>An inspector event that logs the entry.</summary>
    UnityEvent Logs(string entry)
    {
        var e = new UnityEvent();
        // The listener captures the entry, so the log records the invocation order of all events
        // made here.
        e.AddListener(() => log.Add(entry));
        return e;
    }

    static StringContainer Str(string value)
    {
        var s = ScriptableObject.CreateInstance<StringContainer>();
        // The value is set by field name because the dispatch components read their message type
        // from such a container.
        GameScene.Set(s, "value", value);
        return s;
    }

    /// <summary>An int listener of the message type that logs "int value".</summary>
    DispatchListenerInt IntListener(string type)
    {
        var ints = new UnityEvents.I();
        // Each int received is logged as "int N", which lets tests count deliveries and see the
        // payload, including a default 0.
        ints.AddListener(v => log.Add("int " + v));
        return Add<DispatchListenerInt>("messageType", Str(type), "OnReceivedMessage", ints);
    }

    /// <summary>Adds a component to an inactive object, sets its fields, then activates it.</summary>
    static T Add<T>(params object[] fields) where T : Component
    {
        GameObject go = GameScene.Make(typeof(T).Name);
        T c = go.AddComponent<T>();
        // Fields come as name and value pairs, so the argument count must be even; field i names
        // the member and field i + 1 holds its value.
        for (int i = 0; i < fields.Length; i += 2)
        {
            GameScene.Set(c, (string)fields[i], fields[i + 1]);
        }
        // Activation comes last so that anything the component does on enabling already sees the
        // assigned fields.
        go.SetActive(true);
        return c;
    }

    [Fact]
    public void MessagesGoFromFirersAndSendersToListeners()
    {
        Add<EventListener>("eventName", "PING", "OnReceivedMessage", Logs("heard"));
        IntListener("SCORE");
        var flag = new EventSubscriber<bool> { eventName = "FLAG", param = new() };
        var items = new EventSubscriber<EventKeyItem[]> { eventName = "ITEMS", param = new() };
        flag.Enable();
        items.Enable();

        // Both PING sends reach the one EventListener, which is why "heard" appears twice below.
        Add<MessageFirer>("messageContent", "PING").FireMessage();
        Add<DispatchSender>("messageType", Str("PING")).Send();
        Add<DispatchSenderInt>("messageType", Str("SCORE")).Send(5);
        Add<DispatchSenderBool>("messageType", Str("FLAG")).Send(true);
        var keyItems = new[] { GameScene.Make("Bucket").AddComponent<EventKeyItem>() };
        Add<DispatchSenderEventKeyItemArray>("messageType", Str("ITEMS")).Send(keyItems);

        // The bool and array messages go only to the subscribers, so the log holds just the two
        // pings and the SCORE payload.
        Assert.Equal(new[] { "heard", "heard", "int 5" }, log);
        Assert.True(flag.Check() && flag.param.value);
        Assert.True(items.Check());
        // Same, not Equal: the array the subscriber saves is expected to be the very instance that
        // was sent.
        Assert.Same(keyItems, items.param.value);
    }

    [Fact]
    public void ListenersHearOnlyWhileEnabledAndTheIntListenerNeedsAnInt()
    {
        var listener = Add<EventListener>("eventName", "PING", "OnReceivedMessage", Logs("heard"));
        var intListener = IntListener("SCORE");
        var ping = Add<DispatchSender>("messageType", Str("PING"));
        var score = Add<DispatchSenderInt>("messageType", Str("SCORE"));

        // A disabled component and a component on an inactive object are both expected to hear
        // nothing.
        listener.enabled = false;
        intListener.gameObject.SetActive(false);
        ping.Send();
        score.Send(1);
        Assert.Empty(log);

        intListener.gameObject.SetActive(true);
        // With the int listener back on, a send that carries no int is expected to throw
        // NullReferenceException rather than be ignored.
        Assert.Throws<System.NullReferenceException>(() => ping.Send("SCORE"));
    }

    [Fact]
    public void FocusGoesToOneItemAtATime()
    {
        var items = new List<OnFocusToggle>();
        foreach (string n in new[] { "A", "B", "C" })
        {
            items.Add(Add<OnFocusToggle>("onFocus", Logs(n + "+"), "onUnfocus", Logs(n + "-")));
        }
        EngineLoop.Step(0.02f);
        items.ForEach(i => i.Focus());
        // Trace: A logs A+; focusing B logs B+ before A-; focusing C logs C+ before B-. The new
        // item's onFocus runs before the previous item's onUnfocus.
        Assert.Equal(new[] { "A+", "B+", "A-", "C+", "B-" }, log);
        items[2].Focus();
        // Focusing the item that already has focus, even twice, logs nothing more.
        items[2].Focus();
        Assert.Equal(new[] { "A+", "B+", "A-", "C+", "B-" }, log);
    }

    [Fact]
    public void MessageTasksSendTheirFormsAndSubscribersYield()
    {
        var plain = new EventSubscriber { eventName = "GO" };
        var number = new EventSubscriber<int> { eventName = "NUM", param = 0 };
        var list = new EventSubscriberList<string> { eventName = "LIST", listToSave = new() };
        plain.Enable();
        number.Enable();
        list.Enable();
        IntListener("TO");
        var sent = new List<string> { "a" };
        var targets = new List<GameObject> { new GameObject("A"), new GameObject("B") };

        Assert.True(new EventDispatcher { eventName = "GO" }.Execute());
        Assert.True(new EventDispatcher<int> { eventName = "NUM", param = 4 }.Execute());
        Assert.True(new EventDispatcherList<string> { eventName = "LIST", listToSend = sent }.Execute());
        // One IntListener hears both sends to the two targets, since MessageDispatcher delivers to
        // every listener of the type whatever the recipient; this gives "int 2" twice.
        new EventDispatcherInList { eventName = "TO", param = 2, listToSendTo = targets }.Execute();
        new EventDispatcherToObject { eventName = "TO", param = 3, objectToSendTo = targets[0] }.Execute();
        // Without withParameters the listener logs the default 0; with it, the 3 arrives, as the
        // expected log shows.
        new EventDispatcherToObject { eventName = "TO", param = 3, objectToSendTo = targets[0], withParameters = true }.Execute();

        Assert.True(plain.Check());
        Assert.True(number.Check());
        Assert.Equal(4, number.param.value);
        Assert.True(list.Check());
        // The list is saved by reference, not copied.
        Assert.Same(sent, list.listToSave.value);
        Assert.Equal(new[] { "int 2", "int 2", "int 0", "int 3" }, log);
    }

    [Fact]
    public void ASubscriberYieldsOnceOnItsOwnMessageWhileEnabledAndSavesThePayload()
    {
        var subscriber = new EventSubscriber<int> { eventName = "NUM", param = 0 };
        var send = new EventDispatcher<int> { eventName = "NUM", param = 8 };
        // This send comes before Enable, so the subscriber must not see it later.
        send.Execute();
        subscriber.Enable();
        Assert.False(subscriber.Check());
        new EventDispatcher<int> { eventName = "OTHER", param = 9 }.Execute();
        // A message of another type does not trigger the subscriber.
        Assert.False(subscriber.Check());

        send.Execute();
        Assert.True(subscriber.Check());
        Assert.Equal(8, subscriber.param.value);
        // Check yields once per message; a second Check with nothing new is false.
        Assert.False(subscriber.Check());

        subscriber.Disable();
        send.param = 5;
        send.Execute();
        // After Disable the saved payload stays at 8 even though 5 was sent.
        Assert.Equal(8, subscriber.param.value);
    }

    [Fact]
    public void WorldVariableTasksReadAndAdd()
    {
        SetVar("Coins", 3);
        SetVar("Coins_Earned", 4);
        // The result variable is declared before the task writes to it.
        WorldVariableTracker.Declare("Total", 0);
        var read = new GetWorldInteger { variableName = "Total", saveAs = 0 };

        // The sum 3 + 4 is written to Total, and GetWorldInteger then reads that 7 into saveAs.
        new AddWorldVariableToWorldVariable { var1 = "Coins", var2 = "Coins_Earned", resultVar = "Total" }.Execute();
        Assert.True(read.Execute());

        Assert.Equal(7, Var("Total"));
        Assert.Equal(7, read.saveAs.value);
    }

    [Fact]
    public void UiTasksShowAndHideElementsAndNotifications()
    {
        new ShowUIElement { elementName = "Shop", instantAction = false }.Execute();
        new ShowUIElement { elementName = "Menu", instantAction = true }.Execute();
        new HideUIElement { elementName = "Shop", instantAction = false }.Execute();
        // Shop is shown and then hidden, and Menu stays, whatever instantAction was set to.
        Assert.Equal(new[] { "Menu" }, UIManager.ShownElements);

        GameObject prefab = GameScene.Make("Popup");
        var show = new ShowUINotificationAction { prefab = prefab, lifetime = 2f, addToNotificationQueue = false, saveTo = new() };
        var visible = new IsUINotificationVisible { uiNotification = new() };
        Assert.True(show.Execute());
        // The checker watches the notification that the show action saved.
        visible.uiNotification = show.saveTo;
        visible.Enable();
        Assert.True(visible.Check());
        Add<DoozyNotificationCaller>("prefab", prefab, "lifetime", 1f).Show();
        // The action and the caller each add one notification, so two are counted.
        Assert.Equal(2, UIManager.Notifications.Count);

        // 2.1 seconds passes the 2-second lifetime, so the watched notification stops being
        // visible and no UINotification object is left.
        EngineLoop.Run(2.1f);
        Assert.False(visible.Check());
        Assert.Null(Object.FindObjectOfType<UINotification>());
    }

    [Fact]
    public void CountdownShowsItsDigitsInUnscaledTimeAndHidesOnStop()
    {
        // With scaled time frozen, only unscaled time can advance the countdown.
        Time.timeScale = 0f;
        var countdown = new ShowNotificationCountdown { name = "Countdown", time = 3f };
        countdown.Execute();
        TextMeshProUGUI text = UIManager.Notifications[0].message.GetComponent<TextMeshProUGUI>();
        var digits = new List<string>();
        for (int i = 0; i < 3; i++)
        {
            // Readings are taken in the middle of each second, at 0.5, 1.5 and 2.5 seconds, giving
            // 3, 2 and 1.
            EngineLoop.Run(0.5f);
            digits.Add(text.text);
            EngineLoop.Run(0.5f);
        }
        Assert.Equal(new[] { "3", "2", "1" }, digits);
        // At 3.1 seconds the countdown has finished and its container is hidden.
        EngineLoop.Run(0.1f);
        Assert.True(countdown.Result);
        Assert.False(UIManager.Notifications[0].notificationContainer.isVisible);
    }

    [Fact]
    public void FlowTasksWaitInUnscaledTimeAndQuit()
    {
        Time.timeScale = 0f;
        var wait = new WaitUnscaledTime { waitTime = 1f };
        // Execute returns null while the wait still runs.
        Assert.Null(wait.Execute());
        EngineLoop.Run(0.9f);
        Assert.True(wait.IsRunning);
        // 0.9 plus 0.2 seconds of unscaled time passes the 1-second wait.
        EngineLoop.Run(0.2f);
        Assert.True(wait.Result);

        Assert.True(new ApplicationQuit().Execute());
        Assert.True(Application.IsQuitting);
    }

    [Fact]
    public void AudioTasksPlayAndMuteAndSoundHooksForwardTheirEvents()
    {
        new PlaySound { soundName = "Coin", volume = 0.5f, pitch = 1f, delaySoundTime = 0.2f }.Execute();
        new MuteBus { busName = "SFX" }.Execute();
        // Steps is muted and then unmuted, so only SFX stays in the muted list.
        new MuteBus { busName = "Steps" }.Execute();
        new UnMuteBus { busName = "Steps" }.Execute();
        // The handler is reached by SendMessage with the name "footstep" and forwards it to its
        // OnSpineEvent.
        Add<SpineFootStepEventHandler>("OnSpineEvent", Logs("step")).SendMessage("footstep");

        Assert.Equal(new PlayedSound("Coin", 0.5f, 1f, 0.2f), MasterAudio.Played[0]);
        Assert.Equal(new[] { "SFX" }, MasterAudio.MutedBuses);
        Assert.Equal(new[] { "step" }, log);
    }

    [Fact]
    public void UnmutingKeepsABusMutedWhileTheSavedMixerIsMuted()
    {
        var unmute = new UnMuteBus { busName = "Music" };
        MasterAudio.MuteBus("Music");
        PersistentAudioSettings.MixerMuted = true;
        // While the saved mixer setting is muted, unmuting the bus is expected to leave it muted.
        unmute.Execute();
        Assert.Contains("Music", MasterAudio.MutedBuses);

        PersistentAudioSettings.MixerMuted = false;
        unmute.Execute();
        Assert.Empty(MasterAudio.MutedBuses);
    }

    /// <summary>A Selectable whose ButtonTapEvent logs "tap".</summary>
    Selectable TapButton()
    {
        GameObject go = GameScene.Make("Button");
        Selectable selectable = go.AddComponent<Selectable>();
        // The tap relay sits on the same object as the Selectable that receives the click.
        GameScene.Set(go.AddComponent<ButtonTapEvent>(), "onButtonTap", Logs("tap"));
        go.SetActive(true);
        return selectable;
    }

    [Fact]
    public void RelaysRaiseTheirEventsOnTapsAndEnabling()
    {
        TapButton().SendMessage("OnPointerClick", new PointerEventData(null));
        GameObject go = GameScene.Make("Relays");
        GameScene.Set(go.AddComponent<OnEnableEvent>(), "onEnableEvent", Logs("enabled"));
        GameScene.Set(go.AddComponent<OnDisableEvent>(), "onDisableEvent", Logs("disabled"));
        OnEnableAction action = go.AddComponent<OnEnableAction>();
        action.Enable = Logs("enable action");
        action.Disable = Logs("disable action");
        // Activating and then deactivating the object runs both relays in each direction, in the
        // order the components were added.
        go.SetActive(true);
        go.SetActive(false);

        Assert.Equal(new[] { "tap", "enabled", "enable action", "disabled", "disable action" }, log);
    }

    [Fact]
    public void TapsAreIgnoredWhileTheButtonIsNotInteractable()
    {
        Selectable button = TapButton();
        button.interactable = false;
        // A click on a non-interactable Selectable must not reach the tap relay.
        button.SendMessage("OnPointerClick", new PointerEventData(null));
        Assert.Empty(log);
    }

    /// <summary>A transparent full-screen flash.</summary>
    static ScreenHitVfx Flash(out Image image)
    {
        image = GameScene.Make("Flash").AddComponent<Image>();
        // Alpha starts at 0, so the flash is invisible until played.
        image.color = new Color(1f, 1f, 1f, 0f);
        return Add<ScreenHitVfx>("image", image);
    }

    /// <summary>Paper particles in the game scene, replayed every 1 to 2 seconds.</summary>
    static PaperVFXManager Paper()
    {
        GameObject go = GameScene.Make("Paper");
        PaperVFXManager paper = go.AddComponent<PaperVFXManager>();
        paper.myParticleSystem = go.AddComponent<ParticleSystem>();
        // The replay delay is drawn between min and max seconds.
        paper.min = 1f;
        paper.max = 2f;
        go.SetActive(true);
        return paper;
    }

    [Fact]
    public void EffectsPlayFlashAndSortAtTheLevelsPace()
    {
        var particles = GameScene.Make("Dust").AddComponent<ParticleSystem>();
        var manager = Add<ParticleManager>();
        manager.PlayParticle(particles);
        Assert.True(particles.isPlaying);
        manager.StopParticle(particles);
        Assert.False(particles.isPlaying);

        GameObject front = GameScene.Make("Model");
        SpriteRenderer renderer = front.AddComponent<SpriteRenderer>();
        Push3DToFront push = front.AddComponent<Push3DToFront>();
        (push.layerToPushTo, push.sortingLayerOrder) = ("UI", 5);
        front.SetActive(true);
        Assert.Equal(("UI", 5), (renderer.sortingLayerName, renderer.sortingOrder));

        Flash(out Image image).PlayHit();
        EngineLoop.Run(0.1f);
        // After 0.1 seconds the flash is fully opaque; by 0.25 seconds it has faded back to 0.
        Assert.Equal(1f, image.color.a, 2);
        EngineLoop.Run(0.15f);
        Assert.Equal(0f, image.color.a, 2);

        PaperVFXManager paper = Paper();
        StartRun();
        EngineLoop.Step(0.02f);
        Assert.True(paper.myParticleSystem.isPlaying);
        // Playback speed follows the level: its Speed divided by 7.5.
        Assert.Equal(scene.level.Speed / 7.5f, paper.myParticleSystem.playbackSpeed);
        paper.StopParticleSystem();
        // 2.1 seconds covers the longest replay delay of 2 seconds, so the stopped particles are
        // playing again.
        EngineLoop.Run(2.1f);
        Assert.True(paper.myParticleSystem.isPlaying);
        paper.gameObject.SetActive(false);
        // Stopping while inactive must not keep the system stopped once the object is active
        // again.
        paper.StopParticleSystem();
        paper.gameObject.SetActive(true);
        EngineLoop.Step(0.02f);
        Assert.True(paper.myParticleSystem.isPlaying);
    }

    [Fact]
    public void ParticlesKeepASpeedFloorAndTheFlashReplaysFromTheStart()
    {
        PaperVFXManager paper = Paper();
        EngineLoop.Run(1.1f);
        // With no run started, the speed is expected to stay at a floor of 1 / 7.5.
        Assert.Equal(1f / 7.5f, paper.myParticleSystem.playbackSpeed);
        Assert.False(paper.myParticleSystem.isPlaying);

        ScreenHitVfx flash = Flash(out Image image);
        flash.PlayHit();
        EngineLoop.Run(0.3f);
        flash.PlayHit();
        EngineLoop.Run(0.15f);
        // A hit played in mid-fade leaves alpha between 0.1 and 0.9 after a further 0.15 seconds.
        Assert.InRange(image.color.a, 0.1f, 0.9f);
        flash.PlayHit();
        // Playing the hit again resets alpha to 0 at once, and after 0.1 seconds it is back at 1.
        Assert.Equal(0f, image.color.a);
        EngineLoop.Run(0.1f);
        Assert.Equal(1f, image.color.a, 2);
    }

    /// <summary>Its default skin shows a hat and a glove; the "blue" skin has its own hat.</summary>
    static Skeleton Puppet()
    {
        var data = ScriptableObject.CreateInstance<SkeletonDataAsset>();
        // Slot indices follow this order: 0 is head and 1 is hand, matching the AddAttachment
        // calls below.
        data.slotNames = new[] { "head", "hand" };
        data.skinNames = new[] { "default", "blue" };
        Skeleton skeleton = Add<SkeletonAnimator>("skeletonDataAsset", data).Skeleton;
        skeleton.Data.DefaultSkin.AddAttachment(0, "hat", new RegionAttachment("hat"));
        skeleton.Data.DefaultSkin.AddAttachment(1, "glove", new RegionAttachment("glove") { Width = 3f, Height = 1f });
        skeleton.Data.FindSkin("blue").AddAttachment(0, "hat", new RegionAttachment("blue hat"));
        skeleton.SetAttachment("head", "hat");
        skeleton.SetAttachment("hand", "glove");
        return skeleton;
    }

    [Fact]
    public void SpineAttachmentsTakeSpritesSwapRegionsAndSkins()
    {
        Skeleton skeleton = Puppet();
        Attachment oldHat = skeleton.Slots[0].Attachment;
        Sprite hat = Picture(), glove = Picture();

        SpineUtilities.UpdateSpineObject(skeleton, hat, "head", "hat", new Vector2(2f, 2f), 90f);
        var newHat = (RegionAttachment)skeleton.Slots[0].Attachment;
        Assert.Equal((hat, 2f, 90f, 2f), (newHat.Region.sprite, newHat.ScaleX, newHat.Rotation, newHat.Width));
        // The slot gets a new attachment; the skin still holds the original hat, so the skin data
        // is not changed.
        Assert.Same(oldHat, skeleton.Data.DefaultSkin.GetAttachment(0, "hat"));

        SpineUtilities.UpdateSpineDeformObject(skeleton, glove, "hand", "glove");
        var newGlove = (RegionAttachment)skeleton.Slots[1].Attachment;
        // The deform update keeps the glove's 3 by 1 size while taking the new sprite.
        Assert.Equal((glove, 3f, 1f), (newGlove.Region.sprite, newGlove.Width, newGlove.Height));

        SpineUtilities.UpdateSkin(skeleton, "blue");
        // Switching to the blue skin puts its own hat into the head slot.
        Assert.Equal("blue hat", skeleton.Slots[0].Attachment.Name);
    }

    [Fact]
    public void ANullSpriteEmptiesTheSlotAndKeepsTheSkin()
    {
        Skeleton skeleton = Puppet();
        SpineUtilities.UpdateSkin(skeleton, "blue");
        SpineUtilities.UpdateSpineObject(skeleton, null, "head", "hat", Vector2.one, 0f);
        SpineUtilities.UpdateSpineDeformObject(skeleton, null, "hand", "glove");
        // A null sprite empties both slots, and the skin chosen before is kept.
        Assert.Null(skeleton.Slots[0].Attachment);
        Assert.Null(skeleton.Slots[1].Attachment);
        Assert.Equal("blue", skeleton.Skin.Name);
    }
}

// The library's jobs 18 to 24 (src/Common and the Tapjoy scripts), then the rules they rest on.
using System;
using System.Collections.Generic;
using Common.Behaviours;
using Common.BehaviourTrees;
using Common.Managers;
using Common.Managers.LocalNotifications;
using Common.Model;
using Common.Waterfall;
using TapjoyUnity;
using TapjoyUnity.Internal;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test builds its objects from scratch in a fresh engine. The only state shared between tests
/// is the static init log, which each manager test clears before use.
/// </summary>
public class LibraryTests
{
    /// <summary>
    /// A scripted child node. Each Update counts the call and copies `next` into `status`, so a
    /// test can change the answer between ticks and read how often the parent reached this child.
    /// </summary>
    class Leaf : Node
    {
        public Status next;
        public int updates;

        public Leaf(Status next)
        {
            this.next = next;
        }

        public override void Update()
        {
            updates++;
            status = next;
        }
    }

    /// <summary>
    /// Records the order of manager `Init` calls across the whole class. Tests that read it clear
    /// it first, because it is static and outlives a test.
    /// </summary>
    static readonly List<string> inits = new List<string>();

    class Audio : Manager
    {
        public override void Init() { inits.Add("Audio"); }
        /// <summary>
        /// Audio declares Saves as a dependency, so Saves must be initialised before Audio even
        /// when Audio is added to the container first.
        /// </summary>
        public override Type[] GetDependencies() { return new[] { typeof(Saves) }; }
    }

    class Saves : Manager
    {
        public override void Init() { inits.Add("Saves"); }
    }

    /// <summary>
    /// A waterfall step that answers rewarded requests from `answer` and writes its name into a
    /// shared `tried` list. When several steps share one list, the list shows the order in which
    /// the waterfall reached them.
    /// </summary>
    class Step : IAdWaterfallStep
    {
        public string name;
        public bool? answer;
        public List<string> tried;

        public void ShowInterstitialAd(string adTag, OnShowAdFailed onShowAdFailed) { }
        public void ShowBanner(string adTag, OnShowAdFailed onShowAdFailed) { }
        public void HideBanner() { }

        // null fails, so the waterfall goes on.
        public void ShowRewardedAd(string adTag, OnShowRewardedAdCompleted onCompleted, OnShowAdFailed onShowAdFailed)
        {
            tried.Add(name);
            if (answer == null) onShowAdFailed();
            else onCompleted(answer.Value);
        }
    }

    // A fresh engine with the managers' container; its Start runs in the next frame.
    static GameObject Container()
    {
        Play.Fresh();
        GameObject go = new GameObject("Managers");
        go.AddComponent<ManagersContainer>();
        return go;
    }

    /// <summary>
    /// Builds Settings from the module's own description plus key/value pairs, then hands them to
    /// the module and signals a download. Pairs are read two at a time, so an odd count indexes
    /// past the array. With no pairs, every value stays at its default.
    /// </summary>
    static Settings Model(ModelModule module, params string[] keysAndValues)
    {
        ModelDescription description = new ModelDescription();
        module.FillModelDescription(description);
        Dictionary<string, string> values = new Dictionary<string, string>();
        for (int i = 0; i < keysAndValues.Length; i += 2) values[keysAndValues[i]] = keysAndValues[i + 1];
        Settings settings = new Settings(description, values);
        module.AssignSettings(settings);
        module.OnModelDownloaded();
        return settings;
    }

    [Fact]
    public void Sequence_StopsAtTheFirstChildThatDoesNotSucceed()
    {
        // With success, running, success, the sequence stops at the second child and reports
        // RUNNING, so the third child is never updated.
        Leaf first = new Leaf(Status.SUCCESS), second = new Leaf(Status.RUNNING), third = new Leaf(Status.SUCCESS);
        SequenceNode sequence = new SequenceNode(first, second, third);
        sequence.Update();
        Assert.Equal(Status.RUNNING, sequence.status);
        Assert.Equal(0, third.updates);
        second.next = Status.SUCCESS;
        // Once the second child succeeds, all three do and the third is updated once. An empty
        // sequence counts as SUCCESS.
        sequence.Update();
        Assert.Equal(Status.SUCCESS, sequence.status);
        Assert.Equal(1, third.updates);
        SequenceNode empty = new SequenceNode();
        empty.Update();
        Assert.Equal(Status.SUCCESS, empty.status);
    }

    [Fact]
    public void Selector_StopsAtTheFirstChildThatDoesNotFail()
    {
        // The third child is added with `Add` after construction, so it goes after the first two.
        // Failure then success gives SUCCESS without touching the third child.
        Leaf first = new Leaf(Status.FAILURE), second = new Leaf(Status.SUCCESS), third = new Leaf(Status.RUNNING);
        SelectorNode selector = new SelectorNode(first, second);
        selector.Add(third);
        selector.Update();
        Assert.Equal(Status.SUCCESS, selector.status);
        Assert.Equal(0, third.updates);
        second.next = Status.FAILURE;
        // With the second child now failing, the selector reaches the third, which is running, so
        // RUNNING results. An empty selector reports FAILURE.
        selector.Update();
        Assert.Equal(Status.RUNNING, selector.status);
        SelectorNode empty = new SelectorNode();
        empty.Update();
        Assert.Equal(Status.FAILURE, empty.status);
    }

    [Fact]
    public void Parallel_UpdatesEveryChild_AndRunsUntilOneStops()
    {
        Leaf first = new Leaf(Status.RUNNING), second = new Leaf(Status.RUNNING);
        // Both children run, so the parallel node keeps RUNNING. When the first child stops, even
        // by failing, the node reports SUCCESS, and the second child has still been updated on
        // both ticks.
        ParallelNode parallel = new ParallelNode(first, second);
        parallel.Update();
        Assert.Equal(Status.RUNNING, parallel.status);
        first.next = Status.FAILURE;
        parallel.Update();
        Assert.Equal(Status.SUCCESS, parallel.status);
        Assert.Equal(2, second.updates);
    }

    [Fact]
    public void Loop_MovesOnWhenAChildStopsRunningAndWraps()
    {
        Leaf first = new Leaf(Status.RUNNING), second = new Leaf(Status.SUCCESS);
        // While the first child runs, the loop stays on it: two ticks give two updates. The first
        // child fails on tick 3 (update 3), so the second child runs on tick 4 and succeeds. The
        // loop then wraps to the first child on tick 5 (update 4), giving 4 and 1 updates, and the
        // loop still reports RUNNING.
        LoopNode loop = new LoopNode(first, second);
        loop.Update();
        loop.Update();
        Assert.Equal(2, first.updates);
        first.next = Status.FAILURE;
        loop.Update();
        loop.Update();
        loop.Update();
        Assert.Equal(new[] { 4, 1 }, new[] { first.updates, second.updates });
        Assert.Equal(Status.RUNNING, loop.status);
    }

    [Fact]
    public void Managers_AreFoundInTheContainer_AndInitOnceEachDependenciesFirst()
    {
        inits.Clear();
        GameObject container = Container();
        container.AddComponent<Audio>();
        container.AddComponent<Saves>();
        // `Get` finds a manager as soon as its component exists, before any frame. Asking for a
        // type that was never added throws.
        Assert.Same(container.GetComponent<Audio>(), Manager.Get<Audio>());
        Assert.Throws<UndefinedManagerException>(() => Manager.Get<TapjoyManager>());
        // After two frames Saves has initialised before Audio, and each has done so only once,
        // though Audio was added first.
        EngineHost.Step();
        EngineHost.Step();
        Assert.Equal(new[] { "Saves", "Audio" }, inits);
    }

    [Fact]
    public void Init_ThrowsForADependencyThatIsNotInTheContainer()
    {
        inits.Clear();
        // Audio is added without its Saves dependency. One frame logs exactly one error, and no
        // Init runs at all, not even Audio's.
        Container().AddComponent<Audio>();
        EngineHost.Step();
        Assert.Equal(1, EngineHost.Errors);
        Assert.Empty(inits);
    }

    [Fact]
    public void SettingsModules_ReadTheirDefaultsUnlessDownloaded()
    {
        MultiplayerModule multiplayer = new MultiplayerModule();
        Model(multiplayer);
        // The defaults are: the button hidden, level 0 skippable, and an empty URL. Downloaded
        // values replace them; with a minimum of 3, level 2 is not skippable but level 3 is, and
        // the failure count reads back as 5.
        Assert.False(multiplayer.ShowMultiplayerButton());
        Model(multiplayer, "show.multiplayer", "1");
        Assert.True(multiplayer.ShowMultiplayerButton());

        LevelSkippingConfigModule levels = new LevelSkippingConfigModule();
        Model(levels);
        Assert.True(levels.IsLevelSkippable(0));
        Model(levels, "levelskipping.minlevels", "3", "rewardedad.minfailures", "5");
        Assert.False(levels.IsLevelSkippable(2));
        Assert.True(levels.IsLevelSkippable(3));
        Assert.Equal(5, levels.GetFailuresCountToSeeRewardedAd());

        IOSAppURLModule url = new IOSAppURLModule();
        Model(url);
        Assert.Equal("", url.GetiOSAppURL());
        Model(url, "ios.app.url", "https://example.com/app");
        Assert.Equal("https://example.com/app", url.GetiOSAppURL());
    }

    [Fact]
    public void Settings_FallBackToTheDefaultForAnIntThatDoesNotParse()
    {
        // "yes" does not parse as an int, so GetInt returns the key's default, 0.
        Settings settings = Model(new MultiplayerModule(), "show.multiplayer", "yes");
        Assert.Equal(0, settings.GetInt("show.multiplayer"));
    }

    [Fact]
    public void Waterfall_OrdersFromTheSettingsRegisterTheSteps_AndARewardedAdReportsTheOutcome()
    {
        GameObject container = Container();
        container.AddComponent<HeyzapManagerV2>();
        container.AddComponent<TapjoyManager>();
        // The managers must have run a frame before the waterfall settings arrive.
        EngineHost.Step();
        // Each `waterfall.<type>.<step>` key gives that step an order for that ad type. The
        // underscore in `tapjoy_with_floor` appears as `tapjoy-with-floor` in the step id, and the
        // admob entry registers no step here. Afterwards only the manager whose steps remain in
        // use stays enabled.
        Model(new AdWaterfallOrdersModule(), "waterfall.rewarded.heyzap", "1", "waterfall.rewarded.tapjoy_with_floor", "0",
            "waterfall.interstitial.heyzap", "0", "waterfall.banner.heyzap", "2", "waterfall.rewarded.admob", "3");
        List<string> steps = new List<string>();
        foreach (AdWaterfallStepInfo step in AdWaterfall.get.Steps) steps.Add(step.stepId + " " + step.type + " " + step.order);
        Assert.Equal(new[] { "heyzap INTERSTITIAL 0", "tapjoy-with-floor REWARDED 0", "heyzap REWARDED 1", "heyzap BANNER 2" }, steps);
        Assert.False(container.GetComponent<TapjoyManager>().enabled);
        Assert.True(container.GetComponent<HeyzapManagerV2>().enabled);

        List<bool> outcomes = new List<bool>();
        // The first request reports false under the default rewarded outcome. Once the outcome is
        // set to watched-till-end, the second request reports true.
        AdWaterfall.get.ShowRewardedAd("Rewarded", outcomes.Add);
        container.GetComponent<HeyzapManagerV2>().rewardedOutcome = HeyzapManagerV2.RewardedAdCallbackType.VIDEO_WATCHED_TILL_END;
        AdWaterfall.get.ShowRewardedAd("Rewarded", outcomes.Add);
        Assert.Equal(new[] { false, true }, outcomes);
    }

    [Fact]
    public void Waterfall_TriesTheRewardedStepsByOrder_UntilOneAnswers()
    {
        Container();
        List<string> tried = new List<string>();
        Step late = new Step { name = "late", tried = tried }, early = new Step { name = "early", tried = tried };
        Step banner = new Step { name = "banner", tried = tried, answer = true };
        // The steps are registered out of order and mixed with a banner step. A rewarded request
        // tries only REWARDED steps, lowest order first: early (1), then late (5). Both fail, so
        // the caller hears false exactly once.
        AdWaterfall.get.RegisterStep(new AdWaterfallStepInfo { stepId = "late", type = AdWaterfallType.REWARDED, order = 5, instance = late });
        AdWaterfall.get.RegisterStep(new AdWaterfallStepInfo { stepId = "banner", type = AdWaterfallType.BANNER, order = 0, instance = banner });
        AdWaterfall.get.RegisterStep(new AdWaterfallStepInfo { stepId = "early", type = AdWaterfallType.REWARDED, order = 1, instance = early });
        List<bool> outcomes = new List<bool>();
        AdWaterfall.get.ShowRewardedAd("Rewarded", outcomes.Add);
        Assert.Equal(new[] { "early", "late" }, tried);
        Assert.Equal(new[] { false }, outcomes);

        tried.Clear();
        early.answer = true;
        // Now the first step answers, so the later step is never tried.
        AdWaterfall.get.ShowRewardedAd("Rewarded", outcomes.Add);
        Assert.Equal(new[] { "early" }, tried);
        Assert.Equal(new[] { false, true }, outcomes);
        AdWaterfall.get.ClearSteps();
        Assert.Empty(AdWaterfall.get.Steps);
    }

    [Fact]
    public void TapjoyPlacements_AreDefinedOnceTapjoyConnects_AndShownWithTheSuffix()
    {
        TapjoyManager tapjoy = Container().AddComponent<TapjoyManager>();
        // Building the module only names the placements. They are defined in the manager when it
        // connects during the next frame, not before.
        new TapjoyPlacementsModule(new[] { "Rewarded" });
        Assert.Empty(tapjoy.placements);
        EngineHost.Step();
        Assert.Equal(new[] { "Rewarded" }, tapjoy.placements);

        tapjoy.hasContent = true;
        List<string> heard = new List<string>();
        // The suffix is appended to the tag. The empty suffix shows the defined "Rewarded"
        // placement and reports watched. "_nofloor" fails, because only the unsuffixed name was
        // defined. A banner request always takes the failure callback.
        new TapjoyAdWaterfallStep("").ShowRewardedAd("Rewarded", watched => heard.Add("watched " + watched), () => heard.Add("failed"));
        new TapjoyAdWaterfallStep("_nofloor").ShowRewardedAd("Rewarded", watched => heard.Add("watched " + watched), () => heard.Add("failed"));
        new TapjoyAdWaterfallStep("").ShowBanner("Rewarded", () => heard.Add("no banner"));
        Assert.Equal(new[] { "watched True", "failed", "no banner" }, heard);
    }

    [Fact]
    public void HeyzapStep_PassesEachOutcomeOn()
    {
        HeyzapManagerV2 heyzap = Container().AddComponent<HeyzapManagerV2>();
        HeyzappAdWaterfallStep step = new HeyzappAdWaterfallStep();
        List<string> heard = new List<string>();
        // The rewarded outcomes, in declaration order, map to watched true, watched false and
        // failure.
        foreach (HeyzapManagerV2.RewardedAdCallbackType outcome in Enum.GetValues(typeof(HeyzapManagerV2.RewardedAdCallbackType)))
        {
            heyzap.rewardedOutcome = outcome;
            step.ShowRewardedAd("Rewarded", watched => heard.Add("watched " + watched), () => heard.Add("failed"));
        }
        Assert.Equal(new[] { "watched True", "watched False", "failed" }, heard);

        heard.Clear();
        // The default interstitial outcome fails. SHOWN calls nothing.
        step.ShowInterstitialAd("Level", () => heard.Add("interstitial failed"));
        heyzap.interstitialOutcome = HeyzapManagerV2.InterstitialAdCallbackType.SHOWN;
        step.ShowInterstitialAd("Level", () => heard.Add("interstitial failed"));
        // Under the default banner outcome the failure callback runs while `bannerShown` is still
        // true, and the banner is hidden after it. With SHOWN the banner stays shown.
        step.ShowBanner("Menu", () => heard.Add("banner failed " + heyzap.bannerShown));
        Assert.Equal(new[] { "interstitial failed", "banner failed True" }, heard);
        Assert.False(heyzap.bannerShown);
        heyzap.bannerOutcome = HeyzapManagerV2.BannerAdCallbackType.SHOWN;
        step.ShowBanner("Menu", () => heard.Add("banner failed"));
        Assert.True(heyzap.bannerShown);
    }

    [Fact]
    public void SmallParts_DoWhatTheirCommentsSay()
    {
        // The provider reports no permission, -1 for a scheduled notification and empty launch
        // data.
        ILocalNotificationsProvider notifications = new iOSNotificationsProvider();
        Assert.False(notifications.IsAuthorized());
        Assert.Equal(-1, notifications.ScheduleNotification("data", "name", "body", DateTime.Now));
        Assert.Equal("", notifications.GetOpenedWithNotificationCallbackData());

        Play.Fresh();
        GameObject go = new GameObject("Parts");
        // Components are added while the object is inactive, so their activation code waits for
        // `SetActive(true)`. The speed override and the init hook then act right away, but the
        // materials are only applied after a frame.
        go.SetActive(false);
        Renderer renderer = go.AddComponent<Renderer>();
        go.AddComponent<ApplyMaterialsToRenderer>().materials = new[] { new Material() };
        Animator animator = go.AddComponent<Animator>();
        go.AddComponent<OverrideAnimatorSpeed>().speed = 2f;
        Camera camera = go.AddComponent<Camera>();
        // Resetting the flag first means the assertion proves that activation set it.
        ApiBindingAndroid.installed = false;
        go.AddComponent<TapjoyUnityInit>();
        go.SetActive(true);
        Assert.Equal(2f, animator.speed);
        Assert.True(ApiBindingAndroid.installed);
        EngineHost.Step();
        Assert.Same(go.GetComponent<ApplyMaterialsToRenderer>().materials, renderer.materials);
        Assert.Same(camera, go.AddComponent<PermanentCameraGizmo>().GetCamera());
        Assert.Equal("", go.AddComponent<TapjoyCallbacksSample>().GetFyberUserId());
    }
}

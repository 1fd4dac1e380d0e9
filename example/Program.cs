// One short example of src/Common as its caller uses it: the ad managers in their container, the
// settings modules fed with a downloaded model (a file of key=value lines), and a rewarded ad shown
// through the waterfall. The ad SDKs are the stand-ins in stubs/Sdk, so no ad is shown.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Common.Managers;
using Common.Model;
using Common.Waterfall;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        if (args.Length == 0)
        {
            Console.WriteLine("usage: dotnet run --project example -- SETTINGS_FILE (key=value lines, as example/settings.txt)");
            return 1;
        }
        GameObject managers = new GameObject("Managers");
        managers.AddComponent<ManagersContainer>();
        managers.AddComponent<HeyzapManagerV2>();
        managers.AddComponent<TapjoyManager>();
        // One frame: the container's Start inits the managers, and Tapjoy connects.
        EngineHost.Step();

        AdWaterfallOrdersModule orders = new AdWaterfallOrdersModule();
        MultiplayerModule multiplayer = new MultiplayerModule();
        LevelSkippingConfigModule levelSkipping = new LevelSkippingConfigModule();
        IOSAppURLModule appUrl = new IOSAppURLModule();
        ModelModule[] modules = { orders, new TapjoyPlacementsModule(new[] { "Rewarded" }), multiplayer, levelSkipping, appUrl };

        ModelDescription description = new ModelDescription();
        foreach (ModelModule module in modules) module.FillModelDescription(description);
        Dictionary<string, string> downloaded = File.ReadAllLines(args[0]).Where(line => line.Contains('='))
            .Select(line => line.Split('=', 2)).ToDictionary(pair => pair[0].Trim(), pair => pair[1].Trim());
        Settings settings = new Settings(description, downloaded);
        foreach (ModelModule module in modules)
        {
            module.AssignSettings(settings);
            module.OnModelDownloaded();
        }

        Console.WriteLine("multiplayer button shown: " + multiplayer.ShowMultiplayerButton());
        Console.WriteLine("level 3 skippable: " + levelSkipping.IsLevelSkippable(3));
        Console.WriteLine("failures before a rewarded ad: " + levelSkipping.GetFailuresCountToSeeRewardedAd());
        Console.WriteLine("iOS app URL: " + appUrl.GetiOSAppURL());
        Console.WriteLine("Tapjoy placements defined: " + string.Join(", ", Manager.Get<TapjoyManager>().placements));
        foreach (AdWaterfallStepInfo step in AdWaterfall.get.Steps)
        {
            Console.WriteLine("waterfall step: " + step.stepId + ", " + step.type + ", order " + step.order);
        }
        AdWaterfall.get.ShowRewardedAd("Rewarded", watched => Console.WriteLine("rewarded ad watched till the end: " + watched));
        return 0;
    }
}

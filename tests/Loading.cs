using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BepInEx;
using GameNetcodeStuff;
using HarmonyLib;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Loads every plugin once per run, as example/ does, with no config files left from an earlier run.</summary>
public class ModsFixture
{
    public List<BaseUnityPlugin> Plugins { get; }

    public ModsFixture()
    {
        string bepInEx = Path.Combine(AppContext.BaseDirectory, "BepInEx");
        if (Directory.Exists(bepInEx))
            Directory.Delete(bepInEx, true);
        // Each plugin's ConfigFile reads its file when the plugin is created, so the folder has to
        // be deleted before this call.
        Plugins = Program.LoadPlugins(AppContext.BaseDirectory);
    }

    public static T Make<T>() where T : Component => new GameObject(typeof(T).Name).AddComponent<T>();

    /// <summary>
    /// Log sources and Debug.Log both write to Console.Out, so both are caught; the old writer is
    /// restored even if the action throws.
    /// </summary>
    public static string Capture(Action action)
    {
        TextWriter console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try { action(); }
        finally { Console.SetOut(console); }
        return output.ToString();
    }
}

/// <summary>
/// One ModsFixture is shared by every class in the "mods" collection, so the plugins are loaded and
/// patch the game only once per run.
/// </summary>
[CollectionDefinition("mods")]
public class ModsCollection : ICollectionFixture<ModsFixture>
{
}

[Collection("mods")]
public class Loading(ModsFixture mods)
{
    [Fact]
    public void AllPluginsLoadAndPatchTheGameOnce()
    {
        // Twelve patches but eleven plugins: EmoteWhileInMotion patches both
        // CheckConditionsForEmote and Update.
        Assert.Equal(11, mods.Plugins.Select(plugin => plugin.GetType()).Distinct().Count());
        var patches = new (Type type, string method, string owner)[]
        {
            (typeof(PlayerControllerB), "CheckConditionsForEmote", "EmoteWhileInMotion"),
            (typeof(PlayerControllerB), "Update", "EmoteWhileInMotion"),
            (typeof(StartMatchLever), "Start", "RallaRel.InstantShipLever"),
            (typeof(TimeOfDay), "SetNewProfitQuota", "rallarel.QuotaFixer"),
            (typeof(ForestGiantAI), "EatPlayerAnimation", "DalnoVex.AttackOnGiant"),
            (typeof(PlayerControllerB), "DamagePlayerFromOtherClientServerRpc", "NoFriendlyFire"),
            (typeof(HUDManager), "MeetsScanNodeRequirements", "com.modauthor.lethalcompany.scanthruwalls"),
            (typeof(PlayerControllerB), "ThrowObjectServerRpc", "rallarel.SellInShip"),
            (typeof(PlayerControllerB), "Update", "zenvirio.exitdoor"),
            (typeof(EntranceTeleport), "TeleportPlayer", "MyFirstPlugin"),
            (typeof(StartOfRound), "Start", "LCMOD.NoPropShadows"),
            (typeof(ShipBuildModeManager), "Update", "BrivoZa.SnapRotateFurniture"),
        };
        foreach (var (type, method, owner) in patches)
        {
            var info = Harmony.GetPatchInfo(AccessTools.Method(type, method));
            // Exactly one patch per owner, so a plugin that patched the same method twice fails
            // here.
            Assert.Single(info.Prefixes.Concat(info.Postfixes), patch => patch.owner == owner);
        }
    }
}

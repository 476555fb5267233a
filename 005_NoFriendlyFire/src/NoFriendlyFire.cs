/*
 * Loads as a BepInEx plugin that exposes its logger statically and, on Awake, applies every
 * Harmony patch found in this assembly.
 */
using BepInEx;
using BepInEx.Logging;
using HarmonyLib;

namespace NoFriendlyFire;

[BepInPlugin(PluginInfo.PLUGIN_GUID, PluginInfo.PLUGIN_NAME, PluginInfo.PLUGIN_VERSION)]
public class NoFriendlyFire : BaseUnityPlugin
{
    public static ManualLogSource LoggerInstance { get; private set; } = null!;
    private readonly Harmony _harmony = new Harmony(PluginInfo.PLUGIN_GUID);

    private void Awake()
    {
        // Assigned before PatchAll so patch code can log through it.
        LoggerInstance = Logger;
        LoggerInstance.LogInfo($"Plugin {PluginInfo.PLUGIN_GUID} loaded successfully.");
        _harmony.PatchAll();
    }
}

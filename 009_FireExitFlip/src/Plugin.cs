/*
 * When BepInEx loads the plugin, Awake records a static instance and applies the assembly's
 * Harmony patches, including the entrance-teleport flip.
 */
using BepInEx;
using BepInEx.Logging;
using HarmonyLib;
using FireExitFlip.Patches;
using FireExitFlip;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace FireExitFlip
{
    [BepInPlugin("PC.FireExitFlip", PluginInfo.PLUGIN_NAME, PluginInfo.PLUGIN_VERSION)]
    public class Plugin : BaseUnityPlugin
    {
        private Harmony _harmony;
        public static Plugin instance;

        private void Awake()
        {
            Logger.LogInfo($"Plugin FireExitFlipped is loaded!");
            instance = this;
            _harmony = new Harmony("MyFirstPlugin");
            // Scans this assembly for classes marked with HarmonyPatch.
            _harmony.PatchAll();
        }
    }
}

/*
 * Loads as a BepInEx plugin and applies every Harmony patch in its assembly on Awake. The nested
 * patch runs after each StartMatchLever's Start and sets that lever's trigger script
 * holdInteraction to false.
 */
using BepInEx;
using HarmonyLib;

namespace InstantShipLever
{
    [BepInPlugin(modGUID, modName, modVersion)]
    public class Plugin : BaseUnityPlugin
    {
        private const string modGUID = "RallaRel.InstantShipLever";
        private const string modName = "InstantShipLever";
        private const string modVersion = "1.0.0";

        private readonly Harmony harmony = new Harmony(modGUID);

        private static Plugin Instance;

        private void Awake()
        {
            if (Instance == null)
                Instance = this;

            // PatchAll finds the nested patch class through its HarmonyPatch attributes, so it
            // needs no separate registration.
            harmony.PatchAll();
            Logger.LogInfo($"Plugin {modName} is loaded!");
        }

        [HarmonyPatch(typeof(StartMatchLever))]
        internal class StartMatchLeverPatch
        {
            [HarmonyPatch("Start")]
            [HarmonyPostfix]
            private static void StartPatch(ref StartMatchLever __instance)
            {
                __instance.triggerScript.holdInteraction = false;
            }
        }
    }
}

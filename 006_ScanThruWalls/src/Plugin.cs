/*
 * A BepInEx plugin that, on load, applies a Harmony postfix to
 * HUDManager.MeetsScanNodeRequirements, replacing the original result with a check on distance
 * alone.
 */
using BepInEx;
using HarmonyLib;
using GameNetcodeStuff;
using UnityEngine;

namespace ScanThruWalls {
    [BepInPlugin("com.modauthor.lethalcompany.scanthruwalls", "Scan Thru Walls", "1.0.0")]
    public class Plugin : BaseUnityPlugin {
        private readonly Harmony harmony = new Harmony("com.modauthor.lethalcompany.scanthruwalls");

        private void Awake(){
            this.Logger.LogInfo($"Plugin {PluginInfo.PLUGIN_GUID} is loaded!");
            // PatchAll applies every [HarmonyPatch] class in this assembly, including
            // HUDManagerPatcher.
            harmony.PatchAll();
        }
    }

    [HarmonyPatch(typeof(HUDManager))]
    class HUDManagerPatcher
    {
        [HarmonyPostfix]
        [HarmonyPatch("MeetsScanNodeRequirements")]
        private static void alterReqs(ScanNodeProperties node, ref bool __result, PlayerControllerB playerScript)
        {
            if(node == null){ __result = false; return; }
            float dist = Vector3.Distance(playerScript.transform.position, node.transform.position);
            // Both bounds are strict, so a node at exactly minRange or maxRange fails.
            __result = (dist < node.maxRange && dist > node.minRange);
        }
    }
}

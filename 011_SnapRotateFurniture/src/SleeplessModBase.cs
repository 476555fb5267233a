/*
 * Serves as the BepInEx plugin entry point. On Awake it keeps the first instance and creates a log
 * source named by the plugin GUID. It then logs a load message and applies the Harmony patches
 * declared on this class and on the furniture patch class.
 */
using BepInEx;
using BepInEx.Logging;
using HarmonyLib;
using SnapRotateFurniture.Patches;
using UnityEngine;

namespace SnapRotateFurniture
{
    [BepInPlugin(modGUID, modName, modVersion)]
    public class SleeplessModBase : BaseUnityPlugin
    {
        private const string modGUID = "BrivoZa.SnapRotateFurniture";
        private const string modName = "Snap Rotate Furniture";
        private const string modVersion = "1.0.1";

        /// <summary>
        /// Harmony instance identified by the plugin GUID; the patches applied through it are
        /// registered under that id.
        /// </summary>
        private readonly Harmony harmony = new Harmony(modGUID);

        private static SleeplessModBase Instance;

        internal ManualLogSource mls;

        void Awake()
        {
            // Only the first plugin instance to wake is stored; later instances still log and
            // apply patches.
            if (Instance == null)
            {
                Instance = this;
            }
            mls = BepInEx.Logging.Logger.CreateLogSource(modGUID);
            mls.LogInfo("Snap Rotate Furniture by BrivoZa has loaded!");

            harmony.PatchAll(typeof(SleeplessModBase));
            harmony.PatchAll(typeof(SnapRotateFurniturePatch));
        }
    }
}

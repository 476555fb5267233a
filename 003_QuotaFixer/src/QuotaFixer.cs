/*
 * A BepInEx plugin that, on load, creates its log source and applies every Harmony patch in the
 * assembly. The one patch runs before TimeOfDay.SetNewProfitQuota and lets that method run only
 * once the deadline has been reached.
 */
using BepInEx;
using BepInEx.Logging;
using HarmonyLib;
using UnityEngine;

namespace QuotaFixer
{
    [BepInPlugin(modGUID, modName, modVersion)]
    public class QuotaFixer : BaseUnityPlugin
    {
        private const string modGUID = "rallarel.QuotaFixer";
        private const string modName = "QuotaFixer";
        private const string modVersion = "1.0.0";

        private readonly Harmony harmony = new Harmony(modGUID);

        private static QuotaFixer Instance;

        internal ManualLogSource mls;

        void Awake()
        {
            if (Instance == null)
            {
                Instance = this;
            }

            mls = BepInEx.Logging.Logger.CreateLogSource(modName);

            harmony.PatchAll();
            mls.LogInfo($"Plugin {modName} is loaded!");
        }

        [HarmonyPatch(typeof(TimeOfDay))]
        internal class TimeOfDayPatch
        {

            [HarmonyPrefix]
            [HarmonyPatch("SetNewProfitQuota")]
            private static bool SetNewProfitQuotaPatch(TimeOfDay __instance)
            {
                // A Harmony prefix that returns false skips the original method. For example, with
                // daysUntilDeadline at 2 the quota stays unchanged, while at 0 it is recalculated.
                return __instance.daysUntilDeadline <= 0;
            }
        }

    }
}

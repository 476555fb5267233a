using BepInEx;
using BepInEx.Logging;
using HarmonyLib;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace AttackOnGiant
{
    [BepInPlugin(modGUID, modName, modVersion)]
    public class AttackOnGiantBase : BaseUnityPlugin
    {
        // Mod Info
        private const string modGUID = "DalnoVex.AttackOnGiant";
        private const string modName = "Attack on Giant";
        private const string modVersion = "1.0.0.0";

        private static AttackOnGiantBase Instance;
        internal ManualLogSource mls;

        //new sfx from asset bundle
        internal static AudioClip newSFX;

        // Harmony
        private readonly Harmony harmony = new Harmony(modGUID);

        // Event Awake is called when the mod loads
        private void Awake()
        {
            // Set up the mod instance
            if (Instance == null)
            {
                // Only the first instance is kept; later Awake calls reuse it for Info.Location.
                Instance = this;
            }

            // Set up logging
            mls = BepInEx.Logging.Logger.CreateLogSource(modGUID);

            string dllPath = Instance.Info.Location;           // This is the .dll
            string dllName = "AttackOnGiant.dll";
            // TrimEnd strips any trailing run of characters drawn from the file name, not the
            // exact suffix; it stops at the directory separator, which stays on the end so the
            // bundle name can be appended directly.
            string pluginFolder = dllPath.TrimEnd(dllName.ToCharArray());
            string soundBundlePath = pluginFolder + "attackongiantsound";
            mls.LogInfo($"Attack on Giant is loading from {soundBundlePath}");

            #region asset bundle loading with error checking
            AssetBundle soundBundle = AssetBundle.LoadFromFile(soundBundlePath);

            //check if the bundle was actually loaded
            if (soundBundle == null)
            {
                mls.LogError("Failed to load audio assets!");
                // Returning here also skips patching, so without the bundle the giant plays no
                // extra sound.
                return;
            }
            // The clip can still be null if the bundle lacks this asset path; patching goes ahead
            // regardless.
            newSFX = soundBundle.LoadAsset<AudioClip>("Assets/tunes to listen to while being eaten.mp3");
            #endregion

            //final check to see if new sfx is loaded
            if (newSFX != null)
                mls.LogInfo("Attack on Giant is loaded. Run.");

            // Patch Harmony features
            harmony.PatchAll(typeof(AttackOnGiantBase));
            harmony.PatchAll(typeof(Patches.ForestGiantAIPatch));


        }
    }
}

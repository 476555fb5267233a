/*
 * BepInEx entry point. On Awake it keeps the first instance, exposes the logger, and binds six
 * settings in the "General" section. It then applies every Harmony patch in this assembly.
 * Settings and the key flag are public statics, so the patch class reads them without an instance.
 * Binding comes before PatchAll, so patched methods never meet unbound entries.
 */
using BepInEx;
using BepInEx.Configuration;
using BepInEx.Logging;
using HarmonyLib;
using System.Reflection;

namespace EmoteWhileInMotion
{
    [BepInPlugin(PluginInfo.PLUGIN_GUID, PluginInfo.PLUGIN_NAME, PluginInfo.PLUGIN_VERSION)]
    public class Plugin : BaseUnityPlugin
    {
        /// <summary>
        /// The Harmony ID is the plugin GUID, which keeps these patches apart from other mods'
        /// patches.
        /// </summary>
        private readonly Harmony harmony = new Harmony(PluginInfo.PLUGIN_GUID);
        private static Plugin Instance;

        public static new ManualLogSource Logger;

        // ----- Configs -----
        public static ConfigEntry<bool> EmoteWhileJumping;
        public static ConfigEntry<bool> EmoteWhileWalking;
        public static ConfigEntry<bool> EmoteWhileCrouching;
        public static ConfigEntry<bool> EmoteWhileGrabbingObject;
        public static ConfigEntry<bool> EmoteWhileTyping;
        public static ConfigEntry<string> DisableKey;

        /// <summary>
        /// Shared with the Update prefix. It is true while the disable key is held after it has
        /// already stopped an emote.
        /// </summary>
        public static bool DisableKeyPressed = false;

        private void Awake()
        {
            // Only the first Awake sets Instance, yet each Awake still rebinds the settings and
            // patches.
            if (Instance == null)
            {
                Instance = this;
            }

            Logger = base.Logger;
            Logger.LogInfo("Plugin EmoteWhileInMotion is loaded!");
            // ----- Bind Configs -----
            EmoteWhileJumping = Config.Bind("General", "EmoteWhileJumping", true, "Whether or not to allow emotes while jumping.");
            EmoteWhileWalking = Config.Bind("General", "EmoteWhileWalking", true, "Whether or not to allow emotes while walking.");
            EmoteWhileCrouching = Config.Bind("General", "EmoteWhileCrouching", false, "Whether or not to allow emotes while crouching.");
            EmoteWhileGrabbingObject = Config.Bind("General", "EmoteWhileGrabbingObject", true, "Whether or not to allow emotes while grabbing an object.");
            EmoteWhileTyping = Config.Bind("General", "EmoteWhileTyping", true, "Whether or not to allow emotes while typing in chat.");
            // The string is used directly as a key name to index Keyboard.current in the Update
            // prefix.
            DisableKey = Config.Bind("General", "DisableKey", "0", "The key to hold to disable emotes.");

            harmony.PatchAll(Assembly.GetExecutingAssembly());
        }
    }
}

/*
 * Harmony patches on the game's player controller. A postfix widens the emote permission check
 * according to the config toggles, and a prefix on each Update lets the owning player cancel an
 * emote with a configured key. Both read static settings and a shared flag on Plugin, which Awake
 * binds before applying these patches.
 */
using GameNetcodeStuff;
using HarmonyLib;
using Unity.Netcode;
using UnityEngine.InputSystem;

namespace EmoteWhileInMotion.Patches
{
    [HarmonyPatch]
    internal class PlayerControllerBPatch
    {
        /// <summary>
        /// As a postfix, __result starts as the game's own answer. Toggles can only turn it true,
        /// and the dead or special-animation check comes last, so it overrides every toggle.
        /// </summary>
        [HarmonyPatch(typeof(PlayerControllerB), "CheckConditionsForEmote")]
        [HarmonyPostfix]
        private static void CheckConditionsForEmotePostfix(PlayerControllerB __instance, ref bool __result)
        {
            // Each enabled setting forces true even when the game refused.
            if (Plugin.EmoteWhileJumping.Value && __instance.isJumping)
            { __result = true; }
            if (Plugin.EmoteWhileWalking.Value && __instance.isWalking)
            { __result = true; }
            if (Plugin.EmoteWhileCrouching.Value && __instance.isCrouching)
            { __result = true; }
            if (Plugin.EmoteWhileGrabbingObject.Value && __instance.isGrabbingObjectAnimation)
            { __result = true; }
            if (Plugin.EmoteWhileTyping.Value && __instance.isTypingChat)
            { __result = true; }
            // Don't allow emote while dead or in a special interaction animation.
            if (__instance.inSpecialInteractAnimation || __instance.isPlayerDead)
            { __result = false; }
        }

        [HarmonyPatch(typeof(PlayerControllerB), "Update")]
        [HarmonyPrefix]
        private static void UpdatePrefix(PlayerControllerB __instance)
        {
            // Only the locally owned, controlled player reacts to the key, so copies of other
            // players never send the stop call.
            if (__instance.isPlayerControlled && __instance.IsOwner)
            {
                // If pressing the disable key (default "0"), stop the emote.
                if (Keyboard.current[Plugin.DisableKey.Value].IsPressed() && !Plugin.DisableKeyPressed)
                {
                    // The flag makes this fire once per press. Holding the key stops the emote on
                    // the first frame only, and the flag clears on a frame where the key is up.
                    Plugin.DisableKeyPressed = true;
                    __instance.performingEmote = false;
                    // The emote is cleared locally first, then the stop goes out through the
                    // server RPC.
                    __instance.StopPerformingEmoteServerRpc();
                    __instance.timeSinceStartingEmote = 0f;
                } else if(!Keyboard.current[Plugin.DisableKey.Value].IsPressed())
                {
                    Plugin.DisableKeyPressed = false;
                }
            }
        }
    }
}

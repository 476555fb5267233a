/*
 * Harmony prefix run before each player-damage server RPC, logging the hitter and zeroing its
 * damage argument.
 */
using HarmonyLib;
using GameNetcodeStuff;
using UnityEngine;

namespace NoFriendlyFire.Patches;

[HarmonyPatch]
internal class NoFriendlyFireDamagePatch
{
    [HarmonyPatch(typeof(PlayerControllerB), nameof(PlayerControllerB.DamagePlayerFromOtherClientServerRpc))]
    [HarmonyPrefix]
    public static void DamagePlayerFromOtherClientServerRpc(ref int damageAmount, Vector3 hitDirection, int playerWhoHit)
    {
        NoFriendlyFire.LoggerInstance.LogDebug($"Player{playerWhoHit} attempted to friendly fire, setting damage amount to 0.");
        // Because damageAmount is passed by ref, the original method receives 0.
        damageAmount = 0;
    }
}

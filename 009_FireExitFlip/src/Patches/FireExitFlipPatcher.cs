/*
 * A Harmony postfix on EntranceTeleport.TeleportPlayer turns the local player's body half a turn
 * about the vertical axis after qualifying teleports.
 */
using HarmonyLib;
using UnityEngine;
using GameNetcodeStuff;

namespace FireExitFlip.Patches
{
    [HarmonyPatch]
    class FireExitFlipPatcher
    {
        [HarmonyPatch(typeof(EntranceTeleport), nameof(EntranceTeleport.TeleportPlayer))]
        [HarmonyPostfix]
        public static void FlipPlayer(EntranceTeleport __instance) {
            if (__instance.isEntranceToBuilding && __instance.entranceId > 0) {
                Transform playerBody = GameNetworkManager.Instance.localPlayerController.thisPlayerBody;
                // Pivoting on its own position reverses the facing without moving the player.
                playerBody.RotateAround(playerBody.transform.position, Vector3.up, 180f);
            }
        }
    }
}

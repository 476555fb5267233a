/*
 * Runs as a Harmony postfix after ShipBuildModeManager.Update and turns the placement ghost object
 * once each time the activate-item action is released. The release can come from the player-input
 * binding, or from the controller binding while a controller is in use. The static flag carries
 * the pressed state between frames, so the rotation runs only on the frame after release.
 */
using HarmonyLib;
using UnityEngine;

namespace SnapRotateFurniture.Patches
{
    [HarmonyPatch(typeof(ShipBuildModeManager))]
    class SnapRotateFurniturePatch
    {
        static bool wasButtonPressed;

        [HarmonyPatch("Update")]
        [HarmonyPostfix]
        static void rotateFurniturePatch(ref PlayerActions ___playerActions, ref Transform ___ghostObject)
        {
            if (IngamePlayerSettings.Instance.playerInput.actions.FindAction("ActivateItem").IsPressed() || (StartOfRound.Instance.localPlayerUsingController && ___playerActions.Movement.ActivateItem.IsPressed()))
            {
                wasButtonPressed = true;
            }
            else if (wasButtonPressed)
            {
                wasButtonPressed = false;
                float snapToValue = 45;
                Vector3 eulerAngles = ___ghostObject.eulerAngles;
                // Rounds the yaw to the nearest 45° step and then adds one more step; for example,
                // 100° gives 100/45≈2.22, rounded to 2, so 90 + 45 = 135°.
                float angle = Mathf.Round(eulerAngles.y / snapToValue) * snapToValue + snapToValue;

                ___ghostObject.eulerAngles = new Vector3(eulerAngles.x, angle, eulerAngles.z);
            }
        }
    }
}

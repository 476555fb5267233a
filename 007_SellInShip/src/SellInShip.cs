/*
 * Loads as a BepInEx plugin whose Awake creates a log source and applies every Harmony patch in
 * the assembly, including the nested patch on the player's throw RPC. After the game handles a
 * thrown object, the patch resolves it, skips gift boxes, and on the server turns scrap dropped in
 * the ship room into credits, collected-scrap statistics and quota progress before despawning it.
 */
using BepInEx;
using BepInEx.Logging;
using HarmonyLib;
using GameNetcodeStuff;
using Unity.Netcode;
using UnityEngine;

namespace SellInShip
{
    [BepInPlugin(modGUID, modName, modVersion)]
    public class SellInShip : BaseUnityPlugin
    {
        // Mod Details
        private const string modGUID = "rallarel.SellInShip";
        private const string modName = "SellInShip";
        private const string modVersion = "1.0.1";

        // Create new harmony instance
        private readonly Harmony harmony = new Harmony(modGUID);

        private static SellInShip Instance;

        internal ManualLogSource mls;


        void Awake()
        {
            
            // Keeps the first instance if Awake runs again; later instances still log and patch.
            if (Instance == null)
            {
                Instance = this;
            }

            // Init stuff
            mls = BepInEx.Logging.Logger.CreateLogSource(modGUID);

            // harmony
            harmony.PatchAll();

            mls.LogInfo($"Plugin {modName} is loaded!");
        }
        
        [HarmonyPatch(typeof(PlayerControllerB))]
        internal class PlayerControllerBPatch
        {
            /// <summary>
            /// Postfix: runs after the game's own handling of the throw, with the same arguments, on a client too;
            /// only the server sells, since only it may despawn the item.
            /// </summary>
            [HarmonyPatch("ThrowObjectServerRpc")]
            [HarmonyPostfix]
            private static void ThrowObjectServerRpcPatch(ref NetworkObjectReference grabbedObject, bool droppedInElevator, bool droppedInShipRoom)
            { 
                
                // Returns when the reference does not resolve to a spawned object on this peer.
                if (grabbedObject.TryGet(out var netObj) == false)
                {
                    return;
                }

                GrabbableObject item = netObj.GetComponent<GrabbableObject>();

                // Compares the runtime type name, so gift boxes never sell here.
                if (item.__getTypeName() == "GiftBoxItem")
                {
                    return;
                }

                // Every condition must hold: no holder, scrap worth above zero, landed in the ship
                // room, server peer. Example: value 40 adds 40 to each total.
                if (item.playerHeldBy == null && item.itemProperties.isScrap && item.scrapValue > 0 && droppedInShipRoom && item.IsServer)
                {
                    HUDManager.Instance.DisplayGlobalNotification(item.itemProperties.itemName + " sold for " + item.scrapValue + " scrap");
                    HUDManager.Instance.terminalScript.groupCredits += item.scrapValue;
                    StartOfRound.Instance.gameStats.scrapValueCollected += item.scrapValue;
                    TimeOfDay.Instance.quotaFulfilled += item.scrapValue;
                    TimeOfDay.Instance.UpdateProfitQuotaCurrentTime();
                    // Despawns with destroy set, removing the item only after its value is
                    // counted.
                    item.gameObject.GetComponent<NetworkObject>().Despawn(true);
                }
            }
        }

    }

}

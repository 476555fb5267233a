/*
 * Loads the mod: Awake logs startup, runs each non-public method in this assembly tagged
 * RuntimeInitializeOnLoadMethod, then applies the Harmony patches. The patch adds a postfix to
 * PlayerControllerB.Update that creates an object carrying ladderMonoBehavior whenever none named
 * exitDoorLadderCreator is found.
 */
using System;
using System.Reflection;
using System.Security.Cryptography;
using BepInEx;
using BepInEx.Logging;
using GameNetcodeStuff;
using HarmonyLib;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace FireExitLadders
{
    [BepInPlugin("zenvirio.exitdoor", "exitdoor", "1.0.0.0")]
    public class MainInitialiser : BaseUnityPlugin
    {
        private readonly Harmony harmony = new Harmony("zenvirio.exitdoor");
        private static MainInitialiser Instance;

        internal ManualLogSource mls;

        private void Awake()
        {
            // Only the first plugin instance is kept in Instance; a later Awake still runs the
            // rest of the setup.
            if(Instance == null)
            {
                Instance = this;
            }

            mls = BepInEx.Logging.Logger.CreateLogSource("zenvirio.exitdoor");
            mls.LogInfo("zenvirio.exitdoor ONLINE");

            // Run the static initialisers marked with RuntimeInitializeOnLoadMethod
            Type[] types = Assembly.GetExecutingAssembly().GetTypes();
            foreach(var type in types)
            {
                var methods = type.GetMethods(BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static);
                foreach(var method in methods)
                {
                    var attributes = method.GetCustomAttributes(typeof(RuntimeInitializeOnLoadMethodAttribute), false);
                    if(attributes.Length > 0)
                    {
                        // Invoked with no target and no arguments, which suits static
                        // parameterless initialisers.
                        method.Invoke(null, null);
                    }
                }
            }
            harmony.PatchAll(typeof(MainInitialiser));
            harmony.PatchAll(typeof(Plugin.MainPatch2));
        }
    }
}

namespace FireExitLadders.Plugin
{
    [HarmonyPatch(typeof(PlayerControllerB))]
    internal class MainPatch2
    {
        [HarmonyPatch("Update")]
        [HarmonyPostfix]
        static void updateObject()
        {
            // GameObject.Find only sees active objects, so after every player Update a new creator
            // is built whenever the previous one is gone, such as after the scene holding it
            // unloads.
            if(!GameObject.Find("exitDoorLadderCreator"))
            {
                GameObject obj = new GameObject("exitDoorLadderCreator");
                obj.AddComponent<ladderMonoBehavior>();
            }
        }
    }
}

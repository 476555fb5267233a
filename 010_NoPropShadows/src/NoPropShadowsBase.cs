/*
 * When a round starts, disables shadow casting on every light whose direct parent object has one
 * of a fixed set of prop names. On load the plugin stores itself as a static instance and applies
 * its own Harmony patch, which reads the name list through that instance.
 */
using System.Collections.Generic;
using System.Linq;
using BepInEx;
using BepInEx.Logging;
using HarmonyLib;
using UnityEngine;



namespace NoPropShadows
{
    [BepInPlugin(MODGUID, MODNAME, MODVERSION)]
    public class NoPropShadowsBase : BaseUnityPlugin
    {




        public const string MODGUID = "LCMOD.NoPropShadows";
        public const string MODNAME = "NoPropShadows";
        public const string MODVERSION = "1.0.0";


        public static NoPropShadowsBase Instance;

        public static ManualLogSource logger;
        readonly Harmony harmony = new Harmony(MODGUID);
        /// <summary>
        /// Parent names must match exactly, so each prop is listed both bare and with the "(Clone)"
        /// suffix Unity gives instantiated copies.
        /// </summary>
        private List<string> items = new List<string>
        {
            "FancyLamp",
            "FancyLamp(Clone)",
            "LungApparatusTurnedOff",
            "LungApparatusTurnedOff(Clone)"
        };


         void Awake()
        {
            if (Instance == null)
            {
                Instance = this;
            }

            logger = Logger;
            logger.LogInfo("Mod LCMOD.NoPropShadows is loaded!");
            // Passing this type patches only this class's Harmony-attributed methods, here the
            // postfix below.
            harmony.PatchAll(typeof(NoPropShadowsBase));


        }


        /// <summary>
        /// Runs after StartOfRound.Start returns, covering lights loaded by then.
        /// </summary>
        [HarmonyPatch(typeof(StartOfRound), "Start")]
        [HarmonyPostfix]
        private static void lightpatch()
        {
            // Get all loaded lights, including inactive ones
            foreach (Light light in Resources.FindObjectsOfTypeAll<Light>().ToList())
            {
                // Get the name of the light object's parent object
                if (light != null && light.transform.parent != null)
                {
                    string parentName = light.transform.parent.name;

                    // Check if the parent object is one of the listed props
                    if (Instance.items.Contains(parentName))
                    {
                        // Disable shadow casting for the specific light object
                        light.shadows = LightShadows.None;
                    }
                }
            }
        }
    }
}

using GameNetcodeStuff;
using HarmonyLib;
using UnityEngine;
using AttackOnGiant;

namespace AttackOnGiant.Patches
{
    //patching the forest giantAI because we are adding sfx for it
    [HarmonyPatch(typeof(ForestGiantAI))]
    internal class ForestGiantAIPatch
    {
        //patching it
        [HarmonyPatch("EatPlayerAnimation")]
        [HarmonyPostfix]
        public static void eatPlayerAnimationPatch(ref AudioSource ___creatureVoice)
        {
            //playing the new sound
            ___creatureVoice.PlayOneShot(AttackOnGiantBase.newSFX);
        }
    }
}

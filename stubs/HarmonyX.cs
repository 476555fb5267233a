// Stand-in for HarmonyX's Harmony.PatchAll(Type), which Lib.Harmony lacks; it hands on to Lib.Harmony.
using System;
using System.Reflection;

namespace HarmonyLib
{
    public static class HarmonyXExtensions
    {
        /// <summary>
        /// Applies the patch methods declared in the type. As in HarmonyX, each method's own
        /// [HarmonyPatch] attributes are merged with the type's, so a type without one still patches.
        /// </summary>
        public static void PatchAll(this Harmony harmony, Type type)
        {
            var typeInfo = HarmonyMethod.Merge(HarmonyMethodExtensions.GetFromType(type));
            foreach (var method in AccessTools.GetDeclaredMethods(type))
            {
                var methodInfo = HarmonyMethod.Merge(HarmonyMethodExtensions.GetFromMethod(method));
                if (methodInfo.methodName == null)
                    continue;
                var info = typeInfo.Merge(methodInfo);
                var original = AccessTools.Method(info.declaringType, info.methodName, info.argumentTypes);
                var patch = new HarmonyMethod(method);
                harmony.Patch(original,
                    prefix: method.IsDefined(typeof(HarmonyPrefix)) ? patch : null,
                    postfix: method.IsDefined(typeof(HarmonyPostfix)) ? patch : null);
            }
        }
    }
}

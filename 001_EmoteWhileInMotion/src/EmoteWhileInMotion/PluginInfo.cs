/*
 * Constants naming the plugin, used by its BepInPlugin attribute and as the Harmony ID.
 */
namespace EmoteWhileInMotion
{
    public static class PluginInfo
    {
        public const string PLUGIN_GUID = "EmoteWhileInMotion";
        public const string PLUGIN_NAME = "EmoteWhileInMotion";
        public const string PLUGIN_VERSION = "1.0.0";
    }
}

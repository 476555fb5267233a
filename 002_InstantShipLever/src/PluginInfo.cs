/*
 * Holds the plugin's GUID, name and version as compile-time constants.
 */
namespace InstantShipLever
{
    public static class PluginInfo
    {
        public const string PLUGIN_GUID = "InstantShipLever";
        public const string PLUGIN_NAME = "InstantShipLever";
        public const string PLUGIN_VERSION = "1.0.0";
    }
}

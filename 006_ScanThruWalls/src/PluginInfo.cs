/*
 * Constants naming the plugin; Plugin logs PLUGIN_GUID when it loads.
 */
namespace ScanThruWalls {
    public static class PluginInfo {
        public const string PLUGIN_GUID = "ScanThruWalls";
        public const string PLUGIN_NAME = "ScanThruWalls";
        public const string PLUGIN_VERSION = "1.0.0";
    }
}

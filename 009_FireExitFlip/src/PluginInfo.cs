/*
 * Constants supplying the plugin name and version used by Plugin's attribute.
 */
namespace FireExitFlip {
    public static class PluginInfo
    {
        public const string PLUGIN_GUID = "FireExitFlip";
        public const string PLUGIN_NAME = "FireExitFlip";
        public const string PLUGIN_VERSION = "1.0.0";
    }
}

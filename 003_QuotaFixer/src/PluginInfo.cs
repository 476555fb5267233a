/*
 * Holds the plugin's identifier, display name and version as compile-time string constants.
 */
namespace QuotaFixer
{
    public static class PluginInfo
    {
        public const string PLUGIN_GUID = "QuotaFixer";
        public const string PLUGIN_NAME = "QuotaFixer";
        public const string PLUGIN_VERSION = "1.0.0";
    }
}

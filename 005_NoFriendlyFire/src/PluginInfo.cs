/*
 * Constant identity strings that feed the plugin attribute and Harmony instance ID.
 */
namespace NoFriendlyFire;

public static class PluginInfo
{
    public const string PLUGIN_GUID = "NoFriendlyFire";
    public const string PLUGIN_NAME = "NoFriendlyFire";
    public const string PLUGIN_VERSION = "1.0.0";
}

/*
 * Holds the plugin's identifier, display name and version as compile-time constants.
 */
namespace SellInShip
{
    public static class PluginInfo
    {
        public const string PLUGIN_GUID = "SellInShip";
        public const string PLUGIN_NAME = "SellInShip";
        public const string PLUGIN_VERSION = "1.0.1";
    }
}

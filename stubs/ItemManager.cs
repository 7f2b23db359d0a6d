// Stand-in for ItemManager, which adds items and their recipes to Valheim: only the members MimeLio calls.
// The host reads Item.RegisteredItems where the game would build its items and recipes.
using System.Reflection;
using System.Runtime.CompilerServices;

namespace ItemManager
{
    public enum CraftingTable
    {
        Workbench,
        Forge
    }

    public class Item
    {
        public static readonly List<Item> RegisteredItems = new();

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Item(string assetBundleFileName, string prefabName, string bundleName)
        {
            PrefabManager.RequireAssetBundle(Assembly.GetCallingAssembly(), bundleName, assetBundleFileName);
            // Only the prefab's name is kept, and the bundle is only checked for, not loaded;
            // ItemManager loads the bundle and keeps the prefab as a GameObject.
            Prefab = prefabName;
            RegisteredItems.Add(this);
        }

        public string Prefab { get; }
        public LocalizeKey Name { get; } = new();
        public LocalizeKey Description { get; } = new();
        public CraftingStationList Crafting { get; } = new();
        public RequiredResourceList RequiredItems { get; } = new();
        public RequiredResourceList RequiredUpgradeItems { get; } = new();
    }

    public class LocalizeKey
    {
        public string? EnglishText { get; private set; }

        public void English(string text) => EnglishText = text;
    }

    public class CraftingStationList
    {
        public List<(CraftingTable Table, int Level)> Stations { get; } = new();

        public void Add(CraftingTable table, int level) => Stations.Add((table, level));
    }

    public class RequiredResourceList
    {
        public List<(string ItemName, int Amount)> Requirements { get; } = new();

        public void Add(string itemName, int amount) => Requirements.Add((itemName, amount));
    }

    public static class PrefabManager
    {
        // Finds the plugin's embedded asset bundle, the resource "<plugin assembly>.<bundleName>.<assetBundleFileName>".
        public static void RequireAssetBundle(Assembly pluginAssembly, string bundleName, string assetBundleFileName)
        {
            string resourceName = $"{pluginAssembly.GetName().Name}.{bundleName}.{assetBundleFileName}";
            if (pluginAssembly.GetManifestResourceInfo(resourceName) == null)
            {
                throw new FileNotFoundException($"The asset bundle {resourceName} is not embedded in {pluginAssembly.GetName().Name}.", resourceName);
            }
        }
    }
}

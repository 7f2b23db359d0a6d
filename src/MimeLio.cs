/*
 * Registers a plugin that adds nine craftable banner build pieces and eighteen capes, all loaded
 * from the same asset bundle. Nine capes are crafted at a workbench and nine "-ice" variants at a
 * forge. Awake runs once at load. It first binds a server-lockable config entry through the config
 * helper, which also registers every entry with ServerSync. It then declares every piece and item,
 * starts a file watcher and applies Harmony patches. The watcher reloads the config file whenever
 * it changes on disk, with events marshalled to the main thread, and OnDestroy writes current
 * values back.
 */
using System.IO;
using BepInEx;
using BepInEx.Configuration;
using HarmonyLib;
using ServerSync;
using ItemManager;
using BepInEx.Logging;

namespace MimeLio
{
    /// <summary>
    /// BepInEx reads the GUID, name and version from these constants to identify and load the
    /// plugin; the GUID also fixes the config file name and the sync identity, so changing it
    /// changes both.
    /// </summary>
    [BepInPlugin(ModGUID, ModName, ModVersion)]

    public class MimeLioPlugin : BaseUnityPlugin
    {
        internal const string ModName = "MimeLio";
        internal const string ModVersion = "0.0.3";
        internal const string Author = "quaririx";
        /// <summary>
        /// Joined with a dot, so the GUID reads "&lt;Author&gt;.MimeLio"; the same string names the
        /// Harmony instance, the ServerSync channel and the config file.
        /// </summary>
        private const string ModGUID = Author + "." + ModName;
        private static string ConfigFileName = ModGUID + ".cfg";
        /// <summary>
        /// Full path to the file BepInEx binds for this plugin by default, e.g. "&lt;config
        /// dir&gt;/&lt;Author&gt;.MimeLio.cfg"; ReadConfigValues only uses it to check that the
        /// file exists before reloading.
        /// </summary>
        private static string ConfigFileFullPath = BepInEx.Paths.ConfigPath + Path.DirectorySeparatorChar + ConfigFileName;
        /// <summary>
        /// Static so any class can log under the "MimeLio" source without holding a plugin
        /// instance.
        /// </summary>
        public static readonly ManualLogSource MimeLioLogger =
            BepInEx.Logging.Logger.CreateLogSource(ModName);
        /// <summary>
        /// The Harmony id is the GUID, which keeps these patches distinguishable from other
        /// plugins' patches.
        /// </summary>
        private readonly Harmony _harmony = new(ModGUID);

        /// <summary>
        /// Both versions equal ModVersion, so ServerSync accepts only peers reporting at least this
        /// version; DisplayName is the name it shows when versions do not match.
        /// </summary>
        private static readonly ConfigSync ConfigSync = new(ModGUID)
        { DisplayName = ModName, CurrentVersion = ModVersion, MinimumRequiredVersion = ModVersion };

        /// <summary>
        /// Browsable = false is the flag a configuration manager reads to hide an entry when an
        /// instance is passed among a ConfigDescription's tags.
        /// </summary>
        private class ConfigurationManagerAttributes
        {
            public bool? Browsable = false;
        }

        /// <summary>
        /// Assigned in Awake before anything reads it; the null! initializer only silences nullable
        /// warnings.
        /// </summary>
        private static ConfigEntry<bool> _serverConfigLocked = null!;
        /// <summary>
        /// Held in a field so the plugin keeps a reference to the watcher for as long as events are
        /// enabled.
        /// </summary>
        private FileSystemWatcher watcher = null!;
        
        
        public void Awake()
        {
            // Defaults to true and goes through the config helper, so it is bound to the file and
            // registered with ServerSync as a synced entry.
            _serverConfigLocked = config("General", "Force Server Config", true, "Force Server Config");
            // As the locking entry, while the server's value is true the synced entries take the
            // server's values instead of each client's own; the returned object is not needed.
            _ = ConfigSync.AddLockingConfigEntry(_serverConfigLocked);
            
            // Each banner loads prefab "BClanN" using "balrogs" and bundleName "assets"; the
            // prefab name must match one inside the bundle or the piece cannot be created. Name
            // and Description set only the English text.
            PieceManager.BuildPiece piece = new PieceManager.BuildPiece("balrogs", "BClan1", bundleName: "assets");
            piece.Name.English("Balrogs Banner");
            piece.Description.English("A Balrogs Guild Banner.");
            // The cost is 15 LeatherScraps, 10 DeerHide and 5 Tin, the same for all nine banners;
            // each banner has its own block, so changing one cost means editing that block alone.
            piece.RequiredItems.Add("LeatherScraps", 15, true);
            piece.RequiredItems.Add("DeerHide", 10, true);
            piece.RequiredItems.Add("Tin", 5, true);
            
            // The pattern repeats for BClan2 through BClan9, with only the prefab, name and
            // description changing.
            PieceManager.BuildPiece piece2 = new PieceManager.BuildPiece("balrogs", "BClan2", bundleName: "assets");
            piece2.Name.English("Midgard Serpents Banner");
            piece2.Description.English("A Midgard Serpents Guild Banner.");
            piece2.RequiredItems.Add("LeatherScraps", 15, true);
            piece2.RequiredItems.Add("DeerHide", 10, true);
            piece2.RequiredItems.Add("Tin", 5, true);
            
            PieceManager.BuildPiece piece3 = new PieceManager.BuildPiece("balrogs", "BClan3", bundleName: "assets");
            piece3.Name.English("Valkyries Banner");
            piece3.Description.English("A Valkyries Guild Banner.");
            piece3.RequiredItems.Add("LeatherScraps", 15, true);
            piece3.RequiredItems.Add("DeerHide", 10, true);
            piece3.RequiredItems.Add("Tin", 5, true);
            
            PieceManager.BuildPiece piece4 = new PieceManager.BuildPiece("balrogs", "BClan4", bundleName: "assets");
            piece4.Name.English("Eyes of Fenrir Banner");
            piece4.Description.English("A Eyes of Fenrir Guild Banner.");
            piece4.RequiredItems.Add("LeatherScraps", 15, true);
            piece4.RequiredItems.Add("DeerHide", 10, true);
            piece4.RequiredItems.Add("Tin", 5, true);
            
            PieceManager.BuildPiece piece5 = new PieceManager.BuildPiece("balrogs", "BClan5", bundleName: "assets");
            piece5.Name.English("The Kingsmen Banner");
            piece5.Description.English("A The Kingsmen Guild Banner.");
            piece5.RequiredItems.Add("LeatherScraps", 15, true);
            piece5.RequiredItems.Add("DeerHide", 10, true);
            piece5.RequiredItems.Add("Tin", 5, true);
            
            PieceManager.BuildPiece piece6 = new PieceManager.BuildPiece("balrogs", "BClan6", bundleName: "assets");
            piece6.Name.English("Hugin's Discipules Banner");
            piece6.Description.English("A Hugin's Discipules Guild Banner.");
            piece6.RequiredItems.Add("LeatherScraps", 15, true);
            piece6.RequiredItems.Add("DeerHide", 10, true);
            piece6.RequiredItems.Add("Tin", 5, true);

            PieceManager.BuildPiece piece7 = new PieceManager.BuildPiece("balrogs", "BClan7", bundleName: "assets");
            piece7.Name.English("Sons Of Odin Banner");
            piece7.Description.English("A Sons Of Odin Guild Banner.");
            piece7.RequiredItems.Add("LeatherScraps", 15, true);
            piece7.RequiredItems.Add("DeerHide", 10, true);
            piece7.RequiredItems.Add("Tin", 5, true);
            
            PieceManager.BuildPiece piece8 = new PieceManager.BuildPiece("balrogs", "BClan8", bundleName: "assets");
            piece8.Name.English("Byzantine Empire Banner");
            piece8.Description.English("A Byzantine Empire Guild Banner.");
            piece8.RequiredItems.Add("LeatherScraps", 15, true);
            piece8.RequiredItems.Add("DeerHide", 10, true);
            piece8.RequiredItems.Add("Tin", 5, true);
            
            // Last banner; apart from its text, its block matches the others.
            PieceManager.BuildPiece piece9 = new PieceManager.BuildPiece("balrogs", "BClan9", bundleName: "assets");
            piece9.Name.English("Soul Eaters Banner");
            piece9.Description.English("A Soul Eaters Guild Banner.");
            piece9.RequiredItems.Add("LeatherScraps", 15, true);
            piece9.RequiredItems.Add("DeerHide", 10, true);
            piece9.RequiredItems.Add("Tin", 5, true);
            
            
            // Each cape loads prefab "CapeN" or "CapeN-ice" from the same bundle as the banners;
            // each pair shares N and differs in station, materials and description.
            ItemManager.Item item = new ItemManager.Item("balrogs", "Cape1", bundleName: "assets");
            item.Name.English("Balrogs Cape");
            item.Description.English("A Balrogs Guild Cape.(Stealth)");
            // Plain capes need a workbench at level 1 or higher.
            item.Crafting.Add(ItemManager.CraftingTable.Workbench, 1);
            // Crafting takes 5 DeerHide, 10 LeatherScraps and 3 TrophyNeck, and every plain cape
            // repeats these amounts.
            item.RequiredItems.Add("DeerHide", 5);
            item.RequiredItems.Add("LeatherScraps", 10);
            item.RequiredItems.Add("TrophyNeck", 3);
            // Upgrade costs are kept separately from the crafting list: upgrading takes 3 of each
            // of the same three materials, and this is the same for every plain cape.
            item.RequiredUpgradeItems.Add("DeerHide", 3);
            item.RequiredUpgradeItems.Add("LeatherScraps", 3);
            item.RequiredUpgradeItems.Add("TrophyNeck", 3);
            
            // Ice variants move to a forge at level 2 and take LoxPelt 10, LinenThread 15 and
            // FreezeGland 5, with 3 of each to upgrade.
            ItemManager.Item item2 = new ItemManager.Item("balrogs", "Cape1-ice", bundleName: "assets");
            item2.Name.English("Balrogs Cape Ice");
            // The bracketed effects are description text only; this code sets nothing beyond name,
            // description, station and costs.
            item2.Description.English("A Balrogs Guild Cape.(Stealth and Frozen protection)");
            item2.Crafting.Add(ItemManager.CraftingTable.Forge, 2);
            item2.RequiredItems.Add("LoxPelt", 10);
            item2.RequiredItems.Add("LinenThread", 15);
            item2.RequiredItems.Add("FreezeGland", 5);
            item2.RequiredUpgradeItems.Add("LoxPelt", 3);
            item2.RequiredUpgradeItems.Add("LinenThread", 3);
            item2.RequiredUpgradeItems.Add("FreezeGland", 3);
            
            // Second pair; each later pair up to Cape9 copies the first pair's stations and costs.
            ItemManager.Item item3 = new ItemManager.Item("balrogs" , "Cape2", bundleName: "assets");
            item3.Name.English("Midgard Serpents Cape");
            item3.Description.English("A Midgard Serpents Guild Cape.(Stealth)");
            item3.Crafting.Add(ItemManager.CraftingTable.Workbench, 1);
            item3.RequiredItems.Add("DeerHide", 5);
            item3.RequiredItems.Add("LeatherScraps", 10);
            item3.RequiredItems.Add("TrophyNeck", 3);
            item3.RequiredUpgradeItems.Add("DeerHide", 3);
            item3.RequiredUpgradeItems.Add("LeatherScraps", 3);
            item3.RequiredUpgradeItems.Add("TrophyNeck", 3);
            
            ItemManager.Item item4 = new ItemManager.Item("balrogs", "Cape2-ice", bundleName: "assets");
            item4.Name.English("Midgard Serpents Ice");
            item4.Description.English("A Midgard Serpents Guild Cape.(Stealth and Frozen protection)");
            item4.Crafting.Add(ItemManager.CraftingTable.Forge, 2);
            item4.RequiredItems.Add("LoxPelt", 10);
            item4.RequiredItems.Add("LinenThread", 15);
            item4.RequiredItems.Add("FreezeGland", 5);
            item4.RequiredUpgradeItems.Add("LoxPelt", 3);
            item4.RequiredUpgradeItems.Add("LinenThread", 3);
            item4.RequiredUpgradeItems.Add("FreezeGland", 3);
            
            ItemManager.Item item5 = new ItemManager.Item("balrogs", "Cape3", bundleName: "assets");
            item5.Name.English("Valkyries Cape");
            item5.Description.English("A Valkyries Guild Cape.(Stealth)");
            item5.Crafting.Add(ItemManager.CraftingTable.Workbench, 1);
            item5.RequiredItems.Add("DeerHide", 5);
            item5.RequiredItems.Add("LeatherScraps", 10);
            item5.RequiredItems.Add("TrophyNeck", 3);
            item5.RequiredUpgradeItems.Add("DeerHide", 3);
            item5.RequiredUpgradeItems.Add("LeatherScraps", 3);
            item5.RequiredUpgradeItems.Add("TrophyNeck", 3);
            
            ItemManager.Item item6 = new ItemManager.Item("balrogs", "Cape3-ice", bundleName: "assets");
            item6.Name.English("Valkyries Cape  Ice");
            item6.Description.English("A Valkyries Guild Cape.(Stealth and Frozen protection)");
            item6.Crafting.Add(ItemManager.CraftingTable.Forge, 2);
            item6.RequiredItems.Add("LoxPelt", 10);
            item6.RequiredItems.Add("LinenThread", 15);
            item6.RequiredItems.Add("FreezeGland", 5);
            item6.RequiredUpgradeItems.Add("LoxPelt", 3);
            item6.RequiredUpgradeItems.Add("LinenThread", 3);
            item6.RequiredUpgradeItems.Add("FreezeGland", 3);
            
            ItemManager.Item item7 = new ItemManager.Item("balrogs", "Cape4", bundleName: "assets");
            item7.Name.English("Eyes of Fenrir Cape");
            item7.Description.English("A Eyes of Fenrir Guild Cape.(Stealth)");
            item7.Crafting.Add(ItemManager.CraftingTable.Workbench, 1);
            item7.RequiredItems.Add("DeerHide", 5);
            item7.RequiredItems.Add("LeatherScraps", 10);
            item7.RequiredItems.Add("TrophyNeck", 3);
            item7.RequiredUpgradeItems.Add("DeerHide", 3);
            item7.RequiredUpgradeItems.Add("LeatherScraps", 3);
            item7.RequiredUpgradeItems.Add("TrophyNeck", 3);
            
            ItemManager.Item item8 = new ItemManager.Item("balrogs", "Cape4-ice", bundleName: "assets");
            item8.Name.English("Eyes of Fenrir Cape  Ice");
            item8.Description.English("A Eyes of Fenrir Guild Cape.(Stealth and Frozen protection)");
            item8.Crafting.Add(ItemManager.CraftingTable.Forge, 2);
            item8.RequiredItems.Add("LoxPelt", 10);
            item8.RequiredItems.Add("LinenThread", 15);
            item8.RequiredItems.Add("FreezeGland", 5);
            item8.RequiredUpgradeItems.Add("LoxPelt", 3);
            item8.RequiredUpgradeItems.Add("LinenThread", 3);
            item8.RequiredUpgradeItems.Add("FreezeGland", 3);
            
            ItemManager.Item item9 = new ItemManager.Item("balrogs", "Cape5", bundleName: "assets");
            item9.Name.English("The Kingsmen Cape");
            item9.Description.English("A The Kingsmen Guild Cape.(Stealth)");
            item9.Crafting.Add(ItemManager.CraftingTable.Workbench, 1);
            item9.RequiredItems.Add("DeerHide", 5);
            item9.RequiredItems.Add("LeatherScraps", 10);
            item9.RequiredItems.Add("TrophyNeck", 3);
            item9.RequiredUpgradeItems.Add("DeerHide", 3);
            item9.RequiredUpgradeItems.Add("LeatherScraps", 3);
            item9.RequiredUpgradeItems.Add("TrophyNeck", 3);
            
            ItemManager.Item item10 = new ItemManager.Item("balrogs", "Cape5-ice", bundleName: "assets");
            item10.Name.English("The Kingsmen Cape  Ice");
            item10.Description.English("A The Kingsmen Guild Cape.(Stealth and Frozen protection)");
            item10.Crafting.Add(ItemManager.CraftingTable.Forge, 2);
            item10.RequiredItems.Add("LoxPelt", 10);
            item10.RequiredItems.Add("LinenThread", 15);
            item10.RequiredItems.Add("FreezeGland", 5);
            item10.RequiredUpgradeItems.Add("LoxPelt", 3);
            item10.RequiredUpgradeItems.Add("LinenThread", 3);
            item10.RequiredUpgradeItems.Add("FreezeGland", 3);
           
            ItemManager.Item item11 = new ItemManager.Item("balrogs", "Cape6" ,bundleName: "assets");
            item11.Name.English("Hugin's Discipules Cape");
            item11.Description.English("A Hugin's Discipules Guild Cape.(Stealth)");
            item11.Crafting.Add(ItemManager.CraftingTable.Workbench, 1);
            item11.RequiredItems.Add("DeerHide", 5);
            item11.RequiredItems.Add("LeatherScraps", 10);
            item11.RequiredItems.Add("TrophyNeck", 3);
            item11.RequiredUpgradeItems.Add("DeerHide", 3);
            item11.RequiredUpgradeItems.Add("LeatherScraps", 3);
            item11.RequiredUpgradeItems.Add("TrophyNeck", 3);
            
            ItemManager.Item item12 = new ItemManager.Item("balrogs", "Cape6-ice" , bundleName: "assets");
            item12.Name.English("Hugin's Discipules Cape  Ice");
            item12.Description.English("A Hugin's Discipules Cape.(Stealth and Frozen protection)");
            item12.Crafting.Add(ItemManager.CraftingTable.Forge, 2);
            item12.RequiredItems.Add("LoxPelt", 10);
            item12.RequiredItems.Add("LinenThread", 15);
            item12.RequiredItems.Add("FreezeGland", 5);
            item12.RequiredUpgradeItems.Add("LoxPelt", 3);
            item12.RequiredUpgradeItems.Add("LinenThread", 3);
            item12.RequiredUpgradeItems.Add("FreezeGland", 3);
           
            ItemManager.Item item13 = new ItemManager.Item("balrogs", "Cape7", bundleName: "assets");
            item13.Name.English("Sons Of Odin Cape");
            item13.Description.English("A Sons Of Odin Guild Cape.(Stealth)");
            item13.Crafting.Add(ItemManager.CraftingTable.Workbench, 1);
            item13.RequiredItems.Add("DeerHide", 5);
            item13.RequiredItems.Add("LeatherScraps", 10);
            item13.RequiredItems.Add("TrophyNeck", 3);
            item13.RequiredUpgradeItems.Add("DeerHide", 3);
            item13.RequiredUpgradeItems.Add("LeatherScraps", 3);
            item13.RequiredUpgradeItems.Add("TrophyNeck", 3);
            
            ItemManager.Item item14 = new ItemManager.Item("balrogs", "Cape7-ice", bundleName: "assets");
            item14.Name.English("Sons Of Odin Cape  Ice");
            item14.Description.English("A Sons Of Odin Cape.(Stealth and Frozen protection)");
            item14.Crafting.Add(ItemManager.CraftingTable.Forge, 2);
            item14.RequiredItems.Add("LoxPelt", 10);
            item14.RequiredItems.Add("LinenThread", 15);
            item14.RequiredItems.Add("FreezeGland", 5);
            item14.RequiredUpgradeItems.Add("LoxPelt", 3);
            item14.RequiredUpgradeItems.Add("LinenThread", 3);
            item14.RequiredUpgradeItems.Add("FreezeGland", 3);
            
            ItemManager.Item item15 = new ItemManager.Item("balrogs", "Cape8", bundleName: "assets");
            item15.Name.English("Byzantine Empire Cape");
            item15.Description.English("A Byzantine Empire Guild Cape.(Stealth)");
            item15.Crafting.Add(ItemManager.CraftingTable.Workbench, 1);
            item15.RequiredItems.Add("DeerHide", 5);
            item15.RequiredItems.Add("LeatherScraps", 10);
            item15.RequiredItems.Add("TrophyNeck", 3);
            item15.RequiredUpgradeItems.Add("DeerHide", 3);
            item15.RequiredUpgradeItems.Add("LeatherScraps", 3);
            item15.RequiredUpgradeItems.Add("TrophyNeck", 3);
            
            ItemManager.Item item16 = new ItemManager.Item("balrogs", "Cape8-ice", bundleName: "assets");
            item16.Name.English("Byzantine Empire Cape  Ice");
            item16.Description.English("A Byzantine Empire Cape.(Stealth and Frozen protection)");
            item16.Crafting.Add(ItemManager.CraftingTable.Forge, 2);
            item16.RequiredItems.Add("LoxPelt", 10);
            item16.RequiredItems.Add("LinenThread", 15);
            item16.RequiredItems.Add("FreezeGland", 5);
            item16.RequiredUpgradeItems.Add("LoxPelt", 3);
            item16.RequiredUpgradeItems.Add("LinenThread", 3);
            item16.RequiredUpgradeItems.Add("FreezeGland", 3);
            
            // Final pair, Cape9 and Cape9-ice, with the same stations and costs as the earlier
            // pairs.
            ItemManager.Item item17 = new ItemManager.Item("balrogs", "Cape9", bundleName: "assets");
            item17.Name.English("Soul Eaters Cape");
            item17.Description.English("A Soul Eaters Guild Cape.(Stealth)");
            item17.Crafting.Add(ItemManager.CraftingTable.Workbench, 1);
            item17.RequiredItems.Add("DeerHide", 5);
            item17.RequiredItems.Add("LeatherScraps", 10);
            item17.RequiredItems.Add("TrophyNeck", 3);
            item17.RequiredUpgradeItems.Add("DeerHide", 3);
            item17.RequiredUpgradeItems.Add("LeatherScraps", 3);
            item17.RequiredUpgradeItems.Add("TrophyNeck", 3);
            
            ItemManager.Item item18 = new ItemManager.Item("balrogs", "Cape9-ice", bundleName: "assets");
            item18.Name.English("Soul Eaters Cape  Ice");
            item18.Description.English("A Soul Eaters Cape.(Stealth and Frozen protection)");
            item18.Crafting.Add(ItemManager.CraftingTable.Forge, 2);
            item18.RequiredItems.Add("LoxPelt", 10);
            item18.RequiredItems.Add("LinenThread", 15);
            item18.RequiredItems.Add("FreezeGland", 5);
            item18.RequiredUpgradeItems.Add("LoxPelt", 3);
            item18.RequiredUpgradeItems.Add("LinenThread", 3);
            item18.RequiredUpgradeItems.Add("FreezeGland", 3);

            
            
            // Started after the pieces and items are declared; it affects only config values, not
            // the recipes above, which are fixed in code.
            SetupWatcher();
            // PatchAll applies every Harmony-attributed patch class in this assembly under the
            // GUID id.
            _harmony.PatchAll();
        }

        void OnDestroy()
        {
            // Save writes the current values of all entries bound to Config back to the .cfg file
            // when the plugin object is destroyed.
            Config.Save();
        }

        private void SetupWatcher()
        {
            // Watches the config directory for files matching ConfigFileName; with
            // IncludeSubdirectories set, a file of the same name in a subfolder also triggers
            // ReadConfigValues.
            watcher = new FileSystemWatcher(BepInEx.Paths.ConfigPath, ConfigFileName);
            watcher.Changed += ReadConfigValues;
            watcher.Created += ReadConfigValues;
            // Renamed is included because some editors save by writing a temp file and renaming it
            // over the original, which raises no Changed event.
            watcher.Renamed += ReadConfigValues;
            watcher.IncludeSubdirectories = true;
            // SynchronizingObject makes the handlers run through BepInEx's threading helper, so
            // Config.Reload does not run on the watcher's own thread.
            watcher.SynchronizingObject = ThreadingHelper.SynchronizingObject;
            // Events flow only once this is set to true, which is why the handlers are attached
            // first.
            watcher.EnableRaisingEvents = true;
        }

        private void ReadConfigValues(object sender, FileSystemEventArgs e)
        {
            // A rename or delete can fire while the file is absent; returning early avoids
            // reloading from a missing file.
            if (!File.Exists(ConfigFileFullPath)) return;
            try
            {
                MimeLioLogger.LogDebug("ReadConfigValues called");
                // Reload rereads the file and updates every entry bound to Config.
                Config.Reload();
            }
            catch
            {
                // Any exception, such as one from a malformed value, is caught and logged here
                // instead of propagating out of the event handler.
                MimeLioLogger.LogError($"There was an issue loading your {ConfigFileName}");
                MimeLioLogger.LogError("Please check your config entries for spelling and format!");
            }
        }
        #region ConfigOptions
        
        /// <summary>
        /// Wraps Config.Bind: it appends a sync tag to the description, keeps the acceptable values
        /// and tags, then registers the entry with ServerSync. Example: "Force Server Config" with
        /// synchronizedSetting true becomes "Force Server Config [Synced with Server]".
        /// </summary>
        private ConfigEntry<T> config<T>(string group, string name, T value, ConfigDescription description, bool synchronizedSetting = true)
        {
            ConfigDescription extendedDescription =
                new(
                    description.Description +
                    (synchronizedSetting ? " [Synced with Server]" : " [Not Synced with Server]"),
                    description.AcceptableValues, description.Tags);
            // Bind returns the value already stored in the file if this group and name exist
            // there; otherwise it writes the default value.
            ConfigEntry<T> configEntry = Config.Bind(group, name, value, extendedDescription);

            // Every entry is registered with ServerSync, even unsynced ones; the
            // SynchronizedConfig flag decides whether the server's value replaces the local one.
            SyncedConfigEntry<T> syncedConfigEntry = ConfigSync.AddConfigEntry(configEntry);
            syncedConfigEntry.SynchronizedConfig = synchronizedSetting;

            return configEntry;
        }

        /// <summary>
        /// This string overload wraps the text in a ConfigDescription with no acceptable values or
        /// tags and forwards it to the overload above.
        /// </summary>
        private ConfigEntry<T> config<T>(string group, string name, T value, string description, bool synchronizedSetting = true) => config(group, name, value, new ConfigDescription(description), synchronizedSetting);
        
        #endregion
    }

        
}

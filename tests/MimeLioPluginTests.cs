/*
 * Checks what MimeLioPlugin registers against the stubs: nine banners, eighteen capes with their
 * stations and materials, and its server-synced config setting. The LoadedPlugin fixture runs
 * Awake once, with a fresh config folder and the console captured, before the tests read the
 * static registries or the log. The config test reaches private members by reflection, rewrites
 * the cfg file and polls until the plugin reacts.
 */
using System.Reflection;
using BepInEx;
using BepInEx.Configuration;
using ItemManager;
using MimeLio;
using PieceManager;
using ServerSync;
using Xunit;

namespace MimeLio.Tests
{
    // Loads the plugin once, as the example does: its ConfigSync and config path are static.
    public class LoadedPlugin
    {
        public LoadedPlugin()
        {
            // A fresh temporary folder means no earlier cfg is read. It is set before construction
            // because the base constructor builds the cfg path from it.
            Paths.ConfigPath = Directory.CreateTempSubdirectory("MimeLio").FullName;
            // Redirected before Awake so the plugin's log lines, which the ManualLogSource stub
            // writes to the console, land in Log.
            Console.SetOut(Log);
            Plugin = new();
            Plugin.Awake();
        }

        public StringWriter Log { get; } = new();
        public MimeLioPlugin Plugin { get; }
        public string ConfigFilePath => Path.Combine(Paths.ConfigPath, "quaririx.MimeLio.cfg");
    }

    public class MimeLioPluginTests : IClassFixture<LoadedPlugin>
    {
        /// <summary>
        /// Order matters: guild i becomes prefab BClan{i+1}, so "Valkyries" at index 2 is BClan3,
        /// "Valkyries Banner".
        /// </summary>
        private static readonly string[] Guilds = { "Balrogs", "Midgard Serpents", "Valkyries", "Eyes of Fenrir", "The Kingsmen", "Hugin's Discipules", "Sons Of Odin", "Byzantine Empire", "Soul Eaters" };
        private readonly LoadedPlugin _loaded;

        public MimeLioPluginTests(LoadedPlugin loaded)
        {
            _loaded = loaded;
        }

        [Fact]
        public void AddsNineGuildBannersWhoseMaterialsAreRecovered()
        {
            Assert.Equal(Guilds.Select((guild, i) => ($"BClan{i + 1}", $"{guild} Banner", $"A {guild} Guild Banner.")),
                BuildPiece.RegisteredPieces.Select(piece => (piece.Prefab, piece.Name.EnglishText, piece.Description.EnglishText)));
            Assert.All(BuildPiece.RegisteredPieces, piece => Assert.Equal(new[] { ("LeatherScraps", 15, true), ("DeerHide", 10, true), ("Tin", 5, true) }, piece.RequiredItems.Requirements));
        }

        [Fact]
        public void AddsEighteenGuildCapesAtWorkbenchAndForge()
        {
            Assert.Equal(Enumerable.Range(1, 9).SelectMany(i => new[] { $"Cape{i}", $"Cape{i}-ice" }), Item.RegisteredItems.Select(item => item.Prefab));
            foreach (Item item in Item.RegisteredItems)
            {
                bool ice = item.Prefab.EndsWith("-ice");
                Assert.Equal(new[] { ice ? (CraftingTable.Forge, 2) : (CraftingTable.Workbench, 1) }, item.Crafting.Stations);
                Assert.Equal(ice ? new[] { ("LoxPelt", 10), ("LinenThread", 15), ("FreezeGland", 5) } : new[] { ("DeerHide", 5), ("LeatherScraps", 10), ("TrophyNeck", 3) }, item.RequiredItems.Requirements);
                Assert.Equal(ice ? new[] { ("LoxPelt", 3), ("LinenThread", 3), ("FreezeGland", 3) } : new[] { ("DeerHide", 3), ("LeatherScraps", 3), ("TrophyNeck", 3) }, item.RequiredUpgradeItems.Requirements);
            }
        }

        [Fact]
        public void KeepsTheServerSyncedSettingInItsFile()
        {
            // The fields are found by name; if one is renamed, GetField gives null and the test
            // fails here.
            ConfigEntry<bool> setting = (ConfigEntry<bool>)typeof(MimeLioPlugin).GetField("_serverConfigLocked", BindingFlags.NonPublic | BindingFlags.Static)!.GetValue(null)!;
            ConfigSync configSync = (ConfigSync)typeof(MimeLioPlugin).GetField("ConfigSync", BindingFlags.NonPublic | BindingFlags.Static)!.GetValue(null)!;
            Assert.Contains("## Force Server Config [Synced with Server]\nForce Server Config = True\n", File.ReadAllText(_loaded.ConfigFilePath));
            Assert.Same(setting, configSync.LockingConfigEntry);
            SyncedConfigEntry<bool> synced = Assert.IsType<SyncedConfigEntry<bool>>(Assert.Single(configSync.SyncedConfigEntries));
            Assert.Same(setting, synced.SourceConfig);
            Assert.True(synced.SynchronizedConfig);

            GC.Collect();
            GC.WaitForPendingFinalizers();
            // "maybe" is not a bool, so the stub's SetSerializedValue throws; the test expects the
            // plugin to log an error and keep True.
            File.WriteAllText(_loaded.ConfigFilePath, "[General]\nForce Server Config = maybe\n");
            // The stub pads the level to 7 and right-aligns the source to 10, so "Error" gains two
            // trailing spaces and "MimeLio" three leading ones.
            WaitFor(() => _loaded.Log.ToString().Contains("[Error  :   MimeLio] There was an issue loading your quaririx.MimeLio.cfg"));
            Assert.True(setting.Value);
            File.WriteAllText(_loaded.ConfigFilePath, "[General]\nForce Server Config = false\n");
            WaitFor(() => !setting.Value);

            setting.Value = true;
            // The file says false while the value is true, so finding True afterwards shows that
            // OnDestroy saved the in-memory value.
            typeof(MimeLioPlugin).GetMethod("OnDestroy", BindingFlags.Instance | BindingFlags.NonPublic)!.Invoke(_loaded.Plugin, null);
            Assert.Contains("Force Server Config = True", File.ReadAllText(_loaded.ConfigFilePath));
        }

        private static void WaitFor(Func<bool> condition)
        {
            // Polls every 50 ms for up to 10 seconds; the final assert checks again, so a timeout
            // fails with the condition still false.
            DateTime deadline = DateTime.UtcNow.AddSeconds(10);
            while (!condition() && DateTime.UtcNow < deadline)
            {
                Thread.Sleep(50);
            }

            Assert.True(condition());
        }
    }
}

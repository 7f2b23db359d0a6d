// Stand-in for ServerSync, which sends the server's config to clients. There is no game server here: it keeps the entries it is given.
using BepInEx.Configuration;

namespace ServerSync
{
    public class ConfigSync
    {
        public ConfigSync(string name)
        {
            Name = name;
        }

        public string Name { get; }
        public string? DisplayName { get; set; }
        public string? CurrentVersion { get; set; }
        public string? MinimumRequiredVersion { get; set; }
        public ConfigEntryBase? LockingConfigEntry { get; private set; }
        public List<object> SyncedConfigEntries { get; } = new();

        public ConfigEntry<T> AddLockingConfigEntry<T>(ConfigEntry<T> lockingConfig)
        {
            // A second call replaces the locking entry here, while ServerSync throws when one is
            // already set.
            LockingConfigEntry = lockingConfig;
            return lockingConfig;
        }

        public SyncedConfigEntry<T> AddConfigEntry<T>(ConfigEntry<T> configEntry)
        {
            SyncedConfigEntry<T> syncedEntry = new(configEntry);
            SyncedConfigEntries.Add(syncedEntry);
            return syncedEntry;
        }
    }

    public class SyncedConfigEntry<T>
    {
        public SyncedConfigEntry(ConfigEntry<T> sourceConfig)
        {
            SourceConfig = sourceConfig;
        }

        public ConfigEntry<T> SourceConfig { get; }
        public bool SynchronizedConfig { get; set; } = true;
    }
}

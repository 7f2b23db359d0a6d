// Stand-in for BepInEx, the mod loader that starts Valheim's plugins: only the members MimeLio calls.
using System.ComponentModel;
using System.Reflection;
using BepInEx.Configuration;

namespace BepInEx
{
    [AttributeUsage(AttributeTargets.Class)]
    public class BepInPlugin : Attribute
    {
        public BepInPlugin(string GUID, string Name, string Version)
        {
            this.GUID = GUID;
            this.Name = Name;
            this.Version = Version;
        }

        public string GUID { get; }
        public string Name { get; }
        public string Version { get; }
    }

    public abstract class BaseUnityPlugin
    {
        protected BaseUnityPlugin()
        {
            BepInPlugin metadata = GetType().GetCustomAttribute<BepInPlugin>()!;
            Config = new ConfigFile(Path.Combine(Paths.ConfigPath, metadata.GUID + ".cfg"));
        }

        public ConfigFile Config { get; }
    }

    public static class Paths
    {
        // Set by the host before it loads a plugin.
        public static string ConfigPath { get; set; } = "";
    }

    public static class ThreadingHelper
    {
        // The loader's main-thread dispatcher; there is no Unity main thread here, so watchers raise their events on their own thread.
        public static ISynchronizeInvoke? SynchronizingObject => null;
    }
}

namespace BepInEx.Configuration
{
    public class ConfigDescription
    {
        public ConfigDescription(string description, object? acceptableValues = null, params object[] tags)
        {
            Description = description;
            AcceptableValues = acceptableValues;
            Tags = tags;
        }

        public string Description { get; }
        public object? AcceptableValues { get; }
        public object[] Tags { get; }
    }

    public abstract class ConfigEntryBase
    {
        protected ConfigEntryBase(ConfigDescription description)
        {
            Description = description;
        }

        public ConfigDescription Description { get; }

        public abstract string GetSerializedValue();

        // Throws where the text does not convert to the entry's type.
        public abstract void SetSerializedValue(string value);
    }

    public class ConfigEntry<T> : ConfigEntryBase
    {
        private static readonly TypeConverter Converter = TypeDescriptor.GetConverter(typeof(T));

        public ConfigEntry(T value, ConfigDescription description) : base(description)
        {
            Value = value;
        }

        /// <summary>
        /// Setting Value here only stores it; in BepInEx the setter also raises SettingChanged and,
        /// with SaveOnConfigSet on by default, saves the file.
        /// </summary>
        public T Value { get; set; }

        /// <summary>
        /// A bool serializes through its TypeConverter as "True" or "False", while BepInEx writes
        /// it in lower case.
        /// </summary>
        public override string GetSerializedValue() => Converter.ConvertToInvariantString(Value)!;

        /// <summary>
        /// Text that does not convert throws here, while BepInEx logs a warning and keeps the old
        /// value.
        /// </summary>
        public override void SetSerializedValue(string value) => Value = (T)Converter.ConvertFromInvariantString(value)!;
    }

    public class ConfigFile
    {
        private readonly string _path;
        private readonly Dictionary<(string Section, string Key), ConfigEntryBase> _entries = new();

        public ConfigFile(string path)
        {
            _path = path;
        }

        public ConfigEntry<T> Bind<T>(string section, string key, T defaultValue, ConfigDescription description)
        {
            if (_entries.TryGetValue((section, key), out ConfigEntryBase? bound))
            {
                return (ConfigEntry<T>)bound;
            }

            ConfigEntry<T> entry = new(defaultValue, description);
            if (ReadFile().TryGetValue((section, key), out string? text))
            {
                entry.SetSerializedValue(text);
            }

            _entries[(section, key)] = entry;
            Save();
            return entry;
        }

        /// <summary>
        /// No ConfigReloaded event is raised here, unlike BepInEx.
        /// </summary>
        public void Reload()
        {
            foreach (KeyValuePair<(string Section, string Key), string> value in ReadFile())
            {
                if (_entries.TryGetValue(value.Key, out ConfigEntryBase? entry))
                {
                    entry.SetSerializedValue(value.Value);
                }
            }
        }

        /// <summary>
        /// Each entry gets only its description line and value; BepInEx also writes a file header,
        /// the setting type and the default value.
        /// </summary>
        public void Save()
        {
            List<string> lines = new();
            foreach (IGrouping<string, KeyValuePair<(string Section, string Key), ConfigEntryBase>> section in _entries.GroupBy(entry => entry.Key.Section))
            {
                lines.Add($"[{section.Key}]");
                foreach (KeyValuePair<(string Section, string Key), ConfigEntryBase> entry in section)
                {
                    lines.Add("");
                    lines.Add($"## {entry.Value.Description.Description}");
                    lines.Add($"{entry.Key.Key} = {entry.Value.GetSerializedValue()}");
                }

                lines.Add("");
            }

            File.WriteAllLines(_path, lines);
        }

        private Dictionary<(string Section, string Key), string> ReadFile()
        {
            Dictionary<(string Section, string Key), string> values = new();
            if (!File.Exists(_path))
            {
                return values;
            }

            string section = "";
            foreach (string line in File.ReadAllLines(_path).Select(line => line.Trim()))
            {
                int equals = line.IndexOf('=');
                if (line.StartsWith('[') && line.EndsWith(']'))
                {
                    section = line[1..^1];
                }
                else if (!line.StartsWith('#') && equals > 0)
                {
                    values[(section, line[..equals].Trim())] = line[(equals + 1)..].Trim();
                }
            }

            return values;
        }
    }
}

namespace BepInEx.Logging
{
    public static class Logger
    {
        public static ManualLogSource CreateLogSource(string sourceName) => new(sourceName);
    }

    public class ManualLogSource
    {
        private readonly string _sourceName;

        public ManualLogSource(string sourceName)
        {
            _sourceName = sourceName;
        }

        public void LogDebug(object data) => Log("Debug", data);

        public void LogError(object data) => Log("Error", data);

        private void Log(string level, object data) => Console.WriteLine($"[{level,-7}:{_sourceName,10}] {data}");
    }
}

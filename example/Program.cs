// The start: does the host's part. BepInEx loads MimeLio, Valheim shows what it added, and Unity calls OnDestroy when the game quits.
using System.Reflection;
using BepInEx;
using ItemManager;
using MimeLio;
using PieceManager;

// The config folder is created under the working directory and set before the plugin is
// constructed, because the BaseUnityPlugin constructor builds the config file path from
// Paths.ConfigPath.
Paths.ConfigPath = Directory.CreateDirectory(Path.Combine("BepInEx", "config")).FullName;
BepInPlugin metadata = typeof(MimeLioPlugin).GetCustomAttribute<BepInPlugin>()!;
Console.WriteLine($"Loading [{metadata.Name} {metadata.Version}]");
MimeLioPlugin plugin = new();
// Awake is called by hand here; it fills the static BuildPiece and Item registries that the loops
// below print.
plugin.Awake();

Console.WriteLine($"\n{BuildPiece.RegisteredPieces.Count} build pieces (Hammer):");
foreach (BuildPiece piece in BuildPiece.RegisteredPieces)
{
    Console.WriteLine($"  {piece.Prefab}: {piece.Name.EnglishText} - {piece.Description.EnglishText}");
    // A requirement with Recover set prints as, for example, "15 LeatherScraps (recovered)"; one
    // without it prints only amount and name.
    Console.WriteLine($"    needs {string.Join(", ", piece.RequiredItems.Requirements.Select(r => $"{r.Amount} {r.ItemName}{(r.Recover ? " (recovered)" : "")}"))}");
}

Console.WriteLine($"\n{Item.RegisteredItems.Count} items:");
foreach (Item item in Item.RegisteredItems)
{
    Console.WriteLine($"  {item.Prefab}: {item.Name.EnglishText} - {item.Description.EnglishText}");
    Console.WriteLine($"    at {string.Join(", ", item.Crafting.Stations.Select(s => $"{s.Table} level {s.Level}"))}");
    Console.WriteLine($"    needs {string.Join(", ", item.RequiredItems.Requirements.Select(r => $"{r.Amount} {r.ItemName}"))}");
    Console.WriteLine($"    upgrade {string.Join(", ", item.RequiredUpgradeItems.Requirements.Select(r => $"{r.Amount} {r.ItemName}"))}");
}

Console.WriteLine($"\nEdit {Path.Combine(Paths.ConfigPath, metadata.GUID + ".cfg")} to see it reloaded; press Enter to quit the game.");
Console.ReadLine();
// OnDestroy is non-public, so it is found and invoked by reflection, as Unity would call it on
// quit.
typeof(MimeLioPlugin).GetMethod("OnDestroy", BindingFlags.Instance | BindingFlags.NonPublic)!.Invoke(plugin, null);
Console.WriteLine("Quit: the config file is saved.");

// Stand-in for PieceManager, which adds build pieces to Valheim's hammer: only the members MimeLio calls.
// The host reads BuildPiece.RegisteredPieces where the game would build its pieces.
using System.Reflection;
using System.Runtime.CompilerServices;
using ItemManager;

namespace PieceManager
{
    public class BuildPiece
    {
        public static readonly List<BuildPiece> RegisteredPieces = new();

        [MethodImpl(MethodImplOptions.NoInlining)]
        public BuildPiece(string assetBundleFileName, string prefabName, string bundleName)
        {
            // Only checks that the bundle is embedded. PieceManager loads the prefab from it.
            PrefabManager.RequireAssetBundle(Assembly.GetCallingAssembly(), bundleName, assetBundleFileName);
            Prefab = prefabName;
            RegisteredPieces.Add(this);
        }

        public string Prefab { get; }
        public LocalizeKey Name { get; } = new();
        public LocalizeKey Description { get; } = new();
        public RequiredItemList RequiredItems { get; } = new();
    }

    public class RequiredItemList
    {
        public List<(string ItemName, int Amount, bool Recover)> Requirements { get; } = new();

        public void Add(string itemName, int amount, bool recover) => Requirements.Add((itemName, amount, recover));
    }
}

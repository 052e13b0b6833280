/*
 * Registers a named factory for each font asset and for each ItemType's item data. Each item-data
 * asset is a BaseItemData whose name and type field are set to the enum value.
 */
using UnityEngine;
using UnityEngine.StandIn;

namespace Host.Scenes
{
    /// <summary>The assets the game loads by name that are not data files: fonts and item data.</summary>
    public static class Assets
    {
        private static readonly string[] Fonts = { "UTM Eremitagedata", "FontTQdata", "ThaiFontdata", "FontPhonThedata", "FontHindidata", "FontJapandata", "FontKoreadata" };

        public static void Register()
        {
            foreach (string font in Fonts)
            {
                string name = font;
                // Each font is a bare GameObject that carries a tk2dFontData, registered under the
                // font's own name.
                Engine.RegisterAsset(name, () => new GameObject(name, typeof(tk2dFontData)));
            }
            foreach (ItemType type in System.Enum.GetValues(typeof(ItemType)))
            {
                ItemType item = type;
                // The asset name is the data folder followed by the enum name, so every ItemType
                // value gets exactly one entry.
                Engine.RegisterAsset(ItemPrefabsManager.ITEM_DATA_FOLDER + item, () =>
                {
                    BaseItemData data = ScriptableObject.CreateInstance<BaseItemData>();
                    data.name = item.ToString();
                    return Inspector.Set(data, "type", item);
                });
            }
        }
    }
}

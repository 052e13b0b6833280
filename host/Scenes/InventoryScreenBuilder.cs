/*
 * Builds the armory screen in code. Build wires ArmoryPopup with two tabs: a gun page, with a
 * scroll list and a selected-gun view carrying four stat bars and a clip view, and a character
 * page, with two item slots and a hidden item list. GunInventoryRow and ItemInventoryRow each
 * build a row of three cells through Cell. RegisterGunModels registers a placeholder model factory
 * for each gun id. Most fields are filled by name through Inspector.Set.
 */
using Guns;
using UnityEngine;
using UnityEngine.StandIn;

namespace Host.Scenes
{
    /// <summary>InventoryScreen: the ArmoryPopup with its gun page and character page, and the armory's prefabs.</summary>
    public static class InventoryScreenBuilder
    {
        public static void Build()
        {
            Transform root = Ui.Go(null, "Armory").transform;
            ArmoryPopup armory = root.gameObject.AddComponent<ArmoryPopup>();
            // The back button has no target or method here; the armory reaches it through btnBack.
            Inspector.Set(armory, "btnBack", Ui.Button(root, "BtnBack", "Back", null, null));
            // The tabs send OpenInventory and OpenCharacter to the armory.
            Ui.Button(root, "TabGuns", "Guns", armory, "OpenInventory");
            Ui.Button(root, "TabCharacter", "Character", armory, "OpenCharacter");

            InventoryPopup inventory = Ui.Add<InventoryPopup>(root, "Inventory");
            GunInventoryView guns = Ui.Add<GunInventoryView>(inventory.transform, "GunList");
            guns.scrollArea = Ui.Add<tk2dUIScrollableArea>(guns.transform, "Scroll");
            Inspector.Set(inventory, "gunInventory", guns);

            InventoryGunButtonView selected = Ui.Add<InventoryGunButtonView>(inventory.transform, "SelectedGun");
            Inspector.Set(selected, "gunName", Ui.Text(selected.transform, "Name", ""));
            Inspector.Set(selected, "modelContainer", Ui.Go(selected.transform, "Model").transform);
            Inspector.Set(selected, "btnEquip", Ui.Button(selected.transform, "BtnEquip", "Equip", selected, "OnClickEquip").gameObject);
            Inspector.Set(selected, "equippedMark", Ui.Text(selected.transform, "Equipped", "Equipped").gameObject);
            Inspector.Set(selected, "lockedMark", Ui.Text(selected.transform, "Locked", "Locked").gameObject);
            GunStatsView stats = Ui.Add<GunStatsView>(selected.transform, "Stats");
            stats.attackBar = StatBar(stats.transform, "Attack");
            stats.fireRateBar = StatBar(stats.transform, "FireRate");
            stats.reloadBar = StatBar(stats.transform, "Reload");
            stats.aoeBar = StatBar(stats.transform, "Aoe");
            stats.clipView = Ui.Add<GunClipView>(stats.transform, "Clip");
            stats.clipView.labelAmmo = Ui.Text(stats.clipView.transform, "Ammo", "");
            stats.clipView.labelMagazine = Ui.Text(stats.clipView.transform, "Magazine", "");
            Inspector.Set(selected, "statsView", stats);
            Inspector.Set(armory, "inventory", inventory);

            CharacterPopup character = Ui.Add<CharacterPopup>(root, "Character");
            Inspector.Set(character, "characterSelector", Ui.Text(character.transform, "CharacterSelector", "Hero").gameObject);
            // The change button is made with no target or method.
            Inspector.Set(character, "btnChange", Ui.Button(character.transform, "BtnChange", "Change", null, null));
            ItemSlotView[] slots = new ItemSlotView[2];
            for (int i = 0; i < slots.Length; i++)
            {
                ItemSlotView slot = Ui.Add<ItemSlotView>(character.transform, "ItemSlot" + (i + 1));
                // ItemSlot1 and ItemSlot2 get the ItemSlot values 0 and 1. Each slot's UI item
                // sends OnClickSlot to the slot's own object.
                slot.slot = (ItemSlot)i;
                slot.gameObject.AddComponent<tk2dUIItem>().sendMessageTarget = slot.gameObject;
                slot.GetComponent<tk2dUIItem>().SendMessageOnClickMethodName = "OnClickSlot";
                Inspector.Set(slot, "icon", Ui.Sprite(slot.transform, "Icon", ""));
                Inspector.Set(slot, "quantity", Ui.Text(slot.transform, "Quantity", ""));
                Inspector.Set(slot, "selectedMark", Ui.Sprite(slot.transform, "Selected", "selected").gameObject);
                slots[i] = slot;
            }
            Inspector.Set(character, "itemSlots", slots);
            ItemInventoryView items = Ui.Add<ItemInventoryView>(character.transform, "ItemList");
            items.scrollArea = Ui.Add<tk2dUIScrollableArea>(items.transform, "Scroll");
            Ui.Button(items.transform, "BtnEquip", "Equip", items, "OnClickEquip");
            // The item list starts hidden.
            items.gameObject.SetActive(false);
            character.itemInventory = items;
            Inspector.Set(armory, "character", character);
        }

        private static GunStatBarView StatBar(Transform parent, string name)
        {
            GunStatBarView bar = Ui.Add<GunStatBarView>(parent, name);
            // The label shows the bar's name, such as "FireRate", and the upgrade text starts
            // empty.
            bar.lbName = Ui.Text(bar.transform, "Label", name);
            bar.lbUpgradeLv = Ui.Text(bar.transform, "Upgrade", "");
            bar.unitContainer = Ui.Go(bar.transform, "Units").transform;
            // The ten unit sprites are named Unit1 to Unit10.
            for (int i = 0; i < 10; i++)
            {
                Ui.Add<tk2dSprite>(bar.unitContainer, "Unit" + (i + 1));
            }
            return bar;
        }

        /// <summary>UiGame/Inventory/GunInventoryRow: a row of three gun cells.</summary>
        public static GameObject GunInventoryRow()
        {
            GunBagItemRowView row = Ui.Add<GunBagItemRowView>(null, "GunInventoryRow");
            row.itemViews = new BaseInventoryItemView[3];
            for (int i = 0; i < row.itemViews.Length; i++)
            {
                GunBagItemView cell = Cell<GunBagItemView>(row.transform, "Gun" + (i + 1));
                // Gun cells add an equipped mark, a new mark, a lock and a tier view to what Cell
                // builds.
                cell.objEquipped = Ui.Text(cell.transform, "Equipped", "E").gameObject;
                cell.objNew = Ui.Text(cell.transform, "New", "New").gameObject;
                cell.objLock = Ui.Sprite(cell.transform, "Lock", "lock").gameObject;
                cell.tierView = Ui.Add<GunTierView>(cell.transform, "Tier");
                // One star is made per tier, three in all.
                cell.tierView.tierNodes = new[] { Ui.Sprite(cell.tierView.transform, "Star1", ""), Ui.Sprite(cell.tierView.transform, "Star2", ""), Ui.Sprite(cell.tierView.transform, "Star3", "") };
                row.itemViews[i] = cell;
            }
            return row.gameObject;
        }

        /// <summary>UiGame/Inventory/ItemInventoryRow: a row of three item cells.</summary>
        public static GameObject ItemInventoryRow()
        {
            BaseInventoryRowView row = Ui.Add<BaseInventoryRowView>(null, "ItemInventoryRow");
            row.itemViews = new BaseInventoryItemView[3];
            for (int i = 0; i < row.itemViews.Length; i++)
            {
                row.itemViews[i] = Cell<ItemBagItemView>(row.transform, "Item" + (i + 1));
            }
            return row.gameObject;
        }

        private static T Cell<T>(Transform row, string name) where T : BaseInventoryItemView
        {
            T cell = Ui.Add<T>(row, name);
            // The UI item is added with no target. Every cell gets an icon, a name and a selected
            // mark.
            cell.gameObject.AddComponent<tk2dUIItem>();
            cell.iconSprite = Ui.Sprite(cell.transform, "Icon", "");
            cell.lbName = Ui.Text(cell.transform, "Name", "");
            cell.objSelected = Ui.Sprite(cell.transform, "Selected", "selected").gameObject;
            return cell;
        }

        /// <summary>GunModels/&lt;id&gt;: a placeholder model with a mesh per tier and a barrel end.</summary>
        public static void RegisterGunModels()
        {
            // These ids match GameplayPrefabs.GunIds, but the list is written out here separately.
            foreach (int gunId in new[] { 111, 112, 121, 122, 131, 211, 212, 221, 231, 311, 321 })
            {
                string name = gunId.ToString();
                Engine.RegisterAsset("GunModels/" + name, () =>
                {
                    // The model is named by its id, with one child Mesh1 to Mesh3 per tier, each
                    // with a renderer, plus a single barrel end.
                    GunModelController model = Ui.Add<GunModelController>(null, name);
                    model.arrObjMesh = new GameObject[3];
                    for (int tier = 0; tier < 3; tier++)
                    {
                        model.arrObjMesh[tier] = Ui.Go(model.transform, "Mesh" + (tier + 1));
                        model.arrObjMesh[tier].AddComponent<MeshRenderer>();
                    }
                    model.gunBarrelEnds = new[] { Ui.Go(model.transform, "BarrelEnd").transform };
                    return model.gameObject;
                });
            }
        }
    }
}

/*
 * Builds the shop scene: a ShopPopup with a toggle group of four tab buttons and a tab view for
 * each, a gold bar, a ShopController with three hidden result popups, and a hidden multi-buy
 * panel. Each tab's button name, label, click method and product type come from its entry and
 * position in Tabs. ShopRow builds the registered product row, whose four icons per product follow
 * the same Tabs order.
 */
using UnityEngine;

namespace Host.Scenes
{
    /// <summary>Shop: the ShopPopup with its four tabs, the gold bar, the purchase result popups and the multi-buy panel.</summary>
    public static class ShopBuilder
    {
        /// <summary>
        /// The order matters: position i sets the tab's product type to i + 1 and also names the
        /// per-tab icons in ShopRow.
        /// </summary>
        private static readonly string[] Tabs = { "Pack", "Gun", "Item", "Gold" };

        public static void Build()
        {
            Transform root = Ui.Go(null, "Shop").transform;
            ShopPopup shop = root.gameObject.AddComponent<ShopPopup>();
            tk2dUIToggleButtonGroup toggles = Ui.Add<tk2dUIToggleButtonGroup>(root, "Tabs");
            ShopTabView[] views = new ShopTabView[Tabs.Length];
            for (int i = 0; i < Tabs.Length; i++)
            {
                // Names come from the tab: "Pack" gives a button "TabPack" labelled "Pack" that
                // sends "OpenPackTab".
                Ui.Button(toggles.transform, "Tab" + Tabs[i], Tabs[i], shop, "Open" + Tabs[i] + "Tab");
                GameObject tab = Ui.Go(root, Tabs[i] + "Tab");
                // Only index 1 ("Gun") gets the ShopGunTabView subtype.
                views[i] = i == 1 ? tab.AddComponent<ShopGunTabView>() : tab.AddComponent<ShopTabView>();
                // The tab at index i gets the ShopProductType whose value is i + 1; Gold, at index
                // 3, gets 4.
                views[i].productType = (ShopProductType)(i + 1);
                views[i].scrollArea = Ui.Add<tk2dUIScrollableArea>(tab.transform, "Scroll");
            }
            Inspector.Set(shop, "toggleGroup", toggles);
            Inspector.Set(shop, "shopTabViews", views);
            Ui.Button(root, "BtnBack", "Back", shop, "Back");

            GoldBarView gold = Ui.Add<GoldBarView>(root, "GoldBar");
            Inspector.Set(gold, "labelAmount", Ui.Text(gold.transform, "Amount", ""));
            Ui.Button(gold.transform, "BtnAddGold", "+", gold, "OnClickAddGold");

            ShopController controller = Ui.Add<ShopController>(root, "ShopController");
            Inspector.Set(controller, "connectFailPopup", ResultPopup(controller, "ConnectFailPopup", "Cannot connect to the store", "CloseConnectFailPopup"));
            Inspector.Set(controller, "buyFailPopUp", ResultPopup(controller, "BuyFailPopup", "", "CloseBuyFailPopup"));
            Inspector.Set(controller, "buyCompletePopup", ResultPopup(controller, "BuyCompletePopup", "", "CloseBuyCompletePopup"));

            ShopMultipleBuyPanel multiBuy = Ui.Add<ShopMultipleBuyPanel>(root, "MultipleBuyPanel");
            GameObject container = Ui.Go(multiBuy.transform, "Container");
            Inspector.Set(multiBuy, "container", container);
            Inspector.Set(multiBuy, "textName", Ui.Text(container.transform, "Name", ""));
            Inspector.Set(multiBuy, "iconSprite", Ui.Sprite(container.transform, "Icon", ""));
            Inspector.Set(multiBuy, "textGold", Ui.Text(container.transform, "Gold", ""));
            Inspector.Set(multiBuy, "textQuantity", Ui.Text(container.transform, "Quantity", ""));
            // Each name is the button's suffix, its label and its message at once: "Plus10" gives
            // "BtnPlus10", which sends "Plus10" to the panel.
            foreach (string method in new[] { "Plus1", "Plus10", "Minus1", "Minus10", "ConfirmBuy", "Cancel" })
            {
                Ui.Button(container.transform, "Btn" + method, method, multiBuy, method);
            }
            container.SetActive(false);
        }

        /// <summary>A result popup: its text is the second child, as ShopController reads it.</summary>
        private static GameObject ResultPopup(ShopController controller, string name, string text, string closeMethod)
        {
            GameObject popup = Ui.Go(controller.transform, name);
            Ui.Sprite(popup.transform, "Background", "popup");
            Ui.Text(popup.transform, "Text", text);
            Ui.Button(popup.transform, "BtnClose", "OK", controller, closeMethod);
            popup.SetActive(false);
            return popup;
        }

        /// <summary>UiGame/Shop/ShopRow: a row of two product views.</summary>
        public static GameObject ShopRow()
        {
            ShopRowView row = Ui.Add<ShopRowView>(null, "ShopRow");
            row.itemViews = new BaseInventoryItemView[2];
            for (int i = 0; i < row.itemViews.Length; i++)
            {
                ShopProductView view = Ui.Add<ShopProductView>(row.transform, "Product" + (i + 1));
                view.gameObject.AddComponent<tk2dUIItem>();
                GameObject baseContainer = Ui.Go(view.transform, "Base");
                view.lbName = Ui.Text(baseContainer.transform, "Name", "");
                tk2dSprite[] icons = new tk2dSprite[4];
                for (int t = 0; t < icons.Length; t++)
                {
                    icons[t] = Ui.Sprite(baseContainer.transform, "Icon" + Tabs[t], "");
                }
                // The shown icon starts as the first one, the Pack icon.
                view.iconSprite = icons[0];
                // The selection marker starts hidden.
                view.objSelected = Ui.Go(view.transform, "Selected", false);
                GameObject sale = Ui.Go(baseContainer.transform, "Sale");
                GameObject goldContainer = Ui.Go(baseContainer.transform, "GoldPrice");
                GameObject cashContainer = Ui.Go(baseContainer.transform, "CashPrice");
                Ui.Button(goldContainer.transform, "btn-buy-gold", "Buy", view, "BuyByGold");
                Ui.Button(cashContainer.transform, "btn-buy-cash", "Buy", view, "BuyByCash");
                Ui.Button(baseContainer.transform, "BtnInfo", "i", view, "OpenDescription");
                GameObject info = Ui.Go(view.transform, "Info");
                Ui.Button(info.transform, "BtnClose", "x", view, "CloseDescription");
                Inspector.Set(view, "productIcons", icons);
                Inspector.Set(view, "textDescription", Ui.Text(info.transform, "Description", ""));
                Inspector.Set(view, "textGold", Ui.Text(goldContainer.transform, "Price", ""));
                Inspector.Set(view, "textCash", Ui.Text(cashContainer.transform, "Price", ""));
                Inspector.Set(view, "textSale", Ui.Text(sale.transform, "Value", ""));
                Inspector.Set(view, "baseContainer", baseContainer);
                Inspector.Set(view, "infoContainer", info);
                Inspector.Set(view, "saleContainer", sale);
                Inspector.Set(view, "goldContainer", goldContainer);
                Inspector.Set(view, "cashContainer", cashContainer);
                row.itemViews[i] = view;
            }
            return row.gameObject;
        }
    }
}

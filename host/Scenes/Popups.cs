using UnityEngine;

namespace Host.Scenes
{
    /// <summary>The popup prefabs the game's commands spawn.</summary>
    public static class Popups
    {
        /// <summary>The prompt that asks for the storage permission ("thông báo xin quyền").</summary>
        public static GameObject PermissionPrompt()
        {
            PopupXinQuyen popup = Ui.Add<PopupXinQuyen>(null, "thongbaoxinquyen");
            Ui.Text(popup.transform, "Message", "DUUM needs access to storage to save your progress.");
            Ui.Button(popup.transform, "BtnAllow", "Allow", popup, "clickAllow");
            Ui.Button(popup.transform, "BtnDeny", "Deny", popup, "clickDeny");
            return popup.gameObject;
        }

        public static GameObject ReceiveRewardPopup()
        {
            ReceiveRewardPopup popup = Ui.Add<ReceiveRewardPopup>(null, "ReceiveRewardPopup");
            Ui.Text(popup.transform, "Title", "You received");
            Transform container = Ui.Go(popup.transform, "Items").transform;
            popup.itemViews = new ReceiveItemElement[6];
            for (int i = 0; i < popup.itemViews.Length; i++)
            {
                ReceiveItemElement item = Ui.Add<ReceiveItemElement>(container, "Item" + (i + 1));
                Inspector.Set(item, "itemIcon", Ui.Sprite(item.transform, "Icon", ""));
                Inspector.Set(item, "itemText", Ui.Text(item.transform, "Quantity", ""));
                popup.itemViews[i] = item;
            }
            Inspector.Set(popup, "itemContainer", container);
            Inspector.Set(popup, "containerOffset", new Vector3(-60f, -80f, 0f));
            Inspector.Set(popup, "maxItemPerRow", 3);
            Ui.Button(popup.transform, "BtnOk", "OK", popup, "Hide");
            return popup.gameObject;
        }
    }
}

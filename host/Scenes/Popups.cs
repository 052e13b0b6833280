/*
 * Factory methods that each build one popup with a null parent, attach its component, add texts
 * and buttons wired by method name, and return the root GameObject for the caller to spawn. The
 * open-box popup is the most involved: its GameObject is deactivated first, then given an animator
 * with named clips, three decoration groups, tier colours and a timed list of steps.
 */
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
            // Allow and Deny call clickAllow and clickDeny on the popup component.
            Ui.Button(popup.transform, "BtnAllow", "Allow", popup, "clickAllow");
            Ui.Button(popup.transform, "BtnDeny", "Deny", popup, "clickDeny");
            return popup.gameObject;
        }

        public static GameObject ReceiveRewardPopup()
        {
            ReceiveRewardPopup popup = Ui.Add<ReceiveRewardPopup>(null, "ReceiveRewardPopup");
            Ui.Text(popup.transform, "Title", "You received");
            Transform container = Ui.Go(popup.transform, "Items").transform;
            // Six item slots under the Items container, each with an icon and a quantity text. The
            // popup also gets the container, an offset of (-60, -80, 0) and a limit of 3 items per
            // row.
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

        public static GameObject ConfirmPopup()
        {
            ConfirmPopup popup = Ui.Add<ConfirmPopup>(null, "ConfirmPopup");
            popup.textContent = Ui.Text(popup.transform, "Text", "");
            Ui.Button(popup.transform, "BtnConfirm", "OK", popup, "Confirm");
            Ui.Button(popup.transform, "BtnCancel", "Cancel", popup, "Hide");
            return popup.gameObject;
        }

        public static GameObject ErrorPopup()
        {
            ErrorPopup popup = Ui.Add<ErrorPopup>(null, "ErrorPopup");
            popup.textContent = Ui.Text(popup.transform, "Text", "");
            // The close button has no target or method; the popup receives it as closeBtn.
            popup.closeBtn = Ui.Button(popup.transform, "BtnClose", "OK", null, null);
            return popup.gameObject;
        }

        /// <summary>The open-box popup: the box opens, the gun shows (with its upgrade), then the close button.</summary>
        public static GameObject OpenBoxPopup()
        {
            OpenBoxPopup popup = Ui.Add<OpenBoxPopup>(null, "OpenBoxPopup");
            // Deactivated before its children and the animator are added, so it starts hidden.
            popup.gameObject.SetActive(false);
            popup.boxAnimation = Ui.Add<Spine.Unity.SkeletonAnimation>(popup.transform, "Box");
            popup.animator = popup.gameObject.AddComponent<Animator>();
            popup.animator.AddClip("idle", 0.1f, true);
            // The clip names double as parameter names: showGun, upgradeGun and reset each bind a
            // parameter with their own name.
            foreach (string clip in new[] { "showGun", "upgradeGun", "reset" })
            {
                popup.animator.AddClip(clip, 0.5f, false);
                popup.animator.BindParameter(clip, clip);
            }
            popup.bgContainer = Ui.Go(popup.transform, "Background");
            Ui.Sprite(popup.bgContainer.transform, "Glow", "glow");
            popup.gunName = Ui.Text(popup.transform, "GunName", "");
            popup.gunUpgradeDescription = Ui.Text(popup.transform, "Upgrade", "");
            popup.gunIcon = new[] { Ui.Sprite(popup.transform, "GunIcon", "") };
            popup.rightDecoObject = Decoration(popup.transform, "DecoRight");
            popup.leftDecoObject = Decoration(popup.transform, "DecoLeft");
            popup.flashDecoObject = Decoration(popup.transform, "Flash");
            // Three decoration positions and three tier colours: gray, orange (1, 0.6, 0) and red.
            popup.decoPositions = new[] { new Vector3(100f, 0f, 0f), new Vector3(120f, 0f, 0f), new Vector3(140f, 0f, 0f) };
            popup.tierColors = new[] { Color.gray, new Color(1f, 0.6f, 0f, 1f), Color.red };
            popup.buttonContainer = Ui.Go(popup.transform, "Buttons");
            Ui.Add<ParticleSystem>(popup.buttonContainer.transform, "Sparkle");
            // As in ErrorPopup, the close button has no target or method and is handed to the
            // popup as closeBtn.
            popup.closeBtn = Ui.Button(popup.buttonContainer.transform, "BtnNext", "OK", null, null);
            // Steps are listed in rising time order: open box at 0.2, show gun at 0.8, upgrade at
            // 1.2 and idle at 1.6.
            popup.steps = new[]
            {
                new global::OpenBoxPopup.Step { state = global::OpenBoxPopup.StepState.OpenBox, time = 0.2f },
                new global::OpenBoxPopup.Step { state = global::OpenBoxPopup.StepState.ShowGun, time = 0.8f },
                new global::OpenBoxPopup.Step { state = global::OpenBoxPopup.StepState.UpgradeGun, time = 1.2f },
                new global::OpenBoxPopup.Step { state = global::OpenBoxPopup.StepState.Idle, time = 1.6f }
            };
            return popup.gameObject;
        }

        /// <summary>
        /// Each decoration steps every 0.1 in unscaled time and holds three star sprites, each with
        /// a MeshRenderer added.
        /// </summary>
        private static OpenBoxDecoration Decoration(Transform parent, string name)
        {
            OpenBoxDecoration deco = Ui.Add<OpenBoxDecoration>(parent, name);
            deco.timeStep = 0.1f;
            deco.isUnscaleTime = true;
            for (int i = 0; i < 3; i++)
            {
                Ui.Sprite(deco.transform, "Star" + (i + 1), "star").gameObject.AddComponent<MeshRenderer>();
            }
            return deco;
        }
    }
}

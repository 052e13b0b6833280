using UnityEngine;

namespace Host.Scenes
{
    /// <summary>Short ways for the scene builders to make what a scene file holds: objects, texts, sprites, buttons.</summary>
    public static class Ui
    {
        public static GameObject Go(Transform parent, string name, bool active = true)
        {
            GameObject go = Inspector.Child(parent, name);
            go.SetActive(active);
            return go;
        }

        public static T Add<T>(Transform parent, string name) where T : Component
        {
            return Inspector.Child<T>(parent, name);
        }

        public static tk2dTextMesh Text(Transform parent, string name, string text)
        {
            tk2dTextMesh mesh = Add<tk2dTextMesh>(parent, name);
            mesh.text = text;
            return mesh;
        }

        public static tk2dSprite Sprite(Transform parent, string name, string sprite)
        {
            tk2dSprite s = Add<tk2dSprite>(parent, name);
            s.SetSprite(sprite);
            return s;
        }

        /// <summary>A tk2d button whose click sends a message by name to a target, as the inspector wires it.</summary>
        public static tk2dUIItem Button(Transform parent, string name, string label, Component target, string method)
        {
            tk2dUIItem item = Add<tk2dUIItem>(parent, name);
            item.sendMessageTarget = target == null ? null : target.gameObject;
            item.SendMessageOnClickMethodName = method ?? string.Empty;
            if (label != null)
            {
                Text(item.transform, "Text", label);
            }
            return item;
        }

        /// <summary>An alert panel that slides in and out.</summary>
        public static AlertPanel Alert(Transform parent, string name, string message)
        {
            AlertPanel panel = Add<AlertPanel>(parent, name);
            Animator animator = Add<Animator>(panel.transform, "Animation");
            animator.AddClip("Idle", 0.1f, true);
            animator.AddClip("SlideIn", 0.3f, false);
            animator.AddClip("SlideOut", 0.3f, false);
            Text(panel.transform, "Message", message);
            Button(panel.transform, "BtnClose", "OK", panel, "Close");
            panel.gameObject.SetActive(false);
            return panel;
        }
    }
}

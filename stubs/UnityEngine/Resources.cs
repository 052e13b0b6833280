// Stand-in for UnityEngine.Resources and TextAsset: text assets are read from the Resources folder that the
// build copies beside the program; prefabs and other assets come from the host's asset builders.
using System;
using System.IO;
using System.Text;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public static class Resources
    {
        private static readonly string[] textExtensions = { ".json", ".txt", ".csv", ".bytes", ".xml" };

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

        public static Object Load(string path, Type systemTypeInstance)
        {
            Object asset = Engine.LoadAsset(path);
            if (asset != null)
            {
                if (systemTypeInstance.IsInstanceOfType(asset)) return asset;
                GameObject go = asset as GameObject;
                if (go != null && typeof(Component).IsAssignableFrom(systemTypeInstance)) return go.GetComponent(systemTypeInstance);
                return null;
            }
            if (!systemTypeInstance.IsAssignableFrom(typeof(TextAsset))) return null;
            foreach (string extension in textExtensions)
            {
                string file = Path.Combine(Engine.ResourcesRoot, path + extension);
                // Each call reads the file again and makes a new TextAsset, whereas Unity hands
                // back the same loaded asset for a path it has already loaded.
                if (File.Exists(file)) return new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileName(path) };
            }
            return null;
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            AsyncOperation op = new AsyncOperation();
            // The operation is already finished when it is returned, while in Unity the unload
            // goes on over later frames.
            op.Finish();
            return op;
        }
    }

    public class TextAsset : Object
    {
        private readonly byte[] data;

        public TextAsset() : this(string.Empty) { }

        public TextAsset(string text) { data = Encoding.UTF8.GetBytes(text ?? string.Empty); }

        internal TextAsset(byte[] data) { this.data = data; }

        public string text
        {
            get
            {
                string s = Encoding.UTF8.GetString(data);
                return s.Length > 0 && s[0] == '\uFEFF' ? s.Substring(1) : s;
            }
        }

        public override string ToString() { return text; }
    }
}

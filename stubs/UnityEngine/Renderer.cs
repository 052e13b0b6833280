// Stand-in for UnityEngine.Renderer, MeshRenderer, SkinnedMeshRenderer, SpriteRenderer, LineRenderer and
// TrailRenderer: they keep their state (enabled, materials, sprite, colour, line points) and draw nothing. As in
// Unity, reading material or materials gives this renderer its own copies of the shared materials; the bounds
// are the local bounds (a unit box unless the host sets localBounds) carried into world space.
using System;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public class Renderer : Component
    {
        private bool enabledValue = true;
        private Material[] sharedMaterialsValue = new Material[0];
        private Bounds localBoundsValue = new Bounds(Vector3.zero, Vector3.one);
        [NonSerialized] private bool ownMaterials;

        public bool enabled
        {
            get { return enabledValue; }
            set { enabledValue = value; }
        }

        public Material sharedMaterial
        {
            get { return sharedMaterialsValue.Length > 0 ? sharedMaterialsValue[0] : null; }
            set
            {
                if (sharedMaterialsValue.Length == 0) sharedMaterialsValue = new Material[1];
                sharedMaterialsValue[0] = value;
            }
        }

        public Material[] sharedMaterials
        {
            get { return (Material[])sharedMaterialsValue.Clone(); }
            set { sharedMaterialsValue = value == null ? new Material[0] : (Material[])value.Clone(); }
        }

        /// <summary>This renderer's own copy of its first material (made on first use, as Unity does).</summary>
        public Material material
        {
            get
            {
                if (sharedMaterialsValue.Length == 0) sharedMaterialsValue = new[] { new Material(Shader.Find("Standard")) };
                MakeOwnMaterials();
                return sharedMaterialsValue[0];
            }
            set
            {
                sharedMaterial = value;
                ownMaterials = true;
            }
        }

        public Material[] materials
        {
            get
            {
                MakeOwnMaterials();
                return (Material[])sharedMaterialsValue.Clone();
            }
            set
            {
                sharedMaterials = value;
                ownMaterials = true;
            }
        }

        private void MakeOwnMaterials()
        {
            if (ownMaterials) return;
            ownMaterials = true;
            for (int i = 0; i < sharedMaterialsValue.Length; i++)
            {
                Material m = sharedMaterialsValue[i];
                if (m != null) sharedMaterialsValue[i] = new Material(m) { name = m.name + " (Instance)" };
            }
        }

        /// <summary>The renderer's box in its own space; the host may set it to the model's size.</summary>
        public Bounds localBounds
        {
            get { return localBoundsValue; }
            set { localBoundsValue = value; }
        }

        /// <summary>The world-space box around the local bounds.</summary>
        public Bounds bounds
        {
            get
            {
                Transform t = transform;
                Vector3 half = Vector3.Scale(localBoundsValue.extents, t.lossyScale);
                Quaternion q = t.rotation;
                Vector3 ax = q * new Vector3(half.x, 0f, 0f), ay = q * new Vector3(0f, half.y, 0f), az = q * new Vector3(0f, 0f, half.z);
                Vector3 extents = new Vector3(
                    Math.Abs(ax.x) + Math.Abs(ay.x) + Math.Abs(az.x),
                    Math.Abs(ax.y) + Math.Abs(ay.y) + Math.Abs(az.y),
                    Math.Abs(ax.z) + Math.Abs(ay.z) + Math.Abs(az.z));
                return new Bounds(t.TransformPoint(localBoundsValue.center), extents * 2f);
            }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
    }

    public sealed class SpriteRenderer : Renderer, IDescribed
    {
        private Sprite spriteValue;
        private Color colorValue = Color.white;

        public Sprite sprite
        {
            get { return spriteValue; }
            set { spriteValue = value; }
        }

        public Color color
        {
            get { return colorValue; }
            set { colorValue = value; }
        }

        /// <summary>The sprite's name in brackets, while the renderer is enabled.</summary>
        public string Describe() { return enabled && spriteValue != null ? "[" + spriteValue.name + "]" : null; }
    }

    public sealed class LineRenderer : Renderer
    {
        private Vector3[] positions = new Vector3[2];
        private float startWidthValue = 1f;
        private float endWidthValue = 1f;

        public int positionCount
        {
            get { return positions.Length; }
            set { Array.Resize(ref positions, Math.Max(0, value)); }
        }

        public float startWidth
        {
            get { return startWidthValue; }
            set { startWidthValue = value; }
        }

        public float endWidth
        {
            get { return endWidthValue; }
            set { endWidthValue = value; }
        }

        public void SetPosition(int index, Vector3 position)
        {
            if (index < 0 || index >= positions.Length)
            {
                Debug.LogError("LineRenderer.SetPosition index out of bounds!");
                return;
            }
            positions[index] = position;
        }

        public Vector3 GetPosition(int index) { return index >= 0 && index < positions.Length ? positions[index] : Vector3.zero; }
    }

    public sealed class TrailRenderer : Renderer
    {
        private float timeValue = 5f;

        /// <summary>How long the trail lasts, in seconds.</summary>
        public float time
        {
            get { return timeValue; }
            set { timeValue = value; }
        }

        /// <summary>Removes the trail's points (there are none to draw here).</summary>
        public void Clear() { }
    }
}

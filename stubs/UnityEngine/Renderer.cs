// Stand-in for UnityEngine.Renderer, MeshRenderer, SkinnedMeshRenderer, SpriteRenderer, LineRenderer and
// TrailRenderer: they keep their state (enabled, materials, sprite, line points) and draw nothing. As in Unity,
// reading material or materials gives this renderer its own copies of the shared materials; the bounds are the
// local bounds (a unit box) carried into world space.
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

        /// <summary>This renderer's own copy of its first material (made on first use, as Unity does).</summary>
        public Material material
        {
            get
            {
                if (sharedMaterialsValue.Length == 0) sharedMaterialsValue = new[] { new Material(Shader.Find("Standard")) };
                MakeOwnMaterials();
                return sharedMaterialsValue[0];
            }
        }

        public Material[] materials
        {
            get
            {
                MakeOwnMaterials();
                return (Material[])sharedMaterialsValue.Clone();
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

        public Sprite sprite
        {
            set { spriteValue = value; }
        }

        /// <summary>The sprite's name in brackets, while the renderer is enabled.</summary>
        public string Describe() { return enabled && spriteValue != null ? "[" + spriteValue.name + "]" : null; }
    }

    public sealed class LineRenderer : Renderer
    {
        private Vector3[] positions = new Vector3[2];

        public float startWidth
        {
            set { }
        }

        public float endWidth
        {
            set { }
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
    }

    public sealed class TrailRenderer : Renderer
    {
        /// <summary>Removes the trail's points (there are none to draw here).</summary>
        public void Clear() { }
    }
}

using UnityEngine;

namespace Enemies
{
    /// <summary>
    /// Tints every material on the enemy, including LOD children, through the shader color
    /// "_Light". A timed reset restores normalColor.
    /// </summary>
    public class EnemyColorOverlay : MonoBehaviour
    {
        [SerializeField] private Color normalColor;
        [SerializeField] private Color hitColor;
        [SerializeField] private Color teleColor;

        private SkinnedMeshRenderer[] skinnedMeshRenderers;
        private MeshRenderer[] staticMeshRenderers;
        private void Awake()
        {
            // Get all SkinnedMeshRenderer including lowLevel MeshRenderers 
            GetAllSkinnedMeshRenderers();
            // Get all MeshRenderer including lowLevel MeshRenderers
            GetAllStaticMeshRenderers();
        }

        /// <summary>
        /// Pressing B plays the teleport flash in any build.
        /// </summary>
        private void Update()
        {
            if (Input.GetKeyDown(KeyCode.B))
            {
                SetHitTeleColorOverlay();
            }
        }

        private void GetAllStaticMeshRenderers()
        {
            var staticMeshLists = new System.Collections.Generic.List<MeshRenderer>();
            // GetComponentsInChildren also returns this object's own renderer, so it is listed
            // twice. Setting the same color twice gives the same result.
            var ownRenderer = GetComponent<MeshRenderer>();
            if (ownRenderer)
                staticMeshLists.Add(ownRenderer);

            // Inactive children are skipped here. Below, objects with AutomaticLOD are searched
            // with includeInactive so hidden LOD renderers are tinted too, which may list some
            // renderers again.
            staticMeshRenderers = GetComponentsInChildren<MeshRenderer>();
            if (staticMeshRenderers == null) return;
            if (staticMeshRenderers.Length == 0) return;

            for (var i = 0; i < staticMeshRenderers.Length; i++)
            {
                staticMeshLists.Add(staticMeshRenderers[i]);
                var lodAutomatic = staticMeshRenderers[i].GetComponent<AutomaticLOD>();
                if (!lodAutomatic)
                    continue;

                var otherRenderers = staticMeshRenderers[i].gameObject.GetComponentsInChildren<MeshRenderer>(true);
                staticMeshLists.AddRange(otherRenderers);
            }

            staticMeshRenderers = staticMeshLists.ToArray();
        }

        /// <summary>
        ///
        /// This method is used for getting all the <code>SkinnedMeshRenderer</code> from the <code>Enemy</code>.
        /// 
        /// It loads all the <code>SkinnedMeshRenderer</code> from Enemy's <code>Child GameObjects</code>.
        /// Then run
        ///
        ///     tempRenderer = GameObject.GetComponentsInChildren<SkinnedMeshRenderer>();
        ///     (SkinnedMeshRenderer[])
        ///
        /// to find all <code>SkinnedMeshRenderer</code>.
        /// 
        /// 
        /// After we got all <code>SkinnedMeshRenderer</code>, we add it to our list.
        /// Next, we need to find all <code>Levels of Detail</code> of the <code>SkinnedMeshRenderer</code>.
        ///
        /// If a Enemy has <code>Levels of Detail</code>, it has a <code>AutomaticLOD</code> component.
        /// So we can find it by <code>GetComponent<AutomaticLOD></code>.
        /// When we have the <code>AutomaticLOD</code> component, we will find all child
        /// <code>SkinnedMeshRenderer</code>.
        /// 
        ///
        /// Finally, we store the list of <code>SkinnedMeshRenderer</code>.
        /// </summary>
        private void GetAllSkinnedMeshRenderers()
        {
            var skinnedMeshRendererLists = new System.Collections.Generic.List<SkinnedMeshRenderer>();

            skinnedMeshRenderers = GetComponentsInChildren<SkinnedMeshRenderer>();
            // GetComponentsInChildren returns an empty array rather than null. With no renderers
            // the array stays empty and the tint loops do nothing.
            if (skinnedMeshRenderers == null) return;
            if (skinnedMeshRenderers.Length == 0) return;

            for (var i = 0; i < skinnedMeshRenderers.Length; i++)
            {
                skinnedMeshRendererLists.Add(skinnedMeshRenderers[i]);
                var lodAutomatic = skinnedMeshRenderers[i].GetComponent<AutomaticLOD>();
                if (!lodAutomatic)
                    continue;

                var otherRenderers = skinnedMeshRenderers[i].gameObject.GetComponentsInChildren<SkinnedMeshRenderer>(true);
                skinnedMeshRendererLists.AddRange(otherRenderers);
            }

            skinnedMeshRenderers = skinnedMeshRendererLists.ToArray();
        }


        /// <summary>
        ///
        /// This method is used for set <code>Enemy color overlay</code> when hit.
        /// 
        /// This means, we will change some properties in <code>Material Shader</code>
        /// from <code>Normal state</code> to <code>Hit state</code>.
        ///
        /// We have some <code>Materials</code> from one <code>Enemy</code>.
        /// So we need to change all those <code>Materials</code>.
        /// 
        /// 
        /// In Unity, <code>Material</code> don't have a property for set <code>Color overlay</code>.
        ///
        /// For setting <code>color overlay</code> we need to change <code>Shader</code>.
        /// Each <code>Shader</code> has its own property.
        /// For example, normal state value is empty (float value: 0), hit state value is white (float value: 1).
        /// 
        ///
        /// After set <code>Hit state</code>, we delay 0.1 seconds and set <code>Normal state</code>.
        /// </summary>
        public void SetHitColorOverlay()
        {
            if (skinnedMeshRenderers != null)
            {
                for (var i = 0; i < skinnedMeshRenderers.Length; i++)
                {
                    // Reading materials returns per-renderer copies and a new array on every
                    // access, so the tint affects this enemy only.
                    for (var j = 0; j < skinnedMeshRenderers[i].materials.Length; j++)
                    {
                        skinnedMeshRenderers[i].materials[j].SetColor("_Light", hitColor);
                    }
                }
            }
            if (staticMeshRenderers != null)
            {
                for (var i = 0; i < staticMeshRenderers.Length; i++)
                {
                    for (var j = 0; j < staticMeshRenderers[i].materials.Length; j++)
                    {
                        staticMeshRenderers[i].materials[j].SetColor("_Light", hitColor);
                    }
                }
            }

            // Each call queues another reset. A reset queued by an earlier hit can clear a newer
            // tint before its own 0.1 s ends.
            Invoke("SetNormalColorOverlay", 0.1f);
        }

        private void SetNormalColorOverlay()
        {
            if (skinnedMeshRenderers != null)
            {
                for (var i = 0; i < skinnedMeshRenderers.Length; i++)
                {
                    for (var j = 0; j < skinnedMeshRenderers[i].materials.Length; j++)
                    {
                        skinnedMeshRenderers[i].materials[j].SetColor("_Light", normalColor);
                    }
                }
            }
            if (staticMeshRenderers != null)
            {
                for (var i = 0; i < staticMeshRenderers.Length; i++)
                {
                    for (var j = 0; j < staticMeshRenderers[i].materials.Length; j++)
                    {
                        staticMeshRenderers[i].materials[j].SetColor("_Light", normalColor);
                    }
                }
            }
        }
        public void SetHitTeleColorOverlay()
        {
            if (skinnedMeshRenderers != null)
            {
                for (var i = 0; i < skinnedMeshRenderers.Length; i++)
                {
                    for (var j = 0; j < skinnedMeshRenderers[i].materials.Length; j++)
                    {
                        skinnedMeshRenderers[i].materials[j].SetColor("_Light", teleColor);
                    }
                }
            }
            if (staticMeshRenderers != null)
            {
                for (var i = 0; i < staticMeshRenderers.Length; i++)
                {
                    for (var j = 0; j < staticMeshRenderers[i].materials.Length; j++)
                    {
                        staticMeshRenderers[i].materials[j].SetColor("_Light", teleColor);
                    }
                }
            }

            // Same timed reset as the hit flash, using teleColor.
            Invoke("SetNormalColorOverlay", 0.1f);
        }
    }
}

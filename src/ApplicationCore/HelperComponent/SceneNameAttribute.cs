using UnityEngine;

namespace ApplicationCore.HelperComponent
{
    /// <summary>Marks a string field that holds a scene name (the inspector shows a scene picker).</summary>
    public class SceneNameAttribute : PropertyAttribute
    {
    }
}

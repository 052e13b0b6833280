using UnityEngine;

namespace ApplicationCore.HelperComponent
{
    /// <summary>Marks a field that holds tag names (the inspector shows the project's tags).</summary>
    public class TagsDropDownAttribute : PropertyAttribute
    {
    }
}

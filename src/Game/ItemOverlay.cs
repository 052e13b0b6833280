using UnityEngine;

/// <summary>The overlay of the item buttons in a level (only shown and hidden).</summary>
public class ItemOverlay : MonoBehaviour
{
}

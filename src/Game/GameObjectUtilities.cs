using UnityEngine;

/// <summary>GameObject helpers.</summary>
public static class GameObjectUtilities
{
    /// <summary>Puts an object and everything under it on a layer.</summary>
    public static void SetLayer(GameObject gameObject, int layer)
    {
        gameObject.layer = layer;
        foreach (Transform child in gameObject.transform)
        {
            SetLayer(child.gameObject, layer);
        }
    }
}

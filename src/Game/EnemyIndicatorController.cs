using UnityEngine;

/// <summary>Marks on the screen's edge toward enemies out of view (the player only holds a reference to it).</summary>
public class EnemyIndicatorController : MonoBehaviour
{
}

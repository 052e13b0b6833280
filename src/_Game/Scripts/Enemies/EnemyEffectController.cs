/*
 * Relays OnEnemyHitGround calls to the listeners on onEnemyHitGround.
 */
using UnityEngine;

public class EnemyEffectController : MonoBehaviour {

    [SerializeField]
    UnityEngine.Events.UnityEvent onEnemyHitGround;

    public void OnEnemyHitGround() {
        onEnemyHitGround.Invoke();
    }
}

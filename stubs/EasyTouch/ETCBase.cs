// Stand-in for EasyTouch Controls' base control (ETCBase): the two axes and the move events that the inspector
// wires (onMove, onMoveEnd). No finger touches the control: at the end of each frame the axes go back to zero,
// and a control whose value was not zero raises onMoveEnd.
using System;
using UnityEngine;
using UnityEngine.Events;

public abstract class ETCBase : MonoBehaviour
{
    [Serializable] public class OnMoveHandler : UnityEvent<Vector2> { }
    [Serializable] public class OnMoveEndHandler : UnityEvent { }

    public ETCAxis axisX = new ETCAxis();
    public ETCAxis axisY = new ETCAxis();

    [SerializeField] public OnMoveHandler onMove = new OnMoveHandler();
    [SerializeField] public OnMoveEndHandler onMoveEnd = new OnMoveEndHandler();

    private void LateUpdate()
    {
        Vector2 old = new Vector2(axisX.axisValue, axisY.axisValue);
        axisX.axisValue = 0f;
        axisY.axisValue = 0f;
        if (old != Vector2.zero)
        {
            onMoveEnd.Invoke();
        }
    }
}

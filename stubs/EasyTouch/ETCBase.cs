// Stand-in for EasyTouch Controls' base control (ETCBase): the two axes and the move events that the inspector
// wires (onMove with the axes' values, onMoveEnd), and the finger's part for the host: SimulateDrag and
// SimulateRelease. As EasyTouch does at the end of each frame, a control with a non-zero value raises onMove,
// and one whose value went back to zero raises onMoveEnd; lifting the finger resets the axes and raises onMoveEnd.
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

    [NonSerialized] private bool isOnTouch;
    [NonSerialized] private Vector2 tmpAxis;

    /// <summary>
    /// The host's finger moves on the control by delta (touching it first if needed). A touch pad's value is the
    /// movement of this frame; a joystick's is where its thumb now is (kept within the unit circle). False if the
    /// control is inactive or disabled.
    /// </summary>
    public bool SimulateDrag(Vector2 delta)
    {
        if (!isActiveAndEnabled)
        {
            return false;
        }
        isOnTouch = true;
        tmpAxis = Dragged(tmpAxis, delta);
        return true;
    }

    /// <summary>The host's finger leaves the control: the axes go back to zero and onMoveEnd is raised.</summary>
    public void SimulateRelease()
    {
        if (!isOnTouch)
        {
            return;
        }
        isOnTouch = false;
        tmpAxis = Vector2.zero;
        axisX.axisValue = 0f;
        axisY.axisValue = 0f;
        onMoveEnd.Invoke();
    }

    /// <summary>The control's value after a drag by delta.</summary>
    protected abstract Vector2 Dragged(Vector2 value, Vector2 delta);

    /// <summary>Whether the value is used up once a frame has read it (a touch pad), or stays (a joystick).</summary>
    protected abstract bool ValueIsPerFrame { get; }

    private void LateUpdate()
    {
        Vector2 old = new Vector2(axisX.axisValue, axisY.axisValue);
        axisX.axisValue = isOnTouch ? tmpAxis.x : 0f;
        axisY.axisValue = isOnTouch ? tmpAxis.y : 0f;
        if (axisX.axisValue != 0f || axisY.axisValue != 0f)
        {
            onMove.Invoke(new Vector2(axisX.axisValue, axisY.axisValue));
        }
        else if (old != Vector2.zero)
        {
            onMoveEnd.Invoke();
        }
        if (ValueIsPerFrame)
        {
            tmpAxis = Vector2.zero;
        }
    }
}

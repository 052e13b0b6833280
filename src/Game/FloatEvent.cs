/*
 * A UnityEvent carrying one float, serializable so it can be wired in the Inspector.
 */
using System;
using UnityEngine.Events;

[Serializable]
public class FloatEvent : UnityEvent<float>
{
}

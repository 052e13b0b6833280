/*
 * A serializable UnityEvent that hands its listeners a GameObject.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

[Serializable]
public class GameObjectEvent : UnityEvent<GameObject>
{
}

/*
 * A message type plus an optional int payload; the one-argument constructor leaves data null.
 */
using UnityEngine;

public class DuumMessage
{
    public DuumMessageType type;
    public int[] data;
    public DuumMessage(DuumMessageType type)
    {
        this.type = type;
    }

    public DuumMessage(DuumMessageType type, int[] data)
    {
        this.type = type;
        this.data = data;
    }
}

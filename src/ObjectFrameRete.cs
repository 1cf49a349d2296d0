/*
 * Extends a replay snapshot with the positions of the chain's interior nodes.
 */
using UnityEngine;

public class ObjectFrameRete : ObjectFrame
{
    public Vector3[] pos;
}

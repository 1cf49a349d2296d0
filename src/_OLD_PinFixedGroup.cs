/*
 * Empty class that declares only the type name, with no members.
 */
using UnityEngine;

public class _OLD_PinFixedGroup
{
}

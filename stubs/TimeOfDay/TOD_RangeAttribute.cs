// Stand-in for the Time of Day sky package: the range attribute of its inspector fields. Not the package's code.
using System;

[AttributeUsage(AttributeTargets.Field)]
public class TOD_RangeAttribute : Attribute
{
    public TOD_RangeAttribute(float min, float max) { }
}

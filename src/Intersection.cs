/*
 * Segment intersection tests: a private 2D crossing check, and a 3D routine that returns where a
 * line meets a segment through an out parameter.
 */
using UnityEngine;
public class Intersection
{
    private static bool FasterLineSegmentIntersection(Vector2 p1, Vector2 p2, Vector2 p3, Vector2 p4)
    {
        Vector2 p = p2 - p1;
        Vector2 q = p3 - p4;
        Vector2 p13 = p1 - p3;

        // det and det2 are the segments' parameters scaled by denom; a zero denom means parallel
        // segments, which return false.
        float det = q.y * p13.x - q.x * p13.y;
        float denom = p.y * q.x - p.x * q.y;
        float det2 = p.x * p13.y - p.y * p13.x;
        float numer = denom;

        bool isect = true;

        if (denom == 0 || numer == 0)
        {
            isect = false;
        }
        else
        {
            // The bounds flip with the sign of denom, so each parameter is checked to lie in [0,
            // 1].
            if (denom > 0)
            {
                if (det < 0 || det > denom) isect = false;
            }
            else
            {
                if (det > 0 || det < denom) isect = false;
            }

            if (isect && numer > 0)
            {
                if (det2 < 0 || det2 > numer) isect = false;
            }
            else
            {
                if (det2 > 0 || det2 < numer) isect = false;
            }
        }

        return isect;
    }

    public static bool LineLineIntersection(out Vector3 intersection, Vector3 linePoint1, Vector3 lineVec1, Vector3 linePoint2, Vector3 lineVec2)
    {
        intersection = Vector3.zero;

        Vector3 lineVec3 = linePoint2 - linePoint1;
        Vector3 crossVec1and2 = Vector3.Cross(lineVec1, lineVec2);
        Vector3 crossVec3and2 = Vector3.Cross(lineVec3, lineVec2);

        // A non-zero triple product means the lines are skew (not coplanar), so they are rejected.
        float planarFactor = Vector3.Dot(lineVec3, crossVec1and2);
        if (Mathf.Abs(planarFactor) >= 0.00001f)
        {
            return false;
        }

        float s = Vector3.Dot(crossVec3and2, crossVec1and2) / crossVec1and2.sqrMagnitude;

        // Only s from 0 to 1 is kept, which puts the hit between linePoint1 and linePoint1 +
        // lineVec1; parallel lines give 0/0 here, a NaN that fails both tests and returns false.
        if (s >= 0.0f && s <= 1.0f)
        {
            intersection = linePoint1 + (lineVec1 * s);
            return true;
        }
        return false;
    }
}

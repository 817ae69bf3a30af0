using UnityEngine;

/// <summary>
/// Geometry on the ground plane.
/// </summary>
public static class GeometryTool
{
    /// <summary>
    /// Sets perpendicular to the unit vector at a right angle to dir on the ground plane (dir
    /// turned 90 degrees clockwise seen from above).
    /// </summary>
    public static void PerpendicularVector(Vector3 dir, ref Vector3 perpendicular)
    {
        perpendicular = Vector3.Cross(Vector3.up, dir);
        perpendicular.y = 0f;
        perpendicular.Normalize();
    }

    /// <summary>
    /// True when point lies in the region between the segment line1Point1-line1Point2 and the
    /// segment line2Point1-line2Point2, i.e. inside (or on the edge of) the quadrilateral
    /// line1Point1, line1Point2, line2Point2, line2Point1.
    /// </summary>
    public static bool BetweenTwoLine(Vector2 line1Point1, Vector2 line1Point2, Vector2 line2Point1, Vector2 line2Point2, Vector2 point)
    {
        Vector2[] corners = new Vector2[] { line1Point1, line1Point2, line2Point2, line2Point1 };

        bool anyPositive = false;
        bool anyNegative = false;

        for (int i = 0; i < corners.Length; i++)
        {
            Vector2 a = corners[i];
            Vector2 b = corners[(i + 1) % corners.Length];

            float side = (b.x - a.x) * (point.y - a.y) - (b.y - a.y) * (point.x - a.x);

            if (side > 0f)
            {
                anyPositive = true;
            }
            else if (side < 0f)
            {
                anyNegative = true;
            }
        }

        return !(anyPositive && anyNegative);
    }
}

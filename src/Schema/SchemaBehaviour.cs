using UnityEngine;
using System.Collections.Generic;

namespace Schema
{
    /// <summary>
    /// Base of the set-up behaviours: each places the objects of a schema on the pitch. The
    /// objects come keyed by the hash of the tag id that plays each role; configuration maps the
    /// role name ("Ball", "Target", "Keeper", ...) to that tag id.
    /// </summary>
    public abstract class SchemaBehaviour : ScriptableObject
    {
        /// <summary>
        /// Role name to tag id, filled by whoever loads the schema.
        /// </summary>
        public Dictionary<string, string> configuration = new Dictionary<string, string>();

        public SchemaBehaviour()
        {
        }

        /// <summary>
        /// Runtime form: schemaName names the running schema and schemaArea the area it runs in.
        /// </summary>
        public abstract void Execute(string schemaName, Area schemaArea, Dictionary<int, List<GameObject>> args);

        /// <summary>
        /// Editor-time form, without a schema area.
        /// </summary>
        public abstract void Execute(Dictionary<int, List<GameObject>> args);

        /// <summary>
        /// The penalty area on the goal line of the near corner flags, on the XZ plane: areaC is
        /// the middle of that goal line, areaL and areaR the area's corners on it (length apart,
        /// toward the near left and right flags), areaT the middle of its far side (depth into the
        /// field, toward the far flags). areaRotation is the heading of the field's inward
        /// direction in degrees (0 along +z, 90 along +x), maxBallDistanceToArea the distance from
        /// areaC to the area's farthest corner, and areaRect the XZ rectangle that holds the area
        /// (x in x, z in y). Heights are those of the near flags' middle.
        /// </summary>
        protected void CalculatePenaltyArea(float length, float depth, Vector3 nearL, Vector3 nearR, Vector3 farR, Vector3 farL,
            ref Vector3 areaC, ref Vector3 areaL, ref Vector3 areaR, ref Vector3 areaT, ref float areaRotation,
            ref float maxBallDistanceToArea, ref Rect areaRect)
        {
            areaC = (nearL + nearR) * 0.5f;

            Vector3 farC = (farL + farR) * 0.5f;
            Vector3 inward = farC - areaC;
            inward.y = 0f;
            inward.Normalize();

            Vector3 alongLine = nearL - nearR;
            alongLine.y = 0f;
            alongLine.Normalize();

            areaL = areaC + alongLine * (length * 0.5f);
            areaR = areaC - alongLine * (length * 0.5f);
            areaT = areaC + inward * depth;

            areaRotation = Mathf.Atan2(inward.x, inward.z) * Mathf.Rad2Deg;

            Vector3 farCornerL = areaL + inward * depth;
            Vector3 farCornerR = areaR + inward * depth;

            maxBallDistanceToArea = Mathf.Max(Vector3.Distance(areaC, farCornerL), Vector3.Distance(areaC, farCornerR));

            float minX = Mathf.Min(areaL.x, areaR.x, farCornerL.x, farCornerR.x);
            float maxX = Mathf.Max(areaL.x, areaR.x, farCornerL.x, farCornerR.x);
            float minZ = Mathf.Min(areaL.z, areaR.z, farCornerL.z, farCornerR.z);
            float maxZ = Mathf.Max(areaL.z, areaR.z, farCornerL.z, farCornerR.z);

            areaRect = new Rect(minX, minZ, maxX - minX, maxZ - minZ);
        }
    }
}

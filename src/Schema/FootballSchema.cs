/*
 * Defines a football schema area as a serializable ScriptableObject, with its script name and that
 * name's hash code exposed as static identifiers. The constructor sets the area's defaults: Y
 * position locked, spawn count from 0 to 22, no entity scaling and the forward shown. SetData runs
 * the shared SetDataInternal copy and then overwrites those same five settings from another
 * SchemaArea.
 */
using Schema;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Schema
{
    [System.Serializable]
    public class FootballSchema : SchemaArea
    {
        static string gScriptName = "FootballSchema";
        static int gScriptId = gScriptName.GetHashCode();

        public const int footbalMinSpawn = 0;
        public const int footbalMaxSpawn = 22;

        public static string AtomicScriptName
        {
            get
            {
                return gScriptName;
            }
        }

        public static int AtomicScriptID
        {
            get
            {
                return gScriptId;
            }
        }

        public FootballSchema()
        {
            scriptName = gScriptName;
            lockPosAxeY = true;
            minSpawnNumber = 0;
            maxSpawnNumber = footbalMaxSpawn;
            entitiesUsingScale = false;
            showForward = true;
        }

        public override void SetData(SchemaArea schema)
        {
            SetDataInternal(schema);

            lockPosAxeY = schema.LockPosAxeY;
            minSpawnNumber = schema.MinSpawnNumber;
            maxSpawnNumber = schema.MaxSpawnNumber;
            entitiesUsingScale = schema.EntitiesUsingScale;
            showForward = schema.ShowForward;
        }

        /// <summary>
        /// Created through ScriptableObject.CreateInstance, which Unity requires for
        /// ScriptableObject types, so the constructor defaults apply to the new instance.
        /// </summary>
        public static FootballSchema Create()
        {
            return ScriptableObject.CreateInstance<FootballSchema>();
        }
    }
}

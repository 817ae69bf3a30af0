using UnityEngine;

namespace Schema
{
    /// <summary>
    /// Settings of a schema area asset: the script it runs and how its entities are placed.
    /// </summary>
    [System.Serializable]
    public abstract class SchemaArea : ScriptableObject
    {
        [SerializeField]
        protected string scriptName;

        [SerializeField]
        protected bool lockPosAxeY;

        [SerializeField]
        protected int minSpawnNumber;

        [SerializeField]
        protected int maxSpawnNumber;

        [SerializeField]
        protected bool entitiesUsingScale;

        [SerializeField]
        protected bool showForward;

        public bool LockPosAxeY
        {
            get
            {
                return lockPosAxeY;
            }
        }

        public int MinSpawnNumber
        {
            get
            {
                return minSpawnNumber;
            }
        }

        public int MaxSpawnNumber
        {
            get
            {
                return maxSpawnNumber;
            }
        }

        public bool EntitiesUsingScale
        {
            get
            {
                return entitiesUsingScale;
            }
        }

        public bool ShowForward
        {
            get
            {
                return showForward;
            }
        }

        public abstract void SetData(SchemaArea schema);

        /// <summary>
        /// Copies what every area has in common: the script it runs.
        /// </summary>
        protected void SetDataInternal(SchemaArea schema)
        {
            scriptName = schema.scriptName;
        }
    }
}

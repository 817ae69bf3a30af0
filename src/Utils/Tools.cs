using UnityEngine;

namespace Utils
{
    public static class Tools
    {
        /// <summary>
        /// The first transform named childName in root's hierarchy (root itself, then its
        /// children depth first, inactive ones too), or null.
        /// </summary>
        public static Transform FindTransform(Transform root, string childName)
        {
            if (root.name == childName)
            {
                return root;
            }

            for (int i = 0; i < root.childCount; i++)
            {
                Transform found = FindTransform(root.GetChild(i), childName);

                if (found != null)
                {
                    return found;
                }
            }

            return null;
        }
    }
}

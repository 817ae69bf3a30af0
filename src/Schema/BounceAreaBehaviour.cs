using UnityEngine;
using System.Collections.Generic;

namespace Schema
{
    /// <summary>
    /// Behaviour registered under the "BounceArea" script name; both Execute overloads pass the
    /// area name, or an empty string, on to ExecuteBounce.
    /// </summary>
    public class BounceAreaBehaviour : SchemaBehaviour
    {
        const string _script = "BounceArea";

        /// <summary>
        /// Executes the bounce the specified areaName and args.
        /// </summary>
        /// <param name="areaName">Area name.</param>
        /// <param name="args">Arguments.</param>
        void ExecuteBounce(string areaName, Dictionary<int, List<GameObject>> args)
        {
        }

        /// <summary>
        /// EEXECUTE THIS BEHAVIOURE
        /// </summary>
        /// <param name="schemaName">Monitor Name</param>
        /// <param name="schemaArea">Area Reference</param>
        /// <param name="args">Objects refs</param>
        public override void Execute(string schemaName, Area schemaArea, Dictionary<int, List<GameObject>> args)
        {
            ExecuteBounce(schemaArea.Name, args);
        }

        /// <summary>
        /// Overload without a schema area, so an empty area name is passed.
        /// </summary>
        public override void Execute(Dictionary<int, List<GameObject>> args)
        {
            ExecuteBounce(string.Empty, args);
        }
    }
}

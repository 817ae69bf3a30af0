using UnityEngine;

namespace ObjectsPool
{
    /// <summary>
    /// A pooled object's hooks, called by the pool that owns it: OnPrewarm when it is made ahead
    /// of use, OnInstantiate when it is made, OnActivate when it is handed out, OnDeactivate when it
    /// comes back, OnDestroy when it goes. Each does nothing unless overridden.
    /// </summary>
    public class ManagedObject : MonoBehaviour
    {
        public virtual void OnPrewarm() {}

        public virtual void OnInstantiate() {}

        public virtual void OnDestroy() {}

        public virtual void OnActivate() {}

        public virtual void OnDeactivate() {}
    }
}

/*
 * Pooled object whose only override keeps it across scene loads.
 */
using UnityEngine;

public class GenericManagedObject : ObjectsPool.ManagedObject {

    public GenericManagedObject() : base() {}

    public override void OnPrewarm() {
        DontDestroyOnLoad(gameObject);
    }
}

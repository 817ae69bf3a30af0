/*
 * Pooled free-kick object whose overrides all have empty bodies, with no DontDestroyOnLoad call.
 */
using UnityEngine;

public class FreeKickManagedObject : ObjectsPool.ManagedObject {

    public FreeKickManagedObject() : base() {}

    public override void OnPrewarm() {}

    public override void OnInstantiate() {}

    public override void OnDestroy() {}

}

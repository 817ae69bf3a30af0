/*
 * Pooled character object kept alive across scene loads; other overrides are empty.
 */
using UnityEngine;

public class CharacterManagedObject : ObjectsPool.ManagedObject {

    public override void OnPrewarm() {
        DontDestroyOnLoad(gameObject);
    }

    public override void OnInstantiate() {}

    public override void OnDestroy() {}

}

/*
 * Pooled stadium object kept alive across scene loads by OnPrewarm; its other overrides and
 * GetStadiumGoal have empty bodies.
 */
using UnityEngine;

public class StadiumManagedObject : ObjectsPool.ManagedObject {

    public StadiumManagedObject() : base() { }

    void GetStadiumGoal() {
    }

    public override void OnPrewarm() {
        DontDestroyOnLoad(gameObject);
    }
    
    public override void OnInstantiate() {}
    
    public override void OnActivate() {}
    
    public override void OnDeactivate() {}
	
    public override void OnDestroy() {}
		
}

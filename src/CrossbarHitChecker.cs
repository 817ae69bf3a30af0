/*
 * Trigger that raises OnSuccess with 0 when an object tagged Ball enters it; subscribers are
 * dropped on disable or destroy, so listeners must resubscribe after reactivation.
 */
using UnityEngine;

public class CrossbarHitChecker : TrainingManagedObject {
	
    public event System.Action<int> OnSuccess;
		
    public override void OnPrewarm() {
        DontDestroyOnLoad(gameObject);
    }
	
    void Start() {
		
    }
	
    void OnDisable() {
        OnSuccess = null;
    }
	
    void OnDestroy() {
        OnSuccess = null;
    }
	
    void OnTriggerEnter(Collider other) {
        if (other.tag == "Ball") {
            OnSuccess(0);
        }
    }
	
}

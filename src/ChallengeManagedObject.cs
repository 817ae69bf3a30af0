/*
 * Pooled challenge object whose rigidbody is put to sleep on activation and woken on a later
 * Update, once any challenge object has been hit, collided with or triggered. The wake flag is
 * static and shared by every instance, while colliderAwait makes each instance wake only once per
 * activation.
 */
using UnityEngine;

public class ChallengeManagedObject : ObjectsPool.ManagedObject {

    public int priority = 0;

    private bool colliderAwait = true;

    private static bool colliderActivated = false;

    public override void OnPrewarm() {
        DontDestroyOnLoad(gameObject);
    }

    public override void OnInstantiate() {}

    public override void OnDestroy() {}

    public override void OnActivate() {
        if(gameObject.GetComponent<Rigidbody>()) {
            gameObject.GetComponent<Rigidbody>().Sleep();
        }
        colliderAwait = true;
        enabled = true;
        // Resets the shared flag, so activating any one instance makes every other instance wait
        // for a new hit as well.
        colliderActivated = false;
    }

    protected void Update() {
        if(colliderActivated && colliderAwait) {
            if(gameObject.GetComponent<Rigidbody>()) {
                gameObject.GetComponent<Rigidbody>().WakeUp();
                colliderAwait = false;
            }
        }
    }

    public override void OnDeactivate() {}
    
    public virtual void OnHit(GameObject sender) {
        colliderActivated = true;
    }
    
    protected void OnCollisionEnter(Collision collision) {
        colliderActivated = true;
    }
    
    protected virtual void OnTriggerEnter(Collider other) {
        colliderActivated = true;
    }
}

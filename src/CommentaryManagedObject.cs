/*
 * Pooled commentary object kept across scene loads that records, in local DateTime ticks, when it
 * was last instantiated, read through Timestamp.
 */
using UnityEngine;
using System;

public class CommentaryManagedObject : ObjectsPool.ManagedObject {

    private long timestamp = 0;
    public long Timestamp {
        get {
            return timestamp;
        }
    }

    public override void OnPrewarm() {
        DontDestroyOnLoad(gameObject);
    }

    public override void OnInstantiate() {
        timestamp = DateTime.Now.Ticks;
    }

    public override void OnDestroy() {}

}

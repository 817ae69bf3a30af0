using UnityEngine;

/// <summary>
/// The endurance game board: its moving targets (children named by each component's tagertName)
/// go back and forth between PointA and PointB (local positions), one way in duration seconds of
/// game time, while moving is enabled; a target that is not visible is hidden.
/// </summary>
public class TrainingManagedPianoPunteggio : TrainingManagedObject {

    private GameboardBehaviourInfoComposite movingObjectInfo;

    private Transform[] movingObjects = new Transform[0];

    private bool movingEnabled;

    private float movingTime;

    /// <summary>
    /// Stops and forgets the moving targets of a previous set-up.
    /// </summary>
    public void Init() {
        movingEnabled = false;
        movingTime = 0f;
        movingObjectInfo = null;
        movingObjects = new Transform[0];
    }

    /// <summary>
    /// Takes the targets of info and puts each at its PointA, shown or hidden as it says.
    /// </summary>
    public void SetEnduranceGameMovingObjectInfo(GameboardBehaviourInfoComposite info) {
        movingObjectInfo = info;
        movingTime = 0f;
        movingObjects = new Transform[info.Components.Count];

        for (int i = 0; i < movingObjects.Length; i++) {
            GameboardBehaviourInfoCompoment component = info.Components[i];

            movingObjects[i] = Utils.Tools.FindTransform(transform, component.tagertName);

            if (movingObjects[i] != null) {
                movingObjects[i].localPosition = component.PointA;
                movingObjects[i].gameObject.SetActive(component.isVisible);
            }
        }
    }

    public void EnableMovingObjects(bool enable) {
        movingEnabled = enable;
    }

    void Update() {
        if (!movingEnabled || movingObjectInfo == null) {
            return;
        }

        movingTime += Time.deltaTime;

        for (int i = 0; i < movingObjects.Length; i++) {
            GameboardBehaviourInfoCompoment component = movingObjectInfo.Components[i];

            if (movingObjects[i] == null || component.duration <= 0f) {
                continue;
            }

            float t = Mathf.PingPong(movingTime / component.duration, 1f);
            movingObjects[i].localPosition = Vector3.Lerp(component.PointA, component.PointB, t);
        }
    }
}

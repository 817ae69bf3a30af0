/// <summary>
/// A pooled object of the training set-ups.
/// </summary>
public class TrainingManagedObject : ObjectsPool.ManagedObject {

    public override void OnPrewarm() {}
}

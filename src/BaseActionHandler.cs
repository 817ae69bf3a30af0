using System;

/// <summary>
/// Abstract base whose subclasses implement every handler and action step; the base itself only
/// stores an integer ID given at construction.
/// </summary>
public abstract class BaseActionHandler {
    public readonly int ID;

    public abstract void InitializeHandler ();
    public abstract void TerminateHandler ();
    public abstract void InterruptAction (Action<BaseActionParam> actionCallback, BaseActionParam inOutParam);
    public abstract void InitAction (BaseActionParam inOutParam);
    public abstract void StartAction (Action<BaseActionParam> actionCallback, BaseActionParam inOutParam);

    /// <summary>
    /// ID is assigned only here and, being readonly, cannot change afterward.
    /// </summary>
    public BaseActionHandler (int id) {
        ID = id;
    }
}

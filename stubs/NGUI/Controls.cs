// Stand-in for NGUI (global namespace, as NGUI): EventDelegate and the controls src uses (UIButton,
// UIProgressBar with UISlider and UIScrollBar, UIToggle, UIGrid, UIScrollView, UIDragScrollView,
// UIDragDropItem). Input arrives as the NGUI event messages a UICamera would send to the pressed
// object (OnClick, OnDragStart, OnDrag, OnDragEnd): the host's `send <object> OnClick` is a press.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

// A call to make when a control changes or a tween ends: a C# callback, or a method by name on a
// target behaviour (public or not, no parameters), as NGUI's inspector wires them.
[Serializable]
public class EventDelegate
{
    public delegate void Callback();

    public MonoBehaviour target;
    public string methodName;
    public bool oneShot;
    Callback callback;

    public EventDelegate() { }
    public EventDelegate(Callback call) { callback = call; }
    public EventDelegate(MonoBehaviour target, string methodName) { this.target = target; this.methodName = methodName; }

    public bool isValid { get { return callback != null || (target != null && !string.IsNullOrEmpty(methodName)); } }

    public bool Execute()
    {
        if (callback != null)
        {
            callback();
            return true;
        }
        if (target == null || string.IsNullOrEmpty(methodName)) return false;
        for (Type t = target.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
        {
            MethodInfo m = t.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
            if (m == null) continue;
            try { m.Invoke(target, null); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
            return true;
        }
        Debug.LogError("EventDelegate: " + target.GetType().Name + " has no method " + methodName + "()");
        return false;
    }

    public static void Execute(List<EventDelegate> list)
    {
        if (list == null) return;
        foreach (EventDelegate d in list.ToArray())
        {
            if (d == null || !d.isValid) continue;
            if (d.oneShot) list.Remove(d);
            d.Execute();
        }
    }

    public static EventDelegate Add(List<EventDelegate> list, Callback callback) { return Add(list, callback, false); }
    public static EventDelegate Add(List<EventDelegate> list, Callback callback, bool oneShot)
    {
        EventDelegate d = new EventDelegate(callback) { oneShot = oneShot };
        list.Add(d);
        return d;
    }

    public override string ToString()
    {
        if (callback != null) return (callback.Target != null ? callback.Target.GetType().Name + "." : "") + callback.Method.Name;
        return (target != null ? target.GetType().Name : "?") + "." + methodName;
    }
}

// A button: a press (the OnClick message) runs onClick while the button is enabled. isEnabled
// follows the object's collider when it has one (NGUI disables presses through it), else the
// component's own enabled flag.
public class UIButton : MonoBehaviour
{
    public static UIButton current;

    public List<EventDelegate> onClick = new List<EventDelegate>();

    public bool isEnabled
    {
        get
        {
            if (!enabled) return false;
            Collider c = GetComponent<Collider>();
            return c == null || c.enabled;
        }
        set
        {
            Collider c = GetComponent<Collider>();
            if (c != null) c.enabled = value;
            else enabled = value;
        }
    }

    protected virtual void OnClick()
    {
        if (!isEnabled || current != null) return;
        current = this;
        try { EventDelegate.Execute(onClick); }
        finally { current = null; }
    }
}

// A 0..1 value with onChange, run when the value changes (UIProgressBar.current is the control).
public class UIProgressBar : MonoBehaviour
{
    public static UIProgressBar current;

    public List<EventDelegate> onChange = new List<EventDelegate>();
    public int numberOfSteps;
    [SerializeField] float mValue = 1f;

    public float value
    {
        get { return numberOfSteps > 1 ? Mathf.Round(mValue * (numberOfSteps - 1)) / (numberOfSteps - 1) : mValue; }
        set
        {
            float v = Mathf.Clamp01(value);
            if (v == mValue) return;
            float before = this.value;
            mValue = v;
            if (this.value == before) return;
            UIProgressBar previous = current;
            current = this;
            try { EventDelegate.Execute(onChange); }
            finally { current = previous; }
        }
    }
}

public class UISlider : UIProgressBar { }

public class UIScrollBar : UIProgressBar
{
}

// A check box: a press (OnClick) flips value; onChange runs when the value changes
// (UIToggle.current is the toggle).
public class UIToggle : MonoBehaviour
{
    public static UIToggle current;

    public List<EventDelegate> onChange = new List<EventDelegate>();
    [SerializeField] bool mIsActive;

    public bool value
    {
        get { return mIsActive; }
        set
        {
            if (mIsActive == value) return;
            mIsActive = value;
            UIToggle previous = current;
            current = this;
            try { EventDelegate.Execute(onChange); }
            finally { current = previous; }
        }
    }

    void OnClick()
    {
        if (enabled) value = !value;
    }
}

// Lays its children out in cells: along a row (Horizontal) or a column (Vertical), starting a new
// line after maxPerLine cells (0: one line). Cell i's local position is (cellWidth * column,
// -cellHeight * row), keeping its z. Inactive children are skipped when hideInactive is set.
// Children are laid out in sibling order, or sorted (Alphabetic: by name, ordinal; Horizontal/
// Vertical: by position; Custom: the overridable Sort). Done at Start, on Reposition(), and on the
// next Update/LateUpdate after repositionNow is set.
public class UIGrid : MonoBehaviour
{
    public enum Arrangement { Horizontal, Vertical }
    public enum Sorting { None, Alphabetic, Horizontal, Vertical, Custom }

    public Arrangement arrangement = Arrangement.Horizontal;
    public Sorting sorting = Sorting.None;
    public int maxPerLine;
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public bool hideInactive = true;
    public bool repositionNow;

    void Start() { Reposition(); }
    void Update() { if (repositionNow) Reposition(); }
    void LateUpdate() { if (repositionNow) Reposition(); }

    public List<Transform> GetChildList()
    {
        List<Transform> list = new List<Transform>();
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform t = transform.GetChild(i);
            if (!hideInactive || t.gameObject.activeSelf) list.Add(t);
        }
        switch (sorting)
        {
            case Sorting.Alphabetic: return list.OrderBy(t => t.name, StringComparer.Ordinal).ToList();
            case Sorting.Horizontal: return list.OrderBy(t => t.localPosition.x).ToList();
            case Sorting.Vertical: return list.OrderBy(t => -t.localPosition.y).ToList();
            case Sorting.Custom: Sort(list); break;
        }
        return list;
    }

    protected virtual void Sort(List<Transform> list) { }

    public void Reposition()
    {
        repositionNow = false;
        int x = 0, y = 0;
        foreach (Transform t in GetChildList())
        {
            float z = t.localPosition.z;
            t.localPosition = arrangement == Arrangement.Horizontal
                ? new Vector3(cellWidth * x, 0f - cellHeight * y, z)
                : new Vector3(cellWidth * y, 0f - cellHeight * x, z);
            if (maxPerLine > 0 && ++x >= maxPerLine)
            {
                x = 0;
                y++;
            }
            else if (maxPerLine <= 0) x++;
        }
    }
}

// A scrolled area: dragging moves this object; ResetPosition puts it back where it started.
public class UIScrollView : MonoBehaviour
{
    public enum Movement { Horizontal, Vertical, Unrestricted }

    public Movement movement = Movement.Horizontal;
    Vector3 startPosition;
    bool hasStart;

    void Awake() { Remember(); }

    void Remember()
    {
        if (hasStart) return;
        startPosition = transform.localPosition;
        hasStart = true;
    }

    public void ResetPosition()
    {
        Remember();
        transform.localPosition = startPosition;
    }

    public void MoveRelative(Vector3 relative)
    {
        Remember();
        if (movement == Movement.Horizontal) relative.y = 0f;
        else if (movement == Movement.Vertical) relative.x = 0f;
        relative.z = 0f;
        transform.localPosition += relative;
    }
}

// Lets a drag on this object scroll scrollView (or the nearest scroll view above it).
public class UIDragScrollView : MonoBehaviour
{
    [HideInInspector] public UIScrollView scrollView;

    void OnDrag(Vector2 delta)
    {
        UIScrollView sv = scrollView != null ? scrollView : GetComponentInParent<UIScrollView>();
        if (sv != null && enabled) sv.MoveRelative(delta);
    }
}

// A surface that takes dropped items: a released item goes under it.
public class UIDragDropContainer : MonoBehaviour
{
}

// An item that can be dragged and dropped: OnDragStart / OnDrag(delta) / OnDragEnd messages drive
// it; the drop surface is UICamera.hoveredObject. A release over a UIDragDropContainer (the
// surface or one above it) moves the item under that container, otherwise back under the parent
// it had (mParent); grids above both are repositioned.
public class UIDragDropItem : MonoBehaviour
{
    public enum Restriction { None, Horizontal, Vertical }

    public Restriction restriction = Restriction.None;
    protected Transform mTrans;
    protected Transform mParent;
    protected bool mDragging;

    void OnDragStart()
    {
        if (!enabled || mDragging) return;
        mDragging = true;
        OnDragDropStart();
    }

    void OnDrag(Vector2 delta)
    {
        if (!mDragging) return;
        if (restriction == Restriction.Horizontal) delta.y = 0f;
        else if (restriction == Restriction.Vertical) delta.x = 0f;
        OnDragDropMove(delta);
    }

    void OnDragEnd()
    {
        if (!mDragging) return;
        mDragging = false;
        OnDragDropRelease(UICamera.hoveredObject);
    }

    protected virtual void OnDragDropStart()
    {
        mTrans = transform;
        mParent = mTrans.parent;
    }

    protected virtual void OnDragDropMove(Vector2 delta) { mTrans.localPosition += (Vector3)delta; }

    protected virtual void OnDragDropRelease(GameObject surface)
    {
        if (mTrans == null) mTrans = transform;
        UIDragDropContainer container = surface != null ? surface.GetComponentInParent<UIDragDropContainer>() : null;
        mTrans.parent = container != null ? container.transform : mParent;
        RepositionGrid(mParent);
        RepositionGrid(mTrans.parent);
    }

    static void RepositionGrid(Transform t)
    {
        UIGrid grid = t != null ? t.GetComponentInParent<UIGrid>() : null;
        if (grid != null) grid.repositionNow = true;
    }
}

using UnityEngine;

/// <summary>
/// Scrolls the view holding a child so the child sits at the view's start (Min), middle or end;
/// viewSize is the visible length along the scroll direction.
/// </summary>
public class UIViewChild : MonoBehaviour
{
    public enum CenterOn { Min, Center, Max }

    public CenterOn typeOfCenter = CenterOn.Center;
    public float viewSize = 960f;

    public void CenterTo(Transform child)
    {
        UIScrollView view = child.GetComponentInParent<UIScrollView>();
        if (view == null) return;
        float at = typeOfCenter == CenterOn.Min ? 0f : typeOfCenter == CenterOn.Center ? viewSize * 0.5f : viewSize;
        // Where the child is now in the view's parent space, and where it should be.
        Vector3 now = view.transform.localPosition + view.transform.InverseTransformPoint(child.position);
        view.MoveRelative(new Vector3(at, -at, 0f) - now);
    }

    /// <summary>
    /// Whether the child lies outside the view (viewSize long along the scroll direction, its edges
    /// moved out by displaceX and displaceY); a child in no scroll view is never clipped.
    /// </summary>
    public bool IsClipped(Transform child, float displaceX, float displaceY)
    {
        UIScrollView view = child.GetComponentInParent<UIScrollView>();
        if (view == null) return false;
        Vector3 at = view.transform.localPosition + view.transform.InverseTransformPoint(child.position);
        if (view.movement == UIScrollView.Movement.Horizontal) return at.x < -displaceX || at.x > viewSize + displaceX;
        return at.y > displaceY || at.y < -viewSize - displaceY;
    }
}

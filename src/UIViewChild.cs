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
}

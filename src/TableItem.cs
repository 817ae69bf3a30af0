using UnityEngine;

/// <summary>
/// A row of a table: its labels (all the row's labels unless the row lists them).
/// </summary>
public class TableItem : MonoBehaviour
{
    protected UILabel[] labels;

    protected void Awake()
    {
        labels = GetComponentsInChildren<UILabel>();
    }

    protected void OnDestroy()
    {
        labels = null;
    }
}

using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A grid filled with copies of an element prefab: AddElem adds one under this object (the grid)
/// and Reposition lays them out.
/// </summary>
public class UIGridFiller : MonoBehaviour
{
    [SerializeField] protected GameObject elemPrefab;

    protected List<GameObject> elemsGameObject = new List<GameObject>();

    UIGrid grid;

    public int Count { get { return elemsGameObject.Count; } }

    public UIGrid RealGrid { get { return grid; } }

    void Awake()
    {
        grid = GetComponent<UIGrid>();
        if (grid == null) grid = gameObject.AddComponent<UIGrid>();
        // The prefab is an asset, not one of the grid's children: a template standing under the
        // grid is taken out of it.
        if (elemPrefab.transform.parent == transform)
        {
            elemPrefab.SetActive(false);
            elemPrefab.transform.parent = null;
        }
    }

    public GameObject AddElem()
    {
        GameObject elem = Instantiate(elemPrefab, transform);
        elem.SetActive(true);
        elemsGameObject.Add(elem);
        return elem;
    }

    public void Reposition()
    {
        grid.Reposition();
    }
}

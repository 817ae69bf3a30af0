/*
 * Writes given text into a serialized price label and shows or hides this whole object.
 */
using UnityEngine;

public class SalesTicket : MonoBehaviour
{
    [SerializeField]
    private UILabel oldPriceMoney;

    private void Awake()
    {
        // Public methods still work while the component is disabled.
        enabled = false;
    }

    public void SetOldPrice(string oldPriceText)
    {
        oldPriceMoney.text = oldPriceText;
    }

    public void SetActive(bool active)
    {
        base.gameObject.SetActive(active);
    }
}

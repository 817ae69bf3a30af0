/*
 * Wraps one inventory action and its UI item so that a receiver can run them later. SetAction
 * stores the pair, and Execute hands both to the receiver given at construction.
 */
using UnityEngine;

public class InventoryCommandConcrete : InventoryCommandInterface
{
    private UIInventoryItem m_uiItem;
    private InventoryCommandReceiverInterface m_receiver;
    private InventoryActionEnum m_action;

    public InventoryCommandConcrete(InventoryCommandReceiverInterface i_receiver)
    {
        m_receiver = i_receiver;
    }

    public void SetAction(InventoryActionEnum i_action, UIInventoryItem i_uiItem)
    {
        m_action = i_action;
        m_uiItem = i_uiItem;
    }

    public void Execute()
    {
        m_receiver.Action(m_action, m_uiItem);
    }
}

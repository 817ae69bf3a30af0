using System;

namespace UIMenu
{
    /// <summary>
    /// Base of the in-game item contents (drink, medikit). OnDrinkPressed tells the energy bars
    /// that a drink was used.
    /// </summary>
    public abstract class InGameItem : IMenuContent
    {
        public static event Action OnDrinkPressed;
    }
}

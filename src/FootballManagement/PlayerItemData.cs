using System;

namespace FootballManagement {
/// <summary>
/// What a shop category sells: consumables (drinks, medikits) or the player's items.
/// </summary>
public enum PlayerItemType {
  Consumable,
  Item
}

/// <summary>
/// The kinds of item the player wears.
/// </summary>
public enum ItemType {
  FootballShoes,
  ShinGuards,
  KinesioTaping
}

/// <summary>
/// An item the shops sell, with its prices.
/// </summary>
public class PlayerItemData {
  public string ID;
  public ItemType Type;
  public int MoneyPrice;
  public int GoldPrice;
}
}

using System;

namespace FootballManagement {
public enum ConsumableType {
  Drink,
  Medikit,
  EventTicket
}

public class ConsumableData {
  public string ID;
  public ConsumableType Type;
  public int MoneyPrice;
  public int GoldPrice;
  /// <summary>Energy a drink gives, or injury weeks a medikit heals.</summary>
  public int Value;
}
}

using System;

namespace FootballManagement {
public enum ConsumableType {
  Drink,
  Medikit
}

public class ConsumableData {
  public string ID;
  public ConsumableType Type;
  public int MoneyPrice;
  /// <summary>Energy a drink gives, or injury weeks a medikit heals.</summary>
  public int Value;
}
}

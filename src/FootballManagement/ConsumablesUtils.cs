using System;

namespace FootballManagement {
public static class ConsumablesUtils {
  /// <summary>
  /// A medikit is kept in the player's kit bag; drinks and event tickets are used from the menus.
  /// </summary>
  public static bool ConsumableTypeIsEquippable(ConsumableType type) {
    return type == ConsumableType.Medikit;
  }
}
}

using System;
using System.Collections.Generic;
using UnityEngine;

namespace FootballManagement {
/// <summary>
/// The shop categories (Resources/Shop/ItemsShopCategoryInfo): what each sells (categoryType a
/// PlayerItemType, itemType a ConsumableType or ItemType name) and the shop page that sells it.
/// </summary>
public class ItemsShopCategoryInfo {
  public class Entry {
    public string categoryType;
    public string itemType;
    public string itemShopContentId;
  }

  public List<Entry> itemsCategoryInfo = new List<Entry>();

  public void Load() {
    itemsCategoryInfo.Clear();
    foreach(object o in (List<object>) MiniJSON.Json.Deserialize(Resources.Load<TextAsset>("Shop/ItemsShopCategoryInfo").text)) {
      Dictionary<string, object> e = (Dictionary<string, object>) o;
      itemsCategoryInfo.Add(new Entry { categoryType = (string) e["categoryType"], itemType = (string) e["itemType"],
        itemShopContentId = (string) e["itemShopContentId"] });
    }
  }
}
}

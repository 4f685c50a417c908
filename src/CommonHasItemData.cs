/*
 * Records an item ID, its type and a held count through plain get/set properties. The count is a
 * signed int, and nothing stops it from being set below zero.
 */
using UnityEngine;

public class CommonHasItemData {

  // MasterDBのカラム
  private int    _itemId;
  private int    _itemType;
  private int    _hasCount;

  public int itemId
  {
    get
    {
      return this._itemId;
    }
    set
    {
      this._itemId = value;
    }
  }

  public int itemType
  {
    get
    {
      return this._itemType;
    }
    set
    {
      this._itemType = value;
    }
  }

  public int hasCount
  {
    get
    {
      return this._hasCount;
    }
    set
    {
      this._hasCount = value;
    }
  }
}

/*
 * Holds one item record from the master database as plain get/set properties that store and return
 * values unchanged. effectId and effectValue are kept side by side as an int and a float. The
 * class never reads its own fields, so any meaning or range comes from the code that loads and
 * uses it.
 */
using UnityEngine;

public class CommonItemData {

  // MasterDBのカラム
  private int    _itemId;
  private int    _itemType;
  private string _itemName;
  private int    _effectId;
  private float  _effectValue;
  /// <summary>
  /// Unsigned, like the hero price, so it cannot hold a negative amount.
  /// </summary>
  private uint   _price;
  private string _explanation;
  private string _atlasName;
  private string _simple;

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

  public string itemName
  {
    get
    {
      return this._itemName;
    }
    set
    {
      this._itemName = value;
    }
  }

  public int effectId
  {
    get
    {
      return this._effectId;
    }
    set
    {
      this._effectId = value;
    }
  }

  public float effectValue
  {
    get
    {
      return this._effectValue;
    }
    set
    {
      this._effectValue = value;
    }
  }

  public uint price
  {
    get
    {
      return this._price;
    }
    set
    {
      this._price = value;
    }
  }
  public string explanation
  {
    get
    {
      return this._explanation;
    }
    set
    {
      this._explanation = value;
    }
  }
  public string atlasName
  {
    get
    {
      return this._atlasName;
    }
    set
    {
      this._atlasName = value;
    }
  }
  public string simple
  {
    get
    {
      return this._simple;
    }
    set
    {
      this._simple = value;
    }
  }
}

/*
 * Holds one present entry from the master database (an ID, a type, a count and a message) as plain
 * get/set properties. getCount has no bounds check, so zero or negative counts are kept as given.
 */
using UnityEngine;

public class CommonPresentData {

  // MasterDBのカラム
  private int    _preId;
  private int    _preType;
  private int    _getCount;
  private string _preMsg;

  public int preId
  {
    get
    {
      return this._preId;
    }
    set
    {
      this._preId = value;
    }
  }

  public int preType
  {
    get
    {
      return this._preType;
    }
    set
    {
      this._preType = value;
    }
  }

  public int getCount
  {
    get
    {
      return this._getCount;
    }
    set
    {
      this._getCount = value;
    }
  }

  public string preMsg
  {
    get
    {
      return this._preMsg;
    }
    set
    {
      this._preMsg = value;
    }
  }
}

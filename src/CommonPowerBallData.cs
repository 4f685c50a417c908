/*
 * Describes one purchasable pack with a shop ID, a yen amount, a powerball count and a product ID
 * string, each behind a plain get/set property. Both amounts are unsigned, so neither can be
 * negative.
 */
using UnityEngine;

public class CommonPowerBallData {

  private int _shopId;
  private uint _yen;
  private uint _powerball;
  private string _productId;


  public int shopId
  {
    get
    {
      return this._shopId;
    }
    set
    {
      this._shopId = value;
    }
  }

  public uint yen
  {
    get
    {
      return this._yen;
    }
    set
    {
      this._yen = value;
    }
  }

  public uint powerball
  {
    get
    {
      return this._powerball;
    }
    set
    {
      this._powerball = value;
    }
  }

  public string productId
  {
    get
    {
      return this._productId;
    }
    set
    {
      this._productId = value;
    }
  }
}

/*
 * Holds one hero record read from the master database as plain fields. Each field sits behind a
 * get/set property that stores and returns values unchanged, with no checks. Nothing in the class
 * fills or validates the record, so callers set each property after construction. Until then,
 * string fields stay null and numeric fields stay zero.
 */
using UnityEngine;

public class CommonCharacterData {

  // MasterDBのカラム
  private int    _heroId;
  private string _heroName;
  private float  _fuelMax;
  private float  _gravity;
  private float  _linear;
  /// <summary>
  /// Unlike rocketSpeed this value is an int, so a fractional rate cannot be stored here.
  /// </summary>
  private int    _rSpeed;
  private float  _rocketSpeed;
  private int    _passive;
  /// <summary>
  /// Stored as uint, so a price cannot be negative; a signed int variable needs an explicit cast
  /// before it can be assigned.
  /// </summary>
  private uint   _price;
  private string _explanation;
  private string _shopText;

  public int heroId
  {
    get
    {
      return this._heroId;
    }
    set
    {
      this._heroId = value;
    }
  }

  public string heroName
  {
    get
    {
      return this._heroName;
    }
    set
    {
      this._heroName = value;
    }
  }

  public float fuelMax
  {
    get
    {
      return this._fuelMax;
    }
    set
    {
      this._fuelMax = value;
    }
  }

  public float gravity
  {
    get
    {
      return this._gravity;
    }
    set
    {
      this._gravity = value;
    }
  }

  public float linear
  {
    get
    {
      return this._linear;
    }
    set
    {
      this._linear = value;
    }
  }

  public int rSpeed
  {
    get
    {
      return this._rSpeed;
    }
    set
    {
      this._rSpeed = value;
    }
  }

  public float rocketSpeed
  {
    get
    {
      return this._rocketSpeed;
    }
    set
    {
      this._rocketSpeed = value;
    }
  }

  public int passive
  {
    get
    {
      return this._passive;
    }
    set
    {
      this._passive = value;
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
  public string shopText
  {
    get
    {
      return this._shopText;
    }
    set
    {
      this._shopText = value;
    }
  }
}

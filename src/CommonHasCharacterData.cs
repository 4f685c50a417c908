/*
 * Pairs a hero ID with a boolean active flag through two plain get/set properties with no checks.
 */
using UnityEngine;

public class CommonHasCharacterData {

  // MasterDBのカラム
  private int    _heroId;
  private bool   _active;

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

  public bool active
  {
    get
    {
      return this._active;
    }
    set
    {
      this._active = value;
    }
  }
}

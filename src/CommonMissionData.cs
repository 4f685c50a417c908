/*
 * Describes one mission of a stage, including a list of gimmick type IDs, through plain get/set
 * properties.
 */
using System.Collections.Generic;
using UnityEngine;

public class CommonMissionData {

  private int             _stageId;
  private int             _missionId;
  private string          _mName;
  /// <summary>
  /// Starts as an empty list rather than null, so callers can Add right after construction. The
  /// getter hands out this same list, so changes made through it change the instance. The setter
  /// replaces the list object, and assigning null makes later reads return null.
  /// </summary>
  private List<int>       _gimmickType = new List<int>();
  private string          _layerName;
  private string          _atlasName;

  public int stageId
  {
    get
    {
      return this._stageId;
    }
    set
    {
      this._stageId = value;
    }
  }
  public int missionId
  {
    get
    {
      return this._missionId;
    }
    set
    {
      this._missionId = value;
    }
  }
  public string mName
  {
    get
    {
      return this._mName;
    }
    set
    {
      this._mName = value;
    }
  }
  public List<int> gimmickType
  {
    get
    {
      return this._gimmickType;
    }
    set
    {
      this._gimmickType = value;
    }
  }
  public string layerName
  {
    get
    {
      return this._layerName;
    }
    set
    {
      this._layerName = value;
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
}

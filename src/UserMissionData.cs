/// <summary>
/// Holds a player's progress for one mission as plain get/set properties: missionId, clearFlg,
/// playFlg and medalCount. The two flags are independent, so setting clearFlg does not turn on
/// playFlg, and medalCount has no bounds.
/// </summary>
public class UserMissionData {

  // UserMissionのTable定義に登録されています。

  private int    _missionId;
  private bool   _clearFlg;
  private bool   _playFlg;
  private int    _medalCount;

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
  public bool clearFlg
  {
    get
    {
      return this._clearFlg;
    }
    set
    {
      this._clearFlg = value;
    }
  }
  public bool playFlg
  {
    get
    {
      return this._playFlg;
    }
    set
    {
      this._playFlg = value;
    }
  }
  public int medalCount
  {
    get
    {
      return this._medalCount;
    }
    set
    {
      this._medalCount = value;
    }
  }
}

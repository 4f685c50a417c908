/*
 * Carries one mission's ordering, camera height and other table values as plain get/set
 * properties. Nothing here checks ranges or ties orderId to missionId, so ordering depends on
 * whoever fills the objects.
 */
using UnityEngine;

public class MissionStageData {

  // MissionのTable定義に登録されています。

  private int    _missionId;           // ミッションのID
  private int    _orderId;             // ミッションの順番
  private int    _nDirect;             // 難易度
  private float  _cam_height;         // カメラの初期位置のせいか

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

  public int orderId
  {
    get
    {
      return this._orderId;
    }
    set
    {
      this._orderId = value;
    }
  }

  public int nDirect
  {
    get
    {
      return this._nDirect;
    }
    set
    {
      this._nDirect = value;
    }
  }
  public float cam_height
  {
    get
    {
      return this._cam_height;
    }
    set
    {
      this._cam_height = value;
    }
  }
}

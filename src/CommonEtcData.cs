/*
 * Keeps assorted app-wide settings and flags as plain properties that accept any value.
 * InitEtcData is the one method that puts them all into a fixed starting state. A new instance
 * starts with every flag false and both ints zero until InitEtcData runs.
 */
using UnityEngine;

public class CommonEtcData {

	// その他、随時増やしていく想定の内容

  private bool _analyzeFlg;
  private bool _serialFlg;
  private bool _loginFlg;
  private int  _interruptMid;
  private int  _handMode;
  private bool _bgmFlg;
  private bool _seFlg;

  public bool analyzeFlg
  {
    get
    {
      return this._analyzeFlg;
    }
    set
    {
      this._analyzeFlg = value;
    }
  }

  public bool serialFlg
  {
    get
    {
      return this._serialFlg;
    }
    set
    {
      this._serialFlg = value;
    }
  }

  public bool loginFlg
  {
    get
    {
      return this._loginFlg;
    }
    set
    {
      this._loginFlg = value;
    }
  }

  public int interruptMid
  {
    get
    {
      return this._interruptMid;
    }
    set
    {
      this._interruptMid = value;
    }
  }

  public int handMode
  {
    get
    {
      return this._handMode;
    }
    set
    {
      this._handMode = value;
    }
  }

  public bool bgmFlg
  {
    get
    {
      return this._bgmFlg;
    }
    set
    {
      this._bgmFlg = value;
    }
  }

  public bool seFlg
  {
    get
    {
      return this._seFlg;
    }
    set
    {
      this._seFlg = value;
    }
  }

  ///----------------------------------------------------------------------
  /// <summary>
  /// EtcData 初期化処理
  /// </summary>
  public void InitEtcData()
  {
    _analyzeFlg = false;
    _serialFlg = false;
    _loginFlg = false;
    _interruptMid = 0;
    // This is the only field reset to something other than false or zero; an instance that never
    // calls this method keeps handMode at 0 instead of the right-handed constant.
    _handMode = Define.CONFIG_HANDED_RIGHT;
    _bgmFlg = false;
    _seFlg = false;
  }
}

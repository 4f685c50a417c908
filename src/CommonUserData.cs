/*
 * Tracks a player's ID, powerball and energy balances, the time of the last energy recovery and a
 * mission-clear flag. The setters and the Plus/Sub methods keep both balances between zero and a
 * Define maximum. InitUserData sets a starting state, and CalculateRocoveryTime later uses
 * recvTime to add energy for each elapsed recovery interval.
 */
using System;
using UnityEngine;

public class CommonUserData {

  private int      _userId;
  private uint     _powerBall;
  private uint     _energy;
  private DateTime _recvTime;
  private bool     _mClearFlg;

  public int userId
  {
    get
    {
      return this._userId;
    }
    set
    {
      this._userId = value;
    }
  }

  public uint powerBall
  {
    get
    {
      return this._powerBall;
    }
    set
    {
      this._powerBall = value;
      if(this._powerBall > Define.POWERBALL_MAX)
      {
        this._powerBall = Define.POWERBALL_MAX;
      }
    }
  }

  public void PlusPowerBall(uint ball)
  {
    this._powerBall += ball;
    if(this._powerBall > Define.POWERBALL_MAX)
    {
      this._powerBall = Define.POWERBALL_MAX;
    }
  }

  /// <summary>
  /// Removing more than the balance leaves zero instead of letting the unsigned value wrap around;
  /// for example, 3 balls minus 5 gives 0.
  /// </summary>
  public void SubPowerBall(uint ball)
  {
    if(ball > this._powerBall)
    {
      this._powerBall = 0;
      return;
    }
    this._powerBall -= ball;
  }

  public uint energy
  {
    get
    {
      return this._energy;
    }
    set
    {
      this._energy = value;
      if(this._energy > Define.ENERGY_MAX)
      {
        this._energy = Define.ENERGY_MAX;
      }
    }
  }

  public void PlusEnergy(uint e)
  {
    this._energy += e;
    if(this._energy > Define.ENERGY_MAX)
    {
      this._energy = Define.ENERGY_MAX;
    }
  }

  public void SubEnergy(uint e)
  {
    if(e > this._energy)
    {
      this._energy = 0;
      return;
    }
    this._energy -= e;
  }

  public DateTime recvTime
  {
    get
    {
      return this._recvTime;
    }
    set
    {
      this._recvTime = value;
    }
  }

  public void CalculateRocoveryTime()
  {
    DateTime baseTime;
    DateTime nowTime = DateTime.Now; //現在時刻の取得
    TimeSpan span = new TimeSpan(0, 0, Define.ENERGY_RECOVER_SEC);

    if(nowTime.CompareTo(new DateTime()) == 0)
    {
      return;
    }

    // Advances recvTime one whole interval at a time and adds one energy for each interval that
    // ends before now. For example, with energy two below the maximum and three and a half
    // intervals elapsed, two units are added, then the maximum check sets recvTime to now. If
    // energy stays below the maximum, recvTime stops on the last boundary, so the partial interval
    // carries over to the next call.
    while(true)
    {
      baseTime = _recvTime;
      if(this._energy >= Define.ENERGY_MAX)
      {
        this._recvTime = nowTime;
        break;
      }
      
      DateTime tmp = baseTime + span;
      
      if(nowTime > tmp)
      {
        this._energy += 1;
        this._recvTime = tmp;
      }
      
      if(tmp >= nowTime)
      {
        break;
      }
    }
  }

  public bool mClearFlg
  {
    get
    {
      return this._mClearFlg;
    }
    set
    {
      this._mClearFlg = value;
    }
  }

  public void InitUserData(int uId)
  {
    this._userId = uId;
    this._energy = Define.ENERGY_MAX;
    this._powerBall = 0;
    this._recvTime = DateTime.Now;
    this._mClearFlg = false;
  }
}

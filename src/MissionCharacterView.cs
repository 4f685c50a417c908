/*
 * Drives the player character on the mission screen. It sets per-character stats from character
 * data and equipped items, and moves the character sideways each frame while moveFlg is set. It
 * also handles fuel use, guard stops on blocks, crashes, catapult launches, warps and dash boosts.
 * Init must run first, since it fills the speed, fuel, gravity, drag and boost particle base rate
 * that later calls restore or scale. Wall views report hits through MountChara and CollisionChara,
 * and outcomes go back to MissionManageController. Timed effects run as coroutines or Invoke calls
 * started by name, so those strings must match the method names exactly.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// ミッション画面キャラクタ処理
public class MissionCharacterView : MonoBehaviour 
{
	/// <summary>
	/// Found by scene name in Awake; supplies the UI root, reticle, stage contents and block
	/// effects, and receives crash and warp completion.
	/// </summary>
	public MissionManageController mmc;
    /// <summary>
    /// Also found by name in Awake; creates the item effects and cannon views attached to this
    /// character.
    /// </summary>
    private MissionStageFactory msf;
    public bool moveFlg; // キャラ移動フラグ
    /// <summary>
    /// True after PauseCharaMove; while set, and moveFlg is off, Update leaves currentPos
    /// untouched.
    /// </summary>
    public bool pauseFlg;
    /// <summary>
    /// Horizontal units per second used by Update; set from rocketSpeed at init and temporarily
    /// scaled by DushBoostForward.
    /// </summary>
    public float speed;
	private float _gravity; // 重力
	private float _baseGravity; // 重力初期値
    /// <summary>
    /// Drag from character data, put back on the body by InvokeBoostForward after a dash.
    /// </summary>
    private float _baseLinear;
    /// <summary>
    /// Units per second for the catapult flight toward the reticle; fixed to 3 in
    /// InitCharacterSetting.
    /// </summary>
    private float _cannonSpeed;
	private int _reticleSpeed;
	[SerializeField]
	private float _rocketSpeed;
	private int _charaId;
	[SerializeField]
	private Vector3 currentPos; // 現在位置
	[SerializeField]
	private Vector3 nextPos;
	[SerializeField]
	private float _charaFuel; // 現在残量
	[SerializeField]
	private float _charaFuelMax; // 最大値
	private int _passiveItem; // パッシブアイテム
	private int _charaActStatus; // 0：通常状態 1：ガード状態 2：クラッシュ状態
	private int _actItemStatus;
	private int _pasItemStatus;
	[SerializeField]
	private int _mountAllowCount; // ガードで耐えられる回数
	[SerializeField]
	private int _colliAllowCount; // ぐしゃられる回数
	private bool _ignoreWind;
	[SerializeField]
	private float _invicibleTime; // 無敵タイマー
    /// <summary>
    /// Authored emission rate of the boost particles, captured once at init; boost on restores it,
    /// boost off uses a fraction of it.
    /// </summary>
    private float _charaBaseEmissionRate;
    /// <summary>
    /// Fuel taken on each CoroutineUseFuel tick; 1 by default, 0 when item or passive 105 applies.
    /// </summary>
    private float charaUseFuel;
    private int progOrder = 1;
    public float gravity
    {
        get { return this._gravity; }
        set { this._gravity = value; }
    }
    public float baseGravity
    {
        get { return this._baseGravity; }
        set { this._baseGravity = value; }
    }
    public float baseLinear
    {
        get { return this._baseLinear; }
        set { this._baseLinear = value; }
    }
    public float cannonSpeed
    {
        get { return this._cannonSpeed; }
        set { this._cannonSpeed = value; }
    }
	public int reticleSpeed
	{
		get { return this._reticleSpeed; }
		set { this._reticleSpeed = value; }		
	}
	public float rocketSpeed
	{
		get { return this._rocketSpeed; }
		set { this._rocketSpeed = value; }			
	}	
	public int charaId
	{
		get { return this._charaId; }
		set { this._charaId = value; }		
	}
    public float charaFuel
    {
        get { return this._charaFuel; }
        set { this._charaFuel = value; }
    }
    public float charaFuelMax
    {
        get { return this._charaFuelMax; }
        set { this._charaFuelMax = value; }
    }	
    public int passiveItem
    {
        get { return this._passiveItem; }
        set { this._passiveItem = value; }
    }
    public int charaActStatus
    {
        get { return this._charaActStatus; }
        set { this._charaActStatus = value; }
    }	
    public int actItemStatus
    {
        get { return this._actItemStatus; }
        set { this._actItemStatus = value; }
    }
    public int pasItemStatus
    {
        get { return this._pasItemStatus; }
        set { this._pasItemStatus = value; }
    }	
    public int mountAllowCount
    {
        get { return this._mountAllowCount; }
        set { this._mountAllowCount = value; }
    }		
    public int colliAllowCount
    {
        get { return this._colliAllowCount; }
        set { this._colliAllowCount = value; }
    }		
    public bool ignoreWind
    {
        get { return this._ignoreWind; }
        set { this._ignoreWind = value; }
    }	
    public float invicibleTime
    {
        get { return this._invicibleTime; }
        set { this._invicibleTime = value; }
    }		
    public float charaBaseEmissionRate
    {
        get { return this._charaBaseEmissionRate; }
        set { this._charaBaseEmissionRate = value; }
    }			
	void Awake()
	{    		
		// Both lookups go by scene object name, so a missing or renamed object makes Awake throw a
		// null reference.
		mmc = GameObject.Find("MissionManageController").gameObject.GetComponent<MissionManageController>();
		msf = GameObject.Find("MissionStageFactory").gameObject.GetComponent<MissionStageFactory>();
		pauseFlg = false; 
    }
	void Start () 
	{
	}
	// キャラ配置時の設定
    public void Init(CommonCharacterData ccd, Dictionary<int, CommonItemData> cidDic)
    {
		// Must run before any movement, fuel or boost call, because those read the base values set
		// here.
		InitCharacterSetting(ccd, cidDic);
		
    }
    void Update ()
	{
		// 移動中の場合、重力計算をスキップする
		if (moveFlg == true)
		{
			// While moving, x advances by speed × deltaTime and y follows the physics body; e.g.
			// speed 300 at 0.02 s per frame moves 6 units.
			this.currentPos.y = this.transform.localPosition.y;
			this.nextPos.x = this.transform.localPosition.x + Time.deltaTime * this.speed ;
			this.nextPos.y = this.transform.localPosition.y;
			// The interpolation factor is above 1 and Vector3.Lerp clamps it, so the position is
			// set straight to nextPos each frame.
			this.transform.localPosition = Vector3.Lerp(this.transform.localPosition, this.nextPos, 100 + Time.deltaTime);
		}
		// 静止中でない場合
		else if (pauseFlg == false)
		{
			// 現在位置の更新
			this.currentPos = this.transform.localPosition;
		}
	}
    // パッシブ発動アイテムがあった時の処理
    public void SetPassiveSsCharacter(Dictionary<int, CommonItemData> cidDic)
    {
		// Each equipped item with id 107 gets its own effect, built from that item's effect id and
		// value and parented at the character's origin.
		foreach (KeyValuePair<int, CommonItemData> item in cidDic)
        {
            if (item.Value.itemId == 107)
            {
				GameObject ui = this.msf.CreateMissionItemEffect(item.Value.effectId);
                ui.transform.parent = this.gameObject.transform;
                ui.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                ui.transform.localPosition = new Vector3(0f, 0f, 0f);
                // The effect prefab needs a child named 11_ItemEffect, or FindChild returns null
                // and these lines throw.
                ui.transform.FindChild("11_ItemEffect").gameObject.AddComponent<MissionItemEffectSsView>();
                ui.transform.FindChild("11_ItemEffect").gameObject.GetComponent<MissionItemEffectSsView>().Init(item.Value.effectId, item.Value.effectValue, 0, this.gameObject);
            }
        }
		// パッシブアイテム[107]
        if (this._passiveItem == 107)
        {
			// A character whose own passive is 107 also gets the GATHER_MEDAL effect with a fixed
			// value of 200, on top of any item effects above.
			GameObject ui = this.msf.CreateMissionItemEffect(Define.ITEM_PAS_EFFECT_GATHER_MEDAL);
            ui.transform.parent = this.gameObject.transform;
            ui.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            ui.transform.localPosition = new Vector3(0f, 0f, 0f);
            ui.transform.FindChild("11_ItemEffect").gameObject.AddComponent<MissionItemEffectSsView>();
            ui.transform.FindChild("11_ItemEffect").gameObject.GetComponent<MissionItemEffectSsView>().Init(Define.ITEM_PAS_EFFECT_GATHER_MEDAL, 200f, 0, this.gameObject);
		}

    }	
    // パッシブキャラクター用設定
    private void SetCharacterPassiveItem()
    {
		// パッシブアイテム[101]
		if (this._passiveItem == 101)
		{
			// Runs after the item loop in InitCharacterSetting, so passive 101 or 102 overwrites
			// any guard count set by items; e.g. item value 5 plus passive 102 ends at 3.
			this._mountAllowCount = 1;
		}
		// パッシブアイテム[102]
		else if (this._passiveItem == 102)
		{
			this._mountAllowCount = 3;
		}		
		// パッシブアイテム[103]
		else if (this._passiveItem == 103)
		{
			// Like item 103, this sets the crash allowance and swaps in the bouncing collider
			// material, replacing any item value.
			this._colliAllowCount = 1;
			PhysicsMaterial2D newPm = Resources.Load("Materials/CharacterBoundMaterial") as PhysicsMaterial2D;
			this.gameObject.GetComponent<BoxCollider2D>().sharedMaterial = newPm;
		}	
		// パッシブアイテム[104]
		else if (this._passiveItem == 104)
		{
			// Applied after the item 104 multiplier, so both stack: a fuelMax of 100, an item
			// value of 2 and passive 104 give 300.
			this._charaFuelMax *= 1.5f;
		}		
		// パッシブアイテム[105]
		else if (this._passiveItem == 105)
		{
			this.charaUseFuel = 0;
		}	
		// パッシブアイテム[106]
		else if (this._passiveItem == 106)
		{
			this._ignoreWind = true;
		}									
		// パッシブアイテム[107]
		else if (this._passiveItem == 107)
		{
        }
    }	
	// キャラ初期設定
	public void InitCharacterSetting(CommonCharacterData ccData, Dictionary<int, CommonItemData> cidDic)
    {
		// Run values are reset before items apply, so a repeated call starts again from character
		// data instead of stacking earlier multipliers.
		this._cannonSpeed = 3f;
		this._charaActStatus = Define.MISSION_CHARACTER_STATUS_LIVE;
		this.charaUseFuel = 1;
		this.moveFlg = false;
		this.speed = ccData.rocketSpeed;
		this._rocketSpeed = ccData.rocketSpeed;
		Debug.Log("speed:" + this.speed);
		this._mountAllowCount = 0;
		this._colliAllowCount = 0;
		this._ignoreWind = false;
		this._invicibleTime = 0;
		this._charaFuelMax = ccData.fuelMax;
		this._passiveItem = ccData.passive;
			
        // Items apply in dictionary order; for repeated kinds the last value wins for the guard
        // and crash counts, while item 104 multipliers multiply together.
        foreach (KeyValuePair<int, CommonItemData> item in cidDic)
        {
            if (item.Value.itemId == 103)
            {
				this._colliAllowCount = (int)item.Value.effectValue;
                PhysicsMaterial2D newPm = Resources.Load("Materials/CharacterBoundMaterial") as PhysicsMaterial2D;
                this.gameObject.GetComponent<BoxCollider2D>().sharedMaterial = newPm;
            }
            if (item.Value.itemId == 104)
            {
				this._charaFuelMax *= item.Value.effectValue;
            }            
            if (item.Value.itemId == 105)
            {
				this.charaUseFuel = 0;
            }  
             if (item.Value.itemId == 106)
            {
				this._ignoreWind = true;
            }      
            if (item.Value.itemId == 101 || item.Value.itemId == 102)
            {
				this._mountAllowCount = (int)item.Value.effectValue;
            }                         									          
        }	
		
		this.SetCharacterPassiveItem();
		// Fuel starts full at the final, item- and passive-adjusted maximum.
		this._charaFuel = _charaFuelMax;
		this.gameObject.GetComponent<Rigidbody2D>().drag = ccData.linear;
		this.gameObject.GetComponent<Rigidbody2D>().gravityScale = ccData.gravity;
		this._reticleSpeed = ccData.rSpeed;
		this._actItemStatus = 0;
		this._pasItemStatus = 0;
		
		this._gravity = ccData.gravity;	
		this._baseGravity = ccData.gravity;	
		this._baseLinear = ccData.linear;	
		foreach (Transform child in this.gameObject.transform) 
        {
			// The boost child is matched by a two-digit id, e.g. charaId 4 looks for
			// boostparticles_04; if nothing matches, the base emission rate keeps its previous
			// value.
			string partsName = "boostparticles_" + string.Format("{0:D2}", this.charaId);
			Debug.Log("boost name:" + partsName);
			if (child.gameObject.name != partsName)
			{
				
				continue;
			}	
			else
			{
				GameObject gameBoost = child.gameObject;
				this._charaBaseEmissionRate = gameBoost.GetComponent<ParticleSystem>().emissionRate;
				// The boost starts idle at 10% of the authored rate until StartUseFuel raises it.
				gameBoost.GetComponent<ParticleSystem>().emissionRate = this._charaBaseEmissionRate * 0.1f;
			}							
        }	  
	
		// キャラ初期化

     
    }
    // 座標受け取り（アイテム付きキャラの場合不要かも）
    public void SetCurrentPos(Vector3 xyz)
    {
		this.currentPos = xyz;
	}
    public void SetNextPos(Vector3 xyz)
    {
		this.nextPos = xyz;
	}
		
	// キャラクター一時停止キャラクター
	public void PauseCharaMove()
    {
		this.moveFlg = false;
		this.pauseFlg = true;
		// Kinematic mode stops gravity and forces, so the body stays put until ResumeCharaMove or
		// the catapult coroutine makes it dynamic again.
		this.GetComponent<Rigidbody2D>().isKinematic = true;
	}
    //　キャラクター一時停止解除
	public void ResumeCharaMove(int st)
    {
    	// ガード状態の場合、moveFlgはそのまま
		if (st == Define.MISSION_STATUS_TYPE_READY)
		{
			// In READY status the character is unpaused but kept still and kinematic, waiting for
			// the catapult launch.
			this.pauseFlg = false;
			this.moveFlg = false;
			this.GetComponent<Rigidbody2D>().isKinematic = true;
		}
		// 通常状態の場合
		else
		{
			// 使用不可
			if (this._actItemStatus == Define.ITEM_ACT_EFFECT_NO_GRAVITY || this._pasItemStatus == Define.ITEM_PAS_EFFECT_LANDING)
			{
				
			}
			// 使用
			else
			{
				// Only this branch makes the body dynamic again; with the no-gravity active item
				// or the landing passive status set, the character stays paused.
				this.pauseFlg = false;
				this.moveFlg = true;
				this.GetComponent<Rigidbody2D>().isKinematic = false;
			}				
		}

	}	
    public void StartUseFuel()
    {
		// Restores the boost particles to full rate, then drains fuel on a coroutine that
		// StopUseFuel stops by the same name.
		foreach (Transform child in this.gameObject.transform) 
        {
			string partsName = "boostparticles_" + string.Format("{0:D2}", this.charaId);
			if (child.gameObject.name != partsName)
			{
				continue;
			}	

			GameObject gameBoost = child.gameObject;
			gameBoost.GetComponent<ParticleSystem>().emissionRate = this._charaBaseEmissionRate;
        }	        
		// A 0.001 s wait yields about once per frame, so at 60 fps and charaUseFuel 1 roughly 60
		// fuel units go per second.
		this.StartCoroutine("CoroutineUseFuel", 0.001f);
	}
	public void StopUseFuel()
    {
		foreach (Transform child in this.gameObject.transform) 
        {
			string partsName = "boostparticles_" + string.Format("{0:D2}", this.charaId);
			if (child.gameObject.name != partsName)
			{
				continue;
			}			

			GameObject gameBoost = child.gameObject;
			// Character 4 idles its boost at 1% of the base rate and all others at 10%, whereas
			// init uses 10% for every character.
			if (this._charaId == 4)
			{
				gameBoost.GetComponent<ParticleSystem>().emissionRate = this._charaBaseEmissionRate * 0.01f;
			}
			else
			{
				gameBoost.GetComponent<ParticleSystem>().emissionRate = this._charaBaseEmissionRate * 0.1f;
			}			
        }
		this.StopCoroutine("CoroutineUseFuel");
	}

    // 燃料の回復
    public void RecoveryFuel(float fPercent)
    {
        // fPercent is a fraction of the maximum, e.g. 0.25 of 200 adds 50; the total is then
        // capped at the maximum.
        float point = this._charaFuelMax * fPercent;
		this._charaFuel += point;
		if (this._charaFuelMax <= this._charaFuel)
		{
			this._charaFuel = this._charaFuelMax;
		}
    }
    // シールドで止まる処理
    public void MountChara(GameObject colliObj)
    {
		// Expects colliObj to carry MissionBlockWallView; a dead character, or a block whose
		// colliFlg is off, is ignored.
		Debug.Log("Mount");
		// クラッシュ状態以外
		if (this._charaActStatus != Define.MISSION_CHARACTER_STATUS_DEAD)
		{
			// ブロックが消失してるなら何もしない
			if (!colliObj.GetComponent<MissionBlockWallView>().colliFlg)
			{
				return;
			}
			// ガード上限に達した場合
			if (this._mountAllowCount <= 0)
			{
					// With no guards left, the mount is treated as a crash through CollisionChara.
					this.CollisionChara(colliObj);
			}
			else
			{
				// Each stop spends one guard and sets the landing status, which keeps
				// ResumeCharaMove from releasing the character.
				this._mountAllowCount--;
				this._pasItemStatus = Define.ITEM_PAS_EFFECT_LANDING;
				this.GetComponent<MissionCharacterSpriteStudioView>().ChangeCharaAnimation(Define.CHARACTER_ANIMATION_STAND, -1, 0);
				this.PauseCharaMove();
			}
		}
    }
    // キャラクタークラッシュ時の処理
    public void CollisionChara(GameObject cObj)
    {
        // When mutekiFlg is set on CharacterGameDataController, every collision returns here
        // before any sound is stopped.
        if (GameObject.Find("CharacterGameDataController").gameObject.GetComponent<CharacterGameDataController>().mutekiFlg)
        {
            return;
        }
		SoundManager.Instance.StopSE();
		// クラッシュ状態以外
		if (this._charaActStatus != Define.MISSION_CHARACTER_STATUS_DEAD)
		{
			// ブーストボタン無効化
			GameObject boostObj = this.mmc.missionUI.transform.FindChild("MenuObject/BoostButton").gameObject;
			// The boost button is disabled on any hit, including hits absorbed by the crash
			// allowance.
			boostObj.GetComponent<MissionTouchBoostBtn>().validity = false;
			
			// デスブロックの場合
			if ("DeathWall" == cObj.tag)
			{
				// A DeathWall tag drops the allowance to 0, so the crash branch below runs
				// whatever allowance remained.
				this._colliAllowCount = 0;
			}
			
			// まだぶつかりOKだったらつぶれない
			if (0 < this._colliAllowCount)
			{
				base.GetComponent<MissionCharacterSpriteStudioView>().ChangeCharaAnimation(Define.CHARACTER_ANIMATION_SHIELD, 0, 0);
				SoundManager.Instance.PlaySE(Define.SE_IDX_ITEM_BARRIER);
				GameObject effRef = this.msf.CreateMissionItemEffect(Define.ITEM_PAS_EFFECT_BOUND);
				effRef.transform.parent = base.gameObject.transform;
				effRef.transform.localScale = new Vector3(1f, 1f, 1f);
				effRef.transform.localPosition = new Vector3(0f, 0f, 0f);
				effRef.transform.FindChild("8_ItemEffect").gameObject.AddComponent<MissionItemEffectSsView>();
				effRef.transform.FindChild("8_ItemEffect").gameObject.GetComponent<MissionItemEffectSsView>().Init(Define.ITEM_PAS_EFFECT_BOUND, 1f, 20, base.gameObject);
				// 衝突回数を引く
				this._colliAllowCount--;
				// If the hit object lies to the right, the character is tweened back one unit over
				// one second; gravity is then zeroed and the bounce material removed.
				Vector3 animeCharaPos = cObj.transform.position;
				// キャラが手前か奥か調べて後退させるか決める
				if (animeCharaPos.x > base.gameObject.transform.position.x)
				{
						Hashtable charaPos = new Hashtable();
						charaPos.Add("x", -1);
						charaPos.Add("time", 1f);
						iTween.MoveBy(base.gameObject, charaPos);
				}
				base.gameObject.GetComponent<Rigidbody2D>().gravityScale = 0;
				base.gameObject.GetComponent<BoxCollider2D>().sharedMaterial = null;
			}
			else
			{
				// キャラクタークラッシュ
				base.GetComponent<MissionCharacterSpriteStudioView>().ChangeCharaAnimation(Define.CHARACTER_ANIMATION_CRUSH, 0, 0);
				
				// Marking DEAD first makes later MountChara and CollisionChara calls skip this
				// character.
				this._charaActStatus = Define.MISSION_CHARACTER_STATUS_DEAD;
				// 無敵状態を取り消し
				this.StopCoroutine("CoroutineSubInvincibleTimer");
				if (0 <= this._invicibleTime)
				{
					GameObject pauseObj = this.mmc.missionUI.transform.FindChild("PauseObject").gameObject;
					pauseObj.transform.FindChild("Guard").gameObject.SetActive(false);
				}
				
				int playSeId = 0;
				// The miss sound depends on the character id; ids not listed use the normal miss
				// sound.
				switch (_charaId)
				{
					case 2:
						playSeId = Define.SE_IDX_MISS_SILVER;
						break;
					case 5:
						playSeId = Define.SE_IDX_MISS_MILLION;
						break;
					case 3:
						playSeId = Define.SE_IDX_MISS_IGLOO;
						break;
					case 6:
						playSeId = Define.SE_IDX_MISS_PSYCHO;
						break;
					default:
						playSeId = Define.SE_IDX_MISS_NORMAL;
						break;
				}
				SoundManager.Instance.PlaySE(playSeId);
				
				// すぐにおちないので、少し待ってからインスタンス化
				this.PauseCharaMove();
				// The manager learns of the crash half a second later through InvokeCrushChara,
				// called by name.
				this.Invoke("InvokeCrushChara",0.5f);
			}
			
			// クラッシュ関連
			GameObject blockEffect = this.mmc.cf.CreateBlockLayerWhite();
			blockEffect.transform.parent = this.mmc.missionUI.transform;
			blockEffect.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			blockEffect.transform.localPosition = new Vector3(0f, 0f, 0f);
			Destroy(blockEffect,0.5f);
		}		
		

    }
	// クラッシュ後コール
	public void InvokeCrushChara()
	{
		 Debug.Log("Crush");
		 this.mmc.CrushCharacter();
	}
    // 発射台使用時の処理
    public void CatapultChara()
    {
        // While the Guard overlay is active, during a launch already under way or during
        // invincibility, the call does nothing.
        GameObject pauseObj = this.mmc.missionUI.transform.FindChild("PauseObject").gameObject;
        if (pauseObj.transform.FindChild("Guard").gameObject.activeSelf)
        {
            return;
        }
		
        SoundManager.Instance.PlaySE(Define.SE_IDX_ITEM_DASH);
        // 反射を防ぐため、タップ防止用オブジェクトを用意する
        pauseObj.transform.FindChild("Guard").gameObject.SetActive(true);

		// 照準を止める
		GameObject cannonReticle = this.mmc.charaView.transform.FindChild("CannonReticle").gameObject;
		// The reticle stops so its position stays fixed as the flight target for
		// CoroutineCatapultTransform.
		cannonReticle.GetComponent<MissionReticleView>().moveFlg = false;
		
		// キャノン生成
		GameObject cc = this.msf.CreateMissionCannonView(this.charaId);
		cc.transform.parent = this.mmc.stageContents.transform;
		// The cannon is placed 85 units below the last recorded position and destroyed after 2 s.
		cc.transform.localPosition = new Vector3(currentPos.x, currentPos.y - 85f, 0f);
		cc.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		Destroy(cc, 2f);
		
		// キャラ飛び上がり
		base.gameObject.GetComponent<MissionCharacterSpriteStudioView>().ChangeCharaAnimation(Define.CHARACTER_ANIMATION_DUSH_START, -1, 0);
		// 角度を修正
        float ro = this.mmc.cModel.GetRotation(base.transform.localPosition.x, base.transform.localPosition.y, cannonReticle.transform.localPosition.x, cannonReticle.transform.localPosition.y);
        // The angle from the character to the reticle, less 60 degrees, tilts the sprite toward
        // the target until the coroutine resets it to 0.
        base.transform.localEulerAngles = new Vector3(0f, 0f, ro - 60f);	
		// キャラ移動開始までの間
		this.StartCoroutine("CoroutineCatapultTransform", 0.001f);			
		// チュートリアル用追加処理
        if (1 == this.mmc.missionId)
        {
            // Mission 1 clears its tutorial objects on launch, checking each for null first.
            if (null != this.mmc.tutoObj_1)
            {
                this.mmc.tutoObj_1.SetActive(false);
            }
            if (null != this.mmc.tutoObj_2)
            {
                this.mmc.tutoObj_2.SetActive(false);
            }
            if (null != GameObject.Find("TutoGrayOut"))
            {
                Destroy(GameObject.Find("TutoGrayOut").gameObject);
            }
        }
    }

    public void WarpChara(Vector3 nextPos)
    {
        // Tweens to the target x and y over 3 s; iTween then calls WarpCharaCb on this object,
        // which reports completion to the manager.
        Hashtable ht = new Hashtable();
        ht.Add("x", nextPos.x);
        ht.Add("y", nextPos.y);
        ht.Add("time", 3f);
        ht.Add("oncomplete", "WarpCharaCb");
        ht.Add("oncompleteparams", this.gameObject);
        iTween.MoveTo(this.gameObject, ht);
    }

    void WarpCharaCb(GameObject obj)
    {
        Debug.Log("charaWarpCallback:");
        mmc.WarpMissionFinished();
    }

    public void ScaleOutCharacter(float tm)
	{
		Debug.Log("scaleOut");
		Hashtable charaScale = new Hashtable();
		charaScale.Add("isLocal", true);
        // Shrinks to a near-zero local scale over tm seconds with the warp-in sound;
        // ScaleInCharacter tweens back to 1.
        charaScale.Add("x", 0.0001f);
        charaScale.Add("y", 0.0001f);
		charaScale.Add("time", tm);
		iTween.ScaleTo(this.gameObject, charaScale);		
		SoundManager.Instance.PlaySE(Define.SE_IDX_ITEM_WARP_IN);		
	}
    public void ScaleInCharacter(float tm)
	{
		Debug.Log("scaleIn");
		Hashtable charaScale = new Hashtable();
		charaScale.Add("isLocal", true);
        charaScale.Add("x", 1);
        charaScale.Add("y", 1);
		charaScale.Add("time", tm);
		iTween.ScaleTo(this.gameObject, charaScale);
		SoundManager.Instance.PlaySE(Define.SE_IDX_ITEM_WARP_OUT);		
	}	
    public void DushBoostDown(float spe)
	{
        Debug.Log("down:"+spe);
		// キャラクターの軌道を一瞬下に下げる
		this.gameObject.GetComponent<Rigidbody2D>().gravityScale = 3f;
		base.GetComponent<MissionCharacterSpriteStudioView>().ChangeCharaAnimation(Define.CHARACTER_ANIMATION_DUSH_START, -1, 0); 
		base.transform.localEulerAngles = new Vector3(0f, 0f, -160f);
		// 0.2秒下げる
		this.Invoke ("InvokeBoostDown",0.2f);
	}		
    public void InvokeBoostDown()
	{
		// キャラクターの軌道を元に戻す
		this.gameObject.GetComponent<Rigidbody2D>().gravityScale = this._baseGravity;
		base.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
		base.GetComponent<MissionCharacterSpriteStudioView>().ChangeCharaAnimation(Define.CHARACTER_ANIMATION_KEEP_DOWN, -1, 0);  
	}
    public void DushBoostForward(float spe)
	{
		Hashtable charaPos = new Hashtable();
		// Speed becomes rocketSpeed × spe for 0.5 s, e.g. 300 × 1.5 = 450; meanwhile zero gravity,
		// a tiny mass and drag 30 keep the body nearly level.
		this.speed = this._rocketSpeed * spe;
		
		this.gameObject.GetComponent<Rigidbody2D>().gravityScale = 0f;
		this.gameObject.GetComponent<Rigidbody2D>().mass = 0.0001f;
		this.gameObject.GetComponent<Rigidbody2D>().drag = 30f;
		base.gameObject.transform.localEulerAngles = new Vector3(0f, 0f, -60f);
		// キャラ飛び上がり
		base.GetComponent<MissionCharacterSpriteStudioView>().ChangeCharaAnimation(Define.CHARACTER_ANIMATION_DUSH_START, -1, 0);	
		// 0.5秒後キャラクター軌道修正
		this.Invoke ("InvokeBoostForward",0.5f);
	}
    public void InvokeBoostForward()
	{
		// Puts speed, gravity and drag back to their base values and mass to 1.
		this.speed = this._rocketSpeed;
		this.gameObject.GetComponent<Rigidbody2D>().gravityScale = this._baseGravity;
		this.gameObject.GetComponent<Rigidbody2D>().mass = 1;
		this.gameObject.GetComponent<Rigidbody2D>().drag = this._baseLinear;
		base.gameObject.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
		base.GetComponent<MissionCharacterSpriteStudioView>().ChangeCharaAnimation(Define.CHARACTER_ANIMATION_KEEP_DOWN, -1, 0);	    
    }
    // 無敵状態を開始する
    public void StartInvincibleCountDown()
    {
		// The Guard overlay blocks taps and catapult use until the countdown clears it; the
		// countdown runs down from whatever _invicibleTime holds.
		GameObject pauseObj = this.mmc.missionUI.transform.FindChild("PauseObject").gameObject;
        pauseObj.transform.FindChild("Guard").gameObject.SetActive(true);
		this.StartCoroutine("CoroutineSubInvincibleTimer",1f);
    }
    // 無敵状態カウントダウン
    IEnumerator CoroutineSubInvincibleTimer(float t)
    {
        while (true)
        {
            yield return new WaitForSeconds(t);
            // Subtracts one tick of t seconds per loop; with t = 1 and 10 s set, the effect
            // switches animation when exactly 3 remain and ends at 0.
            this._invicibleTime -= t;
            // 終了3秒前
            if (3f == this._invicibleTime)
            {
				GameObject eff = base.gameObject.transform.FindChild("6_ItemEffect/6_ItemEffect").gameObject;
                eff.GetComponent<MissionItemEffectSsView>().ChangeCharaAnimation(1, 1, 0);
            }
            else if (0f >= this._invicibleTime)
            {
                // At zero the 6_ItemEffect child is destroyed, the timer is cleared, the Guard
                // overlay is hidden and sound stops.
                Destroy(base.gameObject.transform.FindChild("6_ItemEffect").gameObject);
                this.StopCoroutine("CoroutineSubInvincibleTimer");
                this._invicibleTime = 0;
                GameObject pauseObj = this.mmc.missionUI.transform.FindChild("PauseObject").gameObject;
                pauseObj.transform.FindChild("Guard").gameObject.SetActive(false);
				SoundManager.Instance.StopSE();
            }
        }
    }
	// 発射台から照準位置への移動
    IEnumerator CoroutineCatapultTransform(float t)
    {
		GameObject reti = this.mmc.charaView.transform.FindChild("CannonReticle").gameObject;
		Transform toPos = reti.transform;
		
        while (true)
        {
            yield return new WaitForSeconds(t);
            // Moves cannonSpeed × deltaTime per step toward the reticle in world space; e.g. 3 at
            // 0.02 s is 0.06 units.
            base.transform.position = Vector3.MoveTowards (transform.position, toPos.position, this._cannonSpeed * Time.deltaTime);
			// Being within 0.1 units counts as arrival: the reticle is destroyed, physics resumes,
			// the camera view is added and moveFlg is set.
			if (0.1 >= Vector3.Distance(base.transform.position, toPos.position))
			{
				this.StopCoroutine("CoroutineCatapultTransform");
                Destroy(reti);
				
				// ロケット移動再開
				base.GetComponent<Rigidbody2D>().isKinematic = false;
				base.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
				// キャラ飛び上がり
				base.GetComponent<MissionCharacterSpriteStudioView>().ChangeCharaAnimation(Define.CHARACTER_ANIMATION_DUSH_END, 1, 6);									
				
                GameObject.Find("MainCamera").gameObject.AddComponent<MissionMainCameraView>();
				this.moveFlg = true;
				Debug.Log("move");
				
				// ボタン類有効化
				GameObject menuObj = this.mmc.missionUI.transform.FindChild("MenuObject").gameObject;
                foreach (Transform chi in menuObj.transform)
                {
					// Only menu children tagged 0 or 1 get their colliders back.
					if ("0" == chi.gameObject.tag || "1" == chi.gameObject.tag)
					{
						chi.gameObject.GetComponent<BoxCollider2D>().enabled = true;						
					}
                }
            	// ガード解除
				GameObject pauseObj = this.mmc.missionUI.transform.FindChild("PauseObject").gameObject;
				pauseObj.transform.FindChild("Guard").gameObject.SetActive(false);           
				// キャラクターが進めるようになる
				this.mmc.mapPartsPause = true;	
				this.mmc.missionStatus = Define.MISSION_STATUS_TYPE_NORMAL;
			}					
        }
    }	

    IEnumerator CoroutineUseFuel(float t)
    {
        while (true)
        {
            yield return new WaitForSeconds(t);
            // Fuel is clamped at 0 and never goes below; the loop keeps running until StopUseFuel.
            this._charaFuel -= this.charaUseFuel;
			if (0f > this._charaFuel)
			{
				this._charaFuel = 0f;
			}
        }
    }   
}

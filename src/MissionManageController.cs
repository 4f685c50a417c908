/*
 * Runs one mission scene. At startup it finds the factory and data components and reads the chosen
 * mission's data. It then builds the character, side menu, meters, stage segments and a
 * three-layer background, starts the stage music, and plays an intro.
 * StartMissionAnimationFinished then places the aiming reticle. Other components call its public
 * methods as play goes on: advancing segments, warping, taking medals and checkpoints, pausing,
 * crashing, retrying and clearing. These calls share the current orderId, the checkpoint order and
 * position, the medal tally and per-index flags, and warp tables rebuilt with each stage. A retry
 * type decides which of that state survives a restart.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// sceneMng, loadXmlObj, slMng and rootView are used without being declared here, so they come from
/// the CommonController base.
/// </summary>
public class MissionManageController : CommonController {

	/// <summary>
	/// Taken from the mission's common data in Start. It selects the BGM track, the background
	/// layer set and the people prefabs for the stage.
	/// </summary>
	private int stageId;
	/// <summary>
	/// Read from sceneMng.mIdPlan in Start and used as the key for every mission and stage data
	/// lookup. Value 1 turns on the tutorial overlays, and MISSION_MAX_COUNT sets the
	/// all-missions-cleared flag.
	/// </summary>
	public int missionId;
	/// <summary>
	/// Order of the current stage segment, starting at 1. Only the segments at orderId and orderId
	/// + 1 are kept active.
	/// </summary>
	public int orderId;
	/// <summary>
	/// Copied from the MissionStageData of the current order whenever orderId changes: in
	/// InitMissionStage, CreateNextMissionStage and WarpMission.
	/// </summary>
	public int direct;
	public float camHeightFix;
	private int charaId;
	/// <summary>
	/// Hand mode from cgdc.etcData. Only CONFIG_HANDED_RIGHT and CONFIG_HANDED_LEFT move anything;
	/// any other value leaves the prefab positions unchanged.
	/// </summary>
	private int handed;
	/// <summary>
	/// Cleared on every stage build and by PauseMission(true). Set true by ResumeMission only when
	/// no reticle exists under charaView.
	/// </summary>
	public bool mapPartsPause;
	/// <summary>
	/// READY at start and on every retry, CLEAR once StartMissionClear runs. It is handed to
	/// ResumeCharaMove on resume.
	/// </summary>
	public int missionStatus;
	private Vector3 mainPos = new Vector3(0,0,0);
	/// <summary>
	/// Medals picked up in the current run. It survives only the item-restart retry types, and on
	/// clear it replaces the stored best when higher.
	/// </summary>
	private int medalCount = 0;
	[SerializeField]
	private int _cpOrder;
	/// <summary>
	/// Position handed to GetCheckPoint. Checkpoint retries add it to the character's start
	/// position, and RetryMission moves the camera to it when restarting past order 1.
	/// </summary>
	private Vector3 _cpOrderPosition;
	public int cpOrder{
		set{ _cpOrder = value;}
		get{ return _cpOrder;}
	}
	/// <summary>
	/// Two active item slots copied from cgdc at start. A slot becomes null once used, and null
	/// slots keep the default menu button.
	/// </summary>
	private CommonItemData[] charaActItem = new CommonItemData[2];
	/// <summary>
	/// One flag per medal index, set by GetMedal. A medal whose tag is n matches index n - 1, so
	/// tag "3" is flag 2.
	/// </summary>
	private bool[] medalGetInfo = new bool[Define.MISSION_MEDAL_MAX]; 
	
	/// <summary>
	/// Maps a warp number, parsed from the tag of a WarpExit's "Warp" child, to that exit's world
	/// position. Rebuilt empty on every stage build; a repeated warp number makes Dictionary.Add
	/// throw ArgumentException.
	/// </summary>
	public Dictionary<int, Vector3> warpInfo;
	/// <summary>
	/// Same warp number mapped to the segment order that holds the exit, so WarpMission can switch
	/// orderId.
	/// </summary>
	public Dictionary<int, int> warpExitOrder;
	
	//dataController
	private MissionStageFactory msf;
	private CommonCharaFactory ccf;
	private CommonPopupFactory cpf;
	private CommonEffectFactory cef;
	public CommonFactory cf;
	public MissionCannonModel cModel = new MissionCannonModel();
	//dao,dto
	private CharacterGameDataController cgdc;

	public GameObject tutoObj_1;
	public GameObject tutoObj_2;
	/// <summary>
	/// Parent of the character and the reticle. Several methods reach the character by looking up a
	/// child named CharacterSsObj here rather than through rescuerObj.
	/// </summary>
	public GameObject charaView;
	public GameObject rescuerObj;
	public GameObject mainCamera;
	public GameObject fixCamera;
	public GameObject backLayerCamera;
	public GameObject stageContents;
	public GameObject charaFuelMeter;
	public GameObject charaMedalMeter;
	public GameObject boostBtn;
	public GameObject missionUI;
	public GameObject effectCamera;

	/// <summary>
	/// Looks up the six helper components by scene object name. GameObject.Find returns only active
	/// objects, and a null result throws on .gameObject, so all six must exist and be active when
	/// this scene wakes. Awake runs before Start, so the factories are ready for the build steps
	/// there.
	/// </summary>
	protected override void Awake(){
		base.Awake();
		Debug.Log ("Mission awake;");
		//Factory
		msf = GameObject.Find ("MissionStageFactory").gameObject.GetComponent<MissionStageFactory> ();
		ccf = GameObject.Find ("CommonCharaFactory").gameObject.GetComponent<CommonCharaFactory> ();
		cpf = GameObject.Find ("CommonPopupFactory").gameObject.GetComponent<CommonPopupFactory> ();
		cef = GameObject.Find ("CommonEffectFactory").gameObject.GetComponent<CommonEffectFactory> ();
		cf = GameObject.Find ("CommonFactory").gameObject.GetComponent<CommonFactory> ();
		cgdc = GameObject.Find ("CharacterGameDataController").gameObject.GetComponent<CharacterGameDataController> ();
	}
	
	// Use this for initialization
	void Start () {
		rootView = GameObject.Find ("MissionMainScene").gameObject;
		// The inspector value is overwritten by the scene lookup, and missionUI is resolved
		// beneath it. Every UI element later built is parented under missionUI.
		fixCamera = GameObject.Find ("FixCamera").gameObject;
		missionUI = fixCamera.transform.FindChild ("MissionUIScene").gameObject;

		missionId = sceneMng.mIdPlan;
		Debug.Log ("mission:" + missionId);
		// The float cast avoids integer division. For example, with a display count of 6, mission
		// 7 gives ceil(7 / 6.0) = 2.
		Debug.Log ("return page:" + Mathf.CeilToInt ((float)missionId / Define.SELECT_MISSION_DISP_COUNT));
		//各パラメータ初期化
		CommonMissionData cmd = loadXmlObj.GetCommonMissionData (missionId);
		stageId = cmd.stageId;
		orderId = 1;
		//ユーザーmission情報を更新する
		cgdc.UpdateUserMissionDataPlayFlg (missionId, true);
		charaId = cgdc.GetHasCharaDataActive ().heroId;
		handed = cgdc.etcData.handMode;
		missionStatus = Define.MISSION_STATUS_TYPE_READY; //play	
		// A fresh run starts with checkpoint order 1 and a zero offset, the same state a normal
		// retry restores.
		_cpOrder = orderId;
		_cpOrderPosition = new Vector3 (0, 0, 0);
		//charaview
		InitSettingItem ();
		InitCharacterObject (charaId, handed, Define.MISSION_RETRY_TYPE_NORMAL);
		InitMissionMenu (handed);
		InitMissionStage (Define.MISSION_RETRY_TYPE_NORMAL);
		//背景初期化
		InitMissionBackLayer (rescuerObj);
		//背景音楽初期化
		InitPlayBGM ();
		// The reticle is not created here; StartMissionAnimationFinished does that once the intro
		// ends.
		StartMissionAnimation ();
	}

	/// <summary>
	/// Copies only non-null slots, so an empty slot stays null and its placeholder button is kept
	/// by InitMissionActiveItem.
	/// </summary>
	void InitSettingItem(){
		for (int i = 0; i < cgdc.charaSetActItem.Length; i++) {
			CommonItemData itemData = cgdc.GetCharaActiveItem(i);
			if(itemData == null){
				continue;
			}
			charaActItem[i] = itemData;
		}
	}

	void InitCameraObject(){
	
	}

	/// <summary>
	/// Builds the intro animation under missionUI and gives its inner StartSsObject child a
	/// MissionSsStartView. Assigning transform.parent keeps the world transform, so scale and local
	/// position are reset afterwards.
	/// </summary>
	void StartMissionAnimation(){
		GameObject startObj = msf.CreateMissionStartAnimation ();
		SoundManager.Instance.PlaySE (Define.SE_IDX_MISSION_START);
		startObj.transform.parent = missionUI.gameObject.transform;
		startObj.transform.FindChild ("StartSsObjectView/StartSsObject").gameObject.AddComponent<MissionSsStartView> ();

		startObj.transform.localScale = new Vector3 (1, 1, 1);
		startObj.transform.localPosition = new Vector3 (0, 0, 0);
		
	}
	
	/// <summary>
	/// Public hook that places the aiming reticle once the intro is done.
	/// </summary>
	public void StartMissionAnimationFinished(){
		StartCannonLockOn ();
	}
	
	/// <summary>
	/// Builds a fresh character for a start or retry. rType chooses the extra steps: the checkpoint
	/// types offset the start position, and the item-restart types shrink the character and attach
	/// a return-point effect. For example, a right-handed checkpoint retry with a stored position
	/// of (2000, 150) puts the character at (MISSION_CHARACTER_INIT_X_RIGHT + 2000, 150, 0).
	/// </summary>
	void InitCharacterObject(int cId, int hand, int rType){
		Debug.Log ("init chara ");
		// Destroy is deferred to the end of the frame. The old character and reticle are removed
		// so that StartCannonLockOn can add a single new reticle.
		if (null != rescuerObj) {
			Destroy (rescuerObj);
		}
		if(null != charaView.transform.FindChild("CannonReticle")){
			Destroy (charaView.transform.FindChild("CannonReticle").gameObject);
		}
		rescuerObj = ccf.CreateCharacterView (cId);
		rescuerObj.transform.parent = charaView.transform;
		rescuerObj.transform.localScale = new Vector3 (1, 1, 1);
		if (hand == Define.CONFIG_HANDED_RIGHT) {
			rescuerObj.transform.localPosition = new Vector3 (Define.MISSION_CHARACTER_INIT_X_RIGHT, 0, 0);
		} else if (hand == Define.CONFIG_HANDED_LEFT) {
			rescuerObj.transform.localPosition = new Vector3 (Define.MISSION_CHARACTER_INIT_X_LEFT, 0, 0);
		}
		//check point restart
		if (rType == Define.MISSION_RETRY_TYPE_RESTART_ITEM_CHECK || rType == Define.MISSION_RETRY_TYPE_CHECK) {
			Vector3 pos = rescuerObj.transform.localPosition;
			// The two-argument Vector3 constructor leaves z at 0.
			rescuerObj.transform.localPosition = new Vector3 (pos.x + _cpOrderPosition.x, pos.y + _cpOrderPosition.y);
		}
		rescuerObj.AddComponent<MissionCharacterView> ();
		rescuerObj.GetComponent<MissionCharacterView> ().charaId = cId;
		rescuerObj.GetComponent<MissionCharacterView> ().SetCurrentPos (rescuerObj.transform.localPosition);
		rescuerObj.GetComponent<MissionCharacterView> ().SetNextPos (new Vector3 (568 * 2, 0, 0));
		//chara data set
		CommonCharacterData d = loadXmlObj.GetCommonCharacterDataFromHeroId (cId);
		rescuerObj.GetComponent<MissionCharacterView> ().Init (d, cgdc.charaSetPasItem);
		// The body starts kinematic, so gravity and forces don't move it. The no-gravity item in
		// UseActiveItem is the place here that switches this off.
		rescuerObj.GetComponent<Rigidbody2D> ().isKinematic = true;

		rescuerObj.AddComponent<MissionCharacterSpriteStudioView> ();
		// Item restarts start the character at 1% scale, with a return-point effect parented to it
		// and given the character object.
		if (rType == Define.MISSION_RETRY_TYPE_RESTART_ITEM || rType == Define.MISSION_RETRY_TYPE_RESTART_ITEM_CHECK) {//genki
			Debug.Log ("rtype:" + rType);
			rescuerObj.transform.localScale = new Vector3 (0.01f, 0.01f, 1);
			GameObject eView = msf.CreateMissionItemEffect (Define.ITEM_ACT_EFFECT_RETURN_POINT);
			eView.transform.parent = rescuerObj.transform;
			eView.transform.localScale = new Vector3 (1, 1, 1);
			Debug.Log ("obj:" + eView);
			eView.transform.localPosition = new Vector3 (0, 0, 0);
			eView.transform.FindChild ("3_ItemEffect").gameObject.AddComponent<MissionItemEffectSsView> ();
			eView.transform.FindChild ("3_ItemEffect").gameObject.GetComponent<MissionItemEffectSsView> ().Init (Define.ITEM_ACT_EFFECT_RETURN_POINT, 1f, 2,rescuerObj);
		}
		rescuerObj.GetComponent<MissionCharacterView>().SetPassiveSsCharacter(cgdc.charaSetPasItem);
	}

	void CreateCannonObject(){
		GameObject cannonObj = msf.CreateMissionCannonView (this.rescuerObj.GetComponent<MissionCharacterView>().charaId);
		cannonObj.transform.SetParent(stageContents.transform);
		cannonObj.transform.localPosition = new Vector3(rescuerObj.transform.localPosition.x, rescuerObj.transform.localPosition.y - rescuerObj.GetComponent<UISprite>().height / 2, 0);
		cannonObj.transform.localScale = new Vector3(1, 1, 1);
	}

	/// <summary>
	/// For each filled slot, the placeholder "ItemButton_0N" is destroyed and an item icon is built
	/// at a fixed height: -128 for slot 0 and -254 for slot 1. For example, slot 1 holding itemId
	/// 12 removes ItemButton_02 and shows sprite "item_icon_12". Resources.Load returns null for a
	/// missing atlas, which then throws on GetComponent.
	/// </summary>
	void InitMissionActiveItem(){

		GameObject menuObj = missionUI.transform.FindChild ("MenuObject").gameObject;
		for (int i = 0; i < 2; i++) {
			if(charaActItem[i] == null){
				continue;
			}
			Destroy (menuObj.transform.FindChild ("ItemButton_0" + (i+1).ToString ()).gameObject);
			GameObject iObj = msf.CreateMissionItemIcon (i + 1);
			iObj.transform.SetParent (menuObj.transform);
			if(i == 0){
				iObj.transform.localPosition = new Vector3(0, -128, 0);
			}else if(i == 1){
				iObj.transform.localPosition = new Vector3(0, -254, 0);
			}
			iObj.transform.localScale = new Vector3(1, 1, 1);
			GameObject atlas = Resources.Load ("Atlas/" + charaActItem [i].atlasName, typeof(GameObject)) as GameObject;
			iObj.GetComponent<UISprite> ().atlas = atlas.GetComponent<UIAtlas> ();
			iObj.GetComponent<UISprite> ().spriteName = "item_icon_" + charaActItem [i].itemId.ToString ();
			Debug.Log("item_icon_" + charaActItem [i].itemId.ToString ());
			iObj.AddComponent<CommonBtnWhiteView> ();
			iObj.GetComponent<CommonBtnWhiteView> ().cbNo = Define.BTN_CB_USE_ITEM;
			iObj.GetComponent<CommonBtnWhiteView> ().dur = 0.02f;
			// The icon's collider starts disabled.
			iObj.GetComponent<BoxCollider2D>().enabled = false;
		}
	}
	
	/// <summary>
	/// Lays the passive icons out left to right. If the character has its own passive item, that
	/// icon goes at x = -40 and the passive window is shown. Equipped passives then start at x =
	/// 10, each advancing by its sprite width + 2. For example, two 30-wide icons sit at 10 and 42.
	/// </summary>
	void InitMissionPassiveItem(){
		GameObject iObj = missionUI.transform.FindChild ("CharaStatusMeter/PassiveIcon").gameObject;
		float iWidth = 10;
		if (0 != rescuerObj.GetComponent<MissionCharacterView> ().passiveItem) {
			iWidth = -40f;
			iObj.transform.parent.gameObject.transform.FindChild ("CharaPassiveWindow").gameObject.SetActive (true);
			GameObject cpObj = msf.CreateMissionItemMiniIcon (rescuerObj.GetComponent<MissionCharacterView> ().passiveItem);
			cpObj.transform.SetParent(iObj.transform);
			cpObj.transform.localScale = new Vector3(1,1,1);
			cpObj.transform.localPosition = new Vector3(iWidth, 0, 0);
			CommonItemData iData = loadXmlObj.GetCommonItemInfo (rescuerObj.GetComponent<MissionCharacterView> ().passiveItem);
			GameObject iAtlas = Resources.Load("Atlas/" + iData.atlasName, typeof(GameObject)) as GameObject;
			cpObj.GetComponent<UISprite> ().atlas = iAtlas.GetComponent<UIAtlas> ();
			cpObj.GetComponent<UISprite> ().spriteName = "item_icon_" + iData.itemId.ToString ();
			cpObj.name = "CharaPasIcon_" + iData.itemId;
			iWidth = 10f;
		}
		// Dictionary enumeration order is unspecified, so icon order follows whatever order the
		// dictionary yields.
		foreach (KeyValuePair<int, CommonItemData> item in cgdc.charaSetPasItem) {
			GameObject pObj = msf.CreateMissionItemMiniIcon (item.Key);
			Debug.Log ("set pas item:" + item.Value.itemId);
			pObj.transform.SetParent (iObj.transform);
			pObj.transform.localScale = new Vector3 (1, 1, 1);
			pObj.transform.localPosition = new Vector3 (iWidth, 0, 0);
			GameObject atlas = Resources.Load ("Atlas/" + item.Value.atlasName, typeof(GameObject)) as GameObject;
			pObj.GetComponent<UISprite> ().atlas = atlas.GetComponent<UIAtlas> ();
			pObj.GetComponent<UISprite> ().spriteName = "item_icon_" + item.Value.itemId.ToString ();
			iWidth += pObj.GetComponent<UISprite> ().width + 2;
		}
	}

	/// <summary>
	/// Builds the side menu, tutorial overlays, status meter, fuel polling and pause button for the
	/// chosen hand. The menu sits against the right or left edge. For example, a 200-wide menu is
	/// placed at x = 568 - 100 + 3 = 471 for right hand, or -471 for left hand.
	/// </summary>
	void InitMissionMenu(int hand){
		GameObject menuObj = msf.CreateMissionMenuView ("MenuObject");
		menuObj.transform.parent = missionUI.transform;
		menuObj.transform.localScale = new Vector3(1,1,1);
		if (hand == Define.CONFIG_HANDED_RIGHT) {
			menuObj.transform.localPosition = new Vector3(568 - menuObj.GetComponent<UISprite>().width / 2 + 3, 0, 0);
		}else if(hand == Define.CONFIG_HANDED_LEFT){
			menuObj.transform.localPosition = new Vector3(-568 + menuObj.GetComponent<UISprite>().width / 2 - 3, 0, 0);
		}
		menuObj.AddComponent<MissionMenuView> ();
		boostBtn = menuObj.transform.FindChild ("BoostButton").gameObject;
		// Mission 1 shows the tutorial gray-out and boost-button hints. Left hand shifts Tuto_2 by
		// 500 and moves the gray-out from -640 to 640.
		if (missionId == 1) {
			if(null != menuObj.transform.FindChild("TutoGrayOut").gameObject){
				menuObj.transform.FindChild("TutoGrayOut").gameObject.SetActive(true);
				menuObj.transform.FindChild("TutoGrayOut").gameObject.transform.localPosition = new Vector3(-640f, 0);
			}
			menuObj.transform.FindChild ("BoostButton/TutoTouch").gameObject.SetActive (true);
			menuObj.transform.FindChild ("BoostButton/Tuto_2").gameObject.SetActive (true);
			tutoObj_2 = menuObj.transform.FindChild ("BoostButton/Tuto_2").gameObject;
			if(hand == Define.CONFIG_HANDED_LEFT){
				Vector3 pos = menuObj.transform.FindChild ("BoostButton/Tuto_2").gameObject.transform.localPosition;
				menuObj.transform.FindChild ("BoostButton/Tuto_2").gameObject.transform.localPosition = new Vector3(pos.x + 500, pos.y);
				menuObj.transform.FindChild("TutoGrayOut").gameObject.transform.localPosition = new Vector3(640, 0);
			}
		}
		// Looks up the menu as MenuObject under missionUI, so it has to run after the menu is
		// created above.
		InitMissionActiveItem ();
		GameObject meterObj = msf.CreateMissionMeterView ("CharaStatusMeter");
		meterObj.transform.parent = missionUI.transform;
		meterObj.transform.localScale = new Vector3 (1, 1, 1);
		if (hand == Define.CONFIG_HANDED_RIGHT) {
			// With a 200-wide menu, the meter's x is -368 for right hand or -168 for left hand; y
			// is 260 either way.
			meterObj.transform.localPosition = new Vector3 (-568 + menuObj.GetComponent<UISprite> ().width, 260, 0);
		}else if(hand == Define.CONFIG_HANDED_LEFT){
			meterObj.transform.localPosition = new Vector3 (-568 + menuObj.GetComponent<UISprite> ().width *2 , 260, 0);
		}
		// The icon name uses a two-digit id, so charaId 3 gives "mission_chara_icon_03".
		meterObj.transform.FindChild ("CharaIcon").gameObject.GetComponent<UISprite> ().spriteName = "mission_chara_icon_" + string.Format ("{0:D2}", charaId);
		charaFuelMeter = meterObj.transform.FindChild ("FuelGauge/Slider").gameObject;
		charaMedalMeter = meterObj.transform.FindChild ("MedalObj").gameObject;
		charaMedalMeter.AddComponent<MissionMedalMeterView> ();
		// Started by name with t = 0.001. WaitForSeconds resumes no sooner than the next frame, so
		// the gauge refreshes about once per frame.
		StartCoroutine ("CoroutineMonitorCharaFuel", 0.001f);
		InitMissionPassiveItem ();
		GameObject pauseObj = msf.CreateMissionPauseBtnView ("PauseObject");
		pauseObj.transform.parent = missionUI.transform;
		pauseObj.transform.localScale = new Vector3 (1, 1, 1);
		if (hand == Define.CONFIG_HANDED_RIGHT) {
			// Right hand puts the pause button just inside the menu at (568 - menu width, 320);
			// left hand puts it at (568, 320).
			pauseObj.transform.localPosition = new Vector3(568 - menuObj.GetComponent<UISprite>().width, 320, 0);
		}else if(hand == Define.CONFIG_HANDED_LEFT){
			pauseObj.transform.localPosition = new Vector3 (568, 320, 0);
		}
		pauseObj.transform.FindChild ("Sprite").gameObject.AddComponent<CommonBtnView> ();
	}

	/// <summary>
	/// Stages 1 to 5 each have a track. Any other stageId starts no music here.
	/// </summary>
	void InitPlayBGM(){
		switch (stageId) {
			case 1:
			SoundManager.Instance.PlayBGM (Define.BGM_IDX_STAGE_1);
			break;
			case 2:
			SoundManager.Instance.PlayBGM (Define.BGM_IDX_STAGE_2);
			break;
			case 3:
			SoundManager.Instance.PlayBGM (Define.BGM_IDX_STAGE_3);
			break;
			case 4:
			SoundManager.Instance.PlayBGM (Define.BGM_IDX_STAGE_4);
			break;
			case 5:
			SoundManager.Instance.PlayBGM (Define.BGM_IDX_STAGE_5);
			break;
			
		}
	}

	/// <summary>
	/// Clears the background panel and rebuilds three layers, indexes 0 to 2, from the stage's
	/// layer set. Each layer is given a different value and the character object. Destroy is
	/// deferred, so removing children while iterating the panel does not disturb the loop.
	/// </summary>
	void InitMissionBackLayer(GameObject charaObj){
		foreach(Transform mChild in backLayerCamera.transform.FindChild("Panel").gameObject.transform){
			Debug.Log(mChild.gameObject.name);
			Destroy(mChild.gameObject);
		}	
		GameObject mBack1 = msf.CreateMissionBackLayerView(stageId, 0);
		mBack1.transform.SetParent (backLayerCamera.transform.FindChild("Panel").gameObject.transform);
		mBack1.transform.localScale = new Vector3 (1, 1, 1);
		mBack1.transform.localPosition = new Vector3 (0, 0, 0);
		mBack1.AddComponent<MissionBackLayerView> ();
		mBack1.GetComponent<MissionBackLayerView> ().Init (0, 30f, charaObj);
		
		GameObject mBack2 = msf.CreateMissionBackLayerView(stageId, 1);
		mBack2.transform.SetParent (backLayerCamera.transform.FindChild("Panel").gameObject.transform);
		mBack2.transform.localScale = new Vector3 (1, 1, 1);
		mBack2.transform.localPosition = new Vector3 (0, 0, 0);
		mBack2.AddComponent<MissionBackLayerView> ();
		mBack2.GetComponent<MissionBackLayerView> ().Init (0, 50f, charaObj);
		
		GameObject mBack3 = msf.CreateMissionBackLayerView(stageId, 2);
		mBack3.transform.SetParent (backLayerCamera.transform.FindChild("Panel").gameObject.transform);
		mBack3.transform.localScale = new Vector3 (1, 1, 1);
		mBack3.transform.localPosition = new Vector3 (0, 0, 0);
		mBack3.AddComponent<MissionBackLayerView> ();
		mBack3.GetComponent<MissionBackLayerView> ().Init (0, 100f, charaObj);
	}

	/// <summary>
	/// Rebuilds the whole stage from the mission prefab and wires behaviour onto its tagged parts.
	/// Direct children are paired with stage data by position: the first child with order 1, the
	/// next with order 2, and so on. The walk stops when data runs out. Children before orderId are
	/// destroyed, and only orderId and orderId + 1 stay active. For example, a checkpoint retry at
	/// order 3 destroys children 1 and 2, activates 3 and 4, and hides the rest.
	/// </summary>
	void InitMissionStage(int rType){
		mapPartsPause = false;
		warpInfo = new Dictionary<int, Vector3>();
		warpExitOrder = new Dictionary<int, int>();
		if (null != stageContents.transform.FindChild ("MissionStage")) {
			Destroy (stageContents.transform.FindChild ("MissionStage").gameObject);	
		}
		GameObject stageAll = msf.CreateMissionStageAllView (missionId);
		// The fixed name lets CreateNextMissionStage and WarpMission find this stage later.
		stageAll.name = "MissionStage";
		stageAll.transform.parent = stageContents.transform;
		stageAll.transform.localScale = new Vector3 (1, 1, 1);
		stageAll.transform.localPosition = new Vector3 (0, 0, 0);
		
		int checkNo = 1;
		Debug.Log ("orderId:" + orderId);
		// Stage data for the starting order sets the direction and camera height.
		MissionStageData msd = loadXmlObj.GetMissionStatusDataFromOrderId (missionId, orderId); 
		direct = msd.nDirect;
		camHeightFix = msd.cam_height;
		
		foreach (Transform l in stageAll.transform) {
			MissionStageData ch = loadXmlObj.GetMissionStatusDataFromOrderId (missionId, checkNo); 
			if (ch == null) {
				break;
			}
			// Segments behind the start are dropped. checkNo still advances so the next child
			// pairs with the next order.
			if (orderId > ch.orderId) {
				checkNo++;
				Destroy (l.gameObject);
				continue;
			}
			
			l.gameObject.AddComponent<MissionBgView> ();
			l.gameObject.GetComponent<MissionBgView> ().Init (ch.missionId, ch.orderId, ch.nDirect);
			l.gameObject.GetComponent<MissionBgView> ().SetOrderSensor ();
			
	
			foreach (Transform child in l.transform) {
				// Each child's tag decides its behaviour. AllowWall is treated as a blocking wall.
				// ParentBlock and RotateWall give each direct child a wall and leave the parent
				// itself without one.
				if ("BlockWall" == child.gameObject.tag) {
					child.gameObject.AddComponent<MissionBlockWallView> ();
					continue;
				} else if ("DeathWall" == child.gameObject.tag) {
					child.gameObject.AddComponent<MissionDeathWallView> ();
					continue;
				} else if ("AllowWall" == child.gameObject.tag) {
					child.gameObject.AddComponent<MissionBlockWallView> ();
				} else if ("ParentBlock" == child.gameObject.tag) {
					foreach (Transform cpChild in child.transform) {
						cpChild.gameObject.AddComponent<MissionBlockWallView> ();

					}
					continue;
				} else if ("Sensor" == child.gameObject.tag) {
					//nop
				} else if ("Medal" == child.gameObject.tag) {
					// The placeholder is replaced by a medal at the same local position. Its
					// number is carried as the tag copied from the placeholder's "Order" child.
					GameObject medalObj = cf.CreateMissionMedalIcon ();
					medalObj.transform.parent = l.transform;
					medalObj.transform.localScale = new Vector3 (1, 1, 1);
					medalObj.transform.localPosition = child.gameObject.transform.localPosition;
					medalObj.transform.FindChild ("MedalObject").gameObject.AddComponent<MissionMedalView> ();
					Debug.Log ("create medal:" + child.transform.FindChild ("Order").gameObject.tag);
					Debug.Log("medal tag :" + medalObj.transform.FindChild("MedalObject").gameObject.tag);
					medalObj.transform.FindChild ("MedalObject").gameObject.tag = child.transform.FindChild ("Order").gameObject.tag;
					// Only item restarts keep medalGetInfo, so only they hide medals already
					// taken. For example, tag "2" with medalGetInfo[1] set is made inactive.
					// int.Parse throws FormatException on a non-numeric tag.
					if(rType == Define.MISSION_RETRY_TYPE_RESTART_ITEM || rType == Define.MISSION_RETRY_TYPE_RESTART_ITEM_CHECK){
						for(int m = 0; m < Define.MISSION_MEDAL_MAX; m++){
							if(medalGetInfo[m] && (m+1) == int.Parse(medalObj.transform.FindChild ("MedalObject").gameObject.tag)){
								medalObj.SetActive(false);
							}
						}
					}
					Destroy (child.gameObject);
				} else if ("People" == child.gameObject.tag) {
					Debug.Log("stage:" + stageId);
					// People are added beside the placeholder, which is kept, unlike the medal
					// placeholder.
					GameObject peopleObj = cf.CreateMissionPeople(stageId);
					peopleObj.transform.parent = l.gameObject.transform;
					peopleObj.transform.localScale = new Vector3 (1, 1, 1);
					peopleObj.transform.localPosition = child.gameObject.transform.localPosition;
					peopleObj.transform.FindChild ("PeopleObject").gameObject.AddComponent<MissionPeopleView>();
				} else if("MoveWall" == child.gameObject.tag){
					child.gameObject.AddComponent<MissionBlockWallView>();
					child.gameObject.AddComponent<MissionGimmickModel>();
					child.gameObject.GetComponent<MissionGimmickModel>().gimmickType = Define.GIMMICK_TYPE_MOVE_WALL;
				} else if("RotateWall" == child.gameObject.tag){
					foreach (Transform cpChild in child.transform) {
						cpChild.gameObject.AddComponent<MissionBlockWallView> ();
					}
					child.gameObject.AddComponent<MissionGimmickModel>();
					child.gameObject.GetComponent<MissionGimmickModel>().gimmickType = Define.GIMMICK_TYPE_ROTATE_WALL;
				} else if("CheckPoint" == child.gameObject.tag){
					child.gameObject.transform.FindChild("CheckPointObject").gameObject.AddComponent<MissionCheckPointView>();
					// Each checkpoint is told the current checkpoint order.
					child.gameObject.transform.FindChild("CheckPointObject").gameObject.GetComponent<MissionCheckPointView>().Init(_cpOrder);
				} else if("Wind" == child.gameObject.tag){
					// Direction comes from the numeric tag of the GimmickAirDirect child.
					// MissionWindModel is fetched, not added, so the prefab must already carry it.
					int wDirection = int.Parse(child.gameObject.transform.FindChild("GimmickAirDirect").gameObject.tag);
					child.gameObject.GetComponent<MissionWindModel>().Init();
					child.gameObject.AddComponent<MissionGimmickModel>();
					child.gameObject.GetComponent<MissionGimmickModel>().Init(Define.GIMMICK_TYPE_WIND, wDirection);
				} else if("WindAlways" == child.gameObject.tag){
					int wAlwaysDirection = int.Parse(child.gameObject.transform.FindChild("GimmickAirDirect").gameObject.tag);
					child.gameObject.GetComponent<MissionWindModel>().Init();
					child.gameObject.AddComponent<MissionGimmickModel>();
					child.gameObject.GetComponent<MissionGimmickModel>().Init(Define.GIMMICK_TYPE_WIND_ALWAYS, wAlwaysDirection);
				} else if("WindRandom" == child.gameObject.tag){
					int wRdDirection = int.Parse(child.gameObject.transform.FindChild("GimmickAirDirect").gameObject.tag);
					child.gameObject.GetComponent<MissionWindModel>().Init();
					child.gameObject.AddComponent<MissionGimmickModel>();
					child.gameObject.GetComponent<MissionGimmickModel>().Init(Define.GIMMICK_TYPE_WIND_ALWAYS_RANDOM, wRdDirection);
				}else if("Warp" == child.gameObject.tag){
					child.gameObject.AddComponent<MissionGimmickModel>();
					child.gameObject.GetComponent<MissionGimmickModel>().Init(Define.GIMMICK_TYPE_WARP, 1);
				}else if("WarpExit" == child.gameObject.tag){
					child.gameObject.AddComponent<MissionGimmickModel>();
					child.gameObject.GetComponent<MissionGimmickModel>().Init(Define.GIMMICK_TYPE_WARP_EXIT, 1);
					// The exit is registered under its warp number for WarpMission, using world
					// position rather than local.
					warpInfo.Add(int.Parse(child.gameObject.transform.FindChild("Warp").gameObject.tag), child.gameObject.transform.position);
					warpExitOrder.Add(int.Parse(child.gameObject.transform.FindChild("Warp").gameObject.tag), ch.orderId);
				}else if("Tuto" == child.gameObject.tag){
					child.gameObject.SetActive(true);
					if(handed == Define.CONFIG_HANDED_RIGHT){
						child.gameObject.transform.localPosition = new Vector3(-150, -50);
					}else if(handed == Define.CONFIG_HANDED_LEFT){
						child.gameObject.transform.localPosition = new Vector3(50, -50);
					}
					// Shows the tutorial hint, positioned by hand. It also turns on the Tuto_2
					// hint in the menu, which must already exist.
					tutoObj_1 = child.gameObject;
					tutoObj_2 = missionUI.transform.FindChild("MenuObject/BoostButton/Tuto_2").gameObject;
					tutoObj_2.SetActive(true);
				}
			}

			checkNo++;
			// A two-segment window: the current segment and the next one are active, everything
			// later is hidden.
			if (orderId == ch.orderId || orderId + 1 == ch.orderId) {
				l.gameObject.SetActive (true);
			} else {
				l.gameObject.SetActive(false);
			}	
		}
	}

	/// <summary>
	/// Moves play to order nOrder. Segments nOrder and nOrder + 1 are activated and nOrder - 2 is
	/// destroyed, while nOrder - 1 is left as it was. For example, nOrder 4 activates 4 and 5,
	/// removes 2 and leaves 3. With no data for nOrder, only orderId changes.
	/// </summary>
	public void CreateNextMissionStage(int nOrder){
		orderId = nOrder;
		MissionStageData msd = loadXmlObj.GetMissionStatusDataFromOrderId (missionId, orderId); 
		if (msd != null) {
			direct = msd.nDirect;
			camHeightFix = msd.cam_height;
			Debug.Log ("o:" + orderId);

			GameObject stageAll = stageContents.transform.FindChild ("MissionStage").gameObject;
			foreach (Transform l in stageAll.transform) {
				MissionBgView bv = l.gameObject.GetComponent<MissionBgView> ();
				if (nOrder == bv.orderId || nOrder + 1 == bv.orderId) {
					l.gameObject.SetActive (true);	
				}
				if (nOrder - 2 == bv.orderId) {
					Destroy (l.gameObject);
				}
			}
		}
	}
	
	/// <summary>
	/// Places the reticle 500 units to the right of the character at the same height, and points it
	/// at the character.
	/// </summary>
	public void StartCannonLockOn(){
		GameObject  retObj = msf.CreateMissionReticleView();
		retObj.transform.SetParent(charaView.transform);
		retObj.transform.localScale =new Vector3(1,1,1);
		retObj.transform.localPosition = new Vector3(rescuerObj.transform.localPosition.x + 500, rescuerObj.transform.localPosition.y,0);
		retObj.AddComponent<MissionReticleView>();
		retObj.GetComponent<MissionReticleView>().originalObj = rescuerObj;
	}

	/// <summary>
	/// Shows the retry popup after a crash. Motion stops but animation keeps running, and any open
	/// pause popup is removed. The title pads the id to three digits, so mission 7 reads
	/// "Mission007".
	/// </summary>
	public void CrushCharacter(){
		PauseMission (false);
		GameObject retObj = cpf.CreateRetryView(2);
		retObj.transform.parent = missionUI.gameObject.transform;
		retObj.transform.localScale = new Vector3(1,1,1);
		retObj.transform.localPosition = new Vector3(0,0,0);
		retObj.AddComponent<CommonPopupView> ();
		retObj.GetComponent<CommonPopupView> ().Init (0, 320, 0.5f, false);
		if (null != retObj.transform.parent.gameObject.transform.FindChild ("PopupMissionPause")) {
			Destroy (retObj.transform.parent.gameObject.transform.FindChild ("PopupMissionPause").gameObject);	
		}
		retObj.transform.FindChild ("Background/MissionTitle").gameObject.GetComponent<UILabel> ().text = "Mission" + string.Format ("{0:D3}", missionId);
		retObj.transform.FindChild ("Background/EnergyInfo/Label").gameObject.GetComponent<UILabel> ().text =  cgdc.userData.energy.ToString();
		retObj.transform.FindChild ("Background/PbInfo/Label").gameObject.GetComponent<UILabel> ().text = cgdc.userData.powerBall.ToString ();
		if (missionId == 1) {
			retObj.transform.FindChild ("Background/Tutorial").gameObject.SetActive (true);
		}
		// With no checkpoint beyond order 1, no continue ad is offered.
		if (cpOrder == 1) {
			return;
		}
		UnityAdsManager addsMng = GameObject.Find ("UnityAdsManager").gameObject.GetComponent<UnityAdsManager> ();
		if (addsMng.CheckAddReady ()) {
			// The ad button appears only when an ad is ready and the roll is at or below
			// MISSION_CONTINUE_ADS_PERCENT. With 30, for example, rolls up to 30 show it.
			int randomv = Common.getRandomValue (1, 100);
			if (Define.MISSION_CONTINUE_ADS_PERCENT >= randomv) {
				retObj.transform.FindChild ("Background/AdsButton").gameObject.SetActive (true);
				EventDelegate.Set (retObj.transform.FindChild ("Background/AdsButton").gameObject.GetComponent<UIButton> ().onClick, addsMng.ShowRewardVideo);
			}
		}
	}

	/// <summary>
	/// Always stops character movement, reticle motion and the boost sound. charaAnim true also
	/// freezes the character animation and clears mapPartsPause. Crash and clear pass false so the
	/// character keeps animating.
	/// </summary>
	public void PauseMission(bool charaAnim){
		charaView.transform.FindChild ("CharacterSsObj").gameObject.GetComponent<MissionCharacterView> ().PauseCharaMove ();
		if (charaAnim) {
			charaView.transform.FindChild ("CharacterSsObj").gameObject.GetComponent<MissionCharacterSpriteStudioView> ().PauseAnimation ();
			mapPartsPause = false;
		}
		if(null != charaView.transform.FindChild("CannonReticle")){
			charaView.transform.FindChild("CannonReticle").gameObject.GetComponent<MissionReticleView>().moveFlg = false;
		}
		MissionTouchBoostBtn tbBtn = boostBtn.GetComponent<MissionTouchBoostBtn> ();
		SoundManager.Instance.StopSETarget (tbBtn.boostSoundIdx);
	}
	
	/// <summary>
	/// If a reticle is still present its motion restarts; otherwise mapPartsPause is set true.
	/// Character motion and animation resume in both cases, with the current missionStatus.
	/// </summary>
	public void ResumeMission(){
		if (null != charaView.transform.FindChild ("CannonReticle")) {
			charaView.transform.FindChild ("CannonReticle").gameObject.GetComponent<MissionReticleView> ().moveFlg = true;	
		}else{
			mapPartsPause = true;
		}
		charaView.transform.FindChild("CharacterSsObj").gameObject.GetComponent<MissionCharacterView>().ResumeCharaMove(missionStatus);
		charaView.transform.FindChild("CharacterSsObj").gameObject.GetComponent<MissionCharacterSpriteStudioView>().ResumeAnimation();
	}
	
	/// <summary>
	/// Rebuilds the run for a retry type. Normal: medals reset, restart at order 1, checkpoint
	/// cleared. CHECK: medals reset, restart at the checkpoint order. RESTART_ITEM: medals kept,
	/// restart at order 1, checkpoint kept. RESTART_ITEM_CHECK: medals and checkpoint kept, restart
	/// at the checkpoint order.
	/// </summary>
	public void RetryMission(int retryType){
		missionStatus = Define.MISSION_STATUS_TYPE_READY;
		if (retryType == Define.MISSION_RETRY_TYPE_RESTART_ITEM || retryType == Define.MISSION_RETRY_TYPE_RESTART_ITEM_CHECK) {
			//stage1info
		} else {
			medalCount = 0;
			for (int i = 0; i < Define.MISSION_MEDAL_MAX; i++) {
				medalGetInfo [i] = false;
			}
			charaMedalMeter.GetComponent<MissionMedalMeterView> ().InitMedalMeter ();
		}
		if (retryType == Define.MISSION_RETRY_TYPE_CHECK || retryType == Define.MISSION_RETRY_TYPE_RESTART_ITEM_CHECK) {
			orderId = _cpOrder;
		} else {
			orderId = 1;
			if (retryType != Define.MISSION_RETRY_TYPE_RESTART_ITEM) {
				_cpOrder = 1;
				_cpOrderPosition = new Vector3 (0, 0, 0);
			}
		}
		if (null != missionUI.transform.FindChild ("PopupMissionPause")) {
			Destroy (missionUI.transform.FindChild ("PopupMissionPause").gameObject);	
		}
		// Hides the pause button's guard before the stage is rebuilt.
		missionUI.transform.FindChild ("PauseObject/Guard").gameObject.SetActive (false);
		// Used items were cleared from charaActItem, so they stay shown as used across retries.
		InitMissionActiveItem();
		// The stage is built before the character. It needs retryType to hide medals already
		// taken.
		InitMissionStage (retryType);
		InitCharacterObject (charaId, handed, retryType);
		if (null != mainCamera.GetComponent<MissionMainCameraView> ()) {
			// The camera jumps to the checkpoint only when restarting past order 1. RESTART_ITEM
			// restarts at order 1, so its camera goes to zero even though a checkpoint is kept.
			if(1 < orderId){
				mainCamera.GetComponent<MissionMainCameraView>().InitCameraPosition(_cpOrderPosition);
			}else{
				mainCamera.GetComponent<MissionMainCameraView>().InitCameraPosition(new Vector3(0, 0, 0));
			}
			Destroy (mainCamera.GetComponent<MissionMainCameraView> ());	
		}
		InitMissionBackLayer (rescuerObj);
		StartCannonLockOn ();
		boostBtn.GetComponent<MissionTouchBoostBtn> ().InitBoostBtn (rescuerObj);
	}
	
	/// <summary>
	/// Moves the character to the exit registered for warpNo and sets the camera lockNum to 4.
	/// Every remaining segment is activated, then orderId switches to the exit's order and
	/// direction and camera height are refreshed. An unregistered warpNo throws
	/// KeyNotFoundException.
	/// </summary>
	public void WarpMission(int warpNo){
		rescuerObj.GetComponent<MissionCharacterView>().WarpChara(warpInfo[warpNo]);
		mainCamera.GetComponent<MissionMainCameraView>().lockNum = 4;
		GameObject stageAll = stageContents.transform.FindChild ("MissionStage").gameObject;
		foreach (Transform l in stageAll.transform) {
			l.gameObject.SetActive(true);
		}
		orderId = warpExitOrder[warpNo];
		MissionStageData msd = loadXmlObj.GetMissionStatusDataFromOrderId (missionId, orderId); 
		direct = msd.nDirect;
		camHeightFix = msd.cam_height;
	}
	
	/// <summary>
	/// Scales the character back in over 0.5 s and tweens the camera to it. Play resumes one second
	/// later through Invoke by method name.
	/// </summary>
	public void WarpMissionFinished(){
		rescuerObj.GetComponent<MissionCharacterView>().ScaleInCharacter(0.5f);
		mainCamera.GetComponent<MissionMainCameraView>().ChangeCameraLockTween(rescuerObj.transform.localPosition, 0.001f);
		Invoke ("InvokeWarpMissionFinished", 1f);
		
	}
	
	private void InvokeWarpMissionFinished(){
		ResumeMission ();
		
	}

	/// <summary>
	/// Records the current order and the given position. For example, a checkpoint touched during
	/// order 3 makes a later CHECK retry rebuild from segment 3 with the character shifted by
	/// cpPos.
	/// </summary>
	public void GetCheckPoint(Vector3 cpPos){
		_cpOrder = orderId;
		_cpOrderPosition = cpPos;
		SoundManager.Instance.PlaySE (Define.SE_IDX_MISSION_STAR); 
	}
	
	/// <summary>
	/// Refuels the character, counts the medal and flags its index. mIdx must be in 0 to
	/// MISSION_MEDAL_MAX - 1, or the array throws. The count rises on every call, even for an index
	/// already set.
	/// </summary>
	public void GetMedal(int mIdx){
		charaView.transform.FindChild ("CharacterSsObj").gameObject.GetComponent<MissionCharacterView> ().RecoveryFuel (Define.MISSION_MEDAL_RECOVERY_FUEL);
		medalCount++;
		medalGetInfo[mIdx] = true;
		charaMedalMeter.GetComponent<MissionMedalMeterView> ().UpdateMedalMeter ();
	}
	
	/// <summary>
	/// Pauses with animation and opens the pause popup beside the menu, against the right or left
	/// edge. Each icon's tag names its type; the BGM and sound icons show the cut sprite while that
	/// channel is muted.
	/// </summary>
	public void CreatePausePopup(){
		PauseMission (true);
		GameObject pauseObj = cpf.CreateMissionPausePopupView("PopupMissionPause");
		pauseObj.transform.parent = missionUI.transform;
		pauseObj.transform.localScale = new Vector3(1,1,1);
		pauseObj.transform.localPosition = new Vector3(0,0,0);
		GameObject bgObj = pauseObj.transform.FindChild ("Background").gameObject;
		GameObject mButton = boostBtn.transform.parent.gameObject;
		if (handed == Define.CONFIG_HANDED_RIGHT) {
			bgObj.transform.localPosition = new Vector3 (568 - mButton.GetComponent<UISprite> ().width, 160, 0);
		} else if (handed == Define.CONFIG_HANDED_LEFT) {
			bgObj.transform.localPosition = new Vector3 (568, 160, 0);
		}
		bgObj.AddComponent<CommonPopupView> ();
		bgObj .GetComponent<CommonPopupView> ().Init (bgObj.transform.localPosition.x, 0, 0.1f, false);
		foreach(Transform confChild in bgObj.transform.FindChild("Background2/IconList").gameObject.transform){
			int icType = int.Parse(confChild.gameObject.tag);
			if (icType == Define.MISSION_MINI_ICON_BGM) {
				if(SoundManager.Instance.volume.bgmMute){
					confChild.gameObject.GetComponent<UISprite>().spriteName = "config_icon_bgm_cut";
				}else{
					confChild.gameObject.GetComponent<UISprite>().spriteName = "config_icon_bgm";
				}
			}else if(icType == Define.MISSION_MINI_ICON_SOUND){
				if(SoundManager.Instance.volume.seMute){
					confChild.gameObject.GetComponent<UISprite>().spriteName = "config_icon_sound_cut";
				}else{
					confChild.gameObject.GetComponent<UISprite>().spriteName = "config_icon_sound";
				}
			}
			confChild.gameObject.AddComponent<CommonBtnView> ();
		}
	}
	
	/// <summary>
	/// Switches to the clear state: the retry popup is removed, the goal animation plays, and the
	/// success view and rescue-complete effect are shown. Sounds are chained: the goal effect plays
	/// now, the result sound at 1 s, and the clear BGM at 5 s (1 + 4).
	/// </summary>
	public void StartMissionClear(GameObject peopleObj){
		PauseMission (false);
		if (null != missionUI.gameObject.transform.FindChild ("PopupRetry")) {
			Destroy (missionUI.gameObject.transform.FindChild ("PopupRetry").gameObject);
			
		}
		missionStatus = Define.MISSION_STATUS_TYPE_CLEAR;
		GameObject cObj = charaView.transform.FindChild ("CharacterSsObj").gameObject;
		cObj.GetComponent<MissionCharacterSpriteStudioView> ().ChangeCharaAnimation (Define.CHARACTER_ANIMATION_GOAL, -1, 0);
		GameObject resObj = msf.CreateMissionClearSuccess(missionId);
		resObj.transform.parent = missionUI.transform;
		resObj.transform.localScale = new Vector3 (1, 1, 1);
		resObj.transform.localPosition = new Vector3 (0, 0, 0);
		
		//people save complete
		GameObject pComObj = msf.CreateMissionRescueComplete();
		pComObj.transform.parent = peopleObj.transform;
		pComObj.transform.localScale = new Vector3(1,1,1);
		pComObj.transform.localPosition = new Vector3(0, 10, 0);
		pComObj.transform.FindChild("MissionClearObject").gameObject.AddComponent<MissionSsClearView>();
		
		//sound
		SoundManager.Instance.StopSE ();
		SoundManager.Instance.PlaySE (Define.SE_IDX_MISSION_GOAL);
		SoundManager.Instance.StopBGM ();
		Invoke ("InvokePlayResultSound", 1f);
	}
	
	public void InvokePlayResultSound(){
		SoundManager.Instance.PlaySE (Define.SE_IDX_MISSION_RESULT);
		Invoke ("InvokePlayResultBGM", 4f);
	}
	
	public void InvokePlayResultBGM(){
		SoundManager.Instance.PlayBGM (Define.BGM_IDX_MISSION_CLEAR);
	}
	
	/// <summary>
	/// Leaves the cleared mission. It stops the boost sound and fireworks and empties the effect
	/// camera. The first clear also unlocks the next mission if its data exists. Then it stores the
	/// best medal count, resets interruptMid, fades to the SCENE_NO_MYPAGE scene and saves.
	/// </summary>
	public void FinishClearMission(){
		Debug.Log ("FinishClearMission");
		MissionTouchBoostBtn tbBtn = boostBtn.GetComponent<MissionTouchBoostBtn> ();
		SoundManager.Instance.StopSETarget (tbBtn.boostSoundIdx);
		missionUI.transform.FindChild ("MissionClearScene/BlackLayer/ResultBg").gameObject.GetComponent<MissionResultPopupView> ().StopFireworks ();
		foreach(Transform childE in effectCamera.transform){
			Destroy(childE.gameObject);
		}
		UserMissionData umd = cgdc.GetUserMissionData (missionId);
		// The unlock runs only on the first clear. It writes a fresh record for missionId + 1 with
		// play, clear and medal values reset.
		if(!umd.clearFlg){
			umd.clearFlg = true;
			CommonMissionData cmd = loadXmlObj.GetCommonMissionData(missionId+1);
			if(cmd != null){
				//次のmissionを解放する。
				UserMissionData nData = new UserMissionData();
				nData.missionId = missionId+1;
				nData.playFlg = false;
				nData.clearFlg = false;
				nData.medalCount = 0;
				cgdc.SetUserMissionData(missionId+1, nData);
			}
		}
		//mission120clear
		if (missionId == Define.MISSION_MAX_COUNT && !cgdc.userData.mClearFlg) {
			cgdc.userData.mClearFlg = true;	
		}
		// Keeps the best result. A stored 2 with a run of 3 becomes 3, while a run of 1 leaves 2.
		if (medalCount > umd.medalCount) {
			umd.medalCount = medalCount;	
		}
		cgdc.etcData.interruptMid = 0;
		sceneMng.BlackFadeOut (Define.SCENE_NO_MYPAGE);
		slMng.SaveAllData();
	}
	
	/// <summary>
	/// Runs before returning to the my page. After AddHasItemForSetActItem, it drops every set
	/// passive item whose owned count is zero or less. Keys are gathered first and removed
	/// afterwards, because removing from a Dictionary during enumeration throws
	/// InvalidOperationException.
	/// </summary>
	public void ExecPreBackMypage(){
		Debug.Log("PreBack");
		cgdc.AddHasItemForSetActItem ();
		List<int> backPas = new List<int> ();
		foreach (KeyValuePair<int, CommonItemData> item in cgdc.charaSetPasItem) {
			CommonHasItemData hd = cgdc.GetHasItemDataByItemId(item.Value.itemId);
			if(0 >= hd.hasCount){
				backPas.Add(item.Key);
			}
		}
		foreach(int delkey in backPas){
			cgdc.charaSetPasItem.Remove(delkey);	
		}
	}
	
	/// <summary>
	/// Shows the result layer, removes any retry popup and opens the result popup with this run's
	/// medal count.
	/// </summary>
	public void StartMissionResult(GameObject resultObj){
		Debug.Log ("result:" + resultObj.name);
		resultObj.transform.FindChild ("BlackLayer").gameObject.SetActive (true);
		if (null != missionUI.gameObject.transform.FindChild ("PopupRetry")) {
			Destroy (missionUI.gameObject.transform.FindChild ("PopupRetry").gameObject);
		}
		int medalNum = medalCount;
		resultObj.transform.FindChild ("BlackLayer/ResultBg").gameObject.AddComponent<MissionResultPopupView>();
		resultObj.transform.FindChild ("BlackLayer/ResultBg").gameObject.GetComponent<MissionResultPopupView>().Init(0, 0, 0.3f, medalNum);
	}

	/// <summary>
	/// Uses the item in slot iIdx. An empty slot does nothing, and so does a character that is not
	/// in the LIVE state; in both cases the item is not consumed. Otherwise the effect runs by
	/// effectId. The button then shows the used sprite, and the slot is cleared in both arrays, so
	/// the item is spent even for an effectId with no case.
	/// </summary>
	public void UseActiveItem(int iIdx){
		if (charaActItem [iIdx] == null) {
			return;
		}
		Debug.Log("ItemId:" + charaActItem [iIdx].itemId);
		GameObject itEffect = null;
		if(rescuerObj.GetComponent<MissionCharacterView>().charaActStatus != Define.MISSION_CHARACTER_STATUS_LIVE){
			return;
		}
		switch(charaActItem[iIdx].effectId)
		{
		case Define.ITEM_ACT_EFFECT_DUSH_FORWARD:
			rescuerObj.GetComponent<MissionCharacterView>().DushBoostForward(charaActItem[iIdx].effectValue);
			SoundManager.Instance.PlaySE (Define.SE_IDX_ITEM_DASH);
			break;
		case Define.ITEM_ACT_EFFECT_NO_GRAVITY:
			// No gravity: movement stops, the air-keep animation plays, and the body becomes a
			// non-kinematic body with zero gravity scale.
			rescuerObj.GetComponent<MissionCharacterView>().PauseCharaMove();
			
			rescuerObj.GetComponent<MissionCharacterSpriteStudioView> ().ChangeCharaAnimation (Define.CHARACTER_ANIMATION_AIRKEEP, -1, 0);
			rescuerObj.GetComponent<MissionCharacterView>().actItemStatus = Define.ITEM_ACT_EFFECT_NO_GRAVITY;
			rescuerObj.GetComponent<Rigidbody2D> ().gravityScale = 0;
			rescuerObj.GetComponent<Rigidbody2D> ().isKinematic = false;
			SoundManager.Instance.PlaySE (Define.SE_IDX_ROULETTE_END);
			break;
		case Define.ITEM_ACT_EFFECT_RETURN_POINT:
			rescuerObj.GetComponent<MissionCharacterView>().PauseCharaMove();
			rescuerObj.GetComponent<MissionCharacterSpriteStudioView>().PauseAnimation();
			itEffect = msf.CreateMissionItemEffect(charaActItem[iIdx].effectId);
			itEffect.transform.parent = charaView.transform.FindChild("CharacterSsObj").gameObject.transform;
			itEffect.transform.localScale = new Vector3(1, 1, 1);
			itEffect.transform.localPosition = new Vector3(0, 0, 0);
			// The effect child is named from the effectId, so effectId 5 looks for "5_ItemEffect".
			itEffect.transform.FindChild(charaActItem[iIdx].effectId.ToString() + "_ItemEffect").gameObject.AddComponent<MissionItemEffectSsView>();
			itEffect.transform.FindChild(charaActItem[iIdx].effectId.ToString() + "_ItemEffect").gameObject.GetComponent<MissionItemEffectSsView>().Init(charaActItem[iIdx].effectId, charaActItem[iIdx].effectValue, 0, rescuerObj);
			GameObject wObj = cf.CreateBlockLayerWhite();
			wObj.transform.parent = missionUI.transform;
			wObj.transform.localScale = new Vector3(1,1,1);
			wObj.transform.localPosition = new Vector3(0,0,0);
			// The white block layer removes itself after 4.5 s.
			Destroy(wObj,4.5f);
			break;
		case Define.ITEM_ACT_EFFECT_DUSH_DOWN:
			rescuerObj.GetComponent<MissionCharacterView>().DushBoostDown(charaActItem[iIdx].effectValue);
			SoundManager.Instance.PlaySE (Define.SE_IDX_ITEM_DASH);
			break;
		case Define.ITEM_ACT_EFFECT_GATHER_MEDAL:
			itEffect = msf.CreateMissionItemEffect(charaActItem[iIdx].effectId);
			itEffect.transform.parent = charaView.transform.FindChild("CharacterSsObj").gameObject.transform;
			itEffect.transform.localScale = new Vector3(1, 1, 1);
			itEffect.transform.localPosition = new Vector3(0, 0, 0);
			itEffect.transform.FindChild(charaActItem[iIdx].effectId.ToString() + "_ItemEffect").gameObject.AddComponent<MissionItemEffectSsView>();
			itEffect.transform.FindChild(charaActItem[iIdx].effectId.ToString() + "_ItemEffect").gameObject.GetComponent<MissionItemEffectSsView>().Init(charaActItem[iIdx].effectId, charaActItem[iIdx].effectValue, 10, rescuerObj);
			//タイミングは画面出力時からとする
			SoundManager.Instance.PlaySE (Define.SE_IDX_ITEM_MAGNET);
			break;
		case Define.ITEM_ACT_EFFECT_INVINCIBLE:
			itEffect = msf.CreateMissionItemEffect(charaActItem[iIdx].effectId);
			itEffect.transform.parent = charaView.transform.FindChild("CharacterSsObj").gameObject.transform;
			itEffect.transform.localScale = new Vector3(1, 1, 1);
			itEffect.transform.localPosition = new Vector3(0, 0, 0);
			itEffect.transform.FindChild(charaActItem[iIdx].effectId.ToString() + "_ItemEffect").gameObject.AddComponent<MissionItemEffectSsView>();
			itEffect.transform.FindChild(charaActItem[iIdx].effectId.ToString() + "_ItemEffect").gameObject.GetComponent<MissionItemEffectSsView>().Init(charaActItem[iIdx].effectId, charaActItem[iIdx].effectValue, 0, rescuerObj);
			// The invincible time is taken from the item's effectValue before the countdown
			// starts, and its sound loops.
			rescuerObj.GetComponent<MissionCharacterView>().invicibleTime = charaActItem[iIdx].effectValue;
			rescuerObj.GetComponent<MissionCharacterView>().StartInvincibleCountDown();
			SoundManager.Instance.PlaySELoop(Define.SE_IDX_ITEM_INVINCIBLE);
			break;
		}
		GameObject menuObj = missionUI.transform.FindChild ("MenuObject").gameObject;
		GameObject atlas = Resources.Load ("Atlas/ItemAtlas_01", typeof(GameObject)) as GameObject;
		menuObj.transform.FindChild ("ItemButton_0" + (iIdx+1).ToString ()).gameObject.GetComponent<UISprite> ().atlas = atlas.GetComponent<UIAtlas> ();
		menuObj.transform.FindChild ("ItemButton_0" + (iIdx+1).ToString ()).gameObject.GetComponent<UISprite> ().spriteName = "item_icon_used";
		charaActItem [iIdx] = null;
		cgdc.charaSetActItem [iIdx] = null;
	}

	/// <summary>
	/// Polls the character's fuel for as long as this component runs, and shows the ratio on the
	/// gauge. For example, 30 of 120 sets the slider to 0.25. A zero maximum gives a float Infinity
	/// or NaN rather than an exception.
	/// </summary>
	private IEnumerator CoroutineMonitorCharaFuel(float t){
		while (true) {
			yield return new WaitForSeconds (t);
			float currFuel = charaView.transform.FindChild ("CharacterSsObj").gameObject.GetComponent<MissionCharacterView> ().charaFuel;
			float maxFuel = charaView.transform.FindChild ("CharacterSsObj").gameObject.GetComponent<MissionCharacterView> ().charaFuelMax;	
			float fuelPercent = currFuel / maxFuel;
			charaFuelMeter.GetComponent<UISlider> ().value = fuelPercent;
		}
	}


	/// <summary>
	/// Shows the two test buttons under FixCamera and binds them to character pause and resume.
	/// </summary>
	public void SetDebugFunction(){
		GameObject debugBtn1 = GameObject.Find ("FixCamera").gameObject.transform.FindChild ("TestButton1").gameObject;
		debugBtn1.SetActive (true);
		EventDelegate.Set (debugBtn1.GetComponent<UIButton> ().onClick, CharaPauseDebug);
		GameObject debugBtn2 = GameObject.Find ("FixCamera").gameObject.transform.FindChild ("TestButton2").gameObject;
		debugBtn2.SetActive (true);
		EventDelegate.Set (debugBtn2.GetComponent<UIButton> ().onClick, CharaResumeDebug);
		
		
	}
	
	/// <summary>
	/// Stops movement only; animation, reticle and sound are untouched.
	/// </summary>
	public void CharaPauseDebug(){
		charaView.transform.FindChild ("CharacterSsObj").gameObject.GetComponent<MissionCharacterView> ().PauseCharaMove ();
	}
	
	/// <summary>
	/// Resumes movement with the current missionStatus.
	/// </summary>
	public void CharaResumeDebug(){
		charaView.transform.FindChild ("CharacterSsObj").gameObject.GetComponent<MissionCharacterView> ().ResumeCharaMove (this.missionStatus);
	}
}

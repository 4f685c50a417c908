/*
 * Holds the game's compile-time settings in one static class: server and share links, store links,
 * screen sizes, per-level character stats, and many small integer codes. Related codes sit in
 * groups of plain int constants, not enums, so the compiler does not stop a value from one group
 * being passed where another group's value is expected. Most groups count up by one from 0 or 1.
 * The BGM and SE groups are the exception to the freedom to renumber: they must stay aligned with
 * their tables. Scene, mission, item and shop code compare against these values rather than
 * storing them.
 */
using UnityEngine;

/// <summary>
/// Internal, so only code in the same assembly can see it; each const value is copied into the code
/// that reads it at compile time.
/// </summary>
internal static class Define {

	//ロケットちゃん:ネットワーク
	public const string BASE_URL = "http://game-server.example/public/";
	public const string SITE_URL = "http://game-server.example/hp/";
	/// <summary>
	/// The string ends at the text= parameter, so the message to post is appended straight after
	/// it.
	/// </summary>
	public const string TWITTER_URL = "http://twitter.com/intent/tweet?text=";
	/// <summary>
	/// Ends with "?", so the message text is appended as the query part.
	/// </summary>
	public const string LINE_URL = "http://line.me/R/msg/text/?";
	public const string LINE_TEXT = "レスキューだょ・・リスカしょ。";
	public const string PREREG_CODE = "ResQ";
	public const string UNITY_ADS_ID = "YOUR_UNITY_ADS_GAME_ID";
	public const string ENCRTPTED_KEYS_1 = "YOUR_KEY_PART_1";
	public const string ENCRTPTED_KEYS_2 = "YOUR_KEY_PART_2";
	public const string ENCRTPTED_KEYS_3 = "YOUR_KEY_PART_3";
	public const string ENCRTPTED_KEYS_4 = "YOUR_KEY_PART_4";
	public const string ENCRTPTED_KEYS_5 = "YOUR_KEY_PART_5";

	//ロケットちゃん:問い合わせ
	public const string INQUIRY_ADDRESS = "support@game-support.example";
	/// <summary>
	/// Subject line used together with the inquiry address just above it.
	/// </summary>
	public const string INQUIRY_SUBJECT = "RescueRocketお問い合わせ";
	//マーケットURL
	public const string MARKET_URL_IOS = "https://itunes.apple.com/us/app/katariberojikku/id908871950?l=ja&ls=1&mt=8";
	public const string MARKET_URL_ANDROID = "https://play.google.com/store/apps/details?id=bratavex.app.Katalogi";


		/// <summary>
		/// Full screen is 1136 x 640; the mission area plus the mission menu strip below add up to
		/// this same width.
		/// </summary>
		public const int SCREEN_HEIGHT_PIXEL = 640;
		public const int SCREEN_WIDTH_PIXEL = 1136;
		public const int POWERBALL_MAX = 99999;
		/// <summary>
		/// ENERGY_MAX is the energy cap; ITEM_MAX is the per-item carry limit.
		/// </summary>
		public const int ENERGY_MAX = 30;		//体力
		public const int ITEM_MAX = 99;			//アイテム所持上限

		/// <summary>
		/// If one energy point comes back per interval, refilling from 0 to ENERGY_MAX takes 30 ×
		/// 60 = 1800 seconds.
		/// </summary>
		public const int ENERGY_RECOVER_SEC = 60;

		/// <summary>
		/// Scene numbers start at 1, so 0 matches none of them.
		/// </summary>
		public const int SCENE_NO_MYPAGE = 1;
		public const int SCENE_NO_MISSION = 2;
		public const int SCENE_NO_TITLE = 3;
		
		/// <summary>
		/// Animation codes run without gaps from 0 to 12, thirteen states in all, so they can index
		/// a thirteen-entry array.
		/// </summary>
		public const int CHARACTER_ANIMATION_STAY		= 0;
		public const int CHARACTER_ANIMATION_DUSH_END	= 1;
		public const int CHARACTER_ANIMATION_DUSH_START	= 2;
		public const int CHARACTER_ANIMATION_UP			= 3;
		public const int CHARACTER_ANIMATION_KEEP_UP	= 4;
		public const int CHARACTER_ANIMATION_DOWN		= 5;
		public const int CHARACTER_ANIMATION_KEEP_DOWN	= 6;
		public const int CHARACTER_ANIMATION_STAND		= 7;
		public const int CHARACTER_ANIMATION_GOAL		= 8;
		public const int CHARACTER_ANIMATION_CRUSH		= 9;
		public const int CHARACTER_ANIMATION_SHIELD		= 10;
		public const int CHARACTER_ANIMATION_AIRKEEP	= 11;
		public const int CHARACTER_ANIMATION_EMPTY		= 12;
		
		/// <summary>
		/// The five levels are separate constants rather than an array, so a level number has to be
		/// mapped to them explicitly; speed rises from 250 at LV1 to 350 at LV5.
		/// </summary>
		public const float CHARACTER_MOVE_SPEED_LV1	= 250.0f;
	public const float CHARACTER_MOVE_SPEED_LV2				= 260.0f;
	public const float CHARACTER_MOVE_SPEED_LV3				= 280.0f;
	public const float CHARACTER_MOVE_SPEED_LV4				= 300.0f;
	public const float CHARACTER_MOVE_SPEED_LV5				= 350.0f;
		
	/// <summary>
	/// Fuel rises from 500 to 900 across levels, and every level stays below
	/// MISSION_CHARACTER_FUEL_MAX of 1000.
	/// </summary>
	public const float CHARACTER_FUEL_LV1	= 500.0f;
	public const float CHARACTER_FUEL_LV2	= 550.0f;
	public const float CHARACTER_FUEL_LV3	= 600.0f;
	public const float CHARACTER_FUEL_LV4	= 700.0f;
	public const float CHARACTER_FUEL_LV5	= 900.0f;
		
	/// <summary>
	/// Gravity rises with level, from 0.4 at LV1 to 1.0 at LV5.
	/// </summary>
	public const float CHARACTER_GRAVITY_LV1	= 0.4f;
	public const float CHARACTER_GRAVITY_LV2	= 0.5f;
	public const float CHARACTER_GRAVITY_LV3	= 0.6f;
	public const float CHARACTER_GRAVITY_LV4	= 0.8f;
	public const float CHARACTER_GRAVITY_LV5	= 1.0f;

	/// <summary>
	/// Reticle speed rises from 95 at LV1 to 180 at LV5.
	/// </summary>
	public const float CHARACTER_RETICLE_SPEED_LV1	= 95.0f;
	public const float CHARACTER_RETICLE_SPEED_LV2	= 120.0f;
	public const float CHARACTER_RETICLE_SPEED_LV3	= 140.0f;
	public const float CHARACTER_RETICLE_SPEED_LV4	= 150.0f;
	public const float CHARACTER_RETICLE_SPEED_LV5	= 180.0f;
		
		/// <summary>
		/// The four direction codes are 2, 8, 4 and 6: distinct but not contiguous, so they cannot
		/// index a four-entry array directly.
		/// </summary>
		public const int MISSION_DIRECT_TOP		= 2;
		public const int MISSION_DIRECT_BOTTOM	= 8;
		public const int MISSION_DIRECT_LEFT	= 4;
		public const int MISSION_DIRECT_RIGHT	= 6;
		
		/// <summary>
		/// The mission area is 984 wide; adding MISSON_MENU_WIDTH_PIXEL of 152 gives 1136, the full
		/// SCREEN_WIDTH_PIXEL, and both heights are 640.
		/// </summary>
		public const int MISSION_SCREEN_HEIGHT_PIXEL	= 640;
		public const int MISSION_SCREEN_WIDTH_PIXEL		= 984;
	
		public const int MISSON_MENU_WIDTH_PIXEL		= 152;
		
		/// <summary>
		/// Mission status codes run from 0 (READY) to 3 (CLEAR).
		/// </summary>
		public const int MISSION_STATUS_TYPE_READY = 0;
		public const int MISSION_STATUS_TYPE_CANNON = 1;
		public const int MISSION_STATUS_TYPE_NORMAL = 2;
		public const int MISSION_STATUS_TYPE_CLEAR = 3;
		
		/// <summary>
		/// Retry codes run from 0 to 3, with NORMAL as 0.
		/// </summary>
		public const int MISSION_RETRY_TYPE_NORMAL			= 0;
		public const int MISSION_RETRY_TYPE_RESTART_ITEM	= 1;
		public const int MISSION_RETRY_TYPE_RESTART_ITEM_CHECK	= 2;
		public const int MISSION_RETRY_TYPE_CHECK			= 3;
		
		/// <summary>
		/// MISSION_MEDAL_MAX sets three medals per mission.
		/// </summary>
		public const int MISSION_MEDAL_MAX = 3;
		public const float MISSION_MEDAL_RECOVERY_FUEL = 0.05f;
		
		/// <summary>
		/// The _RIGHT and _LEFT start positions share y = 100 and differ only in x, which is -450
		/// versus -250, a gap of 200.
		/// </summary>
		public const float MISSION_CHARACTER_INIT_X_RIGHT	= -450.0f;
		public const float MISSION_CHARACTER_INIT_Y_RIGHT	= 100.0f;
		public const float MISSION_CHARACTER_INIT_X_LEFT	= -250.0f;
		public const float MISSION_CHARACTER_INIT_Y_LEFT	= 100.0f;
		/// <summary>
		/// This cap of 1000 sits above the highest level's fuel of 900.
		/// </summary>
		public const float MISSION_CHARACTER_FUEL_MAX		= 1000.0f;
		public const string MISSION_CHARACTER_PREFAB_NAME	= "CharacterSsObj";
		
		/// <summary>
		/// LIVE is 1 and DEAD is 2, so an unset int field, which defaults to 0, matches neither.
		/// </summary>
		public const int MISSION_CHARACTER_STATUS_LIVE = 1;
		public const int MISSION_CHARACTER_STATUS_DEAD = 2;
		
		/// <summary>
		/// Mini icon codes run from 1 to 4.
		/// </summary>
		public const int MISSION_MINI_ICON_BGM		= 1;
		public const int MISSION_MINI_ICON_SOUND	= 2;
		public const int MISSION_MINI_ICON_RETIRE	= 3;
		public const int MISSION_MINI_ICON_PLAY		= 4;
		
		public const int MISSION_CONTINUE_ADS_PERCENT = 15;
		
		// レスキュー隊士用
		public const float RESCUER_GRAVITY_SCALE	= 0.6f;
		/// <summary>
		/// Rescuer speed of 200 is slower than even CHARACTER_MOVE_SPEED_LV1 of 250; its gravity
		/// scale of 0.6 equals CHARACTER_GRAVITY_LV3.
		/// </summary>
		public const float RESCUER_MOVE_SPEED	= 200.0f;
		
		/// <summary>
		/// Handedness codes are 1 and 2; 0 is neither.
		/// </summary>
		public const int CONFIG_HANDED_RIGHT	= 1;
		public const int CONFIG_HANDED_LEFT		= 2;
		
		// ギミック関連
		public const int GIMMICK_TYPE_WIND = 1;
		/// <summary>
		/// Gimmick type codes run without gaps from 1 to 9.
		/// </summary>
		public const int GIMMICK_TYPE_WIND_ALWAYS = 2;
		public const int GIMMICK_TYPE_WIND_ALWAYS_RANDOM = 3;
		public const int GIMMICK_TYPE_MOVE_WALL = 4;
		public const int GIMMICK_TYPE_HUGE = 5;
		public const int GIMMICK_TYPE_WARP = 6;
		public const int GIMMICK_TYPE_NO_CP = 7;
		public const int GIMMICK_TYPE_WARP_EXIT = 8;
		public const int GIMMICK_TYPE_ROTATE_WALL = 9;

		// アイテム関連
		public const int ITEM_ACT_EFFECT_DUSH_FORWARD	= 1;
		/// <summary>
		/// Active effects take codes 1 to 6 and passive effects continue from 7 to 11, so a code
		/// alone tells which kind it is: at most 6 means active, 7 or more means passive.
		/// </summary>
		public const int ITEM_ACT_EFFECT_NO_GRAVITY		= 2;
		public const int ITEM_ACT_EFFECT_RETURN_POINT	= 3;
		public const int ITEM_ACT_EFFECT_DUSH_DOWN		= 4;
		public const int ITEM_ACT_EFFECT_GATHER_MEDAL	= 5;
		public const int ITEM_ACT_EFFECT_INVINCIBLE		= 6;

		public const int ITEM_PAS_EFFECT_LANDING	= 7;
		public const int ITEM_PAS_EFFECT_BOUND	= 8;
		public const int ITEM_PAS_EFFECT_ADD_FUEL	= 9;
		public const int ITEM_PAS_EFFECT_IGNORE_WIND	= 10;
		public const int ITEM_PAS_EFFECT_GATHER_MEDAL	= 11;

		// ボタンを押した時の識別コード
		public const int BTN_CB_USE_ITEM	= 1;
		/// <summary>
		/// Button callback codes run from 1 to 7.
		/// </summary>
		public const int BTN_CB_SELECT_MISSION	= 2;
		public const int BTN_CB_SELECT_CHARACTER = 3;
		public const int BTN_CB_SELECT_EQUIP_ITEM	= 4;
		public const int BTN_CB_SELECT_SHOP_ITEM	= 5;
		public const int BTN_CB_SELECT_SHOP_CHARA = 6;
		public const int BTN_CB_SELECT_SHOP_PB	= 7;

		// ステージ選択で一度に表示する個数
		public const int SELECT_MISSION_DISP_COUNT	= 12;

		// ミッション最大数
		public const int MISSION_MAX_COUNT	= 120;

		// ショップ関連
		public const int SHOP_CONTENTS_TOP	= 0;
		/// <summary>
		/// Shop content codes run from 0 to 3, and TOP, being 0, is also the default value of an
		/// int field.
		/// </summary>
		public const int SHOP_CONTENTS_PB	= 1;
		public const int SHOP_CONTENTS_CHARA	= 2;
		public const int SHOP_CONTENTS_ITEM	= 3;

		// アイテム種別（バフとか）
		public const int ITEM_TYPE_ACTIVE	= 1;		// アクティブスキル
		/// <summary>
		/// Item types are 1 and 2; 0 is neither.
		/// </summary>
		public const int ITEM_TYPE_PASSIVE	= 2;		// パッシブスキル

		// ページャー制御用定数
		public const int PAGER_PREV	= 0;
		/// <summary>
		/// PREV is 0 and NEXT is 1.
		/// </summary>
		public const int PAGER_NEXT	= 1;

		// ガチャの種類
		public const int PRESENT_TYPE_ITEM	= 1;
		/// <summary>
		/// Present type codes run from 1 to 4.
		/// </summary>
		public const int PRESENT_TYPE_CHARA	= 2;
		public const int PRESENT_TYPE_ENERGY	= 3;
		public const int PRESENT_TYPE_PB	= 4;

		// BGM,SEのTableIndexと同じであること
		public const int BGM_IDX_MAIN_MENU	= 0;
		/// <summary>
		/// BGM indices 0 to 6 mean the BGM table needs at least seven entries in this order.
		/// </summary>
		public const int BGM_IDX_MISSION_CLEAR	= 1;
		public const int BGM_IDX_STAGE_1	= 2;
		public const int BGM_IDX_STAGE_2	= 3;
		public const int BGM_IDX_STAGE_3	= 4;
		public const int BGM_IDX_STAGE_4	= 5;
		public const int BGM_IDX_STAGE_5	= 6;

		/// <summary>
		/// SE indices run without gaps from 0 to 31, thirty-two entries; inserting a row into the
		/// SE table shifts every later index, so every constant after that point must move with it.
		/// </summary>
		public const int SE_IDX_BOOST_IGLOO	= 0;
		public const int SE_IDX_BOOST_NORMAL	= 1;
		public const int SE_IDX_BOOST_PSYCHO	= 2;
		public const int SE_IDX_BOOST_SILVER	= 3;
		public const int SE_IDX_MISS_IGLOO	= 4;
		public const int SE_IDX_MISS_MILLION	= 5;
		public const int SE_IDX_MISS_NORMAL	= 6;
		public const int SE_IDX_MISS_PSYCHO	= 7;
		public const int SE_IDX_MISS_SILVER	= 8;
		public const int SE_IDX_COMMON_BEEP	= 9;
		public const int SE_IDX_CHARA_SELECT	= 10;
		public const int SE_IDX_ROULETTE	= 11;
		public const int SE_IDX_ROULETTE_LOOP	= 12;
		public const int SE_IDX_ROULETTE_END	= 13;
		public const int SE_IDX_COMMON_NG	= 14;
		public const int SE_IDX_COMMON_OK	= 15;
		public const int SE_IDX_STAGE_NEXT	= 16;
		public const int SE_IDX_STAGE_PREV	= 17;
		public const int SE_IDX_WINDOW_IN	= 18;
		public const int SE_IDX_WINDOW_OUT	= 19;
		public const int SE_IDX_ITEM_BARRIER	= 20;
		public const int SE_IDX_ITEM_MAGNET	= 21;
		public const int SE_IDX_ITEM_WARP_IN	= 22;
		public const int SE_IDX_ITEM_WARP_OUT	= 23;
		public const int SE_IDX_MISSION_GOAL	= 24;
		public const int SE_IDX_ITEM_DASH	= 25;
		public const int SE_IDX_ITEM_INVINCIBLE	= 26;
		public const int SE_IDX_MISSION_GET_MEDAL	= 27;
		public const int SE_IDX_MISSION_RESULT	= 28;
		public const int SE_IDX_MISSION_START	= 29;
		public const int SE_IDX_MISSION_STAMP	= 30;
		public const int SE_IDX_MISSION_STAR	= 31;
}

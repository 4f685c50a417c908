using UnityEngine;

/// <summary>
/// マイページ キャラ選択画面のカーソル当たり判定
/// </summary>
public class MypageCharaCursorView : MonoBehaviour
{
	public MypageManageController mymc;
	private MypageCharaSelectScrollView myscroll;

	private int _charaId;	//カーソルが当たっているキャラのid
	public int charaId
	{
		get { return _charaId; }
		set { this._charaId = value; }
	}
	private bool _coliFlg;	//当たり判定が中に入っているか

	void Awake ()
	{
		// Fetched in Awake so it is ready before any trigger event arrives.
		mymc = GameObject.Find("MypageManageController").gameObject.GetComponent<MypageManageController>();
	}

	void Start ()
	{
	}

	void Update ()
	{
	}

	/// <summary>
	/// 侵入時
	/// </summary>
	private void OnTriggerEnter2D(Collider2D c)
	{
		//SE
		SoundManager.Instance.PlaySE((int)EnumSoundSE.SE_CHARACTER_01);

		//変数の更新
		_charaId = int.Parse(c.gameObject.tag);

		//スクロール情報取得
		myscroll = GameObject.Find("CharaScrollView").GetComponent<MypageCharaSelectScrollView>();

		_coliFlg = true;
	}

	/// <summary>
	/// 滞在中
	/// </summary>
	private void OnTriggerStay2D(Collider2D c)
	{
		//変数の更新
		_charaId = int.Parse(c.gameObject.tag);

		//スクロール情報取得
		myscroll = GameObject.Find("CharaScrollView").GetComponent<MypageCharaSelectScrollView>();

		// _coliFlg is true from Enter until Exit, so the display is refreshed while the cursor
		// stays in a collider that it has entered.
		if(_coliFlg)
		{
			myscroll.ChangedCursoringChara(_charaId);
		}
	}

	/// <summary>
	/// 退出時
	/// </summary>
	private void OnTriggerExit2D(Collider2D c)
	{
		//スクロール情報取得
		myscroll = GameObject.Find("CharaScrollView").GetComponent<MypageCharaSelectScrollView>();
		// On exit the scroll view's selectCid is set to the id being left. A later
		// ChangedCursoringChara for that same id therefore returns early.
		myscroll.selectCid = int.Parse(c.gameObject.tag);

		_coliFlg = false;
	}
}

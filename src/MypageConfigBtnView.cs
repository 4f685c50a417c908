using UnityEngine;
using System.Collections;
using IFacebook;
using LitJson;

public class MypageConfigBtnView : MonoBehaviour {

	int _cbNo;
	SaveLoadManageController slmng;
	GameObject header;

	void Start () {
		EventDelegate.Set(gameObject.GetComponent<TweenScale>().onFinished,		new EventDelegate.Callback(FinishedCallback));
	
		slmng	= GameObject.Find("SaveLoadManageController").gameObject.GetComponent<SaveLoadManageController>();
	}

	//----------------------------
	//クリック
	//----------------------------
	void OnClick()
	{
		gameObject.GetComponent<TweenScale>().enabled				= true;
		gameObject.GetComponent<TweenScale>().ResetToBeginning();
	}

	public void Init(int cb)
	{
		_cbNo			= cb;

		header			= GameObject.Find("FixCamera/MypageScene/Mypage/BackGround/Header/BackGround").gameObject;
	}

	public void FinishedCallback()
	{
		MypageManageController mymc			= GameObject.Find("MypageManageController").gameObject.GetComponent<MypageManageController>();
		CharacterGameDataController cgdc	= GameObject.Find("CharacterGameDataController").gameObject.GetComponent<CharacterGameDataController>();

		Debug.Log("cbNo:" + _cbNo);
		if(_cbNo == 1)
		{
			if(SoundManager.Instance.volume.bgmMute)
			{
				SoundManager.Instance.volume.bgmMute		= false;
				gameObject.GetComponent<UISprite>().spriteName	= "config_icon_bgm";
				cgdc.etcData.bgmFlg							= false;
			}
			else
			{
				SoundManager.Instance.volume.bgmMute		= true;
				gameObject.GetComponent<UISprite>().spriteName	= "config_icon_bgm_cut";
				cgdc.etcData.bgmFlg							= true;
			}

			slmng.SaveEtcData();
		}
		else if(_cbNo == 2)
		{
			if(SoundManager.Instance.volume.seMute)
			{
				SoundManager.Instance.volume.seMute			= false;
				gameObject.GetComponent<UISprite>().spriteName	= "config_icon_sound";
				cgdc.etcData.seFlg							= false;
			}
			else
			{
				SoundManager.Instance.volume.seMute			= true;
				gameObject.GetComponent<UISprite>().spriteName	= "config_icon_sound_cut";
				cgdc.etcData.seFlg							= true;
			}
			slmng.SaveEtcData();
		}
		else if(_cbNo == 3)
		{
			if(cgdc.etcData.handMode == Define.CONFIG_HANDED_LEFT)
			{
				cgdc.etcData.handMode						= Define.CONFIG_HANDED_RIGHT;
				gameObject.GetComponent<UISprite>().spriteName	= "config_icon_bgm_lefthand_cut";
			}
			else
			{
				cgdc.etcData.handMode						= Define.CONFIG_HANDED_LEFT;
				gameObject.GetComponent<UISprite>().spriteName	= "config_icon_bgm_lefthand";
			}
			slmng.SaveEtcData();
		}
		else if(_cbNo == 4)
		{
#if UNITY_ANDROID
			string messageString = string.Empty;

			//ミッションデータがない時(ミッション0回クリア)
			if(1 >= cgdc.userMissionData.Count)
			{
				messageString = "レスキューグライドアクション「レスキューロケット」を開始しました！ブラストオフ！！\n";
			}//全部のミッションクリアした時
			else if(cgdc.userData.mClearFlg)
			{
				messageString = "レスキューロケットの全ての要救助者をレスキューしました！我こそがヒーロー！\n";
			}//それ以外
			else
			{
				messageString = "レスキューロケットで" + (cgdc.userMissionData.Count-1).ToString() + "ミッションクリアしました！\n";
			}

			messageString += "#レスキューロケット\n";
			messageString += "http://game.example/hp/store.php";
			
			Application.OpenURL(Define.TWITTER_URL + WWW.EscapeURL(messageString, System.Text.Encoding.UTF8));
#endif
		}
		else if(_cbNo == 5)
		{
			GameObject base1		= GameObject.Find("PopupMypageConfig").gameObject.transform.FindChild("Background").gameObject;
			Hashtable ht			= new Hashtable();
			ht.Add ("islocal",  	true);
            ht.Add ("x", 			0);
            ht.Add ("y", 			960);
            ht.Add ("time", 		0.2f);
            iTween.MoveTo (base1, ht);

			Invoke("InvokeDestroyConfig", 0.2f);
		}

	}

	void InvokeDestroyConfig()
	{
		if(null == GameObject.Find("ShopContents"))
		{
			header.transform.FindChild("ShopButton").gameObject.GetComponent<BoxCollider2D>().enabled = true;
		}
		header.transform.FindChild("TrophyButton").gameObject.GetComponent<BoxCollider2D>().enabled = true;
		header.transform.FindChild("ConfigButton").gameObject.GetComponent<BoxCollider2D>().enabled = true;

		Destroy(GameObject.Find("PopupMypageConfig").gameObject);

		MypageManageController mymc			= GameObject.Find("MypageManageController").gameObject.GetComponent<MypageManageController>();
		mymc.CreateHelpPopup();
	}
}

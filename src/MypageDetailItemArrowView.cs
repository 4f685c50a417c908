/*
 * Scrolls the PassiveIcon panel sideways in steps of 5 while an arrow is held. It moves the panel
 * and its clip offset in opposite directions, so the content shifts while the visible window stays
 * put. The GameObject tag, parsed as an integer, sets the direction: 0 moves toward x = 0 and 1
 * toward x = -220.
 */
using UnityEngine;
using IFacebook;
using LitJson;

public class MypageDetailItemArrowView : MonoBehaviour {

	public MypageManageController mymc;
	GameObject passiveScroll;

	//--------------------------------------
	//起動
	//--------------------------------------
	void Awake()
	{
		mymc		= GameObject.Find("MypageManageController").gameObject.GetComponent<MypageManageController>();
	}

	void Start()
	{
		gameObject.GetComponent<CommonHoldPressBtn>().SetActionHoldPress(OnHoldPress);
		passiveScroll		= gameObject.transform.parent.gameObject.transform.FindChild("PassiveIcon").gameObject;
	}

	void OnHoldPress()
	{
		Debug.Log("nagaosi:");

		float addPos	= 5.0f;
		
		// The tag must be numeric, since int.Parse throws otherwise; any value other than 0 or 1
		// does nothing.
		if(int.Parse(gameObject.tag) == 0)
		{
			Vector3 oldPos	= passiveScroll.transform.localPosition;
			if(oldPos.x == 0.0f) return ;
			
			// An overshoot snaps back to (0, 80) with a zero offset; for example, from x = -3 one
			// step lands at 2 and the next hold event clamps it.
			if(0.0f < passiveScroll.transform.localPosition.x)
			{
				passiveScroll.transform.localPosition	= new Vector3(0.0f, 80.0f);
				passiveScroll.GetComponent<UIPanel>().clipOffset	= new Vector2(0.0f, 0.0f);
			}
			else
			{
				passiveScroll.transform.localPosition	= new Vector3(passiveScroll.transform.localPosition.x + addPos,
																	passiveScroll.transform.localPosition.y);
				passiveScroll.GetComponent<UIPanel>().clipOffset	= new Vector2(passiveScroll.GetComponent<UIPanel>().clipOffset.x-addPos, 0.0f);
			}
		}
		else if(int.Parse(gameObject.tag) == 1)
		{
			Vector3 oldPos	= passiveScroll.transform.localPosition;
			if(oldPos.x == -220.0f) return ;
			
			// Mirror of the left case: from x = -218 one step lands at -223, then the next event
			// clamps it to -220 with offset 220.
			if(-220.0f > passiveScroll.transform.localPosition.x)
			{
				passiveScroll.transform.localPosition	= new Vector3(-220.0f, 80.0f);
				passiveScroll.GetComponent<UIPanel>().clipOffset	= new Vector2(220.0f, 0.0f);
			}
			else
			{
				passiveScroll.transform.localPosition	= new Vector3(passiveScroll.transform.localPosition.x - addPos,
																	passiveScroll.transform.localPosition.y);
				passiveScroll.GetComponent<UIPanel>().clipOffset	= new Vector2(passiveScroll.GetComponent<UIPanel>().clipOffset.x + addPos, 0.0f);
			}
		}
	}

}

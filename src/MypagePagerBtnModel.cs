/*
 * Forwards a click to the page controller and uses this object's tag as the page number.
 */
using UnityEngine;

public class MypagePagerBtnModel : MonoBehaviour {
	
	private MypageManageController mymc;
	// Use this for initialization
	void Awake () {
		mymc = GameObject.Find("MypageManageController").gameObject.GetComponent<MypageManageController>();
	}
	void Start () {
	}
	
	private void OnClick()
	{
		// The tag must parse as an integer, such as "2", or int.Parse throws.
		mymc.ExecPageMove(int.Parse(gameObject.tag));
	}
}

/*
 * Sets up a mission select icon from a UserMissionData. It shows the three-digit mission number on
 * both the shadow and front labels, a new marker while the mission is unplayed, and one star child
 * per medal.
 */
using UnityEngine;

public class MypageSelectMissionIconView : MonoBehaviour
{
	public MypageManageController mymc;
	public int mId;
	
	// Use this for initialization
	void Awake()
	{
		this.mymc = GameObject.Find("MypageManageController").gameObject.GetComponent<MypageManageController>();
	}

	// Use this for initialization
	void Start()
	{
	}

	/// <summary>
	/// 初期化
	/// </summary>
	public void Init(int missionNo, UserMissionData umData)
	{
		this.mId = missionNo;
		this.gameObject.GetComponent<UISprite>().spriteName = "missionselect_number";
		this.gameObject.transform.FindChild("LabelShadow").gameObject.SetActive(true);
		// D3 zero-pads the number, so mission 7 shows as 007; numbers above 999 keep all their
		// digits.
		this.gameObject.transform.FindChild("LabelShadow").gameObject.GetComponent<UILabel>().text = string.Format("{0:D3}", umData.missionId);
		this.gameObject.transform.FindChild("LabelShadow/Label").gameObject.GetComponent<UILabel>().text = string.Format("{0:D3}", umData.missionId);
		if (umData.playFlg == false) {
			this.gameObject.transform.FindChild("NewOrder").gameObject.SetActive(true);
		}
		else {
			this.gameObject.transform.FindChild("NewOrder").gameObject.SetActive(false);
		}
		// With zero medals the Stars object is left as it was.
		if (umData.medalCount > 0) {
			GameObject parObj = this.gameObject.transform.FindChild("Stars").gameObject;
			parObj.SetActive(true);
			int cnt = 1;
			// Stars light in child order until medalCount are on, so 2 medals light the first two;
			// more medals than children light all of them.
			foreach(Transform childT in parObj.transform) {
				childT.gameObject.SetActive(true);
				if (cnt >= umData.medalCount) {
					break;
				}
				cnt++;
			}
		}
	}
}

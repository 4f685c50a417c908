/*
 * Closes help by destroying the active object named HelpContents.
 */
using UnityEngine;

public class MypageHelpCloseModel : MonoBehaviour {

	//クリック時のイベント
	private void OnClick()
	{
		//操作先GameObjectに対して削除実行
		Destroy(GameObject.Find("HelpContents").gameObject);

	}
}

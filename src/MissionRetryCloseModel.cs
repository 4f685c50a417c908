/*
 * On click, slides the parent popup to local y 960 over 0.3 seconds with iTween, keeping its x.
 * The popup's own parent is destroyed after 0.5 seconds, once the slide has finished.
 */
using UnityEngine;
using System.Collections;

public class MissionRetryCloseModel : MonoBehaviour {
	private GameObject parentObj;
	// Use this for initialization
	void Start () {
		parentObj = gameObject.transform.parent.gameObject;
	}
	
	//ボタン押されたら
	private void OnClick()
	{
		//ポップアップをスラりアりウトさせお倉数
		Hashtable args = new Hashtable();
		args.Add ("islocal", true);
		args.Add ("x", parentObj.transform.localPosition.x);
		args.Add ("y", 960);
		args.Add ("time", 0.3f);
		iTween.MoveTo (parentObj, args);
		//画面から消える頃にポップアップ砎壊
		Destroy (parentObj.transform.parent.gameObject, 0.5f);
	}
}

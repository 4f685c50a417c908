/*
 * Starts an iTween local move to (pos_x, pos_y) over tim seconds with easeInQuad; with remove set,
 * Destroy is scheduled for the same tim so the object goes when the move ends.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// ポップアップを指定位置へスライドさせる。removeがtrueなら移動後に削除する
/// </summary>
public class CommonPopupView : MonoBehaviour {

	public void Init(float pos_x, float pos_y, float tim, bool remove)
	{
		Hashtable args = new Hashtable();
		args.Add("islocal", true);
		args.Add("x", pos_x);
		args.Add("y", pos_y);
		args.Add("time", tim);
		args.Add("easetype", iTween.EaseType.easeInQuad);
		iTween.MoveTo(gameObject, args);
		if (remove) {
			Destroy(gameObject, tim);
		}
	}
}

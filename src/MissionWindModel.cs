/*
 * Places up to two wind warning icons under this object: the left one from factory kind 1 at
 * (-520, -280) and the right one from kind 2 at (520, -280). Each takes its animation number from
 * iconAnimLeft or iconAnimRight and draws in the overlay queue. A value of 99 skips that side.
 */
using UnityEngine;
using LitJson;

public class MissionWindModel : MonoBehaviour {
	public int iconAnimLeft;
	public int iconAnimRight;
	private CommonFactory cf;

	/// <summary>
	/// cf is found in Awake so Init works even when called right after the object is created.
	/// </summary>
	private void Awake() {
		cf = GameObject.Find ("CommonFactory").gameObject.GetComponent<CommonFactory> ();
	}

	//ギミック初期化
	public void Init() {

		//風アニメーション（左）
		if (this.iconAnimLeft != 99) {
			GameObject factoryIconLeft = cf.CreateMissionWindIcon (1);
			factoryIconLeft.transform.parent = gameObject.transform; 
			factoryIconLeft.transform.localScale = new Vector3 (1, 1, 1); 
			factoryIconLeft.transform.localPosition = new Vector3 (-520, -280, 0);
			// Only the animation number is set on the nested parts root here.
			factoryIconLeft.transform.FindChild ("GimmickWindIcon/Gimmick_GaleCaution").gameObject.GetComponent <Script_SpriteStudio_PartsRoot> ().AnimationNo = this.iconAnimLeft;
			//描画順指定
			factoryIconLeft.GetComponent <Script_SpriteStudio_DrawManagerView> ().KindRenderQueueBase = Library_SpriteStudio.DrawManager.KindDrawQueue.OVERLAY;
			
		}

		//風アニメーション（右）
		if (this.iconAnimRight != 99) {
			GameObject factoryIconRight = cf.CreateMissionWindIcon (2);
			factoryIconRight.transform.parent = gameObject.transform; 
			factoryIconRight.transform.localScale = new Vector3 (1, 1, 1); 
			factoryIconRight.transform.localPosition = new Vector3 (520, -280, 0);
			factoryIconRight.transform.FindChild ("GimmickWindIcon/Gimmick_GaleCaution").gameObject.GetComponent <Script_SpriteStudio_PartsRoot> ().AnimationNo = this.iconAnimRight;
			//描画順指定
			factoryIconRight.GetComponent <Script_SpriteStudio_DrawManagerView> ().KindRenderQueueBase = Library_SpriteStudio.DrawManager.KindDrawQueue.OVERLAY;
		}

	}
}

/*
 * Handles the character bumping into a block. While the character is not invincible, it mounts an
 * AllowWall-tagged block when it lands on top, and otherwise takes a collision hit. For AllowWall
 * blocks, colliFlg is set while the character stays in contact and cleared when it leaves.
 */
using UnityEngine;

public class MissionBlockWallView : MonoBehaviour {
	private MissionManageController mmc;
	//床のコライダが衝突しすぎるのを制限する
	public bool colliFlg;
	void Awake() {
		mmc = GameObject.Find ("MissionManageController").gameObject.GetComponent<MissionManageController> ();
		this.colliFlg = true;
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	private void OnCollisionEnter2D(Collision2D c) {
		Debug.Log ("collision:" + c.gameObject.name);
		//キャラクターの場合のみ
		if ("CharacterSsObj" == c.gameObject.name) {
			//オバ限後は無視
			if (0 < c.gameObject.GetComponent<MissionCharacterView> ().invicibleTime) {
				return;
			}
			if ("AllowWall" == gameObject.tag) {
				// On top means the character's world y is at least 0.02 above the block's. For
				// example, with the block at 1.00, a character at 1.03 mounts and one at 1.01
				// collides.
				Vector3 charaPos = c.transform.position;
				//ブロックの上に乗ると
				if (charaPos.y >= gameObject.transform.position.y + 0.02f) {
					c.gameObject.GetComponent<MissionCharacterView> ().MountChara (gameObject);
				//ブロックにロー版で体力を減らさないと
				} else {
					c.gameObject.GetComponent<MissionCharacterView> ().CollisionChara (gameObject);
				}
			} else {
				c.gameObject.GetComponent<MissionCharacterView> ().CollisionChara (gameObject);
			}
		}
	}

	private void OnCollisionStay2D(Collision2D c) {
		//キャラクターの場合のみ
		if ("CharacterSsObj" == c.gameObject.name) {
			if ("AllowWall" == gameObject.tag) {
				Debug.Log ("Collisition Stay");
				this.colliFlg = true;
			}
		}
	}
	
	private void OnCollisionExit2D(Collision2D c) {
		//キャラクターの場合のみ
		if ("CharacterSsObj" == c.gameObject.name) {
			if ("AllowWall" == gameObject.tag) {
				Debug.Log ("Collisition Exit");
				this.colliFlg = false;
			}
		}
	}
}

/*
 * Wall that crashes the character: on collision with the object named CharacterSsObj it calls
 * CollisionChara, which skips any crash allowance when this wall is tagged DeathWall.
 */
using UnityEngine;

// ミッション画面死亡時の壁処理
public class MissionDeathWallView : MonoBehaviour 
{
	private MissionManageController mmc;
    public bool colliFlg;
    void Awake()
    {
		this.mmc = GameObject.Find("MissionManageController").gameObject.GetComponent<MissionManageController>();
        colliFlg = true;
    }	
	
	// キャラクターとの接触を検知(ブロック消失部位は対象外)
    void OnCollisionEnter2D(Collision2D c)
    {
        Debug.Log("collision:" + c.gameObject.name);
        if ("CharacterSsObj" == c.gameObject.name)
        {
            c.gameObject.GetComponent<MissionCharacterView>().CollisionChara(this.gameObject);
        }
    }
    void OnCollisionStay2D(Collision2D c)
    {

    }
    void OnCollisionExit2D(Collision2D c)
    {

    }
}

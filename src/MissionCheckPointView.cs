/*
 * Checkpoint marker on the mission stage that plays its animation through a SpriteStudio child.
 * When the character touches it, it removes its trigger collider, switches to animation 1 and
 * reports its grandparent's position to the manager. Init with an order above 1 shows it as
 * already passed.
 */
using UnityEngine;

public class MissionCheckPointView : MonoBehaviour 
{
    public MissionManageController mmc;
    private int cbNo;
    private Script_SpriteStudio_PartsRoot ssroot;
    void Awake()
    {
        // 子オブジェクトのSpriteStudio設定処理
        GameObject chiObj = null;
        // The last child wins and must carry the SpriteStudio root, since ssroot is used later
        // without checks.
        foreach (Transform chi in this.transform)
        {
            chiObj = chi.gameObject;
        }
        if (null != chiObj)
        {
            ssroot = chiObj.GetComponent<Script_SpriteStudio_PartsRoot>();
            ssroot.FunctionPlayEnd = this.FinishAnimationCallBack;      
        }  
    }
	void Start ()
    {
		this.mmc = GameObject.Find("MissionManageController").gameObject.GetComponent<MissionManageController>();	
	}
    public void Init(int cpOrder)
    {
        if (1 < cpOrder)
        {
            this.ChangeCharaAnimation(1,0,1);
            Destroy(this.gameObject.GetComponent<BoxCollider2D>());
        }
    }

    void OnTriggerEnter2D(Collider2D c)
    {
        // Reacts only to the collider object named CharacterSsObj.
        if ("CharacterSsObj" == c.name)
        {       
            this.TouchCheckPoint();
        }
    }
    public void TouchCheckPoint()
    {
        Destroy(this.gameObject.GetComponent<BoxCollider2D>());
        this.ChangeCharaAnimation(1,0,1);
        // The reported position is the grandparent's local position, so the checkpoint must sit
        // two levels below that object.
        Vector3 pos = this.gameObject.transform.parent.gameObject.transform.parent.gameObject.transform.localPosition;
        this.mmc.GetCheckPoint(pos);
    }
	public void ChangeCharaAnimation(int aniNo, int loopCnt, int cb)
	{	
		ssroot.AnimationNo = aniNo;		  
		ssroot.AnimationPlay();
		ssroot.CountLoopRemain = loopCnt;
        this.cbNo = cb;
	}	
    // コールバック
    public bool FinishAnimationCallBack(GameObject objCtl)
    {
        return true;
    }
    //　アニメ一時止め
    public void PauseAnimation()
    {
        ssroot.AnimationPause(true);
    }   
    //　アニメ再開
    public void ResumeAnimation()
    {
        ssroot.AnimationPause(false);
    }                       

}

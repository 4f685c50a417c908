/*
 * Records the item id, type and count from the MypageLoginIconView it last overlapped, overwriting
 * earlier values on each 2D trigger entry.
 */
using UnityEngine;

public class MypageLoginCursorView : MonoBehaviour
{
	public int itemId = 0;
	public int itemType = 0;
	public int cnt = 0;
	
	// Use this for initialization
	void Start()
	{
	
	}
	
	void OnTriggerEnter2D(Collider2D c)
	{
		this.itemId = c.gameObject.GetComponent<MypageLoginIconView>().itemId;
		this.itemType = c.gameObject.GetComponent<MypageLoginIconView>().itemType;
		this.cnt = c.gameObject.GetComponent<MypageLoginIconView>().getCount;
	}
}

using UnityEngine;

/// <summary>
/// Data holder read by the roulette cursor on contact; its collider must carry this component.
/// </summary>
public class MypageLoginIconView : MonoBehaviour
{
	public int itemId = 0;
	public int itemType = 0;
	public int getCount = 0;
	
	// Use this for initialization
	void Start()
	{
	}
}

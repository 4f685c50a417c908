/*
 * Scrolls an info label leftward as a ticker inside a panel. Start caches the view size, start
 * position and label width that Update's wrap check uses, and ChangeDispText re-reads the width
 * after a text change.
 */
using UnityEngine;

public class MypageItemExplanationScrollView : MonoBehaviour
{
	public GameObject scrollView;
	public Vector2 scrollSize;
	public GameObject infoLabel;
	public Vector3 labelStartPosition;
	public string info = "タップで説明が表示されます";
	public float speed;
	public int textLength;

	// Use this for initialization
	void Start()
	{
		scrollSize = scrollView.GetComponent<UIPanel>().GetViewSize();
		infoLabel.GetComponent<UILabel>().text = info;
		labelStartPosition = infoLabel.transform.localPosition;
		textLength = infoLabel.GetComponent<UIWidget>().width;
	}
	
	// Update is called once per frame
	void Update()
	{
		infoLabel.transform.Translate(-speed * Time.deltaTime, 0.0f, 0.0f);
		// The label wraps once it is fully past the left edge: with a width of 300 and a view of
		// 640, it resets after x drops below -620.
		if (infoLabel.transform.localPosition.x < -(textLength + scrollSize.x / 2)) {
			infoLabel.transform.localPosition = labelStartPosition;
		}
	}

	public void ChangeDispText(string tmpStr)
	{
		info = tmpStr;
		infoLabel.GetComponent<UILabel>().text = info;
		textLength = infoLabel.GetComponent<UIWidget>().width;
	}
}

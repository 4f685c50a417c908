// Stand-in for NGUI: widgets hold their values; tweens run over their duration while enabled (one
// that the game adds plays at once), then call onFinished and stop, loop, or play back (PingPong);
// UIButton.onClick runs on a tap; EventDelegate.Set replaces a list's calls.
using System.Collections.Generic;
using UnityEngine;

public class EventDelegate
{
	public delegate void Callback();
	readonly Callback callback;
	public EventDelegate(Callback call) { callback = call; }
	public static void Set(List<EventDelegate> list, Callback call)
	{
		list.Clear();
		list.Add(new EventDelegate(call));
	}
	public static void Execute(List<EventDelegate> list)
	{
		foreach (EventDelegate d in new List<EventDelegate>(list)) d.callback();
	}
}

public abstract class UIRect : MonoBehaviour
{
	public virtual void SetRect(float x, float y, float width, float height)
	{
		transform.localPosition = new Vector3(x + width / 2f, y + height / 2f, transform.localPosition.z);
	}
}

public class UIWidget : UIRect
{
	public int width = 100;
	public int height = 100;
	public Color color = Color.white;
	public override void SetRect(float x, float y, float w, float h)
	{
		base.SetRect(x, y, w, h);
		width = (int)w;
		height = (int)h;
	}
}

public class UIBasicSprite : UIWidget
{
	public enum Type { Simple, Sliced, Tiled, Filled, Advanced }
	public Type type;
}

public class UISpriteData
{
	public int width;
	public int height;
}

public class UIAtlas : MonoBehaviour { }

public class UISprite : UIBasicSprite
{
	public string spriteName = string.Empty;
	public UIAtlas atlas;
	/// <summary>
	/// Returns the widget's own size rather than the atlas entry's; NGUI reads the sprite's data
	/// from its atlas.
	/// </summary>
	public UISpriteData GetAtlasSprite() { return new UISpriteData { width = width, height = height }; }
}

public class UILabel : UIWidget
{
	public string text = string.Empty;
	public int fontSize = 20;
}

public class UIPanel : UIRect
{
	public Vector2 clipOffset;
	public Vector2 clipSoftness;
	public Vector2 viewSize = new Vector2(1136, 640);
	/// <summary>
	/// Gives the fixed viewSize field, where NGUI works the size out from the panel's clipping or
	/// camera.
	/// </summary>
	public Vector2 GetViewSize() { return viewSize; }
}

public class UIScrollView : MonoBehaviour
{
	public delegate void OnDragNotification();
	public OnDragNotification onDragFinished;
}

public class UIButton : MonoBehaviour
{
	public List<EventDelegate> onClick = new List<EventDelegate>();
}

public class UIInput : MonoBehaviour
{
	public string value = string.Empty;
}

public class UISlider : MonoBehaviour
{
	public float value;
}

/// <summary>Runs from the start while enabled; at the end applies "to", calls onFinished and, played once, stops.</summary>
public abstract class UITweener : MonoBehaviour
{
	public enum Style { Once, Loop, PingPong }
	public Style style = Style.Once;
	public float duration = 1f;
	public List<EventDelegate> onFinished = new List<EventDelegate>();
	float factor;
	bool back;

	public void ResetToBeginning()
	{
		factor = 0f;
		back = false;
		Sample(0f);
	}

	void Update()
	{
		// Advances linearly by deltaTime, with no start delay or easing curve, both of which
		// NGUI's tweens support.
		factor += duration > 0f ? Time.deltaTime / duration : 1f;
		if (factor < 1f) { Sample(back ? 1f - factor : factor); return; }
		Sample(back ? 0f : 1f);
		if (style == Style.Once) enabled = false;
		else factor = 0f;
		if (style == Style.PingPong) back = !back;
		EventDelegate.Execute(onFinished);
	}

	protected abstract void Sample(float f);
}

public class TweenAlpha : UITweener
{
	public float from = 1f, to = 1f;
	protected override void Sample(float f)
	{
		foreach (Component c in gameObject.components)
			if (c is UIWidget w) w.color.a = Mathf.Lerp(from, to, f);
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;
	protected override void Sample(float f) { transform.localPosition = Vector3.Lerp(from, to, f); }
}

public class TweenRotation : UITweener
{
	public Vector3 from, to;
	protected override void Sample(float f) { transform.localEulerAngles = Vector3.Lerp(from, to, f); }
}

public class TweenScale : UITweener
{
	public Vector3 from = new Vector3(1, 1, 1), to = new Vector3(1, 1, 1);
	protected override void Sample(float f) { transform.localScale = Vector3.Lerp(from, to, f); }
}

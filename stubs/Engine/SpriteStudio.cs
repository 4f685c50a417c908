// Stand-in for SpriteStudio: a parts root plays animation AnimationNo, one second a loop, for
// CountLoopRemain more loops (-1: for ever), can stop, pause and resume, and calls FunctionPlayEnd
// when the loops run out. It starts playing on its first frame, as the prefab's root did.
using UnityEngine;

public static class Library_SpriteStudio
{
	public delegate bool FunctionCallBackPlayEnd(GameObject objectControl);

	public static class DrawManager
	{
		public enum KindDrawQueue { SHADER_SETTING, BACKGROUND, GEOMETRY, ALPHATEST, TRANSPARENT, OVERLAY }
	}
}

public class Script_SpriteStudio_DrawManagerView : MonoBehaviour
{
	public Library_SpriteStudio.DrawManager.KindDrawQueue KindRenderQueueBase;
}

public class Script_SpriteStudio_PartsRoot : MonoBehaviour
{
	public enum PlayStyle { NO_CHANGE, NORMAL, PINGPONG }
	public const float LoopSeconds = 1f;

	public int AnimationNo;
	public int CountLoopRemain;
	public Library_SpriteStudio.FunctionCallBackPlayEnd FunctionPlayEnd;
	bool playing, paused;
	float elapsed;

	void Start() { if (!playing) AnimationPlay(); }

	public bool AnimationPlay()
	{
		playing = true;
		paused = false;
		elapsed = 0f;
		return true;
	}

	public bool AnimationPlay(int no, int timesPlay, int frameInitial, float rateSpeed, PlayStyle kindStylePlay,
		string labelStart, int frameOffsetStart, string labelEnd, int frameOffsetEnd)
	{
		return AnimationPlay();
	}

	public void AnimationStop() { playing = false; }
	public void AnimationPause(bool flagSwitch) { paused = flagSwitch; }

	void Update()
	{
		if (!playing || paused) return;
		elapsed += Time.deltaTime;
		if (elapsed < LoopSeconds) return;
		elapsed -= LoopSeconds;
		if (CountLoopRemain < 0) return;
		if (CountLoopRemain > 0) { CountLoopRemain--; return; }
		playing = false;
		if (FunctionPlayEnd != null) FunctionPlayEnd(gameObject);
	}
}

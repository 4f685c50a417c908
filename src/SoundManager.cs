/*
 * Plays background music and sound effects through audio sources that it adds to its own object.
 * One looping source handles music, and PlayBGM loads its clip by index on each call. The 32
 * effect sources get their clips once in Awake, from Sound/SE_0 to Sound/SE_31, so an effect's
 * index is its source's slot and any index outside 0–31 throws. SoundVolume's mute flags are
 * copied onto the sources every frame and again as each sound starts.
 */
using UnityEngine;

/// <summary>
/// BGMとSEの再生。番号は Define の BGM_IDX_* / SE_IDX_* と同じ
/// </summary>
public class SoundManager : MonoBehaviour {

	public static SoundManager Instance { get; private set; }

	public SoundVolume volume = new SoundVolume();

	private AudioSource bgmSource;
	private AudioSource[] seSources = new AudioSource[32];

	void Awake () {
		Instance = this;
		bgmSource = gameObject.AddComponent<AudioSource>();
		bgmSource.loop = true;
		for (int i = 0; i < seSources.Length; i++) {
			seSources[i] = gameObject.AddComponent<AudioSource>();
			seSources[i].clip = Resources.Load("Sound/SE_" + i, typeof(AudioClip)) as AudioClip;
		}
	}

	void Update () {
		bgmSource.mute = volume.bgmMute;
		foreach (AudioSource se in seSources) {
			se.mute = volume.seMute;
		}
	}

	public void PlayBGM(int idx)
	{
		bgmSource.clip = Resources.Load("Sound/BGM_" + idx, typeof(AudioClip)) as AudioClip;
		bgmSource.mute = volume.bgmMute;
		bgmSource.Play();
	}

	public void StopBGM()
	{
		bgmSource.Stop();
	}

	public void PlaySE(int idx)
	{
		Play(idx, false);
	}

	public void PlaySELoop(int idx)
	{
		Play(idx, true);
	}

	public void StopSE()
	{
		foreach (AudioSource se in seSources) {
			se.Stop();
		}
	}

	public void StopSETarget(int idx)
	{
		seSources[idx].Stop();
	}

	private void Play(int idx, bool loop)
	{
		// Playing an index restarts that one source, so an effect cannot overlap itself.
		seSources[idx].loop = loop;
		seSources[idx].mute = volume.seMute;
		seSources[idx].Play();
	}
}

/// <summary>
/// ミュート設定（trueで消音）
/// </summary>
public class SoundVolume {
	public bool bgmMute;
	public bool seMute;
}

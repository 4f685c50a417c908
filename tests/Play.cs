/*
 * Shared harness for every test class. A static constructor starts one StubServer per process, and
 * Start boots the game through Program.Start with a fresh or kept PlayerPrefs file. ToMypage steps
 * a new player past the title and the two first-run popups, and Do feeds text commands to
 * Program.Command. The other helpers read scene objects by path, PlayerPrefs strings and the
 * server account.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game as the example host does, against the server stand-in on 127.0.0.1.</summary>
public static class Play
{
	public static readonly StubServer Server;
	static StringWriter output = new StringWriter();
	static string prefs;

	static Play()
	{
		// The port falls in 18000..18999; process id 12345, for example, gives 18345, so runs in
		// separate processes rarely collide.
		int port = 18000 + Environment.ProcessId % 1000;
		Server = new StubServer(port);
		Server.Start();
		Environment.SetEnvironmentVariable("GAME_SERVER_URL", "http://127.0.0.1:" + port + "/");
		EngineHost.realTime = false;
	}

	/// <summary>A new start; fresh: with nothing saved, else with what the last start saved.</summary>
	public static void Start(bool fresh = true)
	{
		EngineHost.Reset();
		if (fresh)
		{
			// A new GUID-named file per fresh start isolates players; a non-fresh start leaves
			// PLAYERPREFS_PATH on the last file.
			prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".json");
			Environment.SetEnvironmentVariable("PLAYERPREFS_PATH", prefs);
		}
		// Output then holds only console text written since this start.
		output = new StringWriter();
		Console.SetOut(output);
		Program.Start();
		Do("wait 1");
	}

	/// <summary>A new player on the mypage, the survey and code popups answered "never".</summary>
	public static void ToMypage(Action<CharacterGameDataController> setUp = null)
	{
		Start();
		setUp?.Invoke(Data);
		Do("tap FixCamera/TitleScene/KeyVisual", "wait 1.5",
			"tap FixCamera/MypageScene/Mypage/BackGround/PopupAnalyze/Background/Contents3/Background", "wait 0.6",
			"tap FixCamera/MypageScene/Mypage/BackGround/PopupPreReg/Background/Contents3/Background", "wait 0.6");
	}

	public static void Do(params string[] commands)
	{
		foreach (string c in commands) Program.Command(c);
		// Errors are checked once after the whole batch, so a failing command is reported only
		// after the remaining commands have run.
		Assert.Empty(EngineHost.errors);
	}

	public static string Output => output.ToString();
	public static CharacterGameDataController Data => Find("CharacterGameDataController").GetComponent<CharacterGameDataController>();
	public static GameObject Find(string path) => GameObject.Find(path);
	public static bool Exists(string path) => GameObject.Find(path) != null;
	public static string Label(string path) => Find(path).GetComponent<UILabel>().text;
	public static string Sprite(string path) => Find(path).GetComponent<UISprite>().spriteName;
	public static string Saved(string key) => PlayerPrefs.GetString(key);
	/// <summary>
	/// Throws if no user_id has been saved yet.
	/// </summary>
	public static StubServer.Account Account => Server.accounts[int.Parse(PlayerPrefs.GetString("user_id"))];

	/// <summary>
	/// Reads a public or private instance field by name; for a missing field GetField returns null
	/// and this throws.
	/// </summary>
	public static T Field<T>(object o, string name) =>
		(T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);
}

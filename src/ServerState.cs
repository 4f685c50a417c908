/// <summary>
/// サーバとの通信状態
/// </summary>
public enum ServerState {
	Wait,
	Success,
	Error
}

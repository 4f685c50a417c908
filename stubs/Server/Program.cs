// Starts the game server's stand-in on 127.0.0.1; the port is GAME_SERVER_PORT (default 8610).
int port = int.Parse(Environment.GetEnvironmentVariable("GAME_SERVER_PORT") ?? "8610");
StubServer server = new StubServer(port);
server.Start();
Console.WriteLine("game server stand-in on http://127.0.0.1:" + port + "/ (Ctrl+C to stop)");
Thread.Sleep(Timeout.Infinite);

// Stand-in for the game's server process: listens on 127.0.0.1 at [Server] Port of setting.ini; each line typed is an announcement.
using System;
using System.IO;
using System.Threading;

public static class GameServerProgram
{
	public static void Main(string[] args)
	{
		string ini = args.Length > 0 ? args[0] : "Assets/setting.ini";
		GameServer server = new GameServer();
		server.Start(GameServer.ReadPort(ini));
		Console.WriteLine("GameServer listening on 127.0.0.1:" + server.Port);
		string line;
		while ((line = Console.ReadLine()) != null)
			if (line.Trim().Length > 0)
				server.Announce(line.Trim());
		Thread.Sleep(Timeout.Infinite);
	}
}

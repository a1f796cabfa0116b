using System;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

//starts the game as the player does, on a fresh save folder
public static class Game
{
	public static string Folder
	{
		get { return Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH"); }
	}

	public static Player Start()
	{
		string strFolder = Path.Combine(Path.GetTempPath(), "boatrace-test-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(strFolder);
		Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", strFolder);
		return Restart();
	}

	//a new start on the same save folder
	public static Player Restart()
	{
		Player player = new Player();
		player.Wait(20);
		return player;
	}

	public static string Read(string strFile)
	{
		return File.ReadAllText(Path.Combine(Folder, strFile));
	}
}

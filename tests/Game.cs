using System;
using System.Globalization;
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
		// each start gets a new folder, so no save from another test is read.
		string strFolder = Path.Combine(Path.GetTempPath(), "boatrace-test-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(strFolder);
		Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", strFolder);
		return Restart();
	}

	//a new start on the same save folder
	public static Player Restart()
	{
		Player player = new Player();
		// these 20 frames let the startup finish before the first tap.
		player.Wait(20);
		return player;
	}

	public static CharacterParam[] Characters
	{
		get { return MasterControl.g_MasterControl.m_arrayCharacterParam; }
	}

	//taps strName, then lets iFrames frames run
	public static void Tap(this Player player, string strName, int iFrames)
	{
		player.Tap(strName);
		player.Wait(iFrames);
	}

	//taps each button in turn, each followed by the 15 frames a screen change takes
	public static void Open(this Player player, params string[] arrayButton)
	{
		foreach (string strButton in arrayButton)
		{
			player.Tap(strButton, 15);
		}
	}

	//runs a job on a device whose decimal separator is a comma (the start sets the invariant culture)
	public static void InCommaCulture(Action action)
	{
		// de-DE uses a comma as its decimal separator.
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		try
		{
			action();
		}
		finally
		{
			// the invariant culture is restored even when the job throws, so a failure does not
			// leak into the next test.
			CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		}
	}

	public static string Read(string strFile)
	{
		return File.ReadAllText(Path.Combine(Folder, strFile));
	}
}

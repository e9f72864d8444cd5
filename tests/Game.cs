// Runs the game as the Player joins it, for the tests: a fresh engine booted from LogoScene with a save folder of the test's
// own, and the Player's own script commands (wait, click, tap, key, text …).
using System.IO;
using UnityEngine;

static class Game
{
	public static string Boot(string saveFolder = null)
	{
		saveFolder = saveFolder ?? Directory.CreateTempSubdirectory("game").FullName;
		Player.Boot(saveFolder);
		return saveFolder;
	}

	public static void Run(params string[] lines)
	{
		foreach (string line in lines) Player.Command(line.Split(' '));
	}

	// frames until the condition holds (at most a minute of game time)
	public static bool WaitFor(System.Func<bool> condition)
	{
		for (int i = 0; i < 3600 && !condition(); i++) EngineHost.RunFrames(1);
		return condition();
	}

	public static T Get<T>() where T : SingletonMonoBehaviour<T> { return SingletonMonoBehaviour<T>.Instance; }
}

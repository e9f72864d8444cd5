// Runs the game as the Player joins it, for the tests: a fresh engine booted from LogoScene with a save folder of the test's
// own, and the Player's own script commands (wait, click, tap, key, text …).
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The tests bring these helpers in with "using static Game".
/// </summary>
static class Game
{
	/// <summary>
	/// Each call without a folder gets a new temporary save folder. Passing an earlier folder
	/// restarts the game on that folder's save files.
	/// </summary>
	public static string Boot(string saveFolder = null)
	{
		saveFolder = saveFolder ?? Directory.CreateTempSubdirectory("game").FullName;
		Debug.Output = System.Console.WriteLine;
		Player.Boot(saveFolder);
		return saveFolder;
	}

	public static void Run(params string[] lines)
	{
		// Arguments are split on single spaces, so no argument can contain a space.
		foreach (string line in lines) Player.Command(line.Split(' '));
	}

	// frames until the condition holds (at most a minute of game time)
	public static bool WaitFor(System.Func<bool> condition)
	{
		// 3600 frames is a minute at 60 frames a second. The condition is checked once more after
		// the loop, and a timeout returns false instead of throwing.
		for (int i = 0; i < 3600 && !condition(); i++) EngineHost.RunFrames(1);
		return condition();
	}

	public static T Get<T>() where T : SingletonMonoBehaviour<T> { return SingletonMonoBehaviour<T>.Instance; }
	public static OriginalGameData Dt { get { return Get<OriginalGameData>(); } }
	public static SceneManager Scenes { get { return Get<SceneManager>(); } }
	public static string Text(string _path) { return Player.Find(_path).GetComponent<Text>().text; }
	/// <summary>
	/// A path with no object counts as inactive instead of throwing.
	/// </summary>
	public static bool Active(string _path) { GameObject m_obj = Player.Find(_path); return m_obj != null && m_obj.activeInHierarchy; }

	// a new game named Mia on the village (5,7), the start event (Bess joins) talked through
	public static string NewGame(bool _isGamepad = true, string _save = null)
	{
		_save = Boot(_save);
		// The gamepad is turned off before any frame runs.
		if (!_isGamepad) Run("gamepad off");
		// The 900 frames let the logo scene hand over to the title before the first tap.
		Run("wait 900", "tap 600 300", "wait 30", "click CanvasTitle/ButtonSpace/NewGame", "wait 10",
			"text CanvasTitle_NameInput/Window/InputField Mia", "wait 2", "click CanvasTitle_NameInput/Window/ButtonSpace/Confirm", "wait 2",
			"click CanvasTitle_NameInput/Check/Window/ButtonSpace/Yes", "wait 5", "click Managers/Canvas_Capture/PermissionCheck/Yes");
		Assert.True(WaitFor(() => Scenes.GetScene<FieldScene>(UserScene.eSceneKind.Field) != null && Get<UserLibrary.GMessage>().IsActive));
		// The two taps talk through the start event once its message is up.
		Run("wait 30", "tap 600 300", "wait 5", "tap 600 300", "wait 30");
		return _save;
	}
}

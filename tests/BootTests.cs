// The start: LogoScene → InitScene → TitleScene through the frame loop, the data lists arriving in OriginalGameData on the way,
// and the save files that InitScene writes, read back at the next start.
using System.IO;
using UnityEngine;
using UserScene;
using Xunit;

[Collection("Engine")]
public class BootTests
{
	static TitleScene Title { get { return Game.Get<SceneManager>()?.GetScene<TitleScene>(eSceneKind.Title); } }

	[Fact]
	public void BootsFromTheLogoToTheTitleWithTheDataLoaded()
	{
		Game.Boot();
		Assert.True(Game.WaitFor(() => Title != null));

		OriginalGameData dt = Game.Get<OriginalGameData>();
		Assert.Equal("Alan", dt.charStr[0, 0]);
		Assert.Equal("Potion", dt.itemStr[0, 0]);
		Assert.Equal("Slime", dt.enemyStr[0, 0]);
		Assert.Equal("village", dt.mapStr[1, 0]);
		// True on a first start with no save read; after the second boot it must turn false.
		Assert.True(dt.IsInitPlayUser());
		Assert.Equal(0, EngineHost.ExceptionCount);
	}

	[Fact]
	public void TheNextStartReadsTheSavedGame()
	{
		// Boot gives back the save folder; passing it to the second Boot lets that start find the
		// file written here.
		string save = Game.Boot();
		Assert.True(Game.WaitFor(() => Title != null));
		OriginalGameData dt = Game.Get<OriginalGameData>();
		dt.SaveDataOriginalInitSetting();
		dt.UserGold = 1234;
		dt.SaveGameData(true, 1, SaveDataHeader.SDH.SD_KIND_ORIGINAL_ALL);
		// Slot 1 of the original kind lands under this name in the save folder.
		Assert.True(File.Exists(Path.Combine(save, "SD_ORIGINAL_1_0.sav")));

		Game.Boot(save);
		Assert.True(Game.WaitFor(() => Title != null));
		Game.Run("wait 120", "tap 600 300", "wait 10");
		// Fetched again after the second boot, so the values checked are the ones read at that
		// start.
		dt = Game.Get<OriginalGameData>();
		Assert.False(dt.IsInitPlayUser());
		Assert.Equal(1234, dt.UserGold);
		// Continue shows because the saved game was read.
		Assert.True(Player.Find("CanvasTitle/ButtonSpace/Continue").activeInHierarchy);
	}
}

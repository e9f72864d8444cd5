// The menu (MenuScene) opened from the field's menu button: each job as the Player runs it (a new game from the title to the
// village, then clicks, taps and hard keys), then the rules under them: the equipment's values, recovery, the save files'
// layout (common and play files) and the settings kept through a restart.
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using UserScene;
using Xunit;
using static Game;

[Collection("Engine")]
public class MenuTests
{
	/// <summary>
	/// True when the button at the path can be pressed.
	/// </summary>
	static bool On(string path) { return Player.Find(path).GetComponent<Button>().IsInteractable(); }

	// a new game on the village, Bess in the party
	static string NewGame()
	{
		string save = Game.NewGame();
		// Bess joins at the end of the start event, so dataParty[1] is 1 only after it has run.
		Assert.True(WaitFor(() => Active("Canvas_Field/ItemMenu") && Dt.dataParty[1] == 1));
		return save;
	}

	// the field's menu button, then the menu's top once the field has handed the party over
	static void OpenMenu()
	{
		Game.Run("click Canvas_Field/ItemMenu");
		// The status HitPoint text is empty until the field has handed the party to the menu.
		Assert.True(Game.WaitFor(() => Scenes.GetScene<MenuScene>(eSceneKind.Menu) != null && Text("Canvas_Menu_Top/PlayerSpace/PlayerImage/StatusSpace/HitPoint") != ""));
		Game.Run("wait 60");
	}

	[Fact]
	public void StatusPagesEquipTheWeaponListAndTheSkillList()
	{
		NewGame();
		Dt.SetItem(7, 1);   // an Iron Sword, Mia's (Alan's) only
		OpenMenu();
		Game.Run("click Canvas_Menu_Top/ButtonSpace/StatusButton", "wait 10");
		Assert.Equal("Mia", Text("Canvas_Menu_Status/PlayerSpace/Player1/Name"));
		Assert.Equal("Wood Sword", Text("Canvas_Menu_Status/PlayerSpace/Player1/ButtonSpace/ATButton/Text"));
		Assert.Equal("Bess", Text("Canvas_Menu_Status/PlayerSpace/Player2/Name"));
		Assert.False(Active("Canvas_Menu_Status/PlayerSpace/Player3"));
		// AT before the change, kept so the gain can be checked.
		int at = int.Parse(Text("Canvas_Menu_Status/PlayerSpace/Player1/AT"));

		// the weapon list: the Iron Sword (the worn Wood Sword is not offered), its gain shown; A puts it on
		Game.Run("click Canvas_Menu_Status/PlayerSpace/Player1/ButtonSpace/ATButton", "wait 10");
		Assert.Equal("Iron Sword", Text("Canvas_Menu_Equip/PlayerSpace/Scroll/ScrollView/Content/0/Name"));
		Assert.False(Active("Canvas_Menu_Equip/PlayerSpace/Scroll/ScrollView/Content/1"));
		Assert.Equal("↑5", Text("Canvas_Menu_Equip/PlayerSpace/Player1/ATChange"));
		Game.Run("key A", "wait 10");
		Assert.Equal("Iron Sword", Text("Canvas_Menu_Status/PlayerSpace/Player1/ButtonSpace/ATButton/Text"));
		// The gain shown on the equipment page (↑5) is the gain applied.
		Assert.Equal(at + 5, int.Parse(Text("Canvas_Menu_Status/PlayerSpace/Player1/AT")));
		Assert.Equal(1, Dt.GetItem(3));

		// Bess has nothing to change to (the Iron Sword is not hers): a message, no equipment page
		Game.Run("click Canvas_Menu_Status/PlayerSpace/Player2/ButtonSpace/DFButton", "wait 10");
		Assert.Equal("No changeable equipment", Text("Managers/Canvas_SystemMessage/Window/Text"));
		Assert.False(Active("Canvas_Menu_Equip"));
		Game.Run("tap 600 300", "wait 10", "click Canvas_Menu_Status/PlayerSpace/Player2/ButtonSpace/SKButton", "wait 10");
		Assert.Equal("Bess's Skills", Text("Canvas_Battle_Skill/Base/Image/Title"));
		Assert.Equal("【Heal】", Text("Canvas_Battle_Skill/Menu/Name"));
		Game.Run("click Canvas_Battle_Skill/Back", "wait 10");
		Assert.True(Active("Canvas_Menu_Status"));
		Assert.Equal(0, EngineHost.ExceptionCount);
	}

	[Fact]
	public void RecoveryBySinglePotionAllPotionsAndAHeroPoint()
	{
		NewGame();
		Dt.SetItem(0, 6);
		Dt.SetPartyHp(10);
		Dt.HeroPoint = 1;
		OpenMenu();
		// The recovery button shows the potion count.
		Assert.Equal("Recovery × 6", Text("Canvas_Menu_Top/ButtonSpace/RecovaryButton/Text"));
		Game.Run("click Canvas_Menu_Top/ButtonSpace/RecovaryButton", "wait 10");
		Game.Run("click Canvas_Menu_Recovary/Window/SingleButton", "wait 5");
		// One potion from 10 HP adds 10 (20% of 54 is 10.8, and the result shows the fraction is
		// dropped), giving 20.
		Assert.Equal("20 / 54", Text("Canvas_Menu_Recovary/Window/HpFrame/HitPoint"));   // 20% of the party's 54
		Assert.Equal("× 5", Text("Canvas_Menu_Recovary/Window/Count"));
		Game.Run("click Canvas_Menu_Recovary/Window/AllButton", "wait 5");
		// From 20 HP the other 5 potions would give 70, which is capped at the party's 54, and all
		// of them are spent.
		Assert.Equal(54, Dt.GetPartyHP());
		Assert.Equal(0, Dt.GetItem(0));
		Assert.False(Active("Canvas_Menu_Recovary"));
		// At full HP with no potions, the recovery button cannot be pressed.
		Assert.False(On("Canvas_Menu_Top/ButtonSpace/RecovaryButton"));

		// hurt again (the top's buttons are set again on the way back from the status pages): no potion left, a hero point
		// asked for first, then spent on a full recovery
		Dt.SetPartyHp(30);
		Game.Run("click Canvas_Menu_Top/ButtonSpace/StatusButton", "wait 10", "click Canvas_Menu_Status/BackButton", "wait 10");
		Game.Run("click Canvas_Menu_Top/ButtonSpace/RecovaryButton", "wait 10");
		Assert.False(On("Canvas_Menu_Recovary/Window/SingleButton"));
		Game.Run("click Canvas_Menu_Recovary/Window/AllButton", "wait 5");   // fewer potions than a full recovery takes
		// The All button does nothing here: the HP and the potion count are unchanged.
		Assert.Equal((30, 0), (Dt.GetPartyHP(), Dt.GetItem(0)));
		Game.Run("click Canvas_Menu_Recovary/Window/HeroButton", "wait 5");
		// The hero point's confirm button can be pressed because HeroPoint is 1.
		Assert.True(On("Managers/Canvas_HeroPoint/Window/Yes"));
		Game.Run("click Managers/Canvas_HeroPoint/Window/Yes", "wait 5");
		Assert.Equal(0, Dt.HeroPoint);
		Assert.Equal("54 / 54", Text("Canvas_Menu_Top/PlayerSpace/PlayerImage/StatusSpace/HitPoint"));
		Assert.Equal(0, EngineHost.ExceptionCount);
	}

	[Fact]
	public void ChaptersVersionContactEulaHelpAndTitleBack()
	{
		NewGame();
		OpenMenu();
		Game.Run("click Canvas_Menu_Top/ChapterSpace/TextSpace/NowChapter/Right", "wait 5");
		// Right goes from chapter 1 to chapter 2 of 2.
		Assert.Equal("2 / 2", Text("Canvas_Menu_Top/ChapterSpace/TextSpace/NowChapter/Count"));
		Assert.Equal("??????", Text("Canvas_Menu_Top/ChapterSpace/TextSpace/ChapterGoal"));   // a chapter not reached
		Game.Run("click Canvas_Menu_Top/ChapterSpace/TextSpace/NowChapter/Left", "wait 5", "click Canvas_Menu_Top/ChapterSpace/TextSpace/NowChapter/Left", "wait 5");
		// Left twice goes 2 → 1 → 2, wrapping at the first chapter.
		Assert.Equal("2 / 2", Text("Canvas_Menu_Top/ChapterSpace/TextSpace/NowChapter/Count"));   // round from the first

		Game.Run("click Canvas_Menu_Top/ButtonSpace/ConfigButton", "wait 10");
		Assert.False(Active("Canvas_Menu_Config/Window/ButtonSpace/Otoiawase"));
		Assert.StartsWith("Ver ", Text("Canvas_Menu_Config/Window/Version/Text"));
		Game.Run("click Canvas_Menu_Config/Window/Version", "wait 5", "click Canvas_Menu_Config/Window/ButtonSpace/Eula", "wait 5");
		Assert.Equal("2019/04/23\n13:53:32", Text("Canvas_Menu_Config/Window/Version/Text"));
		Assert.True(Active("Canvas_Menu_Config"));

		Game.Run("click Canvas_Menu_Config/Window/ButtonSpace/Help", "wait 10", "click Canvas_HelpSelect/Window/Content/HelpSelMenu", "wait 10");
		Assert.Equal("Menu", Text("Canvas_HelpPage/Window/Title"));
		Assert.Contains("《Menu》", Text("Canvas_HelpPage/Window/ScrollView/Viewport/HelpPage1(Clone)/Menu"));
		Game.Run("click Canvas_HelpPage/Window/Back", "wait 10", "click Canvas_HelpSelect/Window/Back", "wait 10");

		Game.Run("click Canvas_Menu_Config/Window/ButtonSpace/TitleBack", "wait 10", "click Canvas_Menu_Config/CheckTitleBack/Window/No", "wait 5");
		Assert.False(Active("Canvas_Menu_Config/CheckTitleBack"));
		Game.Run("click Canvas_Menu_Config/Window/ButtonSpace/TitleBack", "wait 10", "click Canvas_Menu_Config/CheckTitleBack/Window/Yes");
		Assert.True(Game.WaitFor(() => Scenes.GetScene<TitleScene>(eSceneKind.Title) != null));
		Assert.Equal(0, EngineHost.ExceptionCount);
	}

	[Fact]
	public void WithoutAGamepadAFingerOnTheSlidersSetsTheVolumes()
	{
		Game.NewGame(false);
		OpenMenu();
		Game.Run("click Canvas_Menu_Top/ButtonSpace/ConfigButton", "wait 10", "click Canvas_Menu_Config/Window/ButtonSpace/DeepSetting", "wait 10");
		// put down on the slider's middle (0.5), moved 20 px left on its 100 px
		Game.Run("slide Canvas_Menu_DeepConfig/Window/ScrollView/Viewport/Content/BgmVol/Slider -20 0 10");
		// The slider starts at its middle, 0.5, and 20 px of its 100 px is 0.2, so 0.5 − 0.2 =
		// 0.3. The setting and the AudioManager both take it.
		Assert.Equal(0.3f, Dt.SysBgmVol, 2);
		Assert.Equal(0.3f, Game.Get<AudioManager>().BgmVolume, 2);
	}

	[Fact]
	public void DeepConfigAndLanguageTakeEffectAndAreKeptThroughARestart()
	{
		string save = NewGame();
		OpenMenu();
		Game.Run("click Canvas_Menu_Top/ButtonSpace/ConfigButton", "wait 10", "click Canvas_Menu_Config/Window/ButtonSpace/DeepSetting", "wait 10");
		// the BGM slider by the hard keys: A takes it, Left 30 frames, A lets go
		Game.Run("key A", "key Left 30", "key A");
		AudioManager audio = Game.Get<AudioManager>();
		Assert.Equal(0.4f, audio.BgmVolume, 2);
		Assert.Equal(0.4f, Dt.SysBgmVol, 2);
		string row = "Canvas_Menu_DeepConfig/Window/ScrollView/Viewport/Content/";
		Game.Run("click " + row + "PadSize/Buttons/XL", "wait 2", "click " + row + "FpsMode/Buttons/On", "wait 2",
			"click " + row + "TalkTime/Buttons/Slow", "wait 2", "click " + row + "DirTime/Buttons/Fast", "wait 2", "click " + row + "HK/Buttons/Off", "wait 2");
		// The chosen button is greyed.
		Assert.Equal(new Color(0.5f, 0.5f, 0.5f, 1f), Player.Find(row + "PadSize/Buttons/XL").GetComponent<Image>().color);
		// XL gives a pad size of 40.
		Assert.Equal(40f, Dt.GetSysPadSize());
		Assert.Equal(2, QualitySettings.vSyncCount);   // the low mode: every second display frame
		Assert.Equal(2f, Dt.GetSysTalkTime());
		// Fast turns at a wall at once.
		Assert.Equal(0f, Dt.GetSysDirTime());
		Assert.False(Game.Get<HardKeyManager>().IsCheckEnable());
		Game.Run("click Canvas_Menu_DeepConfig/Window/Back", "wait 10");

		Game.Run("click Canvas_Menu_Config/Window/ButtonSpace/Language", "wait 10", "click Canvas_Menu_Config/LanguageSelect/Window/JP", "wait 10");
		Assert.Equal("Change to Japanese?\n* The game will be saved.", Text("Canvas_Menu_Config/LanguageSelect/CheckWindow/Window/Text"));
		Game.Run("click Canvas_Menu_Config/LanguageSelect/CheckWindow/Window/Yes", "wait 10");
		Assert.Equal("設定", Text("Canvas_Menu_Config/Window/Title"));
		Assert.Equal("ヘルプ", Text("Canvas_Menu_Config/Window/ButtonSpace/Help/Text"));
		Game.Run("click Canvas_Menu_Config/Window/Back", "wait 10");
		// Changing the language saves the game, which shows the save icon.
		Assert.True(Active("Managers/Canvas_SaveIcon/Icon"));
		// back in the field, the pad has the size and the fixed place of XL
		Game.Run("wait 60", "click Canvas_Menu_Top/BackButton");
		Assert.True(Game.WaitFor(() => Active("Canvas_Field/ItemMenu") && !Game.Get<SceneChangeManager>().IsNowSceneChange));
		PadController pad = Object.FindObjectOfType<PadController>();
		// XL fixes the pad at (23, 22).
		Assert.Equal((40f, 23f, 22f), (pad.PadSize, pad.PadOption.FixedPositionX, pad.PadOption.FixedPositionY));

		// A restart on the same folder must read every setting back from the common files.
		Game.Boot(save);
		Assert.True(Game.WaitFor(() => Scenes?.GetScene<TitleScene>(eSceneKind.Title) != null));
		Assert.Equal(0.4f, Game.Get<AudioManager>().BgmVolume, 2);
		// The size is kept as an index (3 for XL), not the size of 40.
		Assert.Equal(3, Dt.SysPadSize);
		Assert.Equal(2, QualitySettings.vSyncCount);
		Assert.Equal(2f, Dt.GetSysTalkTime());
		Assert.Equal(eLocaleLanguage.JP, Game.Get<LocaleManager>().m_now_language);
		Assert.Equal(0, EngineHost.ExceptionCount);
	}

	[Fact]
	public void LeavingTheMenuSavesAndTheNextStartContinuesThere()
	{
		string save = NewGame();
		Dt.UserGold = 321;
		OpenMenu();
		// The place where the menu opened, which the save on leaving must hold.
		var at = (Dt.UserMapID, Dt.UseMapX, Dt.UseMapY);
		Game.Run("click Canvas_Menu_Top/BackButton", "wait 3");
		// Leaving the menu saves at once, so the icon is already up 3 frames later.
		Assert.True(Active("Managers/Canvas_SaveIcon/Icon"));
		Assert.True(Game.WaitFor(() => Scenes.GetScene<FieldScene>(eSceneKind.Field) != null));
		Game.Run("wait 120");
		Assert.True(Active("Canvas_Field/ItemMenu"));
		Assert.Equal(0, EngineHost.ExceptionCount);

		Game.Boot(save);
		Assert.True(Game.WaitFor(() => Scenes?.GetScene<TitleScene>(eSceneKind.Title) != null));
		Game.Run("wait 120", "tap 600 300", "wait 30", "click CanvasTitle/ButtonSpace/Continue");
		Assert.True(Game.WaitFor(() => Active("Canvas_Field/ItemMenu")));
		Assert.Equal(321, Dt.UserGold);
		Assert.Equal(1, Dt.dataParty[1]);
		Assert.Equal(at, (Dt.UserMapID, Dt.UseMapX, Dt.UseMapY));
		Assert.Equal(0, EngineHost.ExceptionCount);
	}

	// the files: the common ones (system settings 15 ints, the language) and the play ones (user, flags, party, heroes, items,
	// name, treasures, field items, gates, hero points, new game+), numbers high byte first
	[Fact]
	public void SaveFilesLayoutAndAMissingFile()
	{
		string save = Game.Boot();
		Assert.True(Game.WaitFor(() => Scenes?.GetScene<TitleScene>(eSceneKind.Title) != null));
		Dt.SaveDataInit(false);
		Dt.UserGold = 0x1234;
		Dt.SysPadSize = 2;
		// The last arguments match the number of files checked below: 2 common files and 11 play
		// files.
		Dt.SaveGameData(true, 0, 2);
		Dt.SaveGameData(true, 1, 11);
		// 15 ints × 4 bytes = 60 bytes.
		Assert.Equal(60, new FileInfo(Path.Combine(save, "SD_COMMON_0.sav")).Length);
		Assert.Equal(4, new FileInfo(Path.Combine(save, "SD_COMMON_1.sav")).Length);
		// File sizes in bytes, in the order given above.
		int[] sizes = { 44, 80, 8, 240, 510, 100, 80, 80, 80, 4, 4 };
		for (int k = 0; k < sizes.Length; k++) Assert.Equal(sizes[k], new FileInfo(Path.Combine(save, "SD_ORIGINAL_1_" + k + ".sav")).Length);
		// Bytes 8 to 11 hold the third int, the gold. 0x1234 is written high byte first as 00 00
		// 12 34.
		Assert.Equal(new byte[] { 0, 0, 0x12, 0x34 }, File.ReadAllBytes(Path.Combine(save, "SD_ORIGINAL_1_0.sav"))[8..12]);
		// The pad size is the ninth int, at bytes 32 to 35.
		Assert.Equal(new byte[] { 0, 0, 0, 2 }, File.ReadAllBytes(Path.Combine(save, "SD_COMMON_0.sav"))[32..36]);

		// Deletes the play files for 1.
		Dt.DeleteSaveData(1, -1);
		Assert.False(Dt.IsCheckSaveData(1, 0));
		Dt.UserGold = 5;
		Assert.False(Dt.SaveGameData(false, 1, 0));   // nothing to read: the data stay
		Assert.Equal(5, Dt.UserGold);
	}

	// the settings as they take effect: the volumes in AudioManager (a mute setting makes the volume 0, the volume kept)
	[Fact]
	public void AMuteSettingSilencesTheSoundAndKeepsItsVolumeForLater()
	{
		Game.Boot();
		Assert.True(Game.WaitFor(() => Scenes?.GetScene<TitleScene>(eSceneKind.Title) != null));
		AudioManager audio = Game.Get<AudioManager>();
		Dt.SysBgmVol = 0.6f;
		Dt.SysBgmMute = true;
		Dt.UpdateSysBgm();
		Assert.Equal(0f, audio.BgmVolume);
		Dt.SysBgmMute = false;
		Dt.UpdateSysBgm();
		// Unmuting brings back the kept volume of 0.6.
		Assert.Equal(0.6f, audio.BgmVolume, 2);
		Dt.SysSeMute = true;
		Dt.UpdateSysSe();
		Assert.Equal(0f, audio.SeVolume);
	}
}

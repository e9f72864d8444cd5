// The field's jobs as the Player plays them (play/field.txt, play/field_touch.txt): a new game on the village map, then the game's
// own code on the small world's map packs (src/Resources/Bin/ev_map_*.evt); and the rules they rest on: the flags, the shop's
// gold and stock, the collisions, the encounter rate.
using System.Linq;
using System.Reflection;
using CreativeSpore.RpgMapEditor;
using UnityEngine;
using UnityEngine.UI;
using UserLibrary;
using UserScene;
using Xunit;
using static Game;

/// <summary>
/// Joins the "Engine" collection, whose definition turns off parallel runs, because the engine's
/// state is static and shared with the other engine test classes.
/// </summary>
[Collection("Engine")]
public class FieldTests
{
	/// <summary>
	/// The ?. makes this null while no SceneManager instance exists, and GetScene is asked for the
	/// field scene by its kind.
	/// </summary>
	static FieldScene Field { get { return Game.Get<SceneManager>()?.GetScene<FieldScene>(eSceneKind.Field); } }
	static GEvent Evt { get { return Game.Get<GEvent>(); } }
	/// <summary>
	/// Turns the leader's local position into tile column and row at 0.24 units a tile, with y
	/// negated because rows count down as y falls: (1.2, -1.68) gives (5, 7). The casts truncate,
	/// so a leader partway between tiles reports the lower index.
	/// </summary>
	static (int, int) Leader { get { return ((int)(Field.MainPlayer.localPosition.x / 0.24f), (int)(-Field.MainPlayer.localPosition.y / 0.24f)); } }

	// the elder's talk up to his question
	static void AskTheElder() { Game.Run("key A", "wait 10", "tap 600 300", "wait 10", "tap 600 300", "wait 10"); }

	/// <summary>
	/// Waits until the map id is the one asked for and the field's isEx[6] is down, then gives a
	/// further 60 frames, a second at the 60 frames a second that Game.WaitFor counts by.
	/// </summary>
	static void ChangeMap(int _map, int _x, int _y)
	{
		Field.SetMapChange(_map, _x, _y, 1);
		Assert.True(Game.WaitFor(() => Dt.UserMapID == _map && !Field.isEx[6]));
		Game.Run("wait 60");
	}

	[Fact]
	public void ANewGameLoadsTheVillageWithThePartyAndTheLeaderWalksByTheKeysWithTheCamera()
	{
		NewGame();
		Assert.Equal(1, Dt.UserMapID);
		Assert.Equal((5, 7), Leader);
		// Bess, who joins in the start event, fills party slot 1, and she is the only follower
		// under SubPlayerParent.
		Assert.Equal(1, Dt.dataParty[1]);
		Assert.Single(Field.SubPlayerParent.Cast<Transform>());
		Assert.True(Evt.CheckFlag(1));
		Assert.Equal(100, Dt.UserGold);
		Assert.Equal("Talk to the elder.", Text("Canvas_Field/Chapter/Window/Down/ScrollText"));

		float m_cameraY = Camera.main.transform.position.y;
		// A key held for 18 frames moves one tile, so Right 54 is three steps (5→8) and Up 72 is
		// four (7→3).
		Game.Run("key Right 54", "key Up 72", "wait 30");
		Assert.Equal((8, 3), Leader);
		Assert.Equal(Field.MainPlayer.position.y, Camera.main.transform.position.y, 1);
		// Four tiles up is 0.96 units, so a camera that follows the leader must have risen by more
		// than 0.5.
		Assert.True(Camera.main.transform.position.y > m_cameraY + 0.5f);
		Assert.Equal(0, EngineHost.ExceptionCount);
	}

	[Fact]
	public void TheEldersTalkJumpsToTheChosenAnswerAndSetsTheFlag()
	{
		NewGame();
		Game.Run("key Right 54", "key Up 72");
		// Near the elder, the first EmotionController under the eventers is shown, with its
		// sprite's alpha above zero.
		Assert.NotEqual(0f, Field.EventerParent.GetComponentsInChildren<EmotionController>()[0].GetComponent<SpriteRenderer>().color.a);

		AskTheElder();
		Assert.Equal(new[] { "Yes", "No" }, new[] { Text("Managers/Canvas_Select/Sel0/Text"), Text("Managers/Canvas_Select/Sel1/Text") });
		// While the choice is open, Down moves the selection and not the leader, and the select
		// control is still working.
		Game.Run("key Down 18", "wait 5");
		Assert.Equal((8, 3), Leader);
		Assert.True(Evt.SelCtrl.IsCheckProc());
		// Sel1 is "No": the talk ends without flag 2, so the same question can be asked again.
		Game.Run("click Managers/Canvas_Select/Sel1", "wait 10");
		Assert.Equal("Come back when you are ready. ", Text("Managers/Canvas_Talk/TalkWindow/Message"));
		Game.Run("tap 600 300", "wait 30");
		Assert.False(Evt.CheckFlag(2));

		AskTheElder();
		// Sel0 is "Yes": flag 2 is set, item 2 is given and selected, and the chapter's goal text
		// moves on.
		Game.Run("click Managers/Canvas_Select/Sel0", "wait 10", "tap 600 300", "wait 30");
		Assert.True(Evt.CheckFlag(2));
		Assert.Equal(1, Dt.GetItem(2));
		Assert.Equal(2, Dt.UserSelectItem);
		Assert.Equal("Defeat a monster in the field.", Text("Canvas_Field/Chapter/Window/Down/ScrollText"));
		Assert.Equal(0, EngineHost.ExceptionCount);
	}

	[Fact]
	public void TheItemListSaysWhenThereIsNothingAndShowsWhatThePartyHas()
	{
		NewGame();
		Game.Run("click Canvas_Field/ItemButton", "wait 5");
		// With nothing held, a system message takes the place of the item list.
		Assert.Equal("You don't have any items.", Text("Managers/Canvas_SystemMessage/Window/Text"));
		Assert.False(Active("Canvas_List_Item"));

		Game.Run("tap 600 300", "wait 10");
		Dt.AddItem(0, 2);
		Dt.AddItem(3, 1);
		Game.Run("click Canvas_Field/ItemButton", "wait 5", "click Canvas_List_Item/ScrollView/Content/0", "wait 5");
		// Two kinds were added but the list has one entry, the Potion's.
		Assert.Equal(1, Player.Find("Canvas_List_Item/ScrollView/Content").transform.childCount);
		Assert.Equal("【Potion】", Text("Canvas_List_Item/Window/Name"));
		Game.Run("click Canvas_List_Item/Back", "wait 5");
		Assert.False(Active("Canvas_List_Item"));
		Assert.True(Active("Canvas_Field"));
	}

	[Fact]
	public void TheChestOpensOnceAndStaysOpenAndTheGateLeadsToTheFieldInTheNight()
	{
		NewGame();
		// The route ends at (10,2) facing the chest: the first A gives item 1 and 50 G (100 →
		// 150).
		Game.Run("key Right 54", "key Up 72", "key Right 36", "key Up 18", "key A", "wait 10");
		Assert.True(Dt.GetTreasure(0));
		Assert.Equal((1, 150), (Dt.GetItem(1), Dt.UserGold));
		Game.Run("tap 600 300", "wait 30", "key A", "wait 10");
		// A second A changes nothing: a chest pays out once.
		Assert.Equal((1, 150), (Dt.GetItem(1), Dt.UserGold));

		// Down 126 is seven steps, to (10,9), where A opens gate 0; one step more leaves for map
		// 0.
		Game.Run("key Down 126", "key A", "wait 10");
		Assert.True(Dt.GetGate(0));
		Game.Run("key Down 18");
		Assert.True(Game.WaitFor(() => Dt.UserMapID == 0 && !Field.isEx[6]));
		Assert.Equal((2, 8), Leader);
		Assert.NotNull(Field.EncParent.GetComponentInChildren<EncountData>());

		Game.Run("wait 60", "key Left 18");
		Assert.True(Game.WaitFor(() => Dt.UserMapID == 1 && !Field.isEx[6]));
		Assert.Equal((9, 8), Leader);
		Assert.Equal(eWeather.Night, Dt.UserWeather);
		// Back on the village map the chest loads already open, and the opened gate is inactive;
		// the true argument lets an inactive GateController be found.
		Assert.True(Field.NpcParent.GetComponentInChildren<TreasureController>().IsCheckOpenTreasure());
		Assert.False(Field.NpcParent.GetComponentInChildren<GateController>(true).gameObject.activeSelf);
		Assert.Equal(0, EngineHost.ExceptionCount);
	}

	[Fact]
	public void TheShopSellsWithinTheGoldAndTheStockAndBuysBack()
	{
		NewGame();
		Dt.AddItem(1, 1);
		Field.SetShopKind(new[] { 1, 1 });
		Field.OnShop(0);
		// a Herb: 1 held of 3, 100 G at 30 G: the count goes round from 1 to 2, the stock's bound
		Game.Run("wait 5", "key Down", "wait 5", "key A", "wait 5", "click Canvas_Shop/Check/Count/Down", "wait 5");
		Assert.Equal("2", Text("Canvas_Shop/Check/Count/Number"));
		Game.Run("click Canvas_Shop/Check/Count/Up", "wait 5");
		Assert.Equal("1", Text("Canvas_Shop/Check/Count/Number"));
		Game.Run("click Canvas_Shop/Check/Count/Down", "wait 5", "click Canvas_Shop/Button/Yes", "wait 5");
		// Two Herbs: 1 + 2 = 3 held, 100 - 60 = 40 G left.
		Assert.Equal((3, 40), (Dt.GetItem(1), Dt.UserGold));
		Game.Run("key A", "wait 5");
		Assert.Equal("You can't carry any more.", Text("Managers/Canvas_SystemMessage/Window/Text"));
		// the Iron Sword at 60 G: too dear
		Game.Run("tap 600 300", "wait 5", "key Down", "wait 5", "key A", "wait 5");
		Assert.Equal("You don't have enough Gold.", Text("Managers/Canvas_SystemMessage/Window/Text"));
		Assert.False(Active("Canvas_Shop/Check"));
		// Potions at 10 G: 40 G buys four, the gold's bound
		Game.Run("tap 600 300", "wait 5", "key Up", "wait 20", "key Up", "wait 20", "key A", "wait 5", "click Canvas_Shop/Check/Count/Down", "wait 5");
		Assert.Equal("4", Text("Canvas_Shop/Check/Count/Number"));
		// No drops the purchase, so the gold stays 40.
		Game.Run("click Canvas_Shop/Button/No", "wait 5", "click Canvas_Shop/Back", "wait 5");
		Assert.Equal(40, Dt.UserGold);

		// selling: a Herb for 15 G
		Field.OnShop(1);
		Game.Run("wait 5", "key A", "wait 5", "click Canvas_Shop/Button/Yes", "wait 5");
		// A Herb sells for 15 G, half its price of 30: 40 + 15 = 55, and 3 - 1 = 2 left.
		Assert.Equal((2, 55), (Dt.GetItem(1), Dt.UserGold));
		Assert.Equal(0, EngineHost.ExceptionCount);
	}

	[Fact]
	public void TheLeaderStopsAtWallsAndPeopleButNotAtThePartyOrAnItem()
	{
		NewGame();
		// three steps down from (5,7): the wall under (5,8) stops the leader
		Game.Run("key Down 54", "wait 5");
		Assert.Equal((5, 8), Leader);
		// onto the Potion's tile (3,7): taken, not in the way
		Game.Run("key Left 36", "key Up 18", "wait 5");
		Assert.Equal((3, 7), Leader);
		Assert.Equal(1, Dt.GetItem(0));
		// up to (3,3), then the clerk (2,3) stops him; back down through Bess, who follows a step behind
		Game.Run("key Up 72", "key Left 36", "wait 5");
		Assert.Equal((3, 3), Leader);
		Game.Run("key Down 18", "wait 5");
		// Bess stands behind him, yet the step down goes through.
		Assert.Equal((3, 4), Leader);
	}

	[Fact]
	public void AutoRotateTurnsTheLeaderAtAWallIntoTheOnlyWayOnAfterItsTime()
	{
		NewGame();
		// up the column x 3 to the north wall: (4,1) is a wall, (2,1) the way on; off (the new game's setting), he stays
		Game.Run("key Left 36", "key Up 108", "key Up 60", "wait 30");
		Assert.Equal((3, 1), Leader);
		Dt.SysDirTime = 2;   // slow: 0.6 s against the wall
		Game.Run("key Up 20", "wait 30");
		Assert.Equal((3, 1), Leader);
		// A fresh press of 40 frames (about 0.67 s) outlasts the 0.6 s that 20 frames (about 0.33
		// s) fell short of, so he turns to the only open side and steps left.
		Game.Run("key Up 40", "wait 30");
		Assert.Equal((2, 1), Leader);
		Assert.Equal(eAnimDir.Left, Field.MainPlayer.GetComponent<DirectionalAnimation>().AnimDirection);
	}

	[Fact]
	public void AnEncounterComesAtItsRateInItsAreaWithATableByItsWeight()
	{
		NewGame();
		ChangeMap(0, 3, 4);
		EncountData m_area = Field.EncParent.GetComponentInChildren<EncountData>();
		// The area's rate is private, so it is reached by reflection; at 0 no step meets anything.
		FieldInfo m_rate = typeof(EncountData).GetField("rate", BindingFlags.Instance | BindingFlags.NonPublic);
		m_rate.SetValue(m_area, 0);
		Game.Run("key Up 36", "key Right 72", "key Down 36", "wait 5");
		Assert.Equal((7, 4), Leader);
		Assert.False(Field.isEx[3]);

		// at 100% a step, the Wyvern's table alone weighed: a step below the grass meets nothing, the first step into it the Wyvern
		m_rate.SetValue(m_area, 100);
		// Table 0 gets weight 0 and table 1 weight 100, so the draw can only pick table 1.
		typeof(EncountData).GetField("tableID", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(m_area, new System.Collections.Generic.List<int> { 0, 1 });
		typeof(EncountData).GetField("tableRate", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(m_area, new System.Collections.Generic.List<int> { 0, 100 });
		Game.Run("key Left 18", "wait 5");
		Assert.False(Field.isEx[3]);
		Game.Run("key Up 18", "wait 5");
		// isEx[3] comes up on the step into the grass at (6,3), not on the step to (6,4).
		Assert.True(Field.isEx[3]);
		Assert.True(Dt.IsTableBoss);
		Assert.Equal(new[] { 1 }, Dt.TableEnemyID);
		Assert.True(Game.WaitFor(() => Game.Get<SceneManager>().GetScene<BattleScene>(eSceneKind.Battle) != null));
	}

	[Fact]
	public void TheGuideFindsTheWayToTheChaptersGoalOnceTheAdIsWatched()
	{
		NewGame();
		// Two clicks with the stored GuideValue put no guide markers on the map.
		Game.Run("click Canvas_Field/GuideButton", "wait 5", "click Canvas_Field/GuideButton", "wait 5");
		Assert.Equal(0, Field.GuideParent.childCount);

		// GuideValue is static and outlives this test, so it is put back in the finally block even
		// if the click throws.
		int m_guideValue = PlatformControl.GuideValue;
		PlatformControl.GuideValue = Dt.GetChapterProgress(Dt.GetNowChapter());
		try { Game.Run("click Canvas_Field/GuideButton", "wait 5"); }
		finally { PlatformControl.GuideValue = m_guideValue; }
		var m_way = Field.GuideParent.Cast<Transform>().Select(n => ((int)(n.localPosition.x / 0.24f), (int)(-n.localPosition.y / 0.24f))).ToList();
		Assert.Equal(7, m_way.Count);
		// Each marker's tile is probed at its centre, half a tile (0.12) in, and must be passable.
		Assert.All(m_way, n => Assert.Equal(eTileCollisionType.PASSABLE, Field.MapData.GetAutotileCollisionAtPosition(new Vector2(n.Item1 * 0.24f + 0.12f, -(n.Item2 * 0.24f + 0.12f)))));
	}

	[Fact]
	public void WithoutAGamepadThePadWalksAndTheBackKeyAsksToGoBackToTheTitle()
	{
		Game.NewGame(false);
		// A drag of 100 px to the right held for 54 frames walks three tiles.
		Game.Run("drag 600 300 700 300 54", "wait 5");
		Assert.Equal((8, 7), Leader);
		// Screen y grows upward here, so a drag to y 400 walks up four tiles; the tap then talks
		// to the elder.
		Game.Run("drag 600 300 600 400 72", "tap 600 300", "wait 10");
		Assert.Equal((8, 3), Leader);
		Assert.True(Game.Get<GMessage>().IsActive);
		// The talk is taken to the question and answered with No, so the field is free again.
		Game.Run("tap 600 300", "wait 10", "tap 600 300", "wait 10", "click Managers/Canvas_Select/Sel1", "wait 10", "tap 600 300", "wait 30");
		// the pad fixed in the lower left takes a finger where it stands (its centre 15 mm, 192 px, from the corner)
		Game.Run("click Canvas_Field/PadChangeButton", "wait 5", "drag 192 192 292 192 18", "wait 20");
		Assert.Equal((9, 3), Leader);

		Game.Run("key Escape", "wait 5");
		Assert.True(Active("Canvas_Field_TitleBack"));
		Game.Run("click Canvas_Field_TitleBack/Window/No", "wait 5");
		Assert.False(Active("Canvas_Field_TitleBack"));
		// Escape opens the dialog again, and Yes leaves the field for the title.
		Game.Run("key Escape", "wait 5", "click Canvas_Field_TitleBack/Window/Yes");
		Assert.True(Game.WaitFor(() => Game.Get<SceneManager>().GetScene<TitleScene>(eSceneKind.Title) != null));
		Assert.Equal(0, EngineHost.ExceptionCount);
	}
}

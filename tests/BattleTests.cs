// The battle's jobs as the Player plays them (play/battle.txt): a new game, the field's encounters (the grass, the Wyvern's
// spot) into the BattleScene, the commands, the win back to the field and the boss's game over; then the rules the battle
// rests on (OriginalGameData): damage and guard, the miss, the bad states, exp and levels, the escape's chance.
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UserScene;
using Xunit;
using static Game;

[Collection("Engine")]
public class BattleTests
{
	static BattleScene Battle { get { return Game.Get<SceneManager>()?.GetScene<BattleScene>(eSceneKind.Battle); } }
	static FieldScene Field { get { return Game.Get<SceneManager>()?.GetScene<FieldScene>(eSceneKind.Field); } }
	// the windows are in (the party's buttons moved to the front) and the commands' buttons on; the input takes a tap once the
	// turn's short wait (0.8 s) is over
	static bool CanInput { get { return Battle != null && Player.Find("CanvasBattlePlayer_Front").transform.childCount > 0 && Active("Canvas_Battle_Command/Group1/AttackButton") && Player.Find("Canvas_Battle_Command/Group1/AttackButton").GetComponent<Button>().IsInteractable(); } }
	static void ToInput() { Assert.True(Game.WaitFor(() => CanInput)); Game.Run("wait 60"); }

	// a new game, out to the field: table 0 walking in the grass from (3,3), or table 1 stepping onto the Wyvern's spot (9,2)
	static void ToEncounter(int _table)
	{
		Game.NewGame();
		// Table 1 starts one tile below the Wyvern's spot (9,2), so the single Up walk below lands
		// on it.
		Field.SetMapChange(0, _table == 0 ? 3 : 9, 3, 0);
		Assert.True(Game.WaitFor(() => Dt.UserMapID == 0 && !Field.isEx[6]));
		Game.Run("wait 60");
		if (_table == 0)
		{
			// A grass encounter is random: up to 20 round trips, after which the assert below
			// fails if none came.
			for (int i = 0; i < 20 && Battle == null; i++) Game.Run("key Up 18", "wait 5", "key Down 18", "wait 30");
		}
		else
		{
			Game.Run("key Up 18", "wait 60", "tap 600 300");
		}
		Assert.True(Game.WaitFor(() => Battle != null));
		// Two of enemy 0 for the grass, the one enemy 1 for the Wyvern.
		Assert.Equal(_table == 0 ? new[] { 0, 0 } : new[] { 1 }, Dt.TableEnemyID);
	}
	static void ToBattle(int _table) { ToEncounter(_table); ToInput(); }

	[Fact]
	public void TheSlimesOfTheGrassTalkFallToAutoAndTheResultLeadsBackToTheFieldAtLevelTwo()
	{
		ToEncounter(0);
		Vector3 m_start = Game.Get<SceneChangeDataHold>().transform.Find("MainPlayer").localPosition;   // held while the battle lasts
		Assert.True(Game.WaitFor(() => Active("Canvas_Battle_Talk/Window/Text") && Text("Canvas_Battle_Talk/Window/Text") == "Blub blub! Two slimes block the way!"));
		Assert.Equal(2, Player.Find("Canvas_Battle_EnemyParent/EnemyImage").transform.childCount);
		ToInput();

		// guard: a line of the party, then the Slimes' turn hurts the party
		int m_hp = Dt.btAB[0][0];
		Game.Run("click Canvas_Battle_Command/Group1/GuardButton");
		Assert.True(Game.WaitFor(() => Active("Canvas_Battle_Talk/Window/Text") && Text("Canvas_Battle_Talk/Window/Text").Length > 0));
		Assert.Contains(Text("Canvas_Battle_Talk/Window/Text"), new[] { "I'll hold the line!", "Stay behind me!" });
		ToInput();
		Assert.True(Dt.btAB[0][0] < m_hp);

		// auto: the party attacks until the Slimes fall; the result: 16 G, 24 exp, Lv.2, the new skill
		Game.Run("click Canvas_Battle_Command/panel/AutoButton");
		// While auto runs, the same button reads Cancel.
		Assert.Equal("Cancel", Text("Canvas_Battle_Command/panel/AutoButton/Text"));
		Assert.True(Game.WaitFor(() => Active("Managers/Canvas_SystemMessage/Window/Text")));
		Assert.Equal("Mia  has learned  Last Stand!", Text("Managers/Canvas_SystemMessage/Window/Text"));
		// The gold and exp texts end with a space.
		Assert.Equal(new[] { "16 ", "24 ", "Lv.2", "Lv.2" }, new[] { Text("Managers/Canvas_Battle_Result/Window/GetSpace/Gold"),
			Text("Managers/Canvas_Battle_Result/Window/GetSpace/EXP"), Text("Managers/Canvas_Battle_Result/Window/PlayerSpace/Player1/Level"),
			Text("Managers/Canvas_Battle_Result/Window/PlayerSpace/Player2/Level") });
		Game.Run("wait 240", "tap 600 300");
		Assert.True(Game.WaitFor(() => Field != null && Battle == null));
		Game.Run("wait 60");
		// After the battle, the player must stand in the same 0.24-wide tile as before it.
		Assert.Equal((int)(m_start.x / 0.24f), (int)(Field.MainPlayer.localPosition.x / 0.24f));
		Assert.Equal((int)(-m_start.y / 0.24f), (int)(-Field.MainPlayer.localPosition.y / 0.24f));
		// The 16 G won on top of the 100 held before the battle.
		Assert.Equal(116, Dt.UserGold);
		// The exp carried into Lv.2: the 24 won less the 10 that Lv.2 takes (GetEXP(1) below).
		Assert.Equal(14, Dt.dataChara[0][1]);
		Assert.False(Active("Managers/Canvas_Battle_Result"));
		Assert.Equal(0, EngineHost.ExceptionCount);
	}

	[Fact]
	public void TheCommandsRefuseWhatCannotBeDoneAndCancelBackToTheInput()
	{
		ToBattle(0);
		Dt.AddExp(0, 10);   // Mia at Lv.2 holds Last Stand
		// item: nothing to use; the hero point: none owned
		Game.Run("click Canvas_Battle_Command/Group2/ItemButton", "wait 20");
		Assert.Equal("You don't have any items.", Text("Managers/Canvas_SystemMessage/Window/Text"));
		Game.Run("tap 600 300", "wait 80", "click Canvas_Battle_Command/Group4/Hero", "wait 10");
		// With no hero point owned, Yes cannot be pressed.
		Assert.False(Player.Find("Managers/Canvas_HeroPoint/Window/Yes").GetComponent<Button>().IsInteractable());
		Game.Run("click Managers/Canvas_HeroPoint/Window/No", "wait 30");
		// Last Stand with the HP over half: chosen, A does nothing; Back cancels
		Game.Run("click CanvasBattlePlayer_Front/Player1", "wait 30", "key Down", "wait 10", "key A", "wait 30");
		Assert.Equal("【Last Stand】", Text("Canvas_Battle_Skill/Menu/Name"));
		Assert.True(Active("Canvas_Battle_Skill"));
		Game.Run("click Canvas_Battle_Skill/Back");
		ToInput();
		// escape: "No" cancels, "Yes" runs (or fails: the Slimes' turn) until the party is back on the field
		Game.Run("click Canvas_Battle_Command/Group2/EscapeButton", "wait 30");
		Assert.Equal("Escape from the enemy?", Text("Canvas_Battle_EscapeWindow/Image/Text"));
		Game.Run("click Canvas_Battle_EscapeButton/No");
		ToInput();
		// An escape can fail (it succeeds about four times in five, see the last test), and each
		// failure gives the Slimes a turn first; 10 tries all fail with a chance of 0.2^10.
		for (int i = 0; i < 10 && Battle != null; i++)
		{
			Game.Run("click Canvas_Battle_Command/Group2/EscapeButton", "wait 30", "click Canvas_Battle_EscapeButton/Yes", "wait 30", "tap 600 300");
			Assert.True(Game.WaitFor(() => CanInput || Field != null));
			Game.Run("wait 60");
		}
		Assert.True(Field != null);
		Assert.Equal(0, EngineHost.ExceptionCount);
	}

	[Fact]
	public void TheWyvernPoisonsAndFellsThePartyAndTheGameOverRetriesOrGoesToTheTitle()
	{
		ToBattle(1);
		Game.Run("click Canvas_Battle_Command/Group2/EscapeButton", "wait 5");
		// The boss battle refuses an escape outright.
		Assert.Equal("You can't escape from this battle!", Text("Managers/Canvas_SystemMessage/Window/Text"));
		// guard; the battle event's Poison Sting, maybe a poison (its icon), then the Wyvern's attack fells the party
		Game.Run("tap 600 300", "wait 60", "click Canvas_Battle_Command/Group1/GuardButton");
		Assert.True(Game.WaitFor(() => Active("Canvas_Battle_Talk/Window/Text") && Text("Canvas_Battle_Talk/Window/Text") == "Hsss... feel my sting!"));
		Assert.True(Game.WaitFor(() => Active("Canvas_Battle_GameOver_Button/Retry")));
		Assert.Equal(0, Dt.btAB[0][0]);
		// A state icon shows only if the poison took hold.
		Assert.Equal(Dt.btST[0][0] > 0 ? 1 : 0, Player.Find("Canvas_Battle_PlayerState/Group1/BarBack/StateArea").transform.childCount);

		BattleScene m_first = Battle;
		Game.Run("click Canvas_Battle_GameOver_Button/Retry", "wait 30");
		Assert.Equal("Restart this battle?\nItems used, etc., will be reset.", Text("Canvas_Battle_GameOver_Button/Check/Window/Message"));
		Game.Run("click Canvas_Battle_GameOver_Button/Check/Window/Yes");
		// Retry builds a new BattleScene, so the wait is for a different instance, not merely a
		// non-null one.
		Assert.True(Game.WaitFor(() => Battle != null && Battle != m_first));
		ToInput();
		// The retry clears the poison and gives the Wyvern its full 400 HP again.
		Assert.Equal(0, Dt.btST[0][0]);
		Assert.Equal(400, Dt.btAB[1][0]);

		Game.Run("click Canvas_Battle_Command/Group1/AttackButton");
		// An attack alone still loses, so the game over comes back; this time it leads to the
		// title.
		Assert.True(Game.WaitFor(() => Active("Canvas_Battle_GameOver_Button/Title")));
		Game.Run("click Canvas_Battle_GameOver_Button/Title", "wait 30", "click Canvas_Battle_GameOver_Button/Check/Window/Yes");
		Assert.True(Game.WaitFor(() => Game.Get<SceneManager>().GetScene<TitleScene>(eSceneKind.Title) != null));
		Assert.Equal(0, EngineHost.ExceptionCount);
	}

	// ---- the rules ----

	[Fact]
	public void DamageIsTheAttackSquaredOverTheDefenseAndAGuardOrAnAvoidanceHalvesOrMissesIt()
	{
		ToBattle(0);
		Dt.btAB[0][2] = 20;                                                        // the party's attack, the enemy's defense
		Dt.btAB[1][3] = 10;
		Dt.btAB[1][6] = 0;                                                         // no avoidance, no critical
		Dt.btAB[0][4] = 0;
		bool m_combo = false;
		// 20 rounds, since each damage roll is random within ±10%.
		for (int n = 0; n < 20; n++)
		{
			// The enemy's guard flag, cleared and set around each pair of calls.
			Dt.btGU[1][0] = 0;
			Assert.InRange(Dt.GetCalcAttackDamage(0, 0, ref m_combo), 36, 45);     // 20 * 20 / 10 + 1, ±10%
			Dt.btGU[1][0] = 1;
			Assert.InRange(Dt.GetCalcAttackDamage(0, 0, ref m_combo), 18, 23);     // the guard doubles the defense
		}
		Assert.Equal(30, Dt.GetCalcAttack(2, 0, 0, true, false));                  // a critical: x1.5
		Assert.Equal(10, Dt.GetCalcAttack(2, 0, 1, false, false));                 // the combo's second hit: x0.5

		Dt.btST[1][11] = 1;                                                        // the enemy sure to avoid
		// -1 marks the miss, and btCount[1][7] counts it.
		Assert.Equal(-1, Dt.GetCalcAttackDamage(0, 0, ref m_combo));
		Assert.Equal(1, Dt.btCount[1][7]);
		Assert.True(Battle.isEx[34]);                                              // the battle shows the miss mark
	}

	[Fact]
	public void BadStatesHurtEachTurnAndWearOffOrBurnToDeath()
	{
		ToBattle(0);
		int m_max = Dt.btAB[0][1];
		bool m_dead = false;
		Dt.btST[0][0] = 4;                                                         // poison: 5% of the max HP a turn, 4 turns
		// CheckBadState gives the state's column in btST, -1 for none; poison is column 0.
		Assert.Equal(0, Dt.CheckBadState(0));
		Assert.Equal((int)(m_max * 0.05f), Dt.GetCalcBadStateDamage(0, ref m_dead));
		for (int i = 0; i < 4; i++) Dt.UpdateState(0);
		// After its 4 turns the poison has worn off.
		Assert.Equal(-1, Dt.CheckBadState(0));

		Dt.btST[0][2] = 1;                                                         // burning grows each turn and kills at 4
		// Burning's column counts its turns: at 1 it deals 30% of the max HP; after three more
		// turns, at 4, it deals the whole max HP and sets m_dead.
		Assert.Equal((int)(m_max * 0.3f), Dt.GetCalcBadStateDamage(0, ref m_dead));
		Assert.False(m_dead);
		for (int i = 0; i < 3; i++) Dt.UpdateState(0);
		Assert.Equal(m_max, Dt.GetCalcBadStateDamage(0, ref m_dead));
		Assert.True(m_dead);

		Dt.btST[1][5] = 2;                                                         // sleep: no action until it wears off
		// 5 is sleep's column in btST.
		Assert.Equal(5, Dt.CheckNotAction(1));
		Dt.UpdateState(1); Dt.UpdateState(1);
		Assert.Equal(-1, Dt.CheckNotAction(1));
		Assert.Equal(0, EngineHost.ExceptionCount);
	}

	[Fact]
	public void ExpRaisesTheLevelByTheTableAndAnEscapeSucceedsFourTimesInFive()
	{
		ToBattle(0);
		Assert.Equal(new[] { 10, 40 }, new[] { Dt.GetEXP(1), Dt.GetEXP(2) });
		Dt.AddExp(0, 24);
		Assert.Equal(new[] { 2, 14 }, new[] { Dt.GetLevel(0), Dt.dataChara[0][1] });
		Dt.AddExp(0, 26);
		// 24 + 26 = 50, which is the 10 for Lv.2 plus the 40 for Lv.3, so nothing is carried over.
		Assert.Equal(new[] { 3, 0 }, new[] { Dt.GetLevel(0), Dt.dataChara[0][1] });
		// At Lv.3: 30, plus 8 for each of the two levels gained, is 46.
		Assert.Equal(30 + 8 * 2, Dt.CalcHP(0));

		// IsCheckEscape is private, so it is called by reflection.
		MethodInfo m_escape = typeof(BattleScene).GetMethod("IsCheckEscape", BindingFlags.Instance | BindingFlags.NonPublic);
		int m_ok = 0;
		for (int i = 0; i < 1000; i++) if ((bool)m_escape.Invoke(Battle, null)) m_ok++;
		// About 800 of 1000, the four in five of the name, with room for chance.
		Assert.InRange(m_ok, 750, 850);
	}
}

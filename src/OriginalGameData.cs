/*
 * Holds the saved game state, the data tables read from the event stream, and the working state of
 * one battle, together with the rules that read and change them. The saved blocks are fixed-size
 * arrays such as dataSys, dataUser, dataChara, dataItem and three 640-entry bitsets. Properties
 * wrap them and clamp their values. DataReadWrite serializes them one block at a time, and its
 * byte counts must agree with GetSaveDataSize. The Load* methods each read one table from the
 * shared GEvent stream, and LoadCharaData must run before LoadWeaponData. For a battle,
 * SetTableData stores the encounter, SetAllBattleDataInit builds both sides' stats from the
 * tables, and the Calc*, Update* and IsCheck* methods then share the side-indexed bt*, check* and
 * btCount arrays.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Every array indexed by a type argument uses 0 for the player side and 1 for the enemy side, and
/// GetEnemyType flips between the two. Several BT_* constants are also used as plain numbers
/// wherever their value matches a slot. For example, dataSys[BT_COUNT_NOW_AC] is simply slot 10,
/// and skillEfData[_id, BT_COUNT_USE_IT] is column 13.
/// </summary>
public class OriginalGameData : SaveDataManager<OriginalGameData>
{
    // Save Data
    public int HRPRecCount;
    /// <summary>
    /// Whole seconds that the most recent UpdatePlayTime call added to play time. PremiumHRPRecProc
    /// adds it to HRPRecCount and then zeroes it. UpdatePlayTime overwrites this value rather than
    /// adding to it, so only the latest increment is seen.
    /// </summary>
    public int PlayTimePrevAdd;

    /// <summary>
    /// While true, both ProcAutoSave and ProcAutoSaveSystem return without saving.
    /// AutoSaveEventSkipOn sets it, and AutoSaveInit does not clear it.
    /// </summary>
    [NonSerialized]
    public bool IsEventAutoSaveSkip = false;

    /// <summary>
    /// While true, ProcAutoSave still runs for timing 4 (WarpIn) but ignores every other timing.
    /// AutoSaveInit resets it to false.
    /// </summary>
    [NonSerialized]
    public bool IsAutoSaveNowEventSkip = false;

    /// <summary>
    /// Cache for the save icon UI. The SaveIconCtrl property fills it lazily from UIManager on
    /// first use.
    /// </summary>
    SaveIconController saveIconCtrl;

    /// <summary>
    /// True from the start of an asynchronous save until its completion callback runs. An autosave
    /// requested in the meantime is dropped, not queued.
    /// </summary>
    bool IsAutoSaveProc;
    // dataChara[id][n]
    public enum eCharaData
    {
        LEVEL = SaveDataHeader.SDH.SD_CHAR_LEVEL,
        EXP = SaveDataHeader.SDH.SD_CHAR_EXP
    }

    // charSkill[id, n, m]（LoadCharaData）
    public enum eCharSkill
    {
        ID = 0,        // スキルID
        GET_LV = 1     // 習得レベル
    }

    // charStr[id, n]
    public enum eCharStr
    {
        NAME = 0
    }

    // skillStr[id, n]
    public enum eSkillStr
    {
        NAME = 0
    }

    // ゲームデータ判定の bType
    public enum eGameDataCheck
    {
        TRIGGER = 3    // 2 つ目の値を使う（LoadSkillFlagData と同じ）
    }

    // SkillTable
    public int[,] skillData; /* ID, Name, Target, CT, Use, Option1-5, Opn1Flag, Opn1Count, Name, Explain, Animation, TalkCT, TalkUse */
    public string[,] skillStr;
    /// <summary>
    /// Column 0, when true, makes CalcSkillDamage roll the target's avoid rate before any effect is
    /// applied. Columns 1 and 2 are loaded but not read in this class.
    /// </summary>
    public bool[,] isSkill; /* 5, CT, Use */
    /// <summary>
    /// Column 1 picks the target for each effect: 0 is the user's own side and 1 is the opponent.
    /// Column 4 is the power as a percentage, or as a flat amount for some effect types.
    /// </summary>
    public int[,] skillEfData; /* ID, Dir, Type, SubID, Power, Element, ElementRate, CriticalBonus, State, StateRate, Retention, RetentionValue, StatusChange, StateCancel, Flag, SelfDamage */
    /// <summary>
    /// Column 7 selects the gating mode read by IsCheckSkillData: 1 is a use limit, 2 a cooldown
    /// and 3 a turn window. Column 8 is that mode's limit or length. Columns 1 to 6 are passed
    /// unchanged to IsCheckGameData as the usage condition.
    /// </summary>
    public int[,] skillFlagData; /* ID, Name, Target, Flag, User, Opn1, Opn1Count, Opn2, Opn2Count */
    public string[,] skillFlagStr;

    // ItemTable
    public int[,] itemData; /* ID, Type, SubID, Name, DropItem, Gold, Countable, Price, Icon, Explain, Target, Rear1, Opn1_a, Opn1_b, Opn1_c, See, Sell, Event */
    /// <summary>
    /// In itemData, column 1 is the item type, and types 5 and 6 are the equipment kinds treated
    /// specially by GetItem. Column 6 is the maximum count enforced by SetItem and AddItem. Column
    /// 8 is the weaponData row read by GetEquipHP and the related methods.
    /// </summary>
    public string[,] itemStr;
    public bool[,] isItem; /* 3, Opn1_a, Opn1_b, Opn1_c */
    /// <summary>
    /// Text keyed by skill ID, filled by LoadSkillExTalkData. It is not serialized with the
    /// component.
    /// </summary>
    [NonSerialized]
    public string[] skillExTalkData;

    // WeaponTable
    public int[,] weaponData; /* ID, Name, Stat_A, Num_A, Stat_B, Num_B, Icon, Chara */

    // CharaTable
    public int[,] charData; /* ID, Name, Id_Growth, Explain, Id_AT, Id_DF, Level */
    /// <summary>
    /// SetPlayerSkillData exposes slot j in battle only when the character's level has reached
    /// charSkill[id, j, 1]. In charData, column 2 is the growth row, column 4 the starting level,
    /// and columns 5 and 6 the default attack and defense equipment item IDs.
    /// </summary>
    public int[,,] charSkill; /* 10, ID, Level */
    public string[,] charStr;

    // EffectTable
    public int[,] effData; /* ID, Name, Eff_ID, BasePos, Pos_V1, Pos_V2, Pos_V3 */
    public string[,] effStr;

    // EnemyTable
    public int[,] enemyData; /* ID, Name, AT, DF, CR, CO, AV, MA, MO, Animation, Skill1-5, Icon, Explain, Skill1-5 Name, Gold, Exp, Item, Item Percent, Item ID, Item Num, Item Percent, Image Scale and Position, Table ID */
    /// <summary>
    /// In enemyData, columns 1 to 17 are added into the enemy side's btAB. Columns 18 and 19 are
    /// the gold and experience summed after a battle. Columns 20 to 22 are the drop item, its count
    /// and its percent chance, and columns 23 to 27 are the five skills chosen through
    /// SetEnemySkillData.
    /// </summary>
    public string[,] enemyStr;

    /// <summary>
    /// Experience needed to leave each level, stored at index level minus 1 and read through
    /// GetEXP.
    /// </summary>
    [NonSerialized]
    public int[] expData;

    // Map Table
    public int[,] mapData; /* ID, Name, Map Type, Weather, WarpType */
    public string[,] mapStr;
    /// <summary>
    /// Jagged array indexed as [map ID][icon][four values]. Each map has its own icon count, read
    /// from the stream just before that map's icons.
    /// </summary>
    public int[][][] mapIconData;

    // Chapter Big Table
    public int[,] chBData;
    public string[,] chBStr;

    // Chapter Small Table
    public int[,] chSData;
    public string[,] chSStr;

    // Growth Table
    public int[,] growData; /* ID, HP, HP_V, AT, AT_V, DF, DF_V */

    // TalkChara
    public Dictionary<string, TalkCharaImageClass> talkCharaImageDic;

    // System
    // 0 : VER
    // 1 : BGM volume
    // 2 : BGM mute
    // 3 : SE volume
    // 4 : SE mute
    // 5 : Pad fixed
    // 6 : Pad alpha
    // 7 : Map alpha
    // 8 : Pad size
    // 9 : Low FPS
    // 10 : NPC direction change interval
    // 11 : Battle talk wait time
    // 12 : FCM notification
    // 13 : Ads removed
    // 14 : Game clear
    [NonSerialized]
    public int[] dataSys = new int[15];

    // Locale
    // 0 : Language Save
    [NonSerialized]
    public int[] dataLocale = new int[1];

    // User
    // 0 : VER（バージョンチェック用）
    // 1 : プレイ時間(秒単位で加算) 
    // 2 : 所持金
    // 3 : パーティ全員の残りHP
    // 4 : アイテムメニューで最後に選択してたアイテムを保持
    // 5 : 主人公が存在しているMapID
    // 6, 7 : 主人公の座標
    // 8 : ScenarioManagerから設定してる天気
    // 9 : ゲーム進捗状態（チャプタ）を表す値
    // 10 : 現在経過しているイベントの章が表記される(MissionSmallID)
    [NonSerialized]
    public int[] dataUser = new int[11];
    /// <summary>
    /// Four party slots holding character IDs, with -1 meaning empty. AddParty and DelParty keep
    /// the members packed at the front, and the loops in this class skip negative entries.
    /// </summary>
    [NonSerialized]
    public short[] dataParty = new short[4];   // パーティキャラ一人分のデータなので、0以上、4以下
    /// <summary>
    /// One six-int row per character, allocated in SaveDataInit. Index 0 is the level, which stays
    /// -1 until GetLevel copies it from charData, and index 1 is experience. Indices 2 and 3 hold
    /// the equipped attack and defense item IDs, with -1 meaning none. Indices 4 and 5 become 1
    /// once the matching item has been added to the inventory.
    /// </summary>
    [NonSerialized]
    public int[][] dataChara = new int[(int)BT_COUNT_NOW_AC][];
    /// <summary>
    /// Owned count per item ID, stored as short. For equipment types this count includes copies
    /// currently equipped by party members, which GetItem subtracts unless it is asked not to.
    /// </summary>
    [NonSerialized]
    public short[] dataItem = new short[255];
    /// <summary>
    /// Snapshot of dataItem taken by SetAllBattleDataInit and copied back by BattlePrevData, so
    /// item changes made during a battle can be undone.
    /// </summary>
    short[] battlePrevSaveItem = new short[255];
    [NonSerialized]
    public string[] dataName = new string[1];
    [NonSerialized]
    public int[] dataTreasure = new int[20];    // チェスト管理用。32 * 20 = 640箇所管理。
    /// <summary>
    /// Same 640-bit layout as dataTreasure, read and written by GetFieldItem and
    /// SetFieldItemOn/Off.
    /// </summary>
    [NonSerialized]
    public int[] dataFieldItem = new int[20];
    /// <summary>
    /// Same 640-bit layout as dataTreasure, read and written by GetGate and SetGateOn/Off.
    /// </summary>
    [NonSerialized]
    public int[] dataGate = new int[20];
    // 0 : Hero Point
    [NonSerialized]
    public int[] dataHRP = new int[1];
    // 0 : New Game Plus
    [NonSerialized]
    public int[] dataGameClear = new int[1];

    public const int BT_ST_PLAYER = 0;
    public const int BT_ST_ENEMY = 1;

    /// <summary>
    /// Slot 7 is an element bit mask tested by IsCheckElement. Slots 9 to 18 also act as state
    /// resistances: GetStateResistRate reads slot 9 + state for states 0 to 9.
    /// </summary>
    public int[][] btAB = new int[2][]{ // 0 : Player, 1 : Enemy
        // 0 :  HP
        // 1 :  HP_MAX
        // 2 :  AT
        // 3 :  DF
        // 4 :  CR
        // 5 :  CO
        // 6 :  AV
        // 7 :  SpecialAttribute
        // 8 :  Level
        // 9 :  POW
        // 10 : HIT
        // 11 : SLP
        // 12 : STP
        // 13 : SIL
        // 14 : PSN
        // 15 : DEF
        // 16 : FIR
        // 17 : GOLD
        // 18 : EXP
        new int[19], new int[19]
    };
 
    // A : Skill Name
    public const int BT_SK_ID = 0;
    // B : Skill Cool Time
    public const int BT_SK_CO = 1;
    // C : Skill Use
    public const int BT_SK_USE = 2;
    // D(Added) : Skill CT
    public const int BT_SK_CT = 3;
    // E : Character Skill Use Turn
    public const int BT_SK_USE_TURN = 4;
    public const int BT_SK_MAX_LENGTH = 6;
    public const int BT_SK_EN_COUNT = 5;
    /// <summary>
    /// Per-side resistance bonus for states 0 to 9. GetStateResistRate adds it to btAB slot 9 +
    /// state, and it changes only through checkSK_RS in UpdateBattleDataTurnSave.
    /// </summary>
    public int[][] btSK_RS = new int[2][]{ // 0 : Player, 1 : Enemy
        // A : Status Power
        new int[(int)BT_COUNT_NOW_AC], new int[(int)BT_COUNT_NOW_AC]
    };

    /// <summary>
    /// Set by CalcSkillDamage when an element rate above 100 percent was applied during the most
    /// recent skill. CalcSkillDamage resets it at the start of each call.
    /// </summary>
    [NonSerialized]
    public bool IsAttackElement;

    /// <summary>
    /// Most entries are turn counters, where 0 means inactive. Entries 2 and 9 instead count up
    /// from 1. Entries 17 and 18 hold element bit masks that are OR-ed in by
    /// UpdateBattleDataTurnSave.
    /// </summary>
    public int[][] btST = new int[2][]{ // 0 : Player, 1 : Enemy
        // 0 : Poison
        // 1 : Instant Death
        // 2 : Burning
        // 3 : Panic（何もしない）
        // 4 : Not Do（何もしない）
        // 5 : Sleep（何もしない）
        // 6 : Freeze（何もしない）
        // 7 : Silence
        // 8 : Shock
        // 9 : Pray
        // 10 : Guts
        // 11 : Instant Kill
        // 12 : Not Dodge
        // 13 : Not Critical
        // 14 : No Element
        // 15 : Half Shot
        // 16 : Double Damage
        // 17 : 属性ガード
        // 18 : 全体ガード
        new int[19], new int[19]
    };
    /// <summary>
    /// Skills set these values to +4 or -4, and UpdateState moves each one a step toward 0 every
    /// turn. A change of the opposite sign cancels the current value to 0 instead of replacing it.
    /// </summary>
    public int[][] btBF = new int[2][]{ // 0 : Player, 1 : Enemy
        // 0 : 攻撃力変化（-1 以下 : 減少, 0 : 通常, 1 以上 : 上昇）
        // 1 : 防御力変化（-1 以下 : 減少, 0 : 通常, 1 以上 : 上昇）
        // 2 : クリティカル率変化（-1 以下 : 減少, 0 : 通常, 1 以上 : 上昇）
        // 3 : コンボ変化（-1 以下 : 減少, 0 : 通常, 1 以上 : 上昇）
        // 4 : 回避率変化（-1 以下 : 減少, 0 : 通常, 1 以上 : 上昇）
        new int[5], new int[5]
    };
    /// <summary>
    /// Indices into btCount. The player row has BT_COUNT_MAX_LENGTH (14) slots and the enemy row
    /// BT_EN_COUNT_MAX_LENGTH (12), so slots 12 and 13 exist only for the player.
    /// </summary>
    public const int BT_COUNT_AT = 0;
    public const int BT_COUNT_DF = 1;
    public const int BT_COUNT_CR = 2;
    public const int BT_COUNT_CO = 3;
    public const int BT_COUNT_AV = 4;
    public const int BT_COUNT_SK = 5;
    public const int BT_COUNT_TURN = 6;
    public const int BT_COUNT_NOW_AV = 7;
    public const int BT_COUNT_NOW_CR = 8;
    public const int BT_COUNT_NOW_CO = 9;
    public const int BT_COUNT_NOW_AC = 10;
    public const int BT_COUNT_USE_SK = 11;
    public const int BT_EN_COUNT_MAX_LENGTH = 12;
    // For Player.
    public const int BT_COUNT_IT = 12;
    public const int BT_COUNT_USE_IT = 13;
    public const int BT_COUNT_MAX_LENGTH = 14;

    /// <summary>
    /// Guard counter. SetGuard sets it to 1 and UpdateState decrements it. While it is positive,
    /// GetCalcDefense doubles defense and area effects of types 5 and 6 are halved.
    /// </summary>
    public int[][] btGU = new int[2][]{ // 0 : Player, 1 : Enemy
        // 0 : 防御行動
        new int[1], new int[1]
    };

    /// <summary>
    /// Pending changes for one skill use. CalcSkillDamage clears them through
    /// InitBattleDataTurnSave, fills them in, and UpdateBattleDataTurnSave later merges them into
    /// btSK_RS, btST and btBF. In checkST, -99999 marks a state to remove.
    /// </summary>
    public int[][] checkSK_RS = new int[2][]{ // 0 : Player, 1 : Enemy
        new int[(int)BT_COUNT_NOW_AC], new int[(int)BT_COUNT_NOW_AC]
    };
    public int[][] checkST = new int[2][]{ // 0 : Player, 1 : Enemy
        new int[19], new int[19]
    };
    public int[][] checkBF = new int[2][]{ // 0 : Player, 1 : Enemy
        new int[5], new int[5]
    };

    /// <summary>
    /// The Table* fields are copied from the current encounter by SetTableData, and -1 or empty
    /// marks "not set yet".
    /// </summary>
    [NonSerialized]
    public int TablePattrn = -1;
    [NonSerialized]
    public int TableElement = -1;
    private bool ___nextCritical;
    /// <summary>
    /// One-shot flag read by GetCalcCritical. The next player critical check returns 10000, which
    /// beats any roll from 0 to 99, and clears the flag. SetAllBattleDataInit also clears it when a
    /// battle starts.
    /// </summary>
    public bool HRP_NextCritical
    {
        get { return ___nextCritical; }
        set { ___nextCritical = value; }
    }
    [NonSerialized]
    public int TableScale = -1;
    [NonSerialized]
    public int TableDraw = -1; // Draw Pattrn.
    [NonSerialized]
    public int TableBG = -1;
    [NonSerialized]
    public int TableBGM = -1;
    [NonSerialized]
    public int TableSE = -1;
    [NonSerialized]
    public string TableFileName = String.Empty;
    [NonSerialized]
    public string TableEvName = String.Empty;
    /// <summary>
    /// First steal slot. A successful steal sets it to -1, so this item can be stolen only once per
    /// battle. TableStealID_Save keeps the table value so BattlePrevData can restore it.
    /// </summary>
    int TableStealID_0 = -1;
    int TableStealID_Save = -1;
    /// <summary>
    /// Second steal slot. It is tried only while the first slot is -1, and it is never cleared
    /// here, so it can succeed again on later uses.
    /// </summary>
    int TableStealID_1 = -1;
    int TableStealCount_0 = -1;
    int TableStealCount_1 = -1;
    int TableStealRate_0 = -1;
    int TableStealRate_1 = -1;

    /// <summary>
    /// Enemy row IDs for the current encounter. SetEnemyBattleDataInit divides by its length, so
    /// the array must not be empty.
    /// </summary>
    [NonSerialized]
    public int[] TableEnemyID;
    /// <summary>
    /// Always five entries after SetTableData, and each index lines up with TableSkill and
    /// TableUser. SetEnemySkillData reads all five to fill btSK_EN.
    /// </summary>
    [NonSerialized]
    public int[] TableAction;
    [NonSerialized]
    public int[] TableSkill;
    [NonSerialized]
    public int[] TableUser;
    [NonSerialized]
    public bool IsTableBoss = false;

    /// <summary>
    /// Count of filled party slots, cached by SetBattlePartyLength and returned by
    /// GetBattlePartyLength.
    /// </summary>
    [NonSerialized]
    public int BattlePartyLength = -1;

    // AddParty
    public bool[,] btSK_PL_prev = new bool[4, (int)BT_COUNT_NOW_AC];
    /// <summary>
    /// Column 0 is the skill ID or -1, 1 the use count, 2 the usable flag written by
    /// IsCheckSkillData, 3 the cooldown and 4 the remaining turn window. btSK_EN uses the same
    /// columns per enemy action slot, and btSK_PL_prev keeps the previous usable flag for each
    /// party slot and skill slot.
    /// </summary>
    public int[,,] btSK_PL = new int[4, (int)BT_COUNT_NOW_AC, 6]; // Party Max, Party Skill, ID and CO and Use and AttackCT and UseTurn
    public int[,] btSK_EN = new int[5, 6]; // Enemy Action Count, ID and CO and Use and UseTurn(For UseBonus)
    /// <summary>
    /// ID of the character using the current skill, recorded at the start of CalcSkillDamage.
    /// </summary>
    int SkillUserCharID = -1;

    /// <summary>
    /// Slot 10 holds the last action, 3 for attack and 4 for guard. Slots 7 to 9 are 0/1 flags that
    /// ResetBattleCountData clears. Slots 11 and 13 are set to -1 there.
    /// </summary>
    public int[][] btCount = new int[2][]{ // 0 : Player, 1 : Enemy
		// 0 : 攻撃行動
		// 1 : 防御行動
		// 3 : コンボ攻撃
		// 4 : 回避行動
		// 7 : ミス状態
		// 8 : クリティカル状態
		// 9 : コンボ状態
		// 10 : 直前の行動
		new int[14], new int[12]
    };

    /// <summary>
    /// Runs AutoSaveInit, so every autosave timing starts enabled and no save is marked as in
    /// progress.
    /// </summary>
    protected override void Init()
    {
        AutoSaveInit();
    }

    /// <summary>
    /// Unity calls this on pause and on resume. Pausing schedules a reminder through
    /// CreateLocalNotification, and resuming calls LocalNotification.Notification_Resume.
    /// </summary>
    void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus)
        {
            CreateLocalNotification();
        }
        else
        {
            LocalNotification.Notification_Resume();
        }
    }

    void OnApplicationQuit()
    {
		Debug.Log("APPLICATION : QUIT");
        // Quitting schedules the same reminder as pausing, under the same conditions.
        CreateLocalNotification();
    }

    void CreateLocalNotification()
    {
		// The first three checks return before anything is deleted, so existing notifications stay
		// in place when the game is cleared, the FCM setting is off, or no sub-chapter is set.
		if (SysGameClear)
		{
			return;
		}

		if (!SysFCM) // Is OFF if unusing FCM recieving.
		{
			return;
		}

		if (UserChapterSmall == -1) // Is OFF if unusing after cut-scenes has been watched.
		{
			return;
		}

		// Existing notifications are removed before the text is built. If the sub-chapter text
		// later turns out empty, the method ends with none scheduled.
		LocalNotification.DeleteNotification();

        string sectionName = LocaleTextNames.GetLocaleText(0);
        // UserChapterSmall is used as a row index into chSStr, whose rows are in the stream order
        // used by LoadChapterSmallData.
        string subSectionName = chSStr[UserChapterSmall, 0];
        // The %r marker becomes a space in English and is removed in other languages. For example,
        // "A%rB" becomes "A B" or "AB".
        if (SingletonMonoBehaviour<LocaleManager>.Instance.m_now_language == eLocaleLanguage.EN)
        {
            subSectionName = subSectionName.Replace("%r", " ");
        }
        else
        {
            subSectionName = subSectionName.Replace("%r", "");
        }

        if (String.IsNullOrEmpty(subSectionName))
        {
            return;
        }

        // Schedules exactly one notification: the locale title as heading, the sub-chapter text as
        // body, and 60L as its numeric argument.
        LocalNotification.SetNotification(new string[1] { sectionName }, new string[1] { subSectionName }, new long[1] { 60L });
    }

    /// <summary>
    /// 課金ユーザーかどうかの確認
    /// </summary>
    /// <returns>課金ユーザーなら「true」、でなければ「false」</returns>
    public bool IsPremium() {
		// Premium status is the same stored flag as SysAdsDel. No separate purchase record is kept
		// in this class.
		return SysAdsDel;
    }

    /// <summary>
    /// 課金ユーザー移行処理
    /// </summary>
    public void UpdatePremium() {
        // The flag is saved in the system block (file 0, kind 0) before the reward is given. The
        // 30 hero points are then added and the hero point block (file 1, kind 9) is saved. The
        // HeroPoint setter clamps at 999, not 30, so this can go past the regeneration cap. The
        // field scene timer is restarted only when that scene exists.
        SysAdsDel = true;
        SaveGameData(true, 0, 0);

        SingletonMonoBehaviour<UserLibrary.GEvent>.Instance.ConsumeUI.BuyDelAds();
        HeroPoint += 30;

        SaveGameData(true, 1, 9);

        FieldScene _field_scene = SingletonMonoBehaviour<SceneManager>.Instance.GetScene<FieldScene>(UserScene.eSceneKind.Field);
        if (_field_scene != null)
        {
            _field_scene.TimerSet();
        }
    }

    public void AddPremiumPack()
    {
        // Unlike UpdatePremium, this sets HeroPoint to exactly 30 instead of adding, and it
        // touches no UI or timer. It saves the same two blocks in the same order.
        SysAdsDel = true;
        SaveGameData(true, 0, 0);

        HeroPoint = 30;
        SaveGameData(true, 1, 9);
    }

    public void ShopEndAfterProc()
    {
        // Runs UpdatePremium only while the ads-removed flag is still off. IsPremium reads that
        // same flag, so both checks agree.
        if (IsPremium())
        {
            return;
        }

        if (SysAdsDel)
        {
            return;
        }

        UpdatePremium();
    }

    public bool PremiumHRPRecProc(ref bool _isAdd)
    {
        // Regenerates one hero point per 60 seconds of play for premium users below 30 points. It
        // returns false when no regeneration applies, and true otherwise even if nothing was
        // added. _isAdd is set only when a point is granted, so the caller must initialize it.
        // Example: HRPRecCount 50 plus PlayTimePrevAdd 15 gives 65, which resets the counter to 0
        // and adds one point.
        if (HeroPoint >= 30)
        {
            return false;
        }
        
        if (!IsPremium())
        {
            return false;
        }

        // No new seconds since the last call: regeneration still applies, but there is nothing to
        // count yet.
        if (PlayTimePrevAdd <= 0)
        {
            return true;
        }

        HRPRecCount += PlayTimePrevAdd;
        PlayTimePrevAdd = 0;

        if (HRPRecCount < 60)
        {
            return true;
        }

        HRPRecCount = 0;

        _isAdd = true;
        ++HeroPoint;

        if (HeroPoint > 30)
        {
            HeroPoint = 30;
        }

        return true;
    }

	/// <summary>
	/// SaveDataInit must run before any dataChara access. Its loop allocates the ten six-int rows
	/// that SaveDataInitOriginal and DataReadWrite write into.
	/// </summary>
	public void SaveDataInit(bool _isSysInit) {
		// Init SaveDataManager-Specified Data With Default Setting Parameters.
		for (int i=0; i<(int)BT_COUNT_NOW_AC; ++i)
		{
			dataChara[i] = new int[6];
		}

		// Hero points survive a user-only reset. They are read before the init routines zero them,
		// then restored afterwards, capped at 30, and saved to file 1, kind 9.
		int _heroPoint = HeroPoint;

		if (_isSysInit)
		{
			SaveDataInitCommon();
		}
		SaveDataInitOriginal();

		if (!_isSysInit)
		{
			HeroPoint = _heroPoint;
			if (HeroPoint > 30) {
				HeroPoint = 30;
			}

			SaveGameData(true, 1, 9);
		}
	}

	void SaveDataInitCommon() {
		// dataSys[0] = 1 is what IsInitPlaySystem checks. The 0.7 volumes are stored as integer
		// percentages through the volume setters, and SysPadSize 1, SysDirTime 3 and SysTalkTime 1
		// are indices into the Setting arrays.
		dataSys[0] = 1;
		SysBgmMute = false;
		SysBgmVol = 0.7f;
		SysSeMute = false;
		SysSeVol = 0.7f;
		HeroPoint = 0;
		SysPadFixed = false;
		SysPadAlpha = 0.5f;
		SysMapAlpha = 1.0f;
		SysPadSize = 1;
		SysFpsLow = false;
		SysDirTime = 3;
		SysTalkTime = 1;
		SysFCM = true;
		SysAdsDel = false;
		SysGameClear = false;
	}

	public void SaveDataInitOriginal(bool _isNewGamePlus = false) {
		// With _isNewGamePlus true, play time, gold, hero points, the name, and each character's
		// level and experience are kept, and everything else below is reset. NewGamePlus itself is
		// set to false in both cases.
		if (!_isNewGamePlus)
		{
			dataUser[0] = 1;
			dataUser[1] = 0;	// プレイ時間
			UserGold = 0;
			HeroPoint = 0;
		}
		// -1 in slot 3 makes GetPartyHP treat the party as fully healed. -1 in slots 4 to 7 clears
		// the selected item and the saved map and position.
		dataUser[3] = -1;	// 全体HP参照に戻す
		dataUser[4] = -1;	// 選択アイテムを戻す
		dataUser[5] = -1;
		dataUser[6] = -1;
		dataUser[7] = -1;
		UserWeather = eWeather.Noon;
		UserChapter = 1;
		UserChapterSmall = -1;
		NewGamePlus = false;
		// 2周目以降の使用不可フラグ字系リセット
		int i;
		// Clears the twenty event-flag ints held by GEvent. This is the same array that
		// DataReadWrite saves as block 1.
		UserLibrary.GEvent __GEvent = SingletonMonoBehaviour<UserLibrary.GEvent>.Instance;
		for (i=0; i<20; i++)
		{
			__GEvent.ef[i] = 0;
		}
		// Party
		dataParty[0] = 0;
		// The party restarts with character 0 alone in the first slot.
		dataParty[1] = (short)-1;
		dataParty[2] = (short)-1;
		dataParty[3] = (short)-1;
		// Equipment slots and both grant flags are reset even for a new game plus. GetEquipATID
		// and GetEquipDFID will then assign the default gear again and add it to the emptied
		// inventory.
		for (i=0; i<(int)BT_COUNT_NOW_AC; ++i)
		{
			if (!_isNewGamePlus)
			{
				dataChara[i][0] = -1;
				dataChara[i][1] = 0;
			}
			dataChara[i][2] = -1;
			dataChara[i][3] = -1;
			dataChara[i][4] = 0;
			dataChara[i][5] = 0;
		}
		// Item
		for (i=0; i<255; i++)
		{
			// Every item count starts at zero, including equipment. Default gear is re-added by
			// the lazy grant in GetEquipATID and GetEquipDFID.
			dataItem[i] = 0; // If you want to leave the item which is not count limited, you should change value to 1.
		}
		// Name
		if (!_isNewGamePlus)
		{
			for (i=0; i<1; i++)
			{
				dataName[i] = String.Empty;
			}
		}

		// Treasure
		for (i=0; i<20; i++)
		{
			dataTreasure[i] = 0;
		}
		// FieldItem
		for (i=0; i<20; i++)
		{
			dataFieldItem[i] = 0;
		}
		// Gate
		for (i=0; i<20; i++)
		{
			dataGate[i] = 0;
		}
	}

	public void SaveDataCommonInitSetting() {
		// Clears the marker that IsInitPlaySystem checks.
		dataSys[0] = 0;
	}

	public void SaveDataOriginalInitSetting() {
		// Clears the marker that IsInitPlayUser checks.
		dataUser[0] = 0;
	}

	protected override bool AllSaveLoad(bool _isSave, int _fileNumber, int _dataKind) {
		// DataKindの引数の数値分だけ、DataReadWriteが実行される
		if (_fileNumber == 0) {
			if (_dataKind == 2) {
				SaveGameData(_isSave, _fileNumber, 0);
				SaveGameData(_isSave, _fileNumber, 1);
				return true;
			}
		} else {
			if (_dataKind == 11) {
				SaveGameData(_isSave, _fileNumber, 0);
				SaveGameData(_isSave, _fileNumber, 1);
				SaveGameData(_isSave, _fileNumber, 2);
				SaveGameData(_isSave, _fileNumber, 3);
				SaveGameData(_isSave, _fileNumber, 4);
				SaveGameData(_isSave, _fileNumber, 5);
				SaveGameData(_isSave, _fileNumber, 6);
				SaveGameData(_isSave, _fileNumber, 7);
				SaveGameData(_isSave, _fileNumber, 8);
				SaveGameData(_isSave, _fileNumber, 9);
				SaveGameData(_isSave, _fileNumber, 10);
				return true;
			}
		}

		return false;
	}

    protected override int GetSaveDataSize(int _fileNumber, int _dataKind)
    {
        // Front
        if (_fileNumber == 0)
        {
            switch (_dataKind)
            {
                // System
            case 0: return 4*15;
                // Locale
            case 1: return 4;
            }
        }
        else
        {
            switch (_dataKind)
            {
                // User
            case 0: return 4 * 11;
                // Event Flag
            case 1: return 4 * 20;
                // Party
            case 2: return 2*4;
                // Chara
            case 3: return 4*((int)BT_COUNT_NOW_AC*6);
                // Item
            case 4: return 2*255;
                // Name
            case 5: return 100;
                // Treasure
            case 6: return 4*20;
                // FieldItem
            case 7: return 4*20;
                // Gate
            case 8: return 4*20;
                // HRP
            case 9: return 4*1;
                // NewGamePlus
            case 10: return 4*1;
            }
        }

        return -1;
    }

	protected override void DataReadWrite(bool _isSave, int _fileNumber, int _dataKind, byte[] _buffer)
	{
		// _pos matters only for block 3, where several rows share one buffer. Every other block is
		// a single array starting at offset 0.
		int _pos = 0;

		if (_fileNumber == 0)
		{
			switch (_dataKind)
			{
			// System block: all fifteen dataSys ints, 60 bytes, matching GetSaveDataSize.
			case 0: SaveDataWriteReadInt(_isSave, dataSys, 15, _buffer); break;	// System.
			case 1: SaveDataWriteReadInt(_isSave, dataLocale, 1, _buffer); break;						// Locale.
			}
		}
		else
		{
			switch (_dataKind)
			{
			// BT_COUNT_USE_SK is 11 here, the length of dataUser and of the 44-byte user block.
			case 0: SaveDataWriteReadInt(_isSave, dataUser, (int)BT_COUNT_USE_SK, _buffer); break;		// User.
			case 1: SaveDataWriteReadInt(_isSave, SingletonMonoBehaviour<UserLibrary.GEvent>.Instance.ef, (int)(int)20, _buffer); break;	// Event Flag.
			case 2: SaveDataWriteReadShort(_isSave, dataParty, 4, _buffer); break;						// Party.
			case 3:
				// Each call returns the offset where the next row starts, and that offset is
				// passed to the next call. The ten six-int rows are therefore packed back to back
				// in one buffer.
				for (int i=0; i<(int)BT_COUNT_NOW_AC; ++i)
				{
					_pos = SaveDataWriteReadInt(_isSave, dataChara[i], 6, _buffer, _pos);
				}
				break;																					// Chara Level and Chara EXP and WeaponID of AT and DF.
			case 4: SaveDataWriteReadShort(_isSave, dataItem, (int)(int)255, _buffer); break;			// Item.
			case 5: SaveDataWriteReadString(_isSave, dataName, (int)1, _buffer); break;					// Name.
			case 6: SaveDataWriteReadInt(_isSave, dataTreasure, (int)20, _buffer); break;				// Treasure.
			case 7: SaveDataWriteReadInt(_isSave, dataFieldItem, (int)20, _buffer); break;				// FieldItem.
			case 8: SaveDataWriteReadInt(_isSave, dataGate, (int)20, _buffer); break;					// Gate.
			case 9: SaveDataWriteReadInt(_isSave, dataHRP, 1, _buffer); break;							// HRP
			case 10: SaveDataWriteReadInt(_isSave, dataGameClear, 1, _buffer); break;					// NewGamePlus
			}
		}
	}

	public bool IsInitPlaySystem() {
		// True only after SaveDataInitCommon and before SaveDataCommonInitSetting clears the
		// marker.
		return(dataSys[0] == 1);
	}
	public bool IsInitPlayUser() {
		return(dataUser[0] == 1);
	}

	public bool SysBgmMute {
		get {
			// Slot 2 (BT_SK_USE). When mute is on, SysBgmVol reads as 0 regardless of the stored
			// volume.
			return (dataSys[(int)BT_SK_USE] == 1);
		}
		set {
			dataSys[(int)BT_SK_USE] = value ? 1 : 0;
		}
	}
	public float SysBgmVol {
		get {
			// The volume is stored as an integer percent: setting 0.5 stores 50, which reads back
			// as 0.5. A muted channel always reads 0, while the stored percent is kept for
			// unmuting.
			if (SysBgmMute) {
				return 0.0f;
			}
			else {
				return dataSys[(int)BT_SK_CO] / 100.0f;
			}
		}
		set {
			dataSys[(int)BT_SK_CO] = (int)(value * 100.0f);
		}
	}
	public void UpdateSysBgm() {
		
		// Pushes the effective volume (0 when muted) to the AudioManager and applies it. Nothing
		// happens if no AudioManager instance exists.
		AudioManager _audio_manager = SingletonMonoBehaviour<AudioManager>.Instance;
		if (_audio_manager == null)
        {
			return;
        }
		
		_audio_manager.BgmVolume = SysBgmVol;
		_audio_manager.UpdateBgmVolume();
	}
	public bool SysSeMute {
		get {
			// Slot 4 (BT_COUNT_AV). It works like SysBgmMute for sound effects.
			return (dataSys[(int)BT_COUNT_AV] == 1);
		}
		set {
			dataSys[(int)BT_COUNT_AV] = value ? 1 : 0;
		}
	}
	public float SysSeVol {
		get {
			if (SysSeMute) {
				return 0.0f;
			}
			else {
				// Slot 3 is the sound-effect volume percent. It follows the same scaling as
				// SysBgmVol.
				return dataSys[3] / 100.0f;
			}
		}
		set {
			dataSys[3] = (int)(value * 100.0f);
		}
	}
	public void UpdateSysSe() {

        // Sound-effect counterpart of UpdateSysBgm, with the same null check.
        AudioManager _audio_manager = SingletonMonoBehaviour<AudioManager>.Instance;
        if (_audio_manager == null)
        {
            return;
        }

        _audio_manager.SeVolume = SysSeVol;
        _audio_manager.UpdateSeVolume();
	}

	public bool SysPadFixed {
		get {
			// Slot 5. Only the value 1 counts as fixed.
			if (dataSys[5] == 1) {
				return true;
			}
			return false;
		}
		set {
			if (value) {
				dataSys[5] = 1;
			}
			else {
				dataSys[5] = 0;
			}
		}
	}
	public float SysPadAlpha {
		get {
			// Slot 6, stored as a percent. For example, 0.5 is stored as 50.
			return dataSys[6] / 100.0f;
		}
		set {
			dataSys[6] = (int)(value * 100.0f);
		}
	}
	public float SysMapAlpha {
		get {
			// Slot 7, stored as a percent.
			return dataSys[7] / 100.0f;
		}
		set {
			dataSys[7] = (int)(value * 100.0f);
		}
	}
    public int SysPadSize
    {
        // Index into the three Pad*Setting arrays. It must stay in the range 0 to 3, or the Get
        // methods throw.
        get { return dataSys[8]; }
        set { dataSys[8] = value; }
    }

	[HeaderAttribute("----- Deep Setting -----")]
	[SerializeField]
	public float[] PadSizeSetting = new float[(int)4] {
		15.0f, 20.0f, 25.0f, 40.0f
	};

	[SerializeField]
	public float[] PadPositionXSetting = new float[(int)4] {
		15.0f, 15.0f, 15.0f, 23.0f
	};

	[SerializeField]
	public float[] PadPositionYSetting = new float[(int)4] {
		15.0f, 15.0f, 15.0f, 22.0f
	};

    public float GetSysPadSize()
    {
		// Looks up the current pad size in the serialized table.
		return PadSizeSetting[SysPadSize];
    }
	public float GetSysPadSizePositionX()
	{
		return PadPositionXSetting[SysPadSize];
	}
	public float GetSysPadSizePositionY()
	{
		return PadPositionYSetting[SysPadSize];
	}

	public bool SysFpsLow {
		get {
			// Slot 9. Only 1 counts as on.
			return (dataSys[9] == 1);
		}
		set {
			dataSys[9] = value ? 1 : 0;
		}
	}
	public void UpdateFpsLow() {
		// Halves the frame rate in one of two ways, depending on FPSManager's sync mode. Nothing
		// happens if the manager is missing.
		FPSManager _fps_manager = SingletonMonoBehaviour<FPSManager>.Instance;
		if (_fps_manager == null)
        {
			return;
        }

		FPSManager.eSyncType _sync_type = _fps_manager.FrameRateSyncType;
		if (_sync_type == FPSManager.eSyncType.EXEC)
		{
			// The full target is read first and written back after ChangeTargetFrameRate.
			// TargetFrameRate therefore keeps the full rate whatever the change call does, and the
			// next toggle halves from the full value again. For example, a target of 60 with low
			// FPS on requests 30 and keeps 60 stored.
			int target_Frame = _fps_manager.TargetFrameRate;
			_fps_manager.ChangeTargetFrameRate(SysFpsLow ? target_Frame / 2 : target_Frame);
			_fps_manager.TargetFrameRate = target_Frame;
		}
		else
		{
			// In the other sync modes, low FPS selects SYNC2_EXEC and normal selects SYNC1_EXEC.
			// The sync count is refreshed only when the mode actually changes.
			FPSManager.eSyncType _target_sync_type = SysFpsLow ? FPSManager.eSyncType.SYNC2_EXEC : FPSManager.eSyncType.SYNC1_EXEC;
			if (_sync_type == _target_sync_type)
			{
				return;
			}

			_fps_manager.FrameRateSyncType = _target_sync_type;
			_fps_manager.UpdateFrameRateSyncCount();
		}
	}

	public int SysDirTime {
		get {
			// Slot 10 is an index into ChangeDirSetting and must be 0 to 3.
			return dataSys[(int)BT_COUNT_NOW_AC];
		}
		set {
			dataSys[(int)BT_COUNT_NOW_AC] = value;
		}
	}
	/// <summary>
	/// The default SysDirTime of 3 selects the -1 entry.
	/// </summary>
	[SerializeField]
	public float[] ChangeDirSetting = new float[(int)4] {
		0, 0.2f, 0.6f, -1
	};
	public float GetSysDirTime() {
		return ChangeDirSetting[SysDirTime];
	}

	public int SysTalkTime {
		get {
			// Slot 11 is an index into BattleTalkSetting and must be 0 to 3.
			return dataSys[(int)BT_COUNT_USE_SK];
		}
		set {
			dataSys[(int)BT_COUNT_USE_SK] = value;
		}
	}
	/// <summary>
	/// The default SysTalkTime of 1 selects 1.0.
	/// </summary>
	[SerializeField]
	public float[] BattleTalkSetting = new float[(int)4] {
		0.5f, 1.0f, 2.0f, -1
	};
	public float GetSysTalkTime() {
		return BattleTalkSetting[SysTalkTime];
	}

	public bool SysFCM {
		get {
			// Slot 12. While it is off, CreateLocalNotification schedules nothing.
			return ((dataSys[(int)12] == 1) ? true : false);
		}
		set {
			dataSys[(int)12] = value ? 1 : 0;
		}
	}
	public void UpdateSysFCM() {
	}

	public bool SysAdsDel {
		get {
			// Slot 13. IsPremium returns this same flag.
			return ((dataSys[(int)BT_COUNT_USE_IT] == 1) ? true : false);
		}
		set {
			dataSys[(int)BT_COUNT_USE_IT] = value ? 1 : 0;
		}
	}

	public bool SysGameClear {
		get {
			// Slot 14. While it is set, CreateLocalNotification schedules nothing.
			return ((dataSys[(int)BT_COUNT_MAX_LENGTH] == 1) ? true : false);
		}
		set {
			dataSys[(int)BT_COUNT_MAX_LENGTH] = value ? 1 : 0;
		}
	}

	public int UserPlayTime {
        get
        {
            return dataUser[1];
        }
        set
        {
            // The stored value is clamped to the range 0 to 359999, so play time stops growing at
            // that value.
            dataUser[1] = Mathf.Clamp(value, 0, 359999);
        }
	}
	public void UpdatePlayTime()
	{
		// Moves whole seconds from FPSManager.Duration into play time once at least one second has
		// built up. The whole float is subtracted, not just the whole part. For example, a
		// Duration of 2.7 becomes 0, adds 2 seconds and records 2 in PlayTimePrevAdd.
		float _duration = SingletonMonoBehaviour<FPSManager>.Instance.Duration;
		if (_duration < 1)
		{
			return;
		}
		SingletonMonoBehaviour<FPSManager>.Instance.Duration -= _duration;

		PlayTimePrevAdd = (int)_duration;
		UserPlayTime += PlayTimePrevAdd;
	}

	public int UserGold {
        get
        {
            return dataUser[2];
        }
        set
        {
            // Gold is clamped to the range 0 to 999999, so spending more than is held leaves 0
            // instead of a negative value.
            dataUser[2] = Mathf.Clamp(value, 0, 999999);
        }
	}

	public int UserSelectItem {
        get
        {
            // Last item chosen in the item menu. IsCheckGameData kind 24 compares against it.
            return dataUser[4];
        }
        set
        {
            dataUser[4] = value;
        }
	}

	public int UserMapID {
        get
        {
            return dataUser[5];
        }
        set
        {
            // Map ID where the main player stands. SaveDataInitOriginal sets it to -1.
            dataUser[5] = value;
        }
	}
	public int UseMapX {
		get
		{
			return dataUser[6];
		}
		set
		{
			dataUser[6] = value;
		}
	}
	public int UseMapY {
		get
		{
			return dataUser[7];
		}
		set
		{
			dataUser[7] = value;
		}
	}
	public void SetUserMapPosition(Vector3 _pos)
	{
		// World position is converted to stored integers by dividing by 0.24 and flipping Y,
		// truncating toward zero. For example, (2.4, -1.2) is stored as (10, 5).
		int x = (int)(_pos.x / 0.24f);
		int y =	(int)((_pos.y * -1.0f) / 0.24f);

		UseMapX = x;
		UseMapY = y;
	}

	public eWeather UserWeather {
        get
        {
            // Stored as the enum's integer value in user slot 8.
            return (eWeather)dataUser[8];
        }
        set
        {
            dataUser[8] = (int)value;
		}
	}

	public int UserChapter {
        get
        {
            // Chapter progress value in user slot 9. SaveDataInitOriginal resets it to 1.
            return dataUser[9];
        }
        set
        {
            dataUser[9] = value;
        }
	}

	public int UserChapterSmall
    {
        get
        {
            // Row in the chapter-small tables, or -1 when none is set. CreateLocalNotification
            // stays silent while it is -1.
            return dataUser[(int)BT_COUNT_NOW_AC];
        }
        set
        {
            dataUser[(int)BT_COUNT_NOW_AC] = value;
        }
	}

	public int HeroPoint {
        get
        {
            return dataHRP[0];
        }
        set
        {
			// Clamped to the range 0 to 999. Every assignment also refreshes the field scene's
			// count text when that scene exists, so large batches of changes each trigger a UI
			// update.
			dataHRP[0] = Mathf.Clamp(value, 0, 999);
			FieldScene _scene = SingletonMonoBehaviour<SceneManager>.Instance.GetScene<FieldScene>(UserScene.eSceneKind.Field);
			if (_scene != null)
			{
				_scene.SetStartCountText();
			}
        }
	}

    public bool NewGamePlus {
        get
        {
            // Stored as 0/1 in the save block kind 10.
            return (dataGameClear[0] == 1);
        }
        set
        {
            dataGameClear[0] = value ? 1 : 0;
        }
    }

    public void SetItem(int _id, int _value)
    {
        // Writes the raw stored count clamped to the range 0 to the item's column 6 maximum.
        // Equipped copies are not taken into account here.
        dataItem[_id] = (short)(Mathf.Clamp(_value, 0, itemData[_id, 6]));
    }

    public void AddItem(int _id, int _value)
    {
		// GetItem returns -1 when an equipment item is equipped once more than the stored count.
		// This happens on the first grant in GetEquipATID, where the slot is set before AddItem
		// runs. The extra 1 makes the stored count include that equipped copy. For example, stored
		// 0 with one equipped and AddItem(id, 1) gives 1.
		if (GetItem(_id) == -1)
		{
			_value += 1;
		}

        // The new stored value is built from GetItem, which for types 5 and 6 already subtracts
        // equipped copies. For example, stored 3 with one equipped and AddItem(id, 1) stores 3.
        dataItem[_id] = (short)(Mathf.Clamp(GetItem(_id) + _value, 0, itemData[_id, 6]));
    }

    public int GetItem(int _id, bool _isEquipCount = false)
    {
        // For item types 5 and 6, returns the stored count minus every party slot where the item
        // is equipped as attack or defense gear. Members outside the party are ignored. Passing
        // true returns the raw stored count.
        if (!_isEquipCount)
        {
            switch (itemData[_id, 1])    // 0 : Item, 1 : Memory, 2 : Picture, 3 : Move, 4 : Eye, 5 : AT, 6 : DF
            {
            case 5:
            case 6:
                int _tmp = 0;
                for (int i = 0; i < 4; ++i)
                {
                    int _p = dataParty[i];
                    if (_p < 0)
                    {
                        continue;
                    }
					if (_id == dataChara[_p][2])
					{
						--_tmp;
					}
					if (_id == dataChara[_p][3])
					{
						--_tmp;
					}
                }
                return dataItem[_id] + _tmp;
             }
        }
        return dataItem[_id];
    }

    public int GetItemArrayLength()
    {
        // Number of item rows, taken from the first dimension that LoadItemData allocated.
        return(itemData.GetLength(0));
    }

    public void ItemReplace(int _old, int _new)
    {
        // Replaces one item with another. Unequipped items simply move their free count to the new
        // ID. Equipped ones are swapped only when the new item is also equipment; otherwise
        // nothing changes.
        int _equipCount = GetItemEquipCount(_old);
        if (_equipCount == 0)
        {
            AddItem(_new, GetItem(_old));
            SetItem(_old, 0);
            return;
        }
        else
        {
            if (!IsCheckItemWeapon(_new))
            {
                return;
            }
        }

        // The raw count, including equipped copies, moves to the new ID before the equipment slots
        // are repointed. GetItem(_new) therefore does not yet see those slots during this AddItem.
        AddItem(_new, dataItem[_old]);
        SetItem(_old, 0);

        for (int i = 0; i < 4; ++i)
        {
            int _p = dataParty[i];
            if (_p < 0)
            {
                continue;
            }

            if (_old == dataChara[_p][2])
            {
                dataChara[_p][2] = _new;
            }
            if (_old == dataChara[_p][3])
            {
                dataChara[_p][3] = _new;
            }
        }
    }

    bool IsCheckItemWeapon(int _id)
    {
        // Types 5 and 6 are the only equipment kinds.
        switch (itemData[_id, 1])    // 0 : Item, 1 : Memory, 2 : Picture, 3 : Move, 4 : Eye, 5 : AT, 6 : DF
        {
        case 5:
        case 6:
            return true;
        default:
            break;
        }
        return false;
    }

    int GetItemEquipCount(int _id)
    {
        // Counts how many attack and defense slots of current party members hold this item. It
        // returns 0 for non-equipment types without scanning.
        switch (itemData[_id, 1])    // 0 : Item, 1 : Memory, 2 : Picture, 3 : Move, 4 : Eye, 5 : AT, 6 : DF
        {
        case 5:
        case 6:
            break;
        default:
            return 0;
        }

        int _equip = 0;

        for (int i = 0; i < 4; ++i)
        {
            int _p = dataParty[i];
            if (_p < 0)
            {
                continue;
            }

            if (_id == dataChara[_p][2])
            {
                ++_equip;
            }
            if (_id == dataChara[_p][3])
            {
                ++_equip;
            }
        }

        return _equip;
    }

    public bool GetTreasure(int _index)
    {
        // Each of the twenty ints stores 32 flags: the upper bits of the index pick the int and
        // the low five bits pick the bit. For example, index 37 is bit 5 of dataTreasure[1]. Valid
        // indices are 0 to 639.
        if ((dataTreasure[_index >> 5] & (1 << (_index & 0x01F))) != 0)
        {
            return true;
        }
        return false;
    }

    public void SetTreasureOn(int _index)
    {
        // Sets one flag using the same word and bit split as GetTreasure.
        dataTreasure[_index >> 5] |= (1 << (_index & 0x01F));
    }

    public void SetTreasureOff(int _index)
    {
        // Clears one flag by AND-ing with the complement of its bit. The mask is built in long and
        // cast back to int.
        dataTreasure[_index >> 5] &= (int)((long)0x0FFFFFFFF ^ (long)(1 << (_index & 0x01F)));
    }

    public bool GetFieldItem(int _index)
    {
        // Same bit layout as GetTreasure, applied to dataFieldItem.
        if ((dataFieldItem[_index >> 5] & (1 << (_index & 0x01F))) != 0)
        {
            return true;
        }
        return false;
    }

    public void SetFieldItemOn(int _index)
    {
        // Sets one field-item flag.
        dataFieldItem[_index >> 5] |= (1 << (_index & 0x01F));
    }

    public void SetFieldItemOff(int _index)
    {
        // Clears one field-item flag using the same long mask as SetTreasureOff.
        dataFieldItem[_index >> 5] &= (int)((long)0x0FFFFFFFF ^ (long)(1 << (_index & 0x01F)));
    }

    public bool GetGate(int _index)
    {
        // Same bit layout as GetTreasure, applied to dataGate.
        if ((dataGate[_index >> 5] & (1 << (_index & 0x01F))) != 0)
        {
            return true;
        }
        return false;
    }

    public void SetGateOn(int _index)
    {
        // Sets one gate flag.
        dataGate[_index >> 5] |= (1 << (_index & 0x01F));
    }

    public void SetGateOff(int _index)
    {
        // Clears one gate flag.
        dataGate[_index >> 5] &= (int)((long)0x0FFFFFFFF ^ (long)(1 << (_index & 0x01F)));
    }

	// AutoSave
	SaveIconController SaveIconCtrl {
		get {
			// The lookup runs again on each access while UIManager returns null, and the result is
			// cached once it is found.
			if (saveIconCtrl == null)
			{
				saveIconCtrl = SingletonMonoBehaviour<UIManager>.Instance.GetUI<SaveIconController>(UserUI.eUIKind.Canvas_SaveIcon);
			}
			return saveIconCtrl;
		}
	}

	[NonSerialized]
	public bool IsAutoSave = true;
	/// <summary>
	/// Nine per-timing switches, indexed by the numbers listed below. ProcAutoSave checks the one
	/// named by its _tim argument, and AutoSaveInit turns all of them on.
	/// </summary>
	[NonSerialized]
	public bool[] IsAutoSaveTiming = new bool[9];
	// BigMapIn : 0
	// BigMapOut : 1
	// SmallMapIn : 2
	// SmallMapOut : 3
	// WarpIn : 4
	// WarpOut : 5
	// MightMap : 6
	// CameraMove : 7
	// Other : 8

	void AutoSaveInit()
	{
		// All nine timings are enabled and both in-progress markers cleared. IsEventAutoSaveSkip
		// is left untouched.
		IsAutoSaveTiming[0] = true;
		IsAutoSaveTiming[1] = true;
		IsAutoSaveTiming[2] = true;
		IsAutoSaveTiming[3] = true;
		IsAutoSaveTiming[4] = true;
		IsAutoSaveTiming[5] = true;
		IsAutoSaveTiming[6] = true;
		IsAutoSaveTiming[7] = true;
		IsAutoSaveTiming[8] = true;

		IsAutoSaveProc = false;

		IsAutoSaveNowEventSkip = false;
	}

	public void ProcAutoSave(int _tim, int _file = 1, int _kind = 11, bool _isIconShow = true)
	{
		// Checks run in this order: the global switch, the per-timing switch (skipped when _tim is
		// -1), an in-progress save, the event skip, and then the now-event skip, which lets only
		// timing 4 through.
		if (!IsAutoSave)
		{
			return;
		}

		if (_tim != -1)
		{
			if (!IsAutoSaveTiming[_tim])
			{
				return;
			}
		}
		if (IsAutoSaveProc)
		{
			return;
		}

		if (IsEventAutoSaveSkip)
		{
			return;
		}

		if (IsAutoSaveNowEventSkip)
		{
			if (_tim != 4)
			{
				return;
			}
		}

		// For file 1 with kind 0 (the user block) or 11, the player's current field position is
		// recorded first, so the block being written includes it.
		if (_file == 1)
		{
			switch (_kind)
			{
			case 0:
			case 11:
				MainPlayerPositionSave();
				break;
			}
		}

        // Marked busy before the coroutine starts. The completion callback clears the flag, and
        // until then further requests return early.
        IsAutoSaveProc = true;

		StartCoroutine(AsyncSaveGameData(true, _file, _kind, () =>
		{
			IsAutoSaveProc = false;
		}));

		// The icon animation starts right away, not when the save finishes.
		if (_isIconShow)
		{
			SaveIconCtrl.AnimationSet();
		}
	}

	public void ProcAutoSaveSystem()
	{
		// Saves only the system block (file 0, kind 0). It respects the same global, in-progress
		// and event-skip guards as ProcAutoSave but has no per-timing check.
		if (!IsAutoSave)
        {
			return;
        }

		if (IsAutoSaveProc)
		{
			return;
		}

		if (IsEventAutoSaveSkip)
		{
			return;
		}

        IsAutoSaveProc = true;

		StartCoroutine(AsyncSaveGameData(true, 0, 0, () =>
		{
			IsAutoSaveProc = false;
		}));
	}

	public void MainPlayerPositionSave()
	{
		// Stores the main player's local position through SetUserMapPosition. It does nothing when
		// no field scene is loaded, so the saved position stays unchanged.
		FieldScene _scene = SingletonMonoBehaviour<SceneManager>.Instance.GetScene<FieldScene>(UserScene.eSceneKind.Field);
		if (_scene == null)
		{
			return;
		}

		SetUserMapPosition(_scene.MainPlayer.localPosition);
	}

	public void AutoSaveEventSkipOn()
	{
		// Blocks both autosave entry points until IsEventAutoSaveSkip is set false again.
		IsEventAutoSaveSkip = true;
	}

	public class TalkCharaImageClass
	{
		/// <summary>
		/// Pairs an animation name with an index. LoadTalkCharaImageData stores one per key read
		/// from the stream.
		/// </summary>
		public string CharaAnimName = string.Empty;
		public int CharaAnimIndex = -1;

		public TalkCharaImageClass(string _name, int _index)
		{
			CharaAnimName = _name;
			CharaAnimIndex = _index;
		}
	}

    //***********************************************/

    public void LoadSkillData()
    {
        // Each loader reads a 2-byte row count, allocates the tables, and then reads records until
        // an ID of -1. Records are stored at their own ID, so every ID must be below the count.
        // The (short) cast keeps the low 16 bits as a signed value, which is how the -1 terminator
        // and negative fields are read.
        UserLibrary.GEvent __GEvent = SingletonMonoBehaviour<UserLibrary.GEvent>.Instance;
        int _maxScriptLength = (short)__GEvent.ReadEvent(2);
        skillData = null;
        // Any previous table is replaced whole. Rows whose IDs never appear in the stream stay at
        // zero or null.
        skillData = new int[_maxScriptLength, (int)BT_COUNT_USE_SK];
        skillStr = null;
        skillStr = new string[_maxScriptLength, (int)4];
        isSkill = null;
        isSkill = new bool[_maxScriptLength, (int)3];
        while (true)
        {
            int _dataID = (short)__GEvent.ReadEvent(2);
            if (_dataID == -1)
            {
                break;
            }

            // Fields are read in a fixed stream order that differs from the column order, for
            // example strings 2 and 3 before string 1. Reordering these reads would shift every
            // following field.
            skillData[_dataID, 0] = _dataID;
            skillStr[_dataID, 0] = __GEvent.ReadEventString();
            skillData[_dataID, 1] = (short)__GEvent.ReadEvent(2);
            skillData[_dataID, 2] = (short)__GEvent.ReadEvent(2);
            skillData[_dataID, 3] = (short)__GEvent.ReadEvent(2);
            skillData[_dataID, 4] = (short)__GEvent.ReadEvent(2);
            skillData[_dataID, 5] = (short)__GEvent.ReadEvent(2);
            isSkill[_dataID, 0] = __GEvent.GetReadEventBool();
            skillData[_dataID, 6] = (short)__GEvent.ReadEvent(2);
            skillData[_dataID, 7] = (short)__GEvent.ReadEvent(2);
            skillStr[_dataID, 2] = __GEvent.ReadEventString();
            skillStr[_dataID, 3] = __GEvent.ReadEventString();
            skillStr[_dataID, 1] = __GEvent.ReadEventString();
            skillData[_dataID, 8] = (short)__GEvent.ReadEvent(2);
            skillData[_dataID, 9] = (short)__GEvent.ReadEvent(2);
            skillData[_dataID, 10] = (short)__GEvent.ReadEvent(2);
            isSkill[_dataID, 1] = __GEvent.GetReadEventBool();
            isSkill[_dataID, 2] = __GEvent.GetReadEventBool();
        }
    }

    public void LoadSkillEfData()
    {
        UserLibrary.GEvent __GEvent = SingletonMonoBehaviour<UserLibrary.GEvent>.Instance;
        // Column 4 (power) is read as a 4-byte value, while all the others are 2 bytes.
        int _maxScriptLength = (short)__GEvent.ReadEvent(2);
        skillEfData = null;
        skillEfData = new int[_maxScriptLength, (int)16];

        while (true)
        {
            int _dataID = (short)__GEvent.ReadEvent(2);
            if (_dataID == -1)
            {
                break;
            }

            skillEfData[_dataID, 0] = _dataID;
            skillEfData[_dataID, 1] = (short)__GEvent.ReadEvent(2);
            skillEfData[_dataID, 2] = (short)__GEvent.ReadEvent(2);
            skillEfData[_dataID, 3] = (short)__GEvent.ReadEvent(2);
            skillEfData[_dataID, 4] = __GEvent.ReadEvent(4);
            skillEfData[_dataID, 5] = (short)__GEvent.ReadEvent(2);
            skillEfData[_dataID, 6] = (short)__GEvent.ReadEvent(2);
            skillEfData[_dataID, 7] = (short)__GEvent.ReadEvent(2);
            skillEfData[_dataID, 8] = (short)__GEvent.ReadEvent(2);
            skillEfData[_dataID, 9] = (short)__GEvent.ReadEvent(2);
            skillEfData[_dataID, 10] = (short)__GEvent.ReadEvent(2);
            skillEfData[_dataID, 11] = (short)__GEvent.ReadEvent(2);
            skillEfData[_dataID, 12] = (short)__GEvent.ReadEvent(2);
            skillEfData[_dataID, 13] = (short)__GEvent.ReadEvent(2);
            skillEfData[_dataID, 14] = (short)__GEvent.ReadEvent(2);
            skillEfData[_dataID, 15] = (short)__GEvent.ReadEvent(2);
        }
    }

    public void LoadSkillFlagData()
    {
        UserLibrary.GEvent __GEvent = SingletonMonoBehaviour<UserLibrary.GEvent>.Instance;
        // Same count, then records, then -1 layout as LoadSkillData.
        int _maxScriptLength = (short)__GEvent.ReadEvent(2);
        skillFlagData = null;
        skillFlagData = new int[_maxScriptLength, (int)9];
        skillFlagStr = null;
        skillFlagStr = new string[_maxScriptLength, (int)1];

        while (true)
        {
            int _dataID = (short)__GEvent.ReadEvent(2);
            if (_dataID == -1)
            {
                break;
            }

            skillFlagData[_dataID, 0] = _dataID;
            skillFlagStr[_dataID, 0] = __GEvent.ReadEventString();
            skillFlagData[_dataID, 1] = (short)__GEvent.ReadEvent(2);
            skillFlagData[_dataID, 2] = (short)__GEvent.ReadEvent(2);
            skillFlagData[_dataID, 3] = (short)__GEvent.ReadEvent(2);
            skillFlagData[_dataID, 4] = (short)__GEvent.ReadEvent(2);

            // Both counts are always read to keep the stream aligned. Which one is kept depends on
            // column 4 read just above.
            int _count1 = (short)__GEvent.ReadEvent(2);
            int _count2 = (short)__GEvent.ReadEvent(2);
            if (skillFlagData[_dataID, 4] == 3)
            {
                skillFlagData[_dataID, 5] = _count2;
            }
            else
            {
                skillFlagData[_dataID, 5] = _count1;
            }

            skillFlagData[_dataID, 6] = (short)__GEvent.ReadEvent(2);
            skillFlagData[_dataID, 7] = (short)__GEvent.ReadEvent(2);
            skillFlagData[_dataID, 8] = (short)__GEvent.ReadEvent(2);
        }
    }

    public void LoadItemData()
    {
        UserLibrary.GEvent __GEvent = SingletonMonoBehaviour<UserLibrary.GEvent>.Instance;
        // Column 7 is read before columns 3 to 6, following the stream layout.
        int _maxScriptLength = (short)__GEvent.ReadEvent(2);
        itemData = null;
        itemData = new int[_maxScriptLength, (int)BT_COUNT_USE_SK];
        itemStr = null;
        itemStr = new string[_maxScriptLength, (int)4];
        isItem = null;
        isItem = new bool[_maxScriptLength, (int)4];

        while (true)
        {
            int _dataID = (short)__GEvent.ReadEvent(2);
            if (_dataID == -1)
            {
                break;
            }

            itemData[_dataID, 0] = _dataID;
            itemStr[_dataID, 0] = __GEvent.ReadEventString();
            itemData[_dataID, 1] = (short)__GEvent.ReadEvent(2);
            itemData[_dataID, 2] = (short)__GEvent.ReadEvent(2);
            itemStr[_dataID, 1] = __GEvent.ReadEventString();
            itemData[_dataID, 7] = (short)__GEvent.ReadEvent(2);
            itemData[_dataID, 8] = (short)__GEvent.ReadEvent(2);
            itemStr[_dataID, 2] = __GEvent.ReadEventString();
            itemData[_dataID, 3] = (short)__GEvent.ReadEvent(2);
            itemData[_dataID, 4] = (short)__GEvent.ReadEvent(2);
            isItem[_dataID, 0] = __GEvent.GetReadEventBool();
            itemData[_dataID, 5] = (short)__GEvent.ReadEvent(2);
            itemData[_dataID, 6] = (short)__GEvent.ReadEvent(2);
            itemStr[_dataID, 3] = __GEvent.ReadEventString();
            itemData[_dataID, 9] = (short)__GEvent.ReadEvent(2);
            itemData[_dataID, 10] = (short)__GEvent.ReadEvent(2);
            isItem[_dataID, 1] = __GEvent.GetReadEventBool();
            isItem[_dataID, 2] = __GEvent.GetReadEventBool();
            isItem[_dataID, 3] = __GEvent.GetReadEventBool();
        }
    }

    public void LoadWeaponData()
    {
        // Reads weapon rows. Each row ends with one boolean per character row, so LoadCharaData
        // must have run first: charData's length sets how many booleans are read, and a missing
        // charData throws.
        UserLibrary.GEvent __GEvent = SingletonMonoBehaviour<UserLibrary.GEvent>.Instance;
        int i;
        int _maxScriptLength = (short)__GEvent.ReadEvent(2);
        weaponData = null;
        weaponData = new int[_maxScriptLength, (int)8];
        int _dataID;
        int _charMax = charData.GetLength(0);
        while (true)
        {
            _dataID = (short)__GEvent.ReadEvent(2);
            if (_dataID == -1)
            {
                break;
            }

            weaponData[_dataID, 0] = _dataID;
            weaponData[_dataID, 1] = (short)__GEvent.ReadEvent(2);
            weaponData[_dataID, 2] = (short)__GEvent.ReadEvent(2);
            weaponData[_dataID, 3] = (short)__GEvent.ReadEvent(2);
            weaponData[_dataID, 4] = (short)__GEvent.ReadEvent(2);
            weaponData[_dataID, 5] = (short)__GEvent.ReadEvent(2);
            weaponData[_dataID, 6] = (short)__GEvent.ReadEvent(2);
            weaponData[_dataID, 7] = 0;
            // Sets bit i of column 7 for each true flag. For example, flags true, false, true give
            // 5.
            for (i = 0; i < _charMax; ++i)
            {
                if (__GEvent.GetReadEventBool())
                {
                    weaponData[_dataID, 7] |= (1 << i);
                }
            }
        }
    }

    public void LoadCharaData()
    {
        // Each character record ends with ten skill slots, each an ID and a learning level.
        UserLibrary.GEvent __GEvent = SingletonMonoBehaviour<UserLibrary.GEvent>.Instance;
        int _maxScriptLength = (short)__GEvent.ReadEvent(2);
        charData = null;
        charData = new int[_maxScriptLength, (int)7];
        charSkill = null;
        charSkill = new int[_maxScriptLength, (int)BT_COUNT_NOW_AC, 2];
        charStr = null;
        charStr = new string[_maxScriptLength, (int)3];

        while (true)
        {
            int _dataID = (short)__GEvent.ReadEvent(2);
            if (_dataID == -1)
            {
                break;
            }

            charData[_dataID, 0] = _dataID;
            charStr[_dataID, 0] = __GEvent.ReadEventString();
            charData[_dataID, 1] = (short)__GEvent.ReadEvent(2);
            charStr[_dataID, 1] = __GEvent.ReadEventString();
            charData[_dataID, 2] = (short)__GEvent.ReadEvent(2);
            charStr[_dataID, 2] = __GEvent.ReadEventString();
            charData[_dataID, 3] = (short)__GEvent.ReadEvent(2);
            charData[_dataID, 4] = (short)__GEvent.ReadEvent(2);
            charData[_dataID, 5] = (short)__GEvent.ReadEvent(2);
            charData[_dataID, 6] = (short)__GEvent.ReadEvent(2);
            for(int i = 0; i < (int)BT_COUNT_NOW_AC; ++i)
            {
                charSkill[_dataID, i, 0] = (short)__GEvent.ReadEvent(2);
                charSkill[_dataID, i, 1] = (short)__GEvent.ReadEvent(2);
            }
        }
    }

    public void LoadEffectData()
    {
        // Reads the effect table with the same count, records and -1 terminator layout.
        UserLibrary.GEvent __GEvent = SingletonMonoBehaviour<UserLibrary.GEvent>.Instance;
        int _maxScriptLength = (short)__GEvent.ReadEvent(2);
        effData = null;
        effData = new int[_maxScriptLength, (int)7];
        effStr = null;
        effStr = new string[_maxScriptLength, (int)1];

        while (true)
        {
            int _dataID = (short)__GEvent.ReadEvent(2);
            if (_dataID == -1)
            {
                break;
            }

            effData[_dataID, 0] = _dataID;
            effStr[_dataID, 0] = __GEvent.ReadEventString();
            effData[_dataID, 1] = (short)__GEvent.ReadEvent(2);
            effData[_dataID, 2] = (short)__GEvent.ReadEvent(2);
            effData[_dataID, 3] = (short)__GEvent.ReadEvent(2);
            effData[_dataID, 4] = (short)__GEvent.ReadEvent(2);
            effData[_dataID, 5] = (short)__GEvent.ReadEvent(2);
            effData[_dataID, 6] = (short)__GEvent.ReadEvent(2);
        }
    }

    public void LoadEnemyData()
    {
        // Columns 1 (HP) and 30 are read as 4-byte values, and the enemy's second string sits
        // between columns 27 and 28 in the stream.
        UserLibrary.GEvent __GEvent = SingletonMonoBehaviour<UserLibrary.GEvent>.Instance;
        int _maxScriptLength = (short)__GEvent.ReadEvent(2);
        enemyData = null;
        enemyData = new int[_maxScriptLength, (int)33];
        enemyStr = null;
        enemyStr = new string[_maxScriptLength, (int)2];

        while (true)
        {
            int _dataID = (short)__GEvent.ReadEvent(2);
            if (_dataID == -1)
            {
                break;
            }

            enemyData[_dataID, 0] = _dataID;
            enemyStr[_dataID, 0] = __GEvent.ReadEventString();
            enemyData[_dataID, 1] = __GEvent.ReadEvent(4);
            enemyData[_dataID, 2] = (short)__GEvent.ReadEvent(2);
            enemyData[_dataID, 3] = (short)__GEvent.ReadEvent(2);
            enemyData[_dataID, 4] = (short)__GEvent.ReadEvent(2);
            enemyData[_dataID, 5] = (short)__GEvent.ReadEvent(2);
            enemyData[_dataID, 6] = (short)__GEvent.ReadEvent(2);
            enemyData[_dataID, 7] = (short)__GEvent.ReadEvent(2);
            enemyData[_dataID, 8] = (short)__GEvent.ReadEvent(2);
            enemyData[_dataID, 9] = (short)__GEvent.ReadEvent(2);
            enemyData[_dataID, 10] = (short)__GEvent.ReadEvent(2);
            enemyData[_dataID, 11] = (short)__GEvent.ReadEvent(2);
            enemyData[_dataID, 12] = (short)__GEvent.ReadEvent(2);
            enemyData[_dataID, 13] = (short)__GEvent.ReadEvent(2);
            enemyData[_dataID, 14] = (short)__GEvent.ReadEvent(2);
            enemyData[_dataID, 15] = (short)__GEvent.ReadEvent(2);
            enemyData[_dataID, 16] = (short)__GEvent.ReadEvent(2);
            enemyData[_dataID, 17] = (short)__GEvent.ReadEvent(2);
            enemyData[_dataID, 18] = (short)__GEvent.ReadEvent(2);
            enemyData[_dataID, 19] = (short)__GEvent.ReadEvent(2);
            enemyData[_dataID, 20] = (short)__GEvent.ReadEvent(2);
            enemyData[_dataID, 21] = (short)__GEvent.ReadEvent(2);
            enemyData[_dataID, 22] = (short)__GEvent.ReadEvent(2);
            enemyData[_dataID, 23] = (short)__GEvent.ReadEvent(2);
            enemyData[_dataID, 24] = (short)__GEvent.ReadEvent(2);
            enemyData[_dataID, 25] = (short)__GEvent.ReadEvent(2);
            enemyData[_dataID, 26] = (short)__GEvent.ReadEvent(2);
            enemyData[_dataID, 27] = (short)__GEvent.ReadEvent(2);
            enemyStr[_dataID, 1] = __GEvent.ReadEventString();
            enemyData[_dataID, 28] = (short)__GEvent.ReadEvent(2);
            enemyData[_dataID, 29] = (short)__GEvent.ReadEvent(2);
            enemyData[_dataID, 30] = __GEvent.ReadEvent(4);
            enemyData[_dataID, 31] = (short)__GEvent.ReadEvent(2);
            enemyData[_dataID, 32] = (short)__GEvent.ReadEvent(2);
        }
    }

    public void LoadEXPData()
    {
        // Reads 4-byte values in order until -999, storing them from index 0 up. The 2-byte count
        // is used only to size the array, and after the terminator one further 2-byte value is
        // read and stored only in the local.
        UserLibrary.GEvent __GEvent = SingletonMonoBehaviour<UserLibrary.GEvent>.Instance;
        int _maxScriptLength = (short)__GEvent.ReadEvent(2);
        expData = null;
        expData = new int[_maxScriptLength];

        int _dataIndex = 0;
        while (true)
        {
            int _exp = __GEvent.ReadEvent(4);
            if (_exp == -999)
            {
                break;
            }
            expData[_dataIndex] = _exp;
            ++_dataIndex;
        }
        _maxScriptLength = (short)__GEvent.ReadEvent(2);
    }

    public void LoadSkillExTalkData()
    {
        UserLibrary.GEvent __GEvent = SingletonMonoBehaviour<UserLibrary.GEvent>.Instance;
        // Strings are stored at the skill ID given before each one, up to a -1 ID, so IDs must be
        // below the count.
        int _maxScriptLength = (short)__GEvent.ReadEvent(2);
        skillExTalkData = null;
        skillExTalkData = new string[_maxScriptLength];

        int _dataIndex = 0;
        while (true)
        {
            int _skill = (short)__GEvent.ReadEvent(2);
            if (_skill == -1)
            {
                break;
            }
            skillExTalkData[_skill] = __GEvent.ReadEventString();
            ++_dataIndex;
        }
    }

    public void LoadMapData()
    {
        // After the fixed fields, each record carries its own icon count and then four 2-byte
        // values per icon.
        UserLibrary.GEvent __GEvent = SingletonMonoBehaviour<UserLibrary.GEvent>.Instance;
        int _maxScriptLength = (short)__GEvent.ReadEvent(2);
        mapData = null;
        mapData = new int[_maxScriptLength, 4];
        mapStr = null;
        mapStr = new string[_maxScriptLength, 4];
        mapIconData = null;
        mapIconData = new int[_maxScriptLength][][];
        while (true)
        {
            int _dataID = (short)__GEvent.ReadEvent(2);
            if (_dataID == -1)
            {
                break;
            }

            mapData[_dataID, 0] = _dataID;
            mapStr[_dataID, 0] = __GEvent.ReadEventString();
            mapData[_dataID, 1] = (short)__GEvent.ReadEvent(2);
            mapData[_dataID, 2] = (short)__GEvent.ReadEvent(2);
            mapData[_dataID, 3] = (short)__GEvent.ReadEvent(2);
            mapStr[_dataID, 1] = __GEvent.ReadEventString();
            mapStr[_dataID, 2] = __GEvent.ReadEventString();
            mapStr[_dataID, 3] = __GEvent.ReadEventString();
            int _mapIconLength = (short)__GEvent.ReadEvent(2);
            mapIconData[_dataID] = new int[_mapIconLength][];
            for(int j = 0; j < _mapIconLength; ++j)
            {
                mapIconData[_dataID][j] = new int[4];
                mapIconData[_dataID][j][0] = (short)__GEvent.ReadEvent(2);
                mapIconData[_dataID][j][1] = (short)__GEvent.ReadEvent(2);
                mapIconData[_dataID][j][2] = (short)__GEvent.ReadEvent(2);
                mapIconData[_dataID][j][3] = (short)__GEvent.ReadEvent(2);
            }
        }
    }

    public void LoadChapterBigData()
    {
        // Reads the big chapter table in the same count, records and -1 terminator layout.
        UserLibrary.GEvent __GEvent = SingletonMonoBehaviour<UserLibrary.GEvent>.Instance;
        int _maxScriptLength = (short)__GEvent.ReadEvent(2);
        chBData = null;
        chBData = new int[_maxScriptLength, 2];
        chBStr = null;
        chBStr = new string[_maxScriptLength, 1];

        while (true)
        {
            int _dataID = (short)__GEvent.ReadEvent(2);
            if (_dataID == -1)
            {
                break;
            }

            chBData[_dataID, 0] = _dataID;
            chBStr[_dataID, 0] = __GEvent.ReadEventString();
            chBData[_dataID, 1] = (short)__GEvent.ReadEvent(2);
        }
    }

    public void LoadChapterSmallData()
    {
        UserLibrary.GEvent __GEvent = SingletonMonoBehaviour<UserLibrary.GEvent>.Instance;
        // Unlike the other loaders, rows are filled in arrival order through _listID, and the ID
        // goes into column 0. Lookups by ID must therefore scan the table, as GetChapterProgress
        // and GetChapterNowChild do.
        int _maxScriptLength = (short)__GEvent.ReadEvent(2);
        chSData = null;
        chSData = new int[_maxScriptLength, 7];
        chSStr = null;
        chSStr = new string[_maxScriptLength, 1];

        int _dataID;
        int _listID = 0;
        while (true)
        {
            _dataID = (short)__GEvent.ReadEvent(2);
            if (_dataID == -1)
            {
                break;
            }

            chSData[_listID, 0] = _dataID;
            chSData[_listID, 1] = (short)__GEvent.ReadEvent(2);
            chSStr[_listID, 0] = __GEvent.ReadEventString();
            chSData[_listID, 2] = (short)__GEvent.ReadEvent(2);
            chSData[_listID, 3] = (short)__GEvent.ReadEvent(2);
            chSData[_listID, 4] = (short)__GEvent.ReadEvent(2);
            chSData[_listID, 5] = (short)__GEvent.ReadEvent(2);
            chSData[_listID, 6] = (short)__GEvent.ReadEvent(2);
            ++_listID;
        }
    }

    public void LoadGrowData()
    {
        // Reads the growth table; CalcHP, CalcAT and CalcDF read the pairs (1, 2), (3, 4) and (5,
        // 6) as per-level gain and base value.
        UserLibrary.GEvent __GEvent = SingletonMonoBehaviour<UserLibrary.GEvent>.Instance;
        int _maxScriptLength = (short)__GEvent.ReadEvent(2);
        growData = null;
        growData = new int[_maxScriptLength, (int)7];

        while (true)
        {
            int _dataID = (short)__GEvent.ReadEvent(2);
            if (_dataID == -1)
            {
                break;
            }

            growData[_dataID, 0] = _dataID;
            growData[_dataID, 1] = (short)__GEvent.ReadEvent(2);
            growData[_dataID, 2] = (short)__GEvent.ReadEvent(2);
            growData[_dataID, 3] = (short)__GEvent.ReadEvent(2);
            growData[_dataID, 4] = (short)__GEvent.ReadEvent(2);
            growData[_dataID, 5] = (short)__GEvent.ReadEvent(2);
            growData[_dataID, 6] = (short)__GEvent.ReadEvent(2);
        }
    }

    public void LoadTalkCharaImageData()
    {
        // Reads exactly count entries with no terminator. Each entry is a key string, then a name
        // string and a 2-byte index. Dictionary.Add throws on a repeated key.
        UserLibrary.GEvent __GEvent = SingletonMonoBehaviour<UserLibrary.GEvent>.Instance;
        int _maxScriptLength = (short)__GEvent.ReadEvent(2);
        talkCharaImageDic = null;
        talkCharaImageDic = new Dictionary<string, TalkCharaImageClass>();

        for (int i = 0; i < _maxScriptLength; ++i)
        {
            talkCharaImageDic.Add(__GEvent.ReadEventString(), new TalkCharaImageClass(__GEvent.ReadEventString(), (short)__GEvent.ReadEvent(2)));
        }
    }

    //***********************************************/

    // Chara
    public int GetLevel(int _id)
    {
        // A level of -1 means unset. The first read copies the starting level from charData column
        // 4 and stores it.
        if(dataChara[_id][0] == -1)
        {
            dataChara[_id][0] = charData[_id, 4];
        }
        return dataChara[_id][0];
    }

    public void AddExp(int _id, int _value)
    {
        // Adds experience and levels up as long as the total reaches the next threshold, carrying
        // the remainder. For example, level 1 with 90 experience plus 120 gives 210; against
        // thresholds 100 and 200 this becomes level 2 with 110. The level is capped at 99.
        int _level = GetLevel(_id);
        int _exp = dataChara[_id][1];
        _exp += _value;
        int _nextEXP = GetEXP(_level);
        while (_exp >= _nextEXP)
        {
            dataChara[_id][0]++;
            if (dataChara[_id][0] >= 99)
            {
                dataChara[_id][0] = 99;
            }
            _exp -= _nextEXP;
            _nextEXP = GetEXP(dataChara[_id][0]);
            LevelUp(false);// this is reserved for skill.
        }
        dataChara[_id][1] = _exp;
    }
    public void LevelUp(bool _isBattle)
    {
    }

    public int CalcHP(int _id)
    {
        // HP is the growth gain times (level - 1), plus the base, plus HP bonuses from both
        // equipped items. For example, a gain of 12, base 80, level 4 and +10 from gear gives 126.
        // GetEquipATID and GetEquipDFID may grant default gear as a side effect.
        int _weaponID = -1;
        int _sumPower = 0;
        _weaponID = GetEquipATID(_id);
        if (_weaponID != -1)
        {
            _sumPower += GetEquipHP(_weaponID);
        }
        _weaponID = GetEquipDFID(_id);
        if (_weaponID != -1)
        {
            _sumPower += GetEquipHP(_weaponID);
        }

        int _gID = charData[_id, 2];
        return growData[_gID, 1] * (GetLevel(_id) - 1) + growData[_gID, 2] + _sumPower;
    }
    public int CalcAT(int _id)
    {
        // Same formula as CalcHP, using the AT growth columns 3 and 4 and AT bonuses from both
        // slots.
        int _weaponID = -1;
        int _sumPower = 0;
        _weaponID = GetEquipATID(_id);
        if (_weaponID != -1)
        {
            _sumPower += GetEquipAT(_weaponID);
        }
        _weaponID = GetEquipDFID(_id);
        if (_weaponID != -1)
        {
            _sumPower += GetEquipAT(_weaponID);
        }

        int _gID = charData[_id, 2];
        return growData[_gID, 3] * (GetLevel(_id) - 1) + growData[_gID, 4] + _sumPower;
    }
    public int CalcDF(int _id)
    {
        // Same formula, using the DF growth columns 5 and 6 and DF bonuses from both slots.
        int _weaponID = -1;
        int _sumPower = 0;
        _weaponID = GetEquipATID(_id);
        if (_weaponID != -1)
        {
            _sumPower += GetEquipDF(_weaponID);
        }
        _weaponID = GetEquipDFID(_id);
        if (_weaponID != -1)
        {
            _sumPower += GetEquipDF(_weaponID);
        }

        int _gID = charData[_id, 2];
        return growData[_gID, 5] * (GetLevel(_id) - 1) + growData[_gID, 6] + _sumPower;
    }

    public int GetPartyMaxHP()
    {
        // Sum of CalcHP over the filled party slots. The party shares a single HP pool.
        int _sum = 0;
        for (int i = 0; i < 4; ++i)
        {
            if (dataParty[i] != -1)
            {
                _sum += CalcHP(dataParty[i]);
            }
        }
        return _sum;
    }
    public int GetPartyHP()
    {
        // The stored value -1 means full, and a value above the current maximum, for example after
        // a member leaves, is lowered to it. Either way the result is written back to user slot 3.
        int _value = dataUser[3];
        if (_value == -1)
        {
            _value = GetPartyMaxHP();
        }
        int _maxValue = GetPartyMaxHP();
        if (_value > _maxValue)
        {
            _value = _maxValue;
        }
        dataUser[3] = _value;
        return _value;
    }
    public void SetPartyHp(int _value)
    {
        // Stores the given value capped at the party maximum. Values below zero are not raised.
        int _hp = GetPartyHP();
        int _mhp = GetPartyMaxHP();
        _hp = _value;
        if (_hp > _mhp)
        {
            _hp = _mhp;
        }
        dataUser[3] = _hp;
    }

    public int GetPartyAT()
    {
        // Party attack is the sum of CalcAT over filled slots.
        int _sum = 0;
        for (int i = 0; i < 4; ++i)
        {
            if (dataParty[i] != -1)
            {
                _sum += CalcAT(dataParty[i]);
            }
        }
        return _sum;
    }
    public int GetPartyDF()
    {
        // Party defense is the sum of CalcDF over filled slots.
        int _sum = 0;
        for (int i = 0; i < 4; ++i)
        {
            if (dataParty[i] != -1)
            {
                _sum += CalcDF(dataParty[i]);
            }
        }
        return _sum;
    }

    public int GetEquipHP(int _id)
    {
        // Maps the item to its weapon row through itemData column 8 and sums the amounts whose
        // stat kind is 0 or 1. Each weapon has two stat and amount pairs.
        int _temp = 0;
        int _weaponID = itemData[_id, 8];
        if (weaponData[_weaponID, 1] == 0 || weaponData[_weaponID, 1] == 1)
        {
            _temp += weaponData[_weaponID, 2];
        }
        if (weaponData[_weaponID, 3] == 0 || weaponData[_weaponID, 3] == 1)
        {
            _temp += weaponData[_weaponID, 4];
        }

        return _temp;
    }
    public int GetEquipAT(int _id)
    {
        // Sums the weapon amounts whose stat kind is 2.
        int _temp = 0;
        int _weaponID = itemData[_id, 8];
        if (weaponData[_weaponID, 1] == 2)
        {
            _temp += weaponData[_weaponID, 2];
        }
        if (weaponData[_weaponID, 3] == 2)
        {
            _temp += weaponData[_weaponID, 4];
        }

        return _temp;
    }
    public int GetEquipDF(int _id)
    {
        // Sums the weapon amounts whose stat kind is 3.
        int _temp = 0;
        int _weaponID = itemData[_id, 8];
        if (weaponData[_weaponID, 1] == 3)
        {
            _temp += weaponData[_weaponID, 2];
        }
        if (weaponData[_weaponID, 3] == 3)
        {
            _temp += weaponData[_weaponID, 4];
        }

        return _temp;
    }
    public int GetEquipAB(int _id, int _ab)
    {
        // Sums the amounts whose stat kind equals _ab, and returns 0 when no item is equipped.
        // SetPlayerBattleDataInit passes btAB slot numbers here, so the kind lines up with a
        // battle stat.
        if (_id == -1)
        {
            return 0;
        }
        int _temp = 0;
        int _weaponID = itemData[_id, 8];
        if (weaponData[_weaponID, 1] == _ab)
        {
            _temp += weaponData[_weaponID, 2];
        }
        if (weaponData[_weaponID, 3] == _ab)
        {
            _temp += weaponData[_weaponID, 4];
        }

        return _temp;
    }

    public int GetEquipATID(int _id)
    {
        // Returns the equipped attack item. On the first call after the grant flag (index 4) was
        // reset, one copy is added to the inventory. If the slot is empty, the character's default
        // item from charData column 5 is equipped first. The flag makes the grant happen once.
        if (dataChara[_id][2] != -1)
        {
            if (dataChara[_id][4] == 0)
            {
                dataChara[_id][4] = 1;
                int _itemID = dataChara[_id][2];
                if (_itemID != -1)
                {
                    AddItem(_itemID, 1);
                }
            }
            return dataChara[_id][2];
        }

        if (dataChara[_id][4] == 0)
        {
            dataChara[_id][4] = 1;
            dataChara[_id][2] = charData[_id, 5];
            int _itemID = dataChara[_id][2];
            if (_itemID != -1)
            {
                AddItem(_itemID, 1);
            }
        }
        return dataChara[_id][2];
    }
    public int GetEquipDFID(int _id)
    {
        // Mirror of GetEquipATID for the defense slot, using index 5 as the grant flag and
        // charData column 6 as the default.
        if (dataChara[_id][3] != -1)
        {
            if (dataChara[_id][5] == 0)
            {
                dataChara[_id][5] = 1;
                int _itemID = dataChara[_id][3];
                if (_itemID != -1)
                {
                    AddItem(_itemID, 1);
                }
            }
            return dataChara[_id][3];
        }
        
        if (dataChara[_id][5] == 0)
        {
            dataChara[_id][5] = 1;
            dataChara[_id][3] = charData[_id, 6];
            int _itemID = dataChara[_id][3];
            if (_itemID != -1)
            {
                AddItem(_itemID, 1);
            }
        }
        return dataChara[_id][3];
    }
    private int GetDataListIDIndex(int _id, int _ID, int[,] _data)
    {
        // Linear search for the first row whose column _ID equals _id. Returns -1 when there is no
        // match.
        int _max = _data.GetLength(0);
        for (int i = 0; i < _max; i++)
        {
            if (_data[i, _ID] == _id)
            {
                return i;
            }
        }
        return -1;
    }

    #region Battle Sub Proc

    public void SetAllBattleDataInit()
    {
        // 味方種別
        for (int i = 0; i < 19; ++i)
        {
            // Every side-indexed battle array is zeroed first. The Set*BattleDataInit calls below
            // accumulate with += into btAB, so stale values would otherwise be added on.
            btAB[0][i] = 0;
            btAB[1][i] = 0;
        }
        for (int i = 0; i < (int)BT_COUNT_NOW_AC; ++i)
        {
            btSK_RS[0][i] = 0;
            btSK_RS[1][i] = 0;
        }
        for (int i = 0; i < 19; ++i)
        {
            btST[0][i] = 0;
            btST[1][i] = 0;
        }
        for (int i = 0; i < 5; ++i)
        {
            btBF[0][i] = 0;
            btBF[1][i] = 0;
        }
        btGU[0][0] = 0;
        btGU[1][0] = 0;

        for (int i = 0; i < 4; ++i)
        {
            for (int j = 0; j < (int)BT_COUNT_NOW_AC; ++j)
            {
                for (int k = 0; k < 6; ++k)
                {
                    btSK_PL[i, j, k] = 0;
                }
                btSK_PL_prev[i, j] = false;
            }
        }

        for (int i = 0; i < 5; ++i)
        {
            for (int j = 0; j < 6; ++j)
            {
                btSK_EN[i, j] = 0;
            }
        }

        // 差分ベース
        for (int i = 0; i < (int)BT_COUNT_NOW_AC; ++i)
        {
            checkSK_RS[0][i] = 0;
            checkSK_RS[1][i] = 0;
        }
        for (int i = 0; i < 19; ++i)
        {
            checkST[0][i] = 0;
            checkST[1][i] = 0;
        }
        for (int i = 0; i < 5; ++i)
        {
            checkBF[0][i] = 0;
            checkBF[1][i] = 0;
        }

        // 共通
        for (int i = 0; i < (int)BT_COUNT_MAX_LENGTH; ++i)
        {
            btCount[0][i] = 0;
        }
        for (int i = 0; i < (int)BT_EN_COUNT_MAX_LENGTH; ++i)
        {
            btCount[1][i] = 0;
        }

        // Player stats come before enemy stats. Both read tables loaded earlier, and the enemy
        // side also needs SetTableData to have run.
        SetPlayerBattleDataInit();
        SetEnemyBattleDataInit();

        // Snapshot of the inventory taken at battle start, for BattlePrevData to restore.
        for (int i = 0; i < 255; ++i)
        {
            battlePrevSaveItem[i] = dataItem[i];
        }

        HRP_NextCritical = false;
    }

    public void SetPlayerBattleDataInit()
    {
        // HP, max HP, AT and DF are party totals. Level, CO, CR and AV are summed per member and
        // then averaged below.
        btAB[0][0] = GetPartyHP();
        btAB[0][1] = GetPartyMaxHP();
        btAB[0][2] = GetPartyAT();
        btAB[0][3] = GetPartyDF();

        int _useCount = 0;
        for (int i = 0; i < 4; ++i)
        {
            if (dataParty[i] == -1)
            {
                continue;
            }
            ++_useCount;
            int _atID = GetEquipATID(dataParty[i]);
            int _dfID = GetEquipDFID(dataParty[i]);
            btAB[0][8] += GetLevel(dataParty[i]);
            // Each member contributes a base CO of 10 before gear bonuses.
            btAB[0][5] += 10;
            btAB[0][8] += GetEquipAB(_atID, 8);
            btAB[0][5] += GetEquipAB(_atID, 5);
            btAB[0][4] += GetEquipAB(_atID, 4);
            btAB[0][6] += GetEquipAB(_atID, 6);
            btAB[0][8] += GetEquipAB(_dfID, 8);
            btAB[0][5] += GetEquipAB(_dfID, 5);
            btAB[0][4] += GetEquipAB(_dfID, 4);
            btAB[0][6] += GetEquipAB(_dfID, 6);

        }
        // Integer averages over the filled slots, so at least one member is required. For example,
        // levels 4 and 8 with no gear give level 6 and CO 10.
        btAB[0][8] /= _useCount;
        btAB[0][5] /= _useCount;
        btAB[0][4] /= _useCount;
        btAB[0][6] /= _useCount;

        // Player.
        // Skill
        SetPlayerSkillData();
    }

    public void SetEnemyBattleDataInit()
    {
        // Sums each listed enemy's columns 1 to 17 into btAB slots 0 and 2 to 18. Duplicate IDs
        // are counted once per listing.
        int _maxTable = TableEnemyID.Length;
        int _tmp;
        for (int i = 0; i < _maxTable; ++i)
        {
            _tmp = TableEnemyID[i];
            btAB[1][0] += enemyData[_tmp, 1];
            btAB[1][2] += enemyData[_tmp, 2];
            btAB[1][3] += enemyData[_tmp, 3];
            btAB[1][4] += enemyData[_tmp, 4];
            btAB[1][5] += enemyData[_tmp, 5];
            btAB[1][6] += enemyData[_tmp, 6];
            btAB[1][8] += enemyData[_tmp, 7];
            btAB[1][9] += enemyData[_tmp, 8];
            btAB[1][10] += enemyData[_tmp, 9];
            btAB[1][11] += enemyData[_tmp, 10];
            btAB[1][12] += enemyData[_tmp, 11];
            btAB[1][13] += enemyData[_tmp, 12];
            btAB[1][14] += enemyData[_tmp, 13];
            btAB[1][15] += enemyData[_tmp, 14];
            btAB[1][16] += enemyData[_tmp, 15];
            btAB[1][17] += enemyData[_tmp, 16];
            btAB[1][18] += enemyData[_tmp, 17];
        }
        // The element mask gets a single bit from the encounter's element, and max HP is set to
        // the summed HP. Level, CO, AV and CR are averaged over the enemy count with integer
        // division, while the other slots stay as sums.
        btAB[1][7] = (1 << TableElement);
        btAB[1][1] = btAB[1][0];
        btAB[1][8] /= _maxTable;
        btAB[1][5] /= _maxTable;
        btAB[1][6] /= _maxTable;
        btAB[1][4] /= _maxTable;

        // Enemy
        // Skill
        SetEnemySkillData();
    }

    public void SetPlayerSkillData()
    {
        // Fills the skill slots of all four party positions, including empty ones.
        for(int i = 0; i < 4; ++i)
        {
            SetPlayerSkillData(i);
        }
    }

    public void SetPlayerSkillData(int _count)
    {
        // An empty party position gets -1 in all ten skill slots. A member's slot gets its skill
        // ID once the member's level is at least the learning level, and -1 otherwise.
        int _playerID = dataParty[_count];
        if (_playerID == -1)
        {
            for (int j = 0; j < (int)BT_COUNT_NOW_AC; ++j)
            {
                btSK_PL[_count, j, 0] = -1;
            }
        }
        else
        {
            for (int j = 0; j < (int)BT_COUNT_NOW_AC; ++j)
            {
                if(charSkill[_playerID, j, 1] <= GetLevel(_playerID))
                {
                    btSK_PL[_count, j, 0] = charSkill[_playerID, j, 0];
                }
                else
                {
                    btSK_PL[_count, j, 0] = -1;
                }
            }
        }
    }

    public void SetEnemySkillData()
    {
        // For actions 3, 4 and 6, TableSkill is a 1-based skill number that selects one of
        // enemyData columns 23 to 27 for the enemy in TableUser. For example, skill 2 for enemy 4
        // reads enemyData[4, 24]. Other actions get -1.
        int _skillID = 0;
        for (int i = 0; i < 5; ++i)
        {
            switch (TableAction[i])
            {
            case 3:// 必殺技
            case 4:// 特殊技
            case 6:// スキル
                _skillID = TableSkill[i] - 1;
                btSK_EN[i, 0] = enemyData[TableUser[i], 23 + _skillID];
                break;
            default:
                btSK_EN[i, 0] = -1;
                break;
            }
        }
    }

    public void RevivalDataReset()
    {
        // For 1x1.
        btAB[0][0] = btAB[0][1];

        // ステータスアイコンを消す
        int i, j, _max, _count;
        _max = 19;
        // Refills the player's HP and strips its harmful effects. Only states 0 to 9 are cleared,
        // each with its icon; states 10 to 18 are kept. Negative stat changes are cleared using
        // icon IDs 19 to 23, and negative resistance bonuses are reset. The battle scene must be
        // loaded.
        BattleScene _bScene = SingletonMonoBehaviour<SceneManager>.Instance.GetScene<BattleScene>(UserScene.eSceneKind.Battle);
        // 通常異常
        for (i = 0; i < _max; ++i)
        {
            if (i >= (int)BT_COUNT_NOW_AC)
            {
                continue;
            }
            if (btST[0][i] > 0)
            {
                btST[0][i] = 0;
                _bScene.RemoveStateIcon(0, i);
            }
        }

        // 能力変化
        _max = 5;
        for (i = 0; i < _max; ++i)
        {
            if (btBF[0][i] < 0)
            {
                btBF[0][i] = 0;
                _bScene.RemoveStateIcon(0, i + 19);
            }
        }

        // 状態持続
        for (i = 0; i < (int)BT_COUNT_NOW_AC; ++i)
        {
            if (btSK_RS[0][i] < 0)
            {
                btSK_RS[0][i] = 0;
            }
        }
    }

    /*
     非戦闘状態から戦闘状態の時、元のセーブ状態に戻してやる
     window2やbattleSceneでセーブした数値を変更しても非戦闘時の状態に戻りません
     そのため、window2やbattleSceneで変更した数値は明示的に下のほうに記述してください
    */
    public void BattlePrevData()
    {
        // Item
        for (int i = 0; i < 255; i++)
        {
            // Puts back the item counts saved at battle start, so items gained or used during the
            // battle are undone. The first steal slot is also restored to its table value.
            dataItem[i] = battlePrevSaveItem[i];
        }

        // Steal
        TableStealID_0 = TableStealID_Save;
    }

    public int GetCalcCombo(int _type, int _count)
    {
        // Combo chance in percent for hit number _count. A third hit or later always returns 0.
        // State slot 12 forces 100. Otherwise CO plus or minus 30 for the stat change sign, plus a
        // level bonus for the player, then halved for the second hit and clamped to the range 0 to
        // 100.
        if (_count >= 2)
        {
            return 0;
        }

        int _val = btAB[_type][5];
        if (btST[_type][12] > 0)
        {
            _val += 100;
            return 100;
        }

        if (btBF[_type][3] > 0)
        {
            _val += 30;
        }
        else if (btBF[_type][3] < 0)
        {
            _val += -30;
        }

        // The player's bonus depends on its average level minus the enemy's: a difference of 4 or
        // more adds 30, -3 to 3 adds 10, and -4 or less adds 0. For example, CO 20, a positive
        // stat change and a difference of 5 give 80 on the first hit and 40 on the second.
        if (_type == 0)
        {
            int _slv = btAB[0][8] - btAB[1][8];
            if (_slv >= 4)
            {
                _val += 30;
            }
            else if (_slv > -4)
            {
                _val += 10;
            }
        }

        switch (_count)
        {
        case 0:
            _val = (int)(_val * 1.0f);
            break;
        case 1:
            _val = (int)(_val * 0.5f);
            break;
        }

        return Mathf.Clamp(_val, 0, 100);
    }

    public int GetCalcAvoid(int _type)
    {
        // Avoid chance in percent: AV plus or minus 30 for the stat change sign, clamped to the
        // range 0 to 100. State slot 11 forces 100.
        int _val = btAB[_type][6];
        if (btST[_type][11] > 0)
        {
            _val += 100;
            return 100;
        }

        if (btBF[_type][4] > 0)
        {
            _val += 30;
        }
        else if (btBF[_type][4] < 0)
        {
            _val += -30;
        }

        return Mathf.Clamp(_val, 0, 100);
    }

    public int GetCalcCritical(int _type, int _skill = 0)
    {
		// A pending hero-point critical is used up here and returns 10000, which every 0 to 99
		// roll falls below.
		if (HRP_NextCritical && (_type == 0/* Player */))
        {
			HRP_NextCritical = false;
            return 10000;
        }

        int _val = btAB[_type][4];
        if (btST[_type][13] > 0)
        {
            _val += 100;
            return 100;
        }

        if (btBF[_type][2] > 0)
        {
            _val += 30;
        }
        else if (btBF[_type][2] < 0)
        {
            _val += -30;
        }

        // The player gains the enemy's missing HP percentage divided by 1.8. For example, max 1000
        // with 460 left is 54 percent missing, which adds 30. The skill's bonus is added last,
        // before clamping.
        if (_type == 0)
        {
            _val += (int)((btAB[1][1] - btAB[1][0]) / 1.8f / ((btAB[1][1] / 100.0f)));
        }

        _val += _skill;

        return Mathf.Clamp(_val, 0, 100);
    }

    public int GetCalcAttack(int _st ,int _type, int _count, bool _isCR, bool _isSkill)
    {
        // Reads btAB slot _st. For skills, slot numbers 19 and above give 0. Shock halves the
        // value, stat changes apply plus or minus 20 percent, later hits scale by 1, 0.5 or 0.2,
        // and a critical multiplies by 1.5. For example, 100 with a positive change on hit 1 with
        // a critical gives 90.
        float _val = 0;
        if (!_isSkill)
        {
            _val = btAB[_type][_st];
        }
        else
        {
            if (_st < 19)
            {
				_val = btAB[_type][_st];
            }
        }
        if(btST[_type][8] > 0)
        {
            _val *= 0.5f;
        }

        if (btBF[_type][0] > 0)
        {
            _val += _val * 0.2f;
        }
        else if (btBF[_type][0] < 0)
        {
            _val += _val * -0.2f;
        }
        switch (_count)
        {
        case 0:
            _val *= 1.0f;
            break;
        case 1:
            _val *= 0.5f;
            break;
        case 2:
            _val *= 0.2f;
            break;
        }
        if (_isCR)
        {
            _val *= 1.5f;
        }

        return (int)_val;
    }

    public int GetCalcDefense(int _type)
    {
        // Defense is DF halved by shock, plus or minus 20 percent for the stat change sign, then
        // doubled while guarding.
        float _val = btAB[_type][3];
        if (btST[_type][8] > 0)
        {
            _val *= 0.5f;
        }

        if (btBF[_type][1] > 0)
        {
            _val += _val * 0.2f;
        }
        else if (btBF[_type][1] < 0)
        {
            _val += _val * -0.2f;
        }
        if (btGU[_type][0] > 0)
        {
            _val *= 2.0f;
        }

        return (int)_val;
    }

    int GetCalcDamage(int _player, int _enemy, int _attack, int _defense, int _skill = 100)
    {
        // Damage is attack × power percent × (attack / defense) + 1, then scaled by a random
        // factor from 0.9 to 1.1. For example, attack 100, defense 50 and power 100 give 201
        // before the random factor. It is doubled when the attacker has state 16 and halved when
        // the defender has state 15.
        float _temp = _attack * (_skill*0.01f) * ((float)_attack / (float)_defense) + 1.0f;
        _temp *= UnityEngine.Random.Range(0.9f, 1.100f);

        if (btST[_player][16] > 0)
        {
            _temp *= 2.0f;
        }

        if (btST[_enemy][15] > 0)// Pow
        {
            _temp *= 0.5f;
        }

        return (int)_temp;
    }

    public int GetEnemyType(int _type)
    {
        // Returns the opposing side: 0 maps to 1 and anything else to 0.
        int _id;
        if (_type == 0)
        {
            _id = 1;
        }
        else
        {
            _id = 0;
        }
        return _id;
    }

    //****
    // 結果（-1:ミス, 0〜:ダメージ）
    public int GetCalcAttackDamage(int _type, int _count, ref bool _isCombo)
    {
        // Resolves one normal attack hit and returns -1 for a dodge or the damage otherwise. The
        // combo roll happens before the dodge roll, so _isCombo reports the combo outcome even
        // when this hit is avoided.
        int _enemyType = GetEnemyType(_type);

        // CalcAttackStart.
        if (_count == 0)
        {
            // Counters for this hit: the first hit counts an attack and records 3 as the last
            // action, and the second counts a combo and sets the combo flag.
            ++btCount[_type][0];
            btCount[_type][10] = 3;
        }
        if (_count == 1)
        {
            ++btCount[_type][3];
            btCount[_type][9] = 1;
        }

        // CalcCombo.
        int _co = GetCalcCombo(_type, _count);
        _isCombo = false;
        if (_co > UnityEngine.Random.Range(0, 100))
        {
            _isCombo = true;
        }

        // CalcAvoid.
        int _av = GetCalcAvoid(_enemyType);
        // A dodge is credited to the defender: its dodge count and miss flag are updated, and the
        // miss display is shown for that side.
        if (_av > UnityEngine.Random.Range(0, 100))
        {
            ++btCount[_enemyType][4];
            btCount[_enemyType][7] = 1;
            SetMiss(_enemyType);
            return -1;      // Avoid.
        }

        // CalcCritical.
        int _cr = GetCalcCritical(_type);
        bool _isCR = false;
        if (_cr > UnityEngine.Random.Range(0, 100))
        {
            _isCR = true;
            btCount[_type][8] = 1;
        }

        // Attack/Defense Data.
        int _at = GetCalcAttack(2, _type, _count, _isCR, false);
        int _df = GetCalcDefense(_enemyType);

        return GetCalcDamage(_type, _enemyType, _at, _df);
    }


    public void UpdateHitPoint(int _type, int _value, bool _isDamage)
    {
        // HP stays within the range 0 to max: damage stops at 0 and healing stops at max HP.
        if (_isDamage)
        {
            btAB[_type][0] -= _value;
            if (btAB[_type][0] < 0)
            {
                btAB[_type][0] = 0;
            }
        }
        else
        {
            btAB[_type][0] += _value;
            if (btAB[_type][0] > btAB[_type][1])
            {
                btAB[_type][0] = btAB[_type][1];
            }
        }
    }

    public bool IsDead(int _type)
    {
        // Zero or negative HP counts as dead.
        return (btAB[_type][0] <= 0);
    }

    public float GetHPRate(int _type)
    {
        // Current HP as a fraction of max HP.
        return ((float)btAB[_type][0] / (float)btAB[_type][1]);
    }

    public float GetHPRate(int _type, int _value)
    {
        return ((float)(_value) / (float)btAB[_type][1]);
    }

    public float GetHPDamageRate(int _type, int _damage)
    {
        return ((float)(_damage) / (float)btAB[_type][1]);
    }

    public int GetRegenValue(int _type)
    {
        // Regeneration is 5 percent of max HP, truncated.
        return (int)(btAB[_type][1] * 0.05f);
    }

    public int CheckNotAction(int _type)
    {
        // Returns the first active state that prevents acting, checked in the order 3, 4, 5, 6, or
        // -1 if none is active.
        if (btST[_type][3] > 0)
        {
            return 3;
        }
        else if (btST[_type][4] > 0)
        {
            return 4;
        }
        else if (btST[_type][5] > 0)
        {
            return 5;
        }
        else if (btST[_type][6] > 0)
        {
            return 6;
        }

        return -1;
    }

    public int CheckBadState(int _type)
    {
        // Returns the first active state that deals damage over time, checked in the order 0, 1,
        // 2, 9, or -1.
        if (btST[_type][0] > 0)
        {
            return 0;
        }
        else if (btST[_type][1] > 0)
        {
            return 1;
        }
        else if (btST[_type][2] > 0)
        {
            return 2;
        }
        else if (btST[_type][9] > 0)
        {
            return 9;
        }
        
        return -1;
    }

    // Dead Check Value : [Damage, State]
    // Damage : -1 <- No Damage, 0 - >= Has Damage.
    // State : 0 <- No Dead, 1 - >= Dead Cont.
    public int GetCalcBadStateDamage(int _type, ref bool _isDead)
    {
        // Poison and instant death take 5 percent of max HP per turn. Burning counts up through
        // UpdateState: it deals 30 percent while below 4, then full max HP with _isDead set. For
        // example, a max HP of 500 takes 150 per burning turn. Pray deals nothing until it reaches
        // 4, then kills. Only the first active state in this order applies.
        if (btST[_type][0] > 0)// Poison
        {
            return (int)(btAB[_type][1] * 0.05f);
        }
        else if (btST[_type][1] > 0)
        {
            return (int)(btAB[_type][1] * 0.05f);
        }
        else if (btST[_type][2] > 0)
        {
            if (btST[_type][2] < 4)
            {
                return (int)(btAB[_type][1] * 0.3f);
            }
            else
            {
                _isDead = true;
                return (int)(btAB[_type][1] * 1.0f);
            }
        }
		else if (btST[_type][9] > 0 && btST[_type][9] >= 4) { // 祈り
			_isDead = true;
			return (int)(btAB[_type][1] * 1.0f);
		}

        return -1;
    }

    public void UpdateState(int _type)
    {
        // Guard lasts until the next state update after SetGuard.
        if (btGU[_type][0] > 0)
        {
            --btGU[_type][0];
        }

        for (int i = 0; i < 19; ++i)
        {
            if (btST[_type][i] == 0)
            {
                continue;
            }
            // Most states count down toward 0. Burning and pray count up, state 18 is cleared
            // every turn, and state 17 is left as it is.
            switch (i)
            {
            case 0:// Poison.
            case 1:// Instant Death.
            case 3:// Panic.
            case 4:// NotDo.
            case 5:// Sleep.
            case 6:// Freeze.
            case 7:// Silence.
            case 8:// Shock.
            case 10:// Guts.
            case 11:// Instatn Kill.
            case 12:// NotDodge.
            case 13://NotCri.
            case 14://NoElement.
            case 15://HalfShot
            case 16:// DoubleDamage.
                --btST[_type][i];
                break;
            case 2:// Buring.
            case 9:// Pray.
                ++btST[_type][i];
                break;
            case 18:// 全体ブロック.
                btST[_type][i] = 0;
                break;
            default:// 17 : 属性ガード.
                break;
            }
        }

        for (int i = 0; i < 5; ++i)
        {
            if (btBF[_type][i] == 0)
            {
                continue;
            }
            switch (i)
            {
            case 0:
            case 1:
            case 2:
            case 3:
            case 4:
                // Each stat change moves one step toward 0, so a +4 or -4 from a skill lasts four
                // updates.
                if (btBF[_type][i] > 0)
                {
                    --btBF[_type][i];
                }
                else if (btBF[_type][i] < 0)
                {
                    ++btBF[_type][i];
                }
                break;
            default:
                break;
            }
        }

        // The battle scene must be loaded, because its icons are refreshed after every update.
        SingletonMonoBehaviour<SceneManager>.Instance.GetScene<BattleScene>(UserScene.eSceneKind.Battle).UpdateStateIcon(_type);
    }

    public void SetGuard(int _type)
    {
        ++btCount[_type][1];
        // Records guard as the last action (4) and raises the guard count. Defense doubles until
        // the next UpdateState.
        btCount[_type][10] = 4;

		btGU[_type][0] = 1;
    }

    int GetCalcSkillDamage(int _type, int _id)
    {
        // Skill version of the attack path: the critical chance includes the effect's bonus in
        // column 7, column 3 selects which btAB stat is the attack, and column 4 is the power
        // percent passed to GetCalcDamage.
        int _enemyType = GetEnemyType(_type);

        int _cr = GetCalcCritical(_type, skillEfData[_id, 7]);
        bool _isCR = false;
        if (_cr > UnityEngine.Random.Range(0, 100))
        {
            _isCR = true;
            btCount[_type][8] = 1;
        }

        // Attack/Defense Data.
        int _at = GetCalcAttack(skillEfData[_id, 3], _type, 0, _isCR, true);
        int _df = GetCalcDefense(_enemyType);

        return GetCalcDamage(_type, _enemyType, _at, _df, skillEfData[_id, 4]);
    }

    public void InitBattleDataTurnSave()
    {
        // Clears every pending change so that only the current skill's effects are merged
        // afterwards.
        for (int i = 0; i < (int)BT_COUNT_NOW_AC; ++i)
        {
            checkSK_RS[0][i] = 0;
            checkSK_RS[1][i] = 0;
        }
        for (int i = 0; i < 19; ++i)
        {
            checkST[0][i] = 0;
            checkST[1][i] = 0;
        }
        for (int i = 0; i < 5; ++i)
        {
            checkBF[0][i] = 0;
            checkBF[1][i] = 0;
        }
    }

    public void UpdateBattleDataTurnSave()
    {
        // Merges the pending check* changes for both sides and keeps the battle icons in step. The
        // battle scene must be loaded.
        BattleScene _bScene = SingletonMonoBehaviour<SceneManager>.Instance.GetScene<BattleScene>(UserScene.eSceneKind.Battle);

        int _playerEnemy;
        for (int i = 0; i < 2; ++i)
        {
            if (i == 0)
            {
                _playerEnemy = 0;
            }
            else
            {
                _playerEnemy = 1;
            }

            // 状態持続
            for (int j = 0; j < (int)BT_COUNT_NOW_AC; ++j)
            {
                if (checkSK_RS[_playerEnemy][j] == 0)
                {
                    continue;
                }
                // Resistance changes are added, not replaced.
                btSK_RS[_playerEnemy][j] += checkSK_RS[_playerEnemy][j];
            }

            // 通常異常
            for (int j = 0; j < 19; ++j)
            {
                if (checkST[_playerEnemy][j] == 0)
                {
                    continue;
                }
                // The -99999 marker, written by the canceler and by a consumed shield, removes the
                // state and its icon.
                if (checkST[_playerEnemy][j] == -99999)
                {
                    btST[_playerEnemy][j] = 0;
                    _bScene.RemoveStateIcon(i, j);
                }
                else if (j < 17)
                {
                    int _tmpFlg = checkST[_playerEnemy][j];
                    switch(j)
                    {
                    // For burning and pray the icon is given flag 3 while the stored value is the
                    // pending one, which GetHitState sets to 1 so the count starts from there.
                    // Other states store the pending counter directly and use it as the icon flag.
                    case 2:
                        _tmpFlg = 3;
                        break;
                    case 9:
                        _tmpFlg = 3;
                        break;
                    }
                    if (btST[_playerEnemy][j] == 0)
                    {
                        _bScene.AddStateIcon(i, j, _tmpFlg);
                    }
                    else
                    {
                        _bScene.OverrideStateIcon(i, j, _tmpFlg);
                    }
                    btST[_playerEnemy][j] = checkST[_playerEnemy][j];
                }
                else if(j <= 18)
                {
                    if (btST[_playerEnemy][j] == 0)
                    {
                        _bScene.AddStateIcon(i, j, 1);
                    }
                    else
                    {
                        _bScene.OverrideStateIcon(i, j, 1);
                    }
                    // States 17 and 18 OR the new element bits into the existing mask instead of
                    // replacing it.
                    btST[_playerEnemy][j] |= checkST[_playerEnemy][j];
                }
            }

            // 能力変化
            for (int j = 0; j < 5; ++j)
            {
                if (checkBF[_playerEnemy][j] == 0)
                {
                    continue;
                }
                // A change of the opposite sign cancels to 0 and removes the icon. Otherwise the
                // pending value replaces the current one, with icon IDs offset by 19.
                if (btBF[_playerEnemy][j] > 0 && checkBF[_playerEnemy][j] < 0 ||
                    btBF[_playerEnemy][j] < 0 && checkBF[_playerEnemy][j] > 0)
                {
                    btBF[_playerEnemy][j] = 0;
                    _bScene.RemoveStateIcon(i, j + 19);
                }
                else
                {
                    if (btBF[_playerEnemy][j] == 0)
                    {
                        _bScene.AddStateIcon(i, j + 19, checkBF[_playerEnemy][j]);
                    }
                    else
                    {
                        _bScene.OverrideStateIcon(i, j + 19, checkBF[_playerEnemy][j]);
                    }
                    btBF[_playerEnemy][j] = checkBF[_playerEnemy][j];
                }
            }
        }
    }

    public bool CalcSkillDamage(int _type, int _id, int _charID, ref int _selfDa, ref int _selfRe, ref int _enemyDa, ref int _enemyRe)
    {
        // Effect Calc Sub Data Init.
        SkillUserCharID = _charID;
        // Resolves one skill use. It returns false only on a dodge, and true otherwise. The four
        // ref totals use -1 for "nothing applied" and become 0 on their first contribution, so the
        // caller must pass -1 in.
        IsAttackElement = false;
        InitBattleDataTurnSave();
        // Effect Calc Data Init.
        int _enemyType = GetEnemyType(_type);

        // CalcHit.
        if (isSkill[_id, 0])
        {
            // Only skills whose isSkill column 0 is true can be dodged. A dodge is recorded on the
            // target side exactly as for a normal attack.
            if (GetCalcAvoid(_enemyType) > UnityEngine.Random.Range(0, 100))
            {
                ++btCount[_enemyType][4];
                btCount[_enemyType][7] = 1;
                SetMiss(_enemyType);
                return false;
            }
        }

        // Direct Damage Proc.
        // CalcDamage.
        int _skillID, _tmpVal;
        // Starts true and is cleared when any state roll succeeds or any effect does more than
        // change a state. When it is still true at the end, a miss is shown on the opponent.
        bool _isWorkMiss = true;
        for (int i = 0; i < 5; ++i)
        {
            // Up to five effect IDs per skill are taken from skillData columns 1 to 5, and -1
            // entries are skipped.
            _skillID = skillData[_id, 1 + i];
            if (_skillID == -1)
            {
                continue;
            }

            _tmpVal = 0;
            if (skillEfData[_skillID, 4] > 0)
            {
                switch (skillEfData[_skillID, 2])	// タイプ (0:攻撃，1:回復，2:HP回復，3:バットステータス回復，4:バットステータス付加，5:全体攻撃，6:全体回復，7:未実装)
                {
                // Types 0 and 1 use the attack formula with the player or the enemy as attacker,
                // whatever _type is. Types 3 and 5 take the power as a flat amount. Types 2, 4 and
                // 6 take power percent of the max HP of the user's side (direction 0) or the
                // opponent. For example, power 30 with a max HP of 600 gives 180.
                case 0:
                    _tmpVal = GetCalcSkillDamage(0, _skillID);
                    break;
                case 1:
                    _tmpVal = GetCalcSkillDamage(1, _skillID);
                    break;
                case 3:
                case 5:
                    _tmpVal = skillEfData[_skillID, 4];
                    break;
                case 2:
                case 4:
                case 6:
                    float _depPer = skillEfData[_skillID, 4] * (0.01f);
                    if (skillEfData[_skillID, 1] == 0)
                    {
                        _tmpVal = (int)(btAB[_type][1] * _depPer);
                    }
                    else
                    {
                        _tmpVal = (int)(btAB[_enemyType][1] * _depPer);
                    }
                    break;
                default:
                    break;
                }

                // Update Damage Pre_Data.
                switch (skillEfData[_skillID, 2])	// タイプ (0:攻撃，1:回復，2:HP回復，3:バットステータス回復，4:バットステータス付加，5:全体攻撃，6:全体回復，7:未実装)
                {
                // Area types 5 and 6 are halved when the targeted side is guarding.
                case 5:
                case 6:
                    if (skillEfData[_skillID, 1] == 0)
                    {
                        if (btGU[_type][0] > 0)
                        {
                            _tmpVal = (int)(_tmpVal * 0.5f);
                        }
                    }
                    else
                    {
                        if (btGU[_enemyType][0] > 0)
                        {
                            _tmpVal = (int)(_tmpVal * 0.5f);
                        }
                    }
                    break;
                default:
                    break;
                }

                // Element Calc.
                if (skillEfData[_skillID, 6] != 0)
                {
                    // A nonzero element rate scales the value by rate / 100 when the target has
                    // the skill's element; element 21 never matches. For example, a rate of 150
                    // turns 200 into 300 and sets IsAttackElement.
                    if (skillEfData[_skillID, 5] != 21)
                    {
                        int _bdiatype = _type;
                        if (skillEfData[_skillID, 1] == 1)
                        {
                            _bdiatype = _enemyType;
                        }
                        if (IsCheckElement(_bdiatype, skillEfData[_skillID, 5]))
                        {
                            float _att = skillEfData[_skillID, 6] * (0.01f);
                            _tmpVal = (int)(_tmpVal * _att);
                            if (_att > 1.0f)
                            {
                                IsAttackElement = true;
                            }
                        }
                    }
                }

                // Update Damage Data.
                if (skillEfData[_skillID, 5] == 20)// Add Damage.
                {
                    // Element 20 wakes a sleeping opponent and doubles the value against a frozen
                    // one.
                    if (IsCheckSleep(_enemyType))
                    {
                        RemoveSleep(_enemyType);
                    }

                    if (IsCheckFreeze(_enemyType))
                    {
                        _tmpVal *= 2;
                    }
                }

                // Types 0, 1, 5 and 6 add to the damage totals, and types 2, 3 and 4 to the
                // recovery totals. The side is chosen by direction.
                switch (skillEfData[_skillID, 2])	// タイプ (0:攻撃，1:回復，2:HP回復，3:バットステータス回復，4:バットステータス付加，5:全体攻撃，6:全体回復，7:未実装)
                {
                case 0:
                case 1:
                case 5:
                case 6:
                    if (skillEfData[_skillID, 1] == 0)
                    {
                        if (_selfDa == -1)
                        {
                            _selfDa = 0;
                        }
                        _selfDa = _selfDa + _tmpVal;
                    }
                    else
                    {
                        if (_enemyDa == -1)
                        {
                            _enemyDa = 0;
                        }
                        _enemyDa = _enemyDa + _tmpVal;
                    }
                    break;
                case 2:
                case 3:
                case 4:
                    if (skillEfData[_skillID, 1] == 0)
                    {
                        if (_selfRe == -1)
                        {
                            _selfRe = 0;
                        }
                        _selfRe = _selfRe + _tmpVal;
                    }
                    else
                    {
                        if (_enemyRe == -1)
                        {
                            _enemyRe = 0;
                        }
                        _enemyRe = _enemyRe + _tmpVal;
                    }
                    break;
                }
            }

            // Self-Damage Proc.
            if (skillEfData[_skillID, 15] != 0)
            {
                // Self-damage is column 15 percent of the user's own max HP, whatever the
                // direction. For example, 10 with a max of 600 adds 60.
                if (_selfDa == -1)
                {
                    _selfDa = 0;
                }
                _selfDa = _selfDa + (int)(btAB[_type][1] * (skillEfData[_skillID, 15] * 0.01f));
            }

            // IndirectDamageProc.
            // State Change Proc.
            if (skillEfData[_skillID, 8] != 19)
            {
                // Column 8 picks the state to inflict: 19 means none, 20 tries states 0 to 9, 21
                // tries states 10 to 18, and any other value tries that one state once.
                int _state = skillEfData[_skillID, 8];
                int i2 = 0;
                while (true)
                {
                    if (skillEfData[_skillID, 8] == 20)
                    {
                        _state = i2;
                        if (_state >= (int)BT_COUNT_NOW_AC)
                        {
                            break;
                        }
                    }

                    if (skillEfData[_skillID, 8] == 21)
                    {
                        _state = (int)BT_COUNT_NOW_AC + i2;
                        if (_state >= 19)
                        {
                            break;
                        }
                    }
                    ++i2;

                    int _resist = 0;
                    if (skillEfData[_skillID, 1] == 0)
                    {
                        _resist = GetStateResistRate(_type, _state);
                    }
                    else
                    {
                        _resist = GetStateResistRate(_enemyType, _state);
                    }

                    int _rate = 0;
                    // For states 0 to 9 the chance is half the state rate minus the target's
                    // resistance plus 30. For example, a rate of 80 with resistance 32 gives 38. A
                    // resistance of 99999 from a block makes it impossible. States 10 and above
                    // use the raw rate.
                    if (_state < (int)BT_COUNT_NOW_AC)
                    {
                        _rate = (int)((skillEfData[_skillID, 9] * 0.5f) - _resist + 30.0f);
                    }
                    else
                    {
                        _rate = skillEfData[_skillID, 9];
                    }
                    if (_rate > UnityEngine.Random.Range(0, 100))
                    {
                        _isWorkMiss = false;
                        if (skillEfData[_skillID, 1] == 0)
                        {
                            checkST[_type][_state] = GetHitState(_state, skillEfData[_skillID, 5]);
                        }
                        else
                        {
                            checkST[_enemyType][_state] = GetHitState(_state, skillEfData[_skillID, 5]);
                        }
                    }
                    // The loop ends after one pass for a single state. For 20 and 21 it ends
                    // through the range checks above.
                    if (skillEfData[_skillID, 8] < 19)
                    {
                        break;
                    }
                }
            }

            // StateRelease Proc.
            if (skillEfData[_skillID, 12] != (int)BT_COUNT_NOW_AC)
            {
                // Column 12 is the stat change: 10 means none, 0 to 4 raises that stat, 11 raises
                // all five, 5 to 9 lowers stat value minus 5, and 12 lowers all five. Raised stats
                // are queued as +4 and lowered ones as -4. Any other value does nothing.
                int _rele = skillEfData[_skillID, 12];
                int i2 = 0;
                if (_rele < (int)5 || _rele == (int)BT_COUNT_USE_SK)
                {
                    while (true)
                    {
                        if (skillEfData[_skillID, 12] == (int)BT_COUNT_USE_SK)
                        {
                            _rele = i2;
                            if (_rele >= (int)5)
                            {
                                break;
                            }
                            ++i2;
                        }

                        if (skillEfData[_skillID, 1] == 0)
                        {
                            checkBF[_type][_rele] = 4;
                        }
                        else
                        {
                            checkBF[_enemyType][_rele] = 4;
                        }

                        if (skillEfData[_skillID, 12] != (int)BT_COUNT_USE_SK)
                        {
                            break;
                        }
                    }
                }
                else if (_rele < (int)BT_COUNT_NOW_AC || _rele == (int)BT_COUNT_IT)
                {
                    while (true)
                    {
                        if (skillEfData[_skillID, 12] == (int)BT_COUNT_IT)
                        {
                            _rele = (int)5 + i2;
                            if (_rele >= (int)BT_COUNT_NOW_AC)
                            {
                                break;
                            }
                            ++i2;
                        }

                        if (skillEfData[_skillID, 1] == 0)
                        {
                            checkBF[_type][_rele - 5] = -4;
                        }
                        else
                        {
                            checkBF[_enemyType][_rele - 5] = -4;
                        }

                        if (skillEfData[_skillID, 12] != (int)BT_COUNT_IT)
                        {
                            break;
                        }
                    }
                }
            }

            // Canceler Proc.
            if (skillEfData[_skillID, BT_COUNT_USE_IT] != (int)19)
            {
                // Column 13 is the canceler: 19 means none, 20 covers states 0 to 9, 21 covers
                // states 10 to 18, and other values name one state. Only states that are currently
                // active get the removal marker.
                int _cancel = skillEfData[_skillID, BT_COUNT_USE_IT];
                int i2 = 0;
                while (true)
                {
                    if (skillEfData[_skillID, BT_COUNT_USE_IT] == 20)
                    {
                        _cancel = i2;
                        if (_cancel >= (int)BT_COUNT_NOW_AC)
                        {
                            break;
                        }
                    }

                    if (skillEfData[_skillID, BT_COUNT_USE_IT] == 21)
                    {
                        _cancel = (int)BT_COUNT_NOW_AC + i2;
                        if (_cancel >= (int)19)
                        {
                            break;
                        }
                    }
                    ++i2;

                    if (skillEfData[_skillID, 1] == 0)
                    {
                        if (btST[_type][_cancel] != 0)
                        {
                            checkST[_type][_cancel] = -99999;
                        }
                    }
                    else
                    {
                        if (btST[_enemyType][_cancel] != 0)
                        {
                            checkST[_enemyType][_cancel] = -99999;
                        }
                    }

                    if (skillEfData[_skillID, BT_COUNT_USE_IT] < (int)19)
                    {
                        break;
                    }
                }
            }

            // ConditionalAct.RetentionStatus Change Proc.
            if (skillEfData[_skillID, BT_COUNT_NOW_AC] < (int)BT_COUNT_NOW_AC || skillEfData[_skillID, BT_COUNT_NOW_AC] < 20)
            {
                // When column 10 is below 20 and column 11 is nonzero, column 11 is queued as a
                // resistance change. Column 10 names the state slot, or 20 for all ten slots.
                if (skillEfData[_skillID, BT_COUNT_USE_SK] != 0)
                {
                    int _ret = skillEfData[_skillID, BT_COUNT_NOW_AC];
                    int i2 = 0;
                    while (true)
                    {
                        if (skillEfData[_skillID, BT_COUNT_NOW_AC] == 20)
                        {
                            _ret = i2;
                            if (_ret >= (int)BT_COUNT_NOW_AC)
                            {
                                break;
                            }
                        }

                        if (skillEfData[_skillID, 1] == 0)
                        {
                            checkSK_RS[_type][_ret] = skillEfData[_skillID, BT_COUNT_USE_SK];
                        }
                        else
                        {
                            checkSK_RS[_enemyType][_ret] = skillEfData[_skillID, BT_COUNT_USE_SK];
                        }

                        if (skillEfData[_skillID, BT_COUNT_NOW_AC] < (int)19)
                        {
                            break;
                        }
                    }
                }
            }

            // Flag Process.
            if (skillEfData[_skillID, BT_COUNT_MAX_LENGTH] != 0)
            {
                // Column 14 is the flag: 1 tries a steal and 2 makes the battle scene skip a turn.
                switch (skillEfData[_skillID, BT_COUNT_MAX_LENGTH])
                {
                case 1: // Steal.
                    // Item ID・スティールの成功率・スティール個数
                    bool _flag = false;
                    // The steal result is always reported to the battle scene, even on failure. A
                    // success adds the table's count of the item to the inventory.
                    int _count = -1;
                    int _stealID = -1;
                    if (TableStealID_0 != -1)
                    {
                        if (UnityEngine.Random.Range(0, 100) < TableStealRate_0)
                        {
                            _flag = true;
                            _stealID = TableStealID_0;
                            _count = TableStealCount_0;
                            TableStealID_0 = -1;
                        }
                    }
                    else if (TableStealID_1 != -1)
                    {
                        if (UnityEngine.Random.Range(0, 100) < TableStealRate_1)
                        {
                            _flag = true;
                            _stealID = TableStealID_1;
                            _count = TableStealCount_1;
                        }
                    }

                    SingletonMonoBehaviour<SceneManager>.Instance.GetScene<BattleScene>(UserScene.eSceneKind.Battle).SetSteal(_flag, _stealID, _count);
                    // ドロップアイテムの処理
                    if (_stealID != -1)
                    {
                        AddItem(_stealID, _count);
                    }
                    break;
                case 2: // Turn Skip.
                    SingletonMonoBehaviour<SceneManager>.Instance.GetScene<BattleScene>(UserScene.eSceneKind.Battle).SetTurnSkip();
                    break;
                default:
                    break;
                }
            }
            // The miss flag is cleared unless this effect's only job is a state change, as decided
            // by IsCheckSkillMiss.
            if (_isWorkMiss)
            {
                if (!IsCheckSkillMiss(_skillID))
                {
                    _isWorkMiss = false;
                }
            }
        }
        if (_isWorkMiss)
        {
            SetMiss(_enemyType);
        }
        return true;
    }

    bool IsCheckSkillMiss(int _id)
    {
        // Damage Process Check.
        // HP Recovery Proc.
        // Direct Damage Proc.
        if (skillEfData[_id, 4] > 0)
        {
            // Returns true only for an effect with no power, self-damage, canceler, retention
            // change, flag or stat change, and with a state to inflict. Such an effect does
            // nothing when its state roll fails, so CalcSkillDamage can show a miss.
            return false;
        }
        // Self-Damage Proc.
        if (skillEfData[_id, 15] != 0)
        {
            return false;
        }
        if (skillEfData[_id, BT_COUNT_USE_IT] != (int)19)
        {
            return false;
        }
        if (skillEfData[_id, BT_COUNT_NOW_AC] < (int)BT_COUNT_NOW_AC || skillEfData[_id, BT_COUNT_NOW_AC] < 20)
        {
            if (skillEfData[_id, BT_COUNT_USE_SK] != 0)
            {
                return false;
            }
        }
        if (skillEfData[_id, BT_COUNT_MAX_LENGTH] != 0)
        {
            return false;
        }

        if (skillEfData[_id, 12] != (int)BT_COUNT_NOW_AC)
        {
            return false;
        }
        if (skillEfData[_id, 8] == (int)19)
        {
            return false;
        }
        return true;
    }

    void SetMiss(int _type)
    {
        // Asks the battle scene to show the miss display over the given side. The scene must be
        // loaded.
        SingletonMonoBehaviour<SceneManager>.Instance.GetScene<BattleScene>(UserScene.eSceneKind.Battle).SetMissShow(_type);
    }

    bool IsCheckElement(int _type, int _element)
    {
        // Element 22 always matches and 21 never does. Any other element matches when its bit is
        // set in the side's btAB slot 7 mask; an empty or negative mask matches nothing.
        if (_element == (int)22)
        {
            return(true);
        }
        // NoElement.
        if (_element == (int)21)
        {
            return (false);
        }

        if (btAB[_type][7] <= 0)
        {
            return(false);
        }

        if ((btAB[_type][7] & (1 << _element)) > 0)
        {
            return(true);
        }

        return(false);
    }

    public string GetStateName(int _state)
    {
        // States 0 to 18 map to locale texts 24 to 42 in order. Any other state looks up text -1.
        int _id = -1;
        switch(_state)
        {
        case 0:
            _id = 24;
            break;
        case 1:
            _id = 25;
            break;
        case 2:
            _id = 26;
            break;
        case 3:
            _id = 27;
            break;
        case 4:
            _id = 28;
            break;
        case 5:
            _id = 29;
            break;
        case 6:
            _id = 30;
            break;
        case 7:
            _id = 31;
            break;
        case 8:
            _id = 32;
            break;
        case 9:
            _id = 33;
            break;
        case 10:
            _id = 34;
            break;
        case 11:
            _id = 35;
            break;
        case 12:
            _id = 36;
            break;
        case 13:
            _id = 37;
            break;
        case 14:
            _id = 38;
            break;
        case 15:
            _id = 39;
            break;
        case 16:
            _id = 40;
            break;
        case 17:
            _id = 41;
            break;
        case 18:
            _id = 42;
            break;
        }
        return LocaleTextNames.GetLocaleText(_id);
    }

    public string GetElementName(int _element)
    {
        // Elements 0 to 18 map to locale texts 2 to 20. Element 19 reuses 17, 20 maps to 22 and 22
        // to 23, and anything else, including 21, looks up -1.
        int _id = -1;
        switch(_element)
        {
        case 0:
            _id = 2;
            break;
        case 1:
            _id = 3;
            break;
        case 2:
            _id = 4;
            break;
        case 3:
            _id = 5;
            break;
        case 4:
            _id = 6;
            break;
        case 5:
            _id = 7;
            break;
        case 6:
            _id = 8;
            break;
        case 7:
            _id = 9;
            break;
        case 8:
            _id = 10;
            break;
        case 9:
            _id = 11;
            break;
        case 10:
            _id = 12;
            break;
        case 11:
            _id = 13;
            break;
        case 12:
            _id = 14;
            break;
        case 13:
            _id = 15;
            break;
        case 14:
            _id = 16;
            break;
        case 15:
            _id = 17;
            break;
        case 16:
            _id = 18;
            break;
        case 17:
            _id = 19;
            break;
        case 18:
            _id = 20;
            break;
        case 19:
            _id = 17;
            break;
        case 20:
            _id = 22;
            break;
        case 22:
            _id = 23;
            break;
        }
        return LocaleTextNames.GetLocaleText(_id);
    }

    int GetStateResistRate(int _type, int _state)
    {
        // Only states 0 to 9 can be resisted, and states 10 and above return 0. A return of 99999
        // blocks the state. An active state 14 blocks one attempt and is queued for removal.
        if (_state < (int)BT_COUNT_NOW_AC)
        {
            // Shield Check.
            if (btST[_type][14] > 0)
            {
                checkST[_type][(int)14] = -99999;
                return 99999;
            }

            // Same State.
            if (btST[_type][_state] > 0)
            {
                return 99999;
            }

            // Within each group (0, 1, 2, 9 and 3, 4, 5, 6), an active member blocks every other
            // member of the same group.
            switch (_state)
            {
            case 0:
            case 1:
            case 2:
            case 9:
                // Same State.
                if (btST[_type][0] > 0 || btST[_type][1] > 0 || btST[_type][2] > 0 || btST[_type][9] > 0)
                {
                    return 99999;
                }
                break;
            case 3:
            case 4:
            case 5:
            case 6:
                // Same State.
                if (btST[_type][3] > 0 || btST[_type][4] > 0 || btST[_type][5] > 0 || btST[_type][6] > 0)
                {
                    return 99999;
                }
                break;
            }

            // Resistance is (btAB slot 9 + state + resistance bonus) × 0.8, truncated. For
            // example, 30 + 10 gives 32.
            return (int)((btAB[_type][9 + _state] + btSK_RS[_type][_state]) * 0.8f);
        }

        return 0;
    }

    public int GetHitState(int _state, int _value)
    {
        // Returns the initial value stored for a newly inflicted state, mostly a turn count.
        // Burning and pray start at 1 and count up. States 17 and 18 return the element's bit, 1
        // << _value.
        switch (_state)
        {
        case 2:
        case 9:
            return (int)1;
        case 0:
            return (int)4;
        case 1:
            return (int)4;
        case 10:
            return (int)5;
        case 14:
            return (int)4;
        case 3:
            return (int)2;	// (int)1:ステータス変化 2:バトルステート継続 3:変則フラグ 4:持続時間
        case 4:
            return (int)3;
        case 5:
            return (int)3;
        case 6:
            return (int)2;
        case 7:
            return (int)4;
        case 8:
            return (int)4;
        case 11:
            return (int)2;
        case 12:
            return (int)2;
        case 13:
            return (int)2;
        case 15:
            return (int)2;
        case 16:
            return (int)2;
        case 17:
        case 18:
            return (int)1 << _value;
        default:
            return (int)1;
        }
    }

    /// <summary>
    ///  スキルが使用できるか
    /// </summary>
    /// <param name="_playerID"></param>
    /// <param name="_isNew">新たに使用可能になったスキルがあれば true</param>
    /// <returns></returns>
    public bool IsCheckPlayerUseSkill(int _playerID, ref bool _isNew)
    {
        // Refreshes the usable flag (column 2) of each filled skill slot and returns true if any
        // slot is usable. The second loop sets _isNew when a slot's flag went from not usable to
        // usable since the previous call. _isNew is never set false here, so the caller must reset
        // it.
        int _skID;
        bool _flag = false;
        for (int i = 0; i < BT_COUNT_NOW_AC; ++i)
        {
            _skID = btSK_PL[_playerID, i, 0];
            if (_skID < 0)
            {
                continue;
            }
            if (IsCheckSkillData(0, _playerID, _skID))
            {
                _flag = true;
            }
        }

        // Anim.
        bool _isBusy;
        for(int i = 0; i < (int)BT_COUNT_NOW_AC; ++i)
        {
            _isBusy = btSK_PL[_playerID, i, 2] == 1 ? true : false;
            if (_isBusy == true)
            {
                if (_isBusy != btSK_PL_prev[_playerID, i])
                {
                    _isNew = true;
                }
            }
            btSK_PL_prev[_playerID, i] = _isBusy;
        }
        
        return _flag;
    }

    public bool IsCheckEnemyUseSkill(int _count)
    {
        // Checks the enemy skill in action slot _count and stores the result in that slot's column
        // 2.
        if (IsCheckSkillData(1, -1, btSK_EN[_count, 0]))
        {
            return true;
        }
        return false;
    }

    public bool IsCheckSkillData(int _type, int _playerID, int _skID)
    {
        // The skill must be present in the side's slots: a -1 battle index from
        // GetBattleSkillDataID would index outside the arrays when the result is written back.
        int _sfid = skillData[_skID, 8];
        int _btID = GetBattleSkillDataID(_type, _playerID, _skID);

        bool _isFlag = IsCheckSkillData(_type, _playerID, _skID, _sfid, _btID);

        int _tmpFlg = 0;
        if (_isFlag)
        {
            _tmpFlg = 1;
        }
        if (_type == 0)
        {
            btSK_PL[_playerID, _btID, 2] = _tmpFlg;
        }
        else
        {
            btSK_EN[_btID, 2] = _tmpFlg;
        }

        return _isFlag;
    }

    private bool IsCheckSkillData(int _type, int _playerID, int _skID, int _skFlgID, int _btID)
    {
        // Use Count.
        if (skillFlagData[_skFlgID, 7] == 1)
        {
            int _count;
            if (_type == 0)
            {
                _count = btSK_PL[_playerID, _btID, 1];
            }
            else
            {
                _count = btSK_EN[_btID, 1];
            }
            if (skillFlagData[_skFlgID, 8] <= _count)
            {
                return false;
            }
        }

        // Animation action count.
        if (skillFlagData[_skFlgID, 7] == 2)
        {
            if (_type == 0)
            {
                if (btSK_PL[_playerID, _btID, 3] > 0)
                {
                    return false;
                }
            }
            else
            {
                if (btSK_EN[_btID, 3] > 0)
                {
                    return false;
                }
            }
        }

        // Option Flag Check.
        bool _isGameData = IsCheckGameData(_type, skillFlagData[_skFlgID, 1], skillFlagData[_skFlgID, 2], skillFlagData[_skFlgID, 3],
            skillFlagData[_skFlgID, 4], skillFlagData[_skFlgID, 5], skillFlagData[_skFlgID, 6]);
        // Mode 3 opens a window of column 8 turns whenever the condition holds. While the
        // condition is false, the skill stays usable until UpdateBattleSkillDataUseTurn counts the
        // window down to zero.
        if (skillFlagData[_skFlgID, 7] == 3)
        {
            if (_isGameData)
            {
                if (_type == 0)
                {
                    btSK_PL[_playerID, _btID, 4] = skillFlagData[_skFlgID, 8];
                }
                else
                {
                    btSK_EN[_btID, 4] = skillFlagData[_skFlgID, 8];
                }
            }
            else
            {
                if (_type == 0)
                {
                    if (btSK_PL[_playerID, _btID, 4] <= 0)
                    {
                        return false;
                    }
                }
                else
                {
                    if (btSK_EN[_btID, 4] <= 0)
                    {
                        return false;
                    }
                }
                return true;
            }
        }
        return _isGameData;
    }

    public bool IsCheckGameData(int _type, int _aTarget, int _a, int _aNum, int _bType, int _b, int _c, bool _isBattle = true)
    {
        // Compares a selected value against a comparand. _aTarget chooses the user's side (0) or
        // the opponent (1), _a the value kind, _bType how the comparand is formed for HP, _b the
        // comparand, and _c the operator. Target 2, kind 0, _bType 0 or operator 6 all mean
        // "always true".
        if (_aTarget == 2 || _a == 0 || _bType == 0 || _c == 6)
        {
            return true;
        }

        int _target = _type;
        if (_aTarget == 1)
        {
            _target = GetEnemyType(_type);
        }

        int _tmpA = -1;
        int _tmpB = -1;
        switch (_a)
        {
        case 1:// BattleCount
        case 2:// BattleCount
        case 3:// BattleCount
        case 4:// BattleCount
        case 5:// BattleCount
        case 6:// BattleCount
        case 7:// BattleCount
        case 8:// BattleCount
        case 10:// BattleBF
        case 11:// BattleBF
        case 12:// BattleBF
        case 13:// BattleBF
        case 14:// BattleBF
        case 15:// BattleBF
        case 16:// BattleBF
        case 23:// BattleCount : Turn
        case 26://BattleCount : Use Item in Battle.
        case 27:// BattleCount : Use Skill in Battle.
        case 29:
        case 24:
        case 25:
        case 31:
            switch (_a)
            {
            case 1:// BattleCount
                _tmpA = btCount[_target][0];
                break;
            case 2:// BattleCount
                _tmpA = btCount[_target][1];
                break;
            case 3:// BattleCount
                _tmpA = btCount[_target][2];
                break;
            case 4:// BattleCount
                _tmpA = btCount[_target][3];
                break;
            case 5:// BattleCount
                _tmpA = btCount[_target][4];
                break;
            case 6:// BattleCount
                _tmpA = btCount[_target][5];
                break;
            case 7:// BattleCount
                _tmpA = btCount[_target][12];
                break;
            case 8:// BattleCount
                _tmpA = btCount[_target][6];
                break;

            case 10:// BattleBF
                _tmpA = btAB[_target][1];
                break;
            case 11:// BattleBF
                _tmpA = btAB[_target][2];
                break;
            case 12:// BattleBF
                _tmpA = btAB[_target][3];
                break;
            case 13:// BattleBF
                _tmpA = btAB[_target][4];
                break;
            case 14:// BattleBF
                _tmpA = btAB[_target][5];
                break;
            case 15:// BattleBF
                _tmpA = btAB[_target][6];
                break;
            case 16:// BattleBF
                _tmpA = btAB[_target][8];
                break;
            // Turn.
            case 23:// BattleCount : Turn
                _tmpA = btCount[_target][10];
                break;
            case 26:// BattleCount : Use Item in Battle.
                _tmpA = btCount[_target][13];
                // For item-use and skill-use counts, the comparand is taken from _aNum instead of
                // _b.
                _b = _aNum;
                break;
            case 27:// BattleCount : Use Skill in Battle.
                _tmpA = btCount[_target][11];
                _b = _aNum;
                break;
            case 29:// Gold.
                _tmpA = UserGold;
                break;
            case 24:// SelectItem.
                _tmpA = UserSelectItem;
                break;
            case 25:// Get Item.
                _tmpA = GetItem(_aNum);
                break;
            case 31:// HRP.
                _tmpA = HeroPoint;
                break;
            }
            _tmpB = _b;
            break;
        case 9:
            // HP.
            if (_a == 9)
            {
                // Inside battle, the side's HP is compared against its max HP. Outside battle, the
                // party pool is used.
                if (_isBattle)
                {
                    _tmpA = btAB[_target][0];
                    _tmpB = btAB[_target][1];
                }
                else
                {
                    _tmpA = GetPartyHP();
                    _tmpB = GetPartyMaxHP();
                }

            }
            // _bType 1 compares against _b directly, and 2 against _b percent of max HP. For
            // example, a max of 800 and _b of 25 gives 200.
            switch (_bType)
            {
            case 1:
                _tmpB = _b;
                break;
            case 2:
                _tmpB = (int)(_tmpB * (_b / 100.0f));
                break;
            default:
                break;
            }
            break;

        case 17:
            // The comparand encodes an element as _b - 27. For example, 30 checks element 3. The
            // value 48 maps to element 22, which always matches.
            int _ele = _b - 27;
            if (_b == 48)
            {
                _ele = 22;
            }
            if (IsCheckElement(_target, _ele))
            {
                _tmpA = 1;
                _tmpB = 1;
            }
            else
            {
                _tmpA = 0;
                _tmpB = 1;
            }
            break;

        case 18:
            // _b - 8 names one state, so 13 checks state 5. _b 25 checks whether any of states 0
            // to 9 is active, and 26 any of states 10 to 16. The result is 1 against 1 on a hit,
            // or 0 against 1 otherwise.
            int i_c = _b - 8;
            int i_s = 0;
            while (true)
            {
                if (_b == 25)//Flag
                {
                    i_c = i_s;
                    if (i_c >= (int)BT_COUNT_NOW_AC)
                    {
                        break;
                    }
                }
                else if (_b == 26)// Mast Assa
                {
                    i_c = (int)BT_COUNT_NOW_AC + i_s;
                    if (i_c >= 17)
                    {
                        break;
                    }
                }

                ++i_s;

                if (btST[_target][i_c] != 0)
                {
                    _tmpA = 1;
                    _tmpB = 1;
                    break;
                }
                else
                {
                    _tmpA = 0;
                    _tmpB = 1;
                }

                switch (_b)
                {
                case 25:// Flag
                case 26:// Mast Assa
                    continue;
                }
                break;
            }
            break;

        case 19:// EnergyCond.
            // _b 49 to 53 tests whether stat _b - 49 is raised, and 55 to 59 whether stat _b - 55
            // is lowered. 54 and 60 test all five stats for any rise or any fall.
            int _s = _b - 49;
            int _g = 0;
            bool _f = true;
            if (_b > 54)
            {
                _s = _b - 55;
                _f = false;
            }
            while (true)
            {
                if (_b == 54 || _b == 60)// Flag : Pluss.Minus
                {
                    _s = _g;
                    if (_s >= 5)
                    {
                        break;
                    }
                }
                ++_g;

                if (_f)
                {
                    if (btBF[_target][_s] > 0)
                    {
                        _tmpA = 1;
                        _tmpB = 1;
                        break;
                    }
                    else
                    {
                        _tmpA = 0;
                        _tmpB = 1;
                    }
                }
                else
                {
                    if (btBF[_target][_s] < 0)
                    {
                        _tmpA = 1;
                        _tmpB = 1;
                        break;
                    }
                    else
                    {
                        _tmpA = 0;
                        _tmpB = 1;
                    }
                }

                switch (_b)
                {
                case 54:// Count : 54～58
                case 60:// Count : 60～64
                    continue;
                }
                break;
            }
            break;

        case 20:// BattleCount
        case 21:// BattleCount
        case 22:// BattleCount
            switch (_a)
            {
            case 20:// BattleCount
                _tmpA = btCount[_target][7];
                break;
            case 21:// BattleCount
                _tmpA = btCount[_target][8];
                break;
            case 22:// BattleCount
                _tmpA = btCount[_target][9];
                break;
            }
            // Kinds 20 to 22 read the miss, critical and combo flags and compare them against 1
            // when _b is 1, or against 0 otherwise.
            if (_b == 1)
            {
                _tmpB = 1;
            }
            else
            {
                _tmpB = 0;
            }
            break;

        case 28:
            // Kind 28 reads the field pad's current event action. It needs a loaded field scene
            // even when called during battle.
            _tmpA = SingletonMonoBehaviour<SceneManager>.Instance.GetScene<FieldScene>(UserScene.eSceneKind.Field).PadCtrl.GetPadEventAction();
            _tmpB = _b;
            break;

        default:
            break;
        }

        // OperatorType.
        switch (_c)
        {
        case 0:
            return _tmpA == _tmpB;// Equal
        case 1:
            return _tmpA != _tmpB;// Not Equal
        case 2:
            return _tmpA >= _tmpB;// Greater Or Equal To
        case 3:
            return _tmpA <= _tmpB;// Less Or Equal To
        case 4:
            return _tmpA > _tmpB;// Greater Than
        case 5:
            return _tmpA < _tmpB;// Less Than
        default:
            break;
        }

        return true;
    }

    public void GetSkilFlagCount(int _id, ref int _now, ref int _max)
    {
        // For count kinds 1 to 8, reports the current counter of the targeted side and the limit
        // from skill flag column 5. Every other kind reports -1 for both values.
        switch (skillFlagData[_id, 2])
        {
        case 1:// BattleCount
        case 2:// BattleCount
        case 3:// BattleCount
        case 4:// BattleCount
        case 5:// BattleCount
        case 6:// BattleCount
        case 7:// BattleCount
        case 8:// BattleCount
            int _target = 0;
            if (skillFlagData[_id, 1] == 1)
            {
                _target = 1;
            }
            switch (skillFlagData[_id, 2])
            {
            case 1:// BattleCount
                _now = btCount[_target][0];
                break;
            case 2:// BattleCount
                _now = btCount[_target][1];
                break;
            case 3:// BattleCount
                _now = btCount[_target][2];
                break;
            case 4:// BattleCount
                _now = btCount[_target][3];
                break;
            case 5:// BattleCount
                _now = btCount[_target][4];
                break;
            case 6:// BattleCount
                _now = btCount[_target][5];
                break;
            case 7:// BattleCount
                _now = btCount[_target][12];
                break;
            case 8:// BattleCount
                _now = btCount[_target][6];
                break;
            }
            _max = skillFlagData[_id, 5];
            break;
        default:
            _now = -1;
            _max = -1;
            break;
        }
    }

    public void ResetBattleCountData(int _type)
    {
        // Resets per-action flags before an action. The opponent's miss flag is cleared along with
        // this side's critical, combo and last-action values. The skill-used slot, and for the
        // player the item-used slot, are set to -1.
        btCount[GetEnemyType(_type)][7] = 0;
        btCount[_type][8] = 0;
        btCount[_type][9] = 0;
        btCount[_type][10] = 0;
        btCount[_type][11] = -1;
        if (_type == 0)
        {
            btCount[_type][(int)BT_COUNT_USE_IT] = -1;
        }
    }

    public int GetBattleSkillDataID(int _type, int _playerID, int _skID)
    {
        // Finds the slot holding the skill: one of ten skill slots for a party member, or one of
        // five action slots for the enemy. Returns -1 if it is absent.
        if(_type == 0)
        {
            for (int i = 0; i < (int)BT_COUNT_NOW_AC; ++i)
            {
                if (_skID == btSK_PL[_playerID, i, 0])
                {
                    return i;
                }
            }
        }
        else
        {
            for (int i = 0; i < 5; ++i)
            {
                if(_skID == btSK_EN[i, 0])
                {
                    return i;
                }
            }
        }
        return -1;
    }

    public void UpdateBattleSkillData(int _type, int _charID, int _skID)
    {
        // Records a use. Mode 1 raises the use count, and mode 2 starts a cooldown of column 8
        // turns.
        int _sfid = skillData[_skID, 8];
        int _id = GetBattleSkillDataID(_type, _charID, _skID);

        if (skillFlagData[_sfid, 7] == 1)
        {
            if (_type == 0)
            {
                ++(btSK_PL[_charID, _id, 1]);
            }
            else
            {
                ++(btSK_EN[_id, 1]);
            }
        }

        if (skillFlagData[_sfid, 7] == 2)
        {
            if (_type == 0)
            {
                btSK_PL[_charID, _id, 3] = skillFlagData[_sfid, 8];
            }
            else
            {
                btSK_EN[_id, 3] = skillFlagData[_sfid, 8];
            }
        }
    }

    public void UpdateBattleSkillDataCT(int _type)
    {
        // Lowers every positive cooldown by one for the whole side, all four party positions or
        // all five enemy actions.
        if (_type == 0)
        {
            for (int i = 0; i < 4; ++i)
            {
                for (int j = 0; j < (int)BT_COUNT_NOW_AC; ++j)
                {
                    if (btSK_PL[i, j, 3] > 0)
                    {
                        --(btSK_PL[i, j, 3]);
                    }
                }
            }
        }
        else
        {
            for (int i = 0; i < 5; ++i)
            {
                if (btSK_EN[i, 3] > 0)
                {
                    --(btSK_EN[i, 3]);
                }
            }
        }
    }

    public void UpdateBattleSkillDataUseTurn(int _type)
    {
        // Lowers every open turn window by one in the same way, which closes mode-3 skills whose
        // condition no longer holds.
        if (_type == 0)
        {
            for (int i = 0; i < 4; ++i)
            {
                for (int j = 0; j < (int)BT_COUNT_NOW_AC; ++j)
                {
                    if (btSK_PL[i, j, 4] > 0)
                    {
                        --(btSK_PL[i, j, 4]);
                    }
                }
            }
        }
        else
        {
            for (int i = 0; i < 5; ++i)
            {
                if (btSK_EN[i, 4] > 0)
                {
                    --(btSK_EN[i, 4]);
                }
            }
        }
    }

    #endregion

    //*******************

    public int GetEXP(int _level)
    {
        // Levels start at 1, so level L reads expData[L - 1]. A level past the end of the table
        // returns -1.
        int _temp = _level - 1;
        if (_temp >= expData.Length)
        {
            return -1;
        }

        return expData[_temp];
    }

    public void SetTableData(EncountTable.TableData _table)
    {
        // Copies the encounter settings into the Table* fields. The steal settings include
        // TableStealID_Save, which lets BattlePrevData restore the first steal slot.
        TablePattrn = _table.Pattrn;
        TableElement = _table.Element;
        TableEnemyID = null;
        TableAction = null;
        TableSkill = null;
        TableUser = null;
        TableScale = _table.Scale;
        TableDraw = _table.DrawPattrn;
        TableBG = _table.BackGroundID;
        TableBGM = _table.BgmID;
        TableSE = _table.SeID;
        IsTableBoss = _table.IsBoss;
        TableFileName = _table.FileName;
        TableEvName = _table.EvName;
        TableStealID_0 = _table.StealItemID_0;
        TableStealID_Save = TableStealID_0;
        TableStealID_1 = _table.StealItemID_1;
        TableStealCount_0 = _table.StealItemCount_0;
        TableStealCount_1 = _table.StealItemCount_1;
        TableStealRate_0 = _table.StealItemRate_0;
        TableStealRate_1 = _table.StealItemRate_1;

        int _tableMax = _table.EnemyID.Count;
        TableEnemyID = new int[_tableMax];
        for (int i = 0; i < _tableMax; ++i)
        {
            TableEnemyID[i] = _table.EnemyID[i];
            Debug.LogError("55555====" + _tableMax + "_" + TableEnemyID[i]);
        }
        // Exactly five action entries are copied, so each of the table's action lists must hold at
        // least five.
        _tableMax = 5;
        TableAction = new int[_tableMax];
        TableSkill = new int[_tableMax];
        TableUser = new int[_tableMax];
        for (int i = 0; i < _tableMax; ++i)
        {
            TableAction[i] = _table.EnemyAction[i];
            TableSkill[i] = _table.EnemySkillID[i];
            TableUser[i] = _table.EnemySkillUse[i];
        }
    }

    public int GetResultGold()
    {
        // Gold reward is the sum of enemyData column 18 over each listed enemy, counting repeats.
        int _sum = 0;
        int _max = TableEnemyID.Length;
        for (int i = 0; i < _max; ++i)
        {
            _sum += enemyData[TableEnemyID[i], 18];
        }
        return _sum;
    }

    public int GetResultEXP()
    {
        // Experience reward is the sum of column 19 over each listed enemy.
        int _sum = 0;
        int _max = TableEnemyID.Length;
        for (int i = 0; i < _max; ++i)
        {
            _sum += enemyData[TableEnemyID[i], 19];
        }
        return _sum;
    }

    public void GetResultItem(ref string _name, ref string _num)
    {
        // Rolls each listed enemy's drop and adds successful drops to the inventory. Repeated item
        // IDs are merged into one line: two drops of item 7 with count 1 become a single line with
        // "×2".
        int _enemyID;
        int _itemID;
        int _itemCount;
        int _percent;
        List<int> _multipleItemIDList = new List<int>();
        List<int> _multipleItemIDCountList = new List<int>();
        int _max = TableEnemyID.Length;
        for (int i = 0; i < _max; ++i)
        {
            _enemyID = (int)TableEnemyID[i];
            _itemID = (int)enemyData[_enemyID, 20];
            _itemCount = (int)enemyData[_enemyID, 21];
            _percent = (int)enemyData[_enemyID, 22];
            Debug.LogError("6666666====" + _enemyID + "_" + _itemID +"_" + _itemCount +"_" + _percent);
            if (_itemID < 0)
            {
                continue;
            }
            if (_itemCount <= 0)
            {
                continue;
            }
            if (_percent <= 0)
            {
                continue;
            }

            if (UnityEngine.Random.Range(0, 100) < _percent)
            {
                if (!_multipleItemIDList.Contains(_itemID))
                {
                    _multipleItemIDList.Add(_itemID);
                    _multipleItemIDCountList.Add(_itemCount);
                }
                else
                {
                    _multipleItemIDCountList[_multipleItemIDList.IndexOf(_itemID)] += _itemCount;
                }
                AddItem(_itemID, _itemCount);
                Debug.LogError("99999999999===" + _itemID + "_" + _itemCount);
            }
        }
        // Lines are appended to whatever text the caller passed in, with a newline placed only
        // between entries, never before the first when the string starts empty.
        bool _isPrevNameNull = String.IsNullOrEmpty(_name);
        bool _isPrevNumNull = String.IsNullOrEmpty(_num);
        _max = _multipleItemIDList.Count;

        for (int i = 0; i < _max; ++i)
        {
            if (!_isPrevNameNull)
            {
                _name += "\n";
            }
            else
            {
                _isPrevNameNull = false;
            }

            _name += itemStr[_multipleItemIDList[i], 0];

            if (!_isPrevNumNull)
            {
                _num += "\n";
            }
            else
            {
                _isPrevNumNull = false;
            }

            _num += "×" + _multipleItemIDCountList[i].ToString();
            Debug.LogError("77777777===" + _num + _name);
        }
    }

    public void GetResultItemEvent(int _count, int[] _id, int[] _len, ref string _name, ref string _num)
    {
        // Adds each given item to the inventory and appends its name and count as new lines,
        // following the same separator rule as GetResultItem.
        bool _isPrevNameNull = String.IsNullOrEmpty(_name);
        bool _isPrevNumNull = String.IsNullOrEmpty(_num);
        for (int i = 0; i < _count; ++i)
        {
            if (!_isPrevNameNull)
            {
                _name += "\n";
            }
            else
            {
                _isPrevNameNull = false;
            }
            _name += itemStr[_id[i], 0];
            if (!_isPrevNumNull)
            {
                _num += "\n";
            }
            else
            {
                _isPrevNumNull = false;
            }
            _num += "×" + _len[i];

            AddItem(_id[i], _len[i]);
        }
    }

    public int GetEnemyTableID()
    {
        // Random.Range with int arguments excludes the upper bound, so any listed entry can be
        // picked and the index never runs past the end.
        int _tableMax = TableEnemyID.Length;
        return (TableEnemyID[UnityEngine.Random.Range(0, _tableMax)]);
    }

    public int GetEnemyTableLength()
    {
        return TableEnemyID.Length;
    }

    public void SetBattlePartyLength()
    {
        // Counts the filled party slots for GetBattlePartyLength, which returns -1 until this has
        // run.
        int _count = 0;
        for (int i = 0; i < 4; ++i)
        {
            if (dataParty[i] >= 0)
            {
                ++_count;
            }
        }

        BattlePartyLength = _count;
    }

    public int GetBattlePartyLength()
    {
        return BattlePartyLength;
    }

    public int GetNowChapter()
    {
        // Returns the first big chapter whose flag is not yet set, or the last chapter once all
        // flags are set.
        UserLibrary.GEvent __GEvent = SingletonMonoBehaviour<UserLibrary.GEvent>.Instance;
        int _chapterMax = chBData.GetLength(0);
        for(int i = 0; i < _chapterMax; ++i)
        {
            if(!__GEvent.CheckFlag(chBData[i, 1]))
            {
                return chBData[i, 0];
            }
        }
        return chBData[_chapterMax - 1, 0];
    }

    public int GetChapterProgress(int _id)
    {
        // Percentage of sub-chapters in big chapter _id whose finish flag is set, truncated. For
        // example, 3 of 4 gives 75.
        UserLibrary.GEvent __GEvent = SingletonMonoBehaviour<UserLibrary.GEvent>.Instance;
        int i;
        int _chapterMax = chSData.GetLength(0);
        int _progressEndCount = 0;
        int _hitProgressEndCount = 0;
        for (i = 0; i < _chapterMax; ++i)
        {
            if(_id == chSData[i, 1])
            {
                ++_progressEndCount;
                if(__GEvent.CheckFlag(chSData[i, 3]))
                {
                    ++_hitProgressEndCount;
                }
            }
        }
        return (int)((float)_hitProgressEndCount / (float)_progressEndCount * 100.0f);
    }
    public int GetChapterNowChild(int _id)
    {
        // Returns the row index, not the ID, of the unfinished sub-chapter in chapter _id with the
        // lowest ID, or -1 when all are finished. Only IDs below 999 can be chosen.
        UserLibrary.GEvent __GEvent = SingletonMonoBehaviour<UserLibrary.GEvent>.Instance;
        int _progress = 999;
        int _war = -1;
        int _seachMax = chSData.GetLength(0);
        for (int i = 0; i < _seachMax; ++i)
        {
            if (_id != chSData[i, 1])
            {
                continue;
            }
            if (!__GEvent.CheckFlag(chSData[i, 3]))
            {
                if (_progress > chSData[i, 0])
                {
                    _progress = chSData[i, 0];
                    _war = i;
                }
            }
        }
        return _war;
    }

    public void AddParty(int _id)
    {
        // Does nothing if the character is already in the party or all four slots are full.
        // Otherwise the character takes the first empty slot and the field scene is told.
        for (int i = 0; i < 4; ++i)
        {
            if (dataParty[i] == _id)
            {
                return;
            }
        }

        int _sp = -1;
        for (int i = 0; i < 4; ++i)
        {
            if (dataParty[i] < 0)
            {
                _sp = i;
                break;
            }
        }

        if (_sp == -1)
        {
            return;
        }

        dataParty[_sp] = (short)_id;

        SingletonMonoBehaviour<SceneManager>.Instance.GetScene<FieldScene>(UserScene.eSceneKind.Field).AddParty(_id);
    }

    public void DelParty(int _id)
    {
        // Removes the first match and shifts later members left, keeping the party packed. For
        // example, [0, 2, 5, -1] with 2 removed becomes [0, 5, -1, -1]. The character manager is
        // notified only when the character was found.
        bool _flag = false;
        for (int i = 0; i < 4; ++i)
        {
            if (!_flag)
            {
                if (dataParty[i] == _id)
                {
                    dataParty[i] = -1;
                    _flag = true;
                }
            }
            else
            {
                dataParty[i - 1] = dataParty[i];
            }
        }

        if (_flag)
        {
            dataParty[3] = -1;
            CharacterManager.Instance.DelParty(_id);
        }
    }

    public bool IsCheckSilence(int _type)
    {
		// State 7 active means the side cannot use skills.
		return (btST[_type][7] > 0);
    }

    public bool IsCheckSleep(int _type)
    {
        // State 5 active means the side is asleep.
        return (btST[_type][5] > 0);
    }

    public void RemoveSleep(int _type)
    {
        // Clears sleep and its icon at once, without waiting for the pending changes to be merged.
        btST[_type][5] = 0;
        SingletonMonoBehaviour<SceneManager>.Instance.GetScene<BattleScene>(UserScene.eSceneKind.Battle).RemoveStateIcon(_type, 5);
    }

    public bool IsCheckFreeze(int _type)
    {
        // State 6 active; CalcSkillDamage doubles element-20 damage against it.
        return (btST[_type][6] > 0);
    }
}

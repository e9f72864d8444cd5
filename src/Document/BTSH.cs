/*
 * Collects battle-screen constants in one class with no state or methods. They cover debug skip
 * switches, tap wait ids, slash-separated hierarchy paths for buttons, windows, bars and enemy
 * images, and integer codes for turn steps. The rest are effect numbers, damage prefab numbers,
 * on-effect kinds and two display messages. Some paths are built by concatenating earlier
 * constants, so editing a base path also moves every path derived from it.
 */
using UnityEngine;
using UnityEngine.UI;

namespace BattleSceneHeader
{
    public class BTSH
    {
        //テストスキップ用
        /// <summary>
        /// 会話行をスキップするときTrue
        /// </summary>
        public const bool D_TALK_SKIP = true; //会話行をスキップするならTrue

        /// <summary>
        /// コマンドが×だったときスキップするか
        /// </summary>
        public const bool D_COMMAND_CHECK_SKIP = true; //戦闘中のコマンド選択で×を読み込んでもスタートへ行く。

        /// <summary>
        /// コメント読み飛ばすか
        /// </summary>
        public const bool D_COMMENT_SKIP = true;

        /// <summary>
        /// The attack and guard tap ids share the same pair of values, 9 and 10, so a stored id
        /// alone cannot tell an attack wait from a guard wait.
        /// </summary>
        public const int ATTACK_TAP_WAIT_ID = 9;
        public const int ATTACK_TAP_END_ID = 10;
        public const int GUARD_TAP_WAIT_ID = 9;
        public const int GUARD_TAP_END_ID = 10;

        //パス
        public const string BUTTON_ATTACK_PATH = "Group1/AttackButton";
        public const string BUTTON_GUARD_PATH = "Group1/GuardButton";
        public const string BUTTON_CANSEL_PATH = "Group3/CanselButton";
        public const string BUTTON_AUTO_PATH = "Group2/AutoButton";
        /// <summary>
        /// Unlike BUTTON_AUTO_PATH this has no Group2 prefix, so it only matches when looked up
        /// from the node that directly contains AutoButton.
        /// </summary>
        public const string BUTTON_AUTO_TEXT_PATH = "AutoButton/Text";
        public const string BUTTON_ITEM_PATH = "Group2/ItemButton";
        public const string BUTTON_ESCAPE_PATH = "Group2/EscapeButton";
        public const string BUTTON_HERO_PATH = "Group4/Hero";
        public const string BUTTON_SKILL_PATH = "Group1/Player";
        /// <summary>
        /// This is the last segment of BUTTON_SKILL_PATH, so it reaches the same Player node when
        /// looked up one level deeper, from Group1.
        /// </summary>
        public const string BUTTON_SKILL_FRONT_PATH = "Player";

        public const string COMMENT_WINDOW_PATH = "Window";
        public const string COMMENT_MESSAGE_PATH = "Window/Message";

        /// <summary>
        /// Equal to COMMENT_WINDOW_PATH; the talk and comment windows share the Window name, and
        /// each talk path below extends it by one segment.
        /// </summary>
        public const string TALK_WINDOW_BASE_PATH = "Window";

        public const string TALK_WINDOW_PATH = "Window/WindowMain";
        public const string TALK_NAME_PATH = "Window/Name";
        public const string TALK_ICON_PATH = "Window/Icon";
        public const string TALK_TEXT_PATH = "Window/Text";

        public const string HP_IMAGE_BACK_PATH = "Group1/BarBack";

        /// <summary>
        /// Built by concatenation to Group1/BarBack/StateArea, so the state area always sits under
        /// whatever HP_IMAGE_BACK_PATH names.
        /// </summary>
        public const string STATE_AREA_PATH = HP_IMAGE_BACK_PATH + "/StateArea";

        public const string HP_NUM_MAX_PATH = "Group1/HitPointNumberMax";
        public const string HP_NUM_NOW_PATH = "Group1/HitPointNumber";

        public const string BT_CRATOR_VIEW_PATH = "View";
        public const string BT_BG_PATH = "BackImage";

        public const string LOSE_CHECK_PATH = "Check";
        /// <summary>
        /// Each lose path is prefixed with LOSE_CHECK_PATH, for example Check/Window/Yes/Text for
        /// the yes label.
        /// </summary>
        public const string LOSE_MESSAGE_PATH = LOSE_CHECK_PATH + "/Window/Message";
        public const string LOSE_YES_TEXT_PATH = LOSE_CHECK_PATH + "/Window/Yes/Text";
        public const string LOSE_NO_TEXT_PATH = LOSE_CHECK_PATH + "/Window/No/Text";
        public const string ENEMY_IMAGE_PATH = "EnemyImage";
        public const string ENEMY_SHADOW_PATH = "EnemyShadow"; //敵のシャドウのイメージパス

        //オートコマンド用
        public const int TURN_ENEMY_APPEAR = 0;
        public const int TURN_ENEMY_APPEAR_COMMENT = 1;
        public const int TURN_PLAY_EVENT = 2;
        public const int TURN_CALC_NOT_ACTION = 3;
        public const int TURN_CALC_REGEN = 4;
        public const int TURN_INPUT_COMMAND = 5;
        public const int TURN_EFFECT = 6;
        public const int TURN_DAMAGE = 7;
        public const int TURN_CALC_BAD_STATE = 8;
        public const int TURN_EN_START = 9;
        public const int TURN_EN_ACTION = 10;
        public const int TURN_START = 11;


        /// <summary>
        /// The turn codes skip 12 to 15, 26 and 30; every defined value is distinct, so one int
        /// names exactly one step.
        /// </summary>
        public const int TURN_WIN_ENEMY_HIED = 16;
        public const int TURN_WIN_RESULT_UI_SHOW = 17;
        public const int TURN_LOSE_UI_SHOW = 18;
        public const int TURN_LOSE_INPUT = 19;
        public const int TURN_CHECK_ESCAPE = 20;
        public const int TURN_ESCAPE_SUCCESS = 21;
        public const int TURN_ESCAPE_FAILURE = 22;
        public const int TURN_ITEM_SET = 23;
        public const int TURN_ITEM_SELECT = 24;
        public const int TURN_CALC_ITEM = 25;

        public const int TURN_SKILL_SET = 27;
        public const int TURN_SKILL_SELECT = 28;
        public const int TURN_CALC_SKILL = 29;
        public const int TURN_PREV_EVENT = 31;
        public const int TURN_UI_IN = 32;
        public const int TURN_CMD_TAP_WAIT = 33;
        public const int TURN_CMD_TAP_WAIT_END = 34;
        public const int TURN_TALK_OF = 35;

        public const int TURN_ON_EFFECT = 36;
        public const int TURN_TALK_DF = 37;
        public const int TURN_EN_AT_COMMENT = 38;
        public const int TURN_NOT_SKILL = 39;//スキルを使えなかった時のみ


        //EFFECT
        public const int EFF_BA_PO = 86;
        public const int EFF_BA_BU = 87;
        public const int EFF_BA_VE = 88;
        public const int EFF_BA_CU = 93;
        /// <summary>
        /// EFF_BA_ST_TA, EFF_REGEN_TA and EFF_NOT_AC_TA all equal 5, so they cannot be told apart
        /// by value.
        /// </summary>
        public const int EFF_BA_ST_TA = 5;

        /// <summary>
        /// The values 86 to 94 are split between this group and the one above, with EFF_BA_CU at 93
        /// and EFF_REGEN at 94.
        /// </summary>
        public const int EFF_NOT_AC_SLI = 89;
        public const int EFF_NOT_AC_PA = 90;
        public const int EFF_NOT_AC_SLE = 91;
        public const int EFF_NOT_AC_FR = 92;
        public const int EFF_REGEN = 94;

        public const int EFF_REGEN_TA = 5;
        public const int EFF_NOT_AC_TA = 5;
        public const int EFF_SK_READY = 8;
        public const int EFF_SK_READY_NOW = 130;

        public const int EFF_LOSE_0 = 79;
        public const int EFF_LOSE_1 = 80;

        //ダメージプレファブ番号
        public const int NORMAL_NUM = 0;
        /// <summary>
        /// The damage prefab numbers run 0 to 4 with no gaps or repeats.
        /// </summary>
        public const int HEAL_NUM = 1;
        public const int CRITICAL_NUM = 2;
        public const int ELEMENT_NUM = 3;
        public const int MISS_NUM = 4;

        /// <summary>
        /// On-effect kinds run from 0 to 37 in steps of one, 38 values in all, with no repeats.
        /// </summary>
        public const int ON_EFF_KIND_STEAL_S = 0;
        public const int ON_EFF_KIND_STEAL_F = 1;
        public const int ON_EFF_KIND_PO = 2;
        public const int ON_EFF_KIND_BU = 3;
        public const int ON_EFF_KIND_VE = 4;
        public const int ON_EFF_KIND_SLI = 5;
        public const int ON_EFF_KIND_PA = 6;
        public const int ON_EFF_KIND_SLE = 7;
        public const int ON_EFF_KIND_FR = 8;
        public const int ON_EFF_KIND_SI = 9;
        public const int ON_EFF_KIND_WE = 10;
        public const int ON_EFF_KIND_CU = 11;
        public const int ON_EFF_KIND_RE = 12;
        public const int ON_EFF_KIND_VI = 13;
        public const int ON_EFF_KIND_RA = 14;
        public const int ON_EFF_KIND_CO = 15;
        public const int ON_EFF_KIND_ST_BA = 16;
        public const int ON_EFF_KIND_BA = 17;
        public const int ON_EFF_KIND_TW = 18;
        public const int ON_EFF_KIND_EL_RS = 19;
        public const int ON_EFF_KIND_EL_UN = 20;
        public const int ON_EFF_KIND_BF_AT = 21;
        public const int ON_EFF_KIND_BF_DF = 22;
        public const int ON_EFF_KIND_BF_CR = 23;
        public const int ON_EFF_KIND_BF_CO = 24;
        public const int ON_EFF_KIND_BF_AV = 25;
        public const int ON_EFF_KIND_DBF_AT = 26;
        public const int ON_EFF_KIND_DBF_DF = 27;
        public const int ON_EFF_KIND_DBF_CR = 28;
        public const int ON_EFF_KIND_DBF_CO = 29;
        public const int ON_EFF_KIND_DBF_AV = 30;
        public const int ON_EFF_KIND_DEAD_VE = 31;
        public const int ON_EFF_KIND_DEAD_CU = 32;
        public const int ON_EFF_KIND_RUN_SLI = 33;
        public const int ON_EFF_KIND_RUN_PA = 34;
        public const int ON_EFF_KIND_RUN_SLE = 35;
        public const int ON_EFF_KIND_RUN_FR = 36;
        public const int ON_EFF_KIND_ESCAPE_F = 37;

        /// <summary>
        /// Two fixed messages, one for the enemy appearing and one for the enemy counterattacking,
        /// kept as literal Japanese text.
        /// </summary>
        public const string COMMENT_ENEMY_APPEAR = "敵出現！！！";
        public const string COMMENT_ENEMY_ATTACK = "敵の反撃だ！！";
    }
}

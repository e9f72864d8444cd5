/// <summary>
/// Maps numeric text ids to display strings in each supported language, with every string written
/// as a literal in code. The public const ints name the ids; callers pass them in, and the same
/// constants serve as the case labels of one large switch in GetLocaleText, so each id appears
/// exactly once as a label and the compiler rejects two labels with the same number.
/// GetLocaleText(id) reads the current language from the LocaleManager singleton and forwards to
/// GetLocaleText(id, language). That overload picks an outer case by id and an inner case by
/// language, and any language other than JP, TW and CN falls to the inner default arm, which holds
/// the English text. Strings come back with their 【...】 tokens and Unity rich-text tags untouched,
/// so substitution and rendering are left to the caller, and an id with no case returns
/// string.Empty. The nested TEXT_NAME class only re-exports four of these ids under other names.
/// </summary>
public static class LocaleTextNames
{
	/// <summary>
	/// Ids are grouped here by name prefix only; the numbers do not follow the grouping, e.g. the
	/// UTIL ids are 0, 1, 60, 97, 131, 139, 318, 319 and 340. Counting the literal cases 343, 344
	/// and 345 inside GetLocaleText, the ids use every integer from 0 to 345 exactly once, so the
	/// next free value is 346. Because these are const, their values are compiled into each caller,
	/// so renumbering an id only takes effect in code that is rebuilt.
	/// </summary>
	public const int UTIL_GAME_TITLE_ID = 0;
	/// <summary>
	/// The text for this id carries the token 【数値】, which GetLocaleText returns unreplaced in every
	/// language.
	/// </summary>
	public const int UTIL_CHARA_LEVEL_ID = 1;
	/// <summary>
	/// Lookups go by value only, so declaring 60 here next to 0 and 1 has no effect on ordering;
	/// UTIL_LOADING_2_ID below is 340 and sits far away in value.
	/// </summary>
	public const int UTIL_LOADING_ID = 60;
	/// <summary>
	/// 340 lies in the block of values from 330 to 342 that are spread across several groups, each
	/// placed beside the group whose prefix it shares.
	/// </summary>
	public const int UTIL_LOADING_2_ID = 340;
	/// <summary>
	/// Also exported as TEXT_NAME.SNS_PLAY_ADVISE, so both names reach the same case.
	/// </summary>
	public const int UTIL_HASH_TAG_ID = 97;
	/// <summary>
	/// 131 falls inside the run of TITLE ids (130 and 132), although the name carries the UTIL
	/// prefix.
	/// </summary>
	public const int UTIL_DEF_PLAYER_NAME_ID = 131;
	public const int UTIL_CHAPTER_ID = 139;
	/// <summary>
	/// UTIL_PLAYER_ID and UTIL_ENEMY_ID are adjacent values, 318 and 319, declared between the HELP
	/// and LAN runs in value order.
	/// </summary>
	public const int UTIL_PLAYER_ID = 318;
	public const int UTIL_ENEMY_ID = 319;

	/// <summary>
	/// The EL ids are contiguous, 2 for EL_BEAST_ID through 23 for EL_ALL_ID, 22 values in
	/// declaration order with no gaps, and the BUF run starts immediately after at 24.
	/// </summary>
	public const int EL_BEAST_ID = 2;
	public const int EL_PLANT_ID = 3;
	public const int EL_ZOMBI_ID = 4;
	public const int EL_MUSHI_ID = 5;
	public const int EL_GOST_ID = 6;
	public const int EL_HUMAN_ID = 7;
	public const int EL_SUISEI_ID = 8;
	public const int EL_ZERI_ID = 9;
	public const int EL_BIRD_ID = 10;
	public const int EL_HEBI_ID = 11;
	public const int EL_DORAGON_ID = 12;
	/// <summary>
	/// EL_FIRE_ID is 13; the ids from here to EL_DARK_ID at 20 are also contiguous.
	/// </summary>
	public const int EL_FIRE_ID = 13;
	public const int EL_WATER_ID = 14;
	public const int EL_ICE_ID = 15;
	public const int EL_TUNDER_ID = 16;
	public const int EL_EARTH_ID = 17;
	public const int EL_WIND_ID = 18;
	public const int EL_LIGHT_ID = 19;
	public const int EL_DARK_ID = 20;
	public const int EL_HEAL_ID = 21;
	public const int EL_PHYSICAL_ID = 22;
	/// <summary>
	/// 23 is the last EL value; BUF_POISON_ID continues at 24.
	/// </summary>
	public const int EL_ALL_ID = 23;

	/// <summary>
	/// The BUF ids run contiguously from 24 to 42, 19 values. For the ten names from POISON to
	/// CURSE (24 to 33), the matching ST_RS id is always the BUF id plus 26, e.g. BUF_CURSE_ID 33
	/// plus 26 gives ST_RS_CURSE_ID 59, and the matching BUF_MES id is the BUF id plus 160, e.g. 24
	/// plus 160 gives BUF_MES_POISON_ID 184. No code here relies on these offsets.
	/// </summary>
	public const int BUF_POISON_ID = 24;
	public const int BUF_YAKEDO_ID = 25;
	public const int BUF_MOUDOKU_ID = 26;
	public const int BUF_SLIP_ID = 27;
	public const int BUF_MAHI_ID = 28;
	public const int BUF_SLEEP_ID = 29;
	public const int BUF_FREEZ_ID = 30;
	public const int BUF_SILENCE_ID = 31;
	public const int BUF_WEAK_ID = 32;
	public const int BUF_CURSE_ID = 33;
	/// <summary>
	/// The plus-160 offset to BUF_MES still holds here (34 plus 160 gives BUF_MES_REJENE_ID 194),
	/// but no ST_RS id corresponds to it.
	/// </summary>
	public const int BUF_RIJENE_ID = 34;
	/// <summary>
	/// No BUF_MES or ST_RS constant shares the MIRAGE suffix, so 35 has only this label text.
	/// </summary>
	public const int BUF_MIRAGE_ID = 35;
	public const int BUF_RAGE_ID = 36;
	public const int BUF_CONCENT_ID = 37;
	/// <summary>
	/// BUF_BARRIER_BUF_ID 38 pairs by name with BUF_MES_BARIA_BUF_ID 197, an offset of 159, so the
	/// plus-160 pattern of the earlier BUF ids stops at RIJENE.
	/// </summary>
	public const int BUF_BARRIER_BUF_ID = 38;
	public const int BUF_BARRIER_ID = 39;
	public const int BUF_BIKILT_ID = 40;
	/// <summary>
	/// The message id with the same suffix is BUF_MES_EL_RESIST_ID, 332, outside the 184 to 216
	/// block.
	/// </summary>
	public const int BUF_EL_RESIST_ID = 41;
	public const int BUF_EL_MUKOU_ID = 42;

	/// <summary>
	/// The BUF_MES and BUF_RUN ids fill 184 to 216 without gaps, plus BUF_MES_CR_ID 331 and
	/// BUF_MES_EL_RESIST_ID 332. Every text in this family begins with the token 【味方or敵】 in all
	/// three written arms.
	/// </summary>
	public const int BUF_MES_POISON_ID = 184;
	public const int BUF_MES_YAKEDO_ID = 185;
	public const int BUF_MES_MOUDOKU_ID = 186;
	public const int BUF_MES_SLIP_ID = 187;
	public const int BUF_MES_MAHI_ID = 188;
	public const int BUF_MES_SLEEP_ID = 189;
	public const int BUF_MES_FREEZ_ID = 190;
	public const int BUF_MES_SILENCE_ID = 191;
	public const int BUF_MES_WEAK_ID = 192;
	public const int BUF_MES_CURSE_ID = 193;
	public const int BUF_MES_REJENE_ID = 194;
	public const int BUF_MES_AVOID_ID = 195;
	public const int BUF_MES_COMBO_ID = 196;
	/// <summary>
	/// 331 is declared among 184 to 216 so that it reads next to the COMBO message; the number
	/// itself follows 330.
	/// </summary>
	public const int BUF_MES_CR_ID = 331;
	public const int BUF_MES_BARIA_BUF_ID = 197;
	public const int BUF_MES_BARIA_ID = 198;
	public const int BUF_MES_BIKILT_ID = 199;
	/// <summary>
	/// 332 follows 331; its text needs two tokens, 【味方or敵】 and 【属性名】.
	/// </summary>
	public const int BUF_MES_EL_RESIST_ID = 332;
	public const int BUF_MES_EL_MUKOU_ID = 200;
	/// <summary>
	/// BUF_MES_AT_UP_ID through BUF_MES_AVOID_DOWN_ID run 201 to 210: five "up" ids and then five
	/// "down" ids in the same stat order AT, DF, CR, COMBO, AVOID.
	/// </summary>
	public const int BUF_MES_AT_UP_ID = 201;
	public const int BUF_MES_DF_UP_ID = 202;
	public const int BUF_MES_CR_UP_ID = 203;
	public const int BUF_MES_COMBO_UP_ID = 204;
	public const int BUF_MES_AVOID_UP_ID = 205;
	public const int BUF_MES_AT_DOWN_ID = 206;
	public const int BUF_MES_DF_DOWN_ID = 207;
	public const int BUF_MES_CR_DOWN_ID = 208;
	public const int BUF_MES_COMBO_DOWN_ID = 209;
	public const int BUF_MES_AVOID_DOWN_ID = 210;
	/// <summary>
	/// The BUF_RUN ids, 211 to 216, carry texts for a status that is already in effect, while the
	/// BUF_MES ids of the same names carry texts for when it is applied.
	/// </summary>
	public const int BUF_RUN_MOUDOKU_ID = 211;
	public const int BUF_RUN_CURSE_ID = 212;
	public const int BUF_RUN_SLIP_ID = 213;
	public const int BUF_RUN_MAHI_ID = 214;
	public const int BUF_RUN_SLEEP_ID = 215;
	public const int BUF_RUN_FREEZ_ID = 216;

	/// <summary>
	/// The ST ids run contiguously from 43 to 59: seven stat labels (43 to 49), then ten resistance
	/// labels (50 to 59) in the same order as BUF_POISON_ID to BUF_CURSE_ID.
	/// </summary>
	public const int ST_HP_ID = 43;
	public const int ST_AT_ID = 44;
	public const int ST_DF_ID = 45;
	public const int ST_CR_ID = 46;
	public const int ST_COMBO_ID = 47;
	public const int ST_AVOID_ID = 48;
	public const int ST_GROW_ID = 49;
	public const int ST_RS_POISON_ID = 50;
	public const int ST_RS_YAKEDO_ID = 51;
	public const int ST_RS_MOUDOKU_ID = 52;
	public const int ST_RS_SLIP_ID = 53;
	public const int ST_RS_MAHI_ID = 54;
	public const int ST_RS_SLEEP_ID = 55;
	public const int ST_RS_FREEZ_ID = 56;
	public const int ST_RS_SILENCE_ID = 57;
	public const int ST_RS_WEAK_ID = 58;
	public const int ST_RS_CURSE_ID = 59;

	/// <summary>
	/// ITEM ids are 61 to 66 plus ITEM_HAVE_COUNT_ID at 330, whose count token is 【数値】 rather than
	/// the 【個数】 used by SHOP_HAVE_COUNT_ID.
	/// </summary>
	public const int ITEM_USE_YES_ID = 61;
	public const int ITEM_USE_NO_ID = 62;
	public const int ITEM_NON_HAVE_ID = 63;
	public const int ITEM_USE_CHECK_ID = 64;
	/// <summary>
	/// 330 is the lowest value of the scattered block 330 to 342.
	/// </summary>
	public const int ITEM_HAVE_COUNT_ID = 330;
	public const int ITEM_NON_BREAK_ID = 65;
	public const int ITEM_NON_SELECT_ID = 66;

	/// <summary>
	/// RST ids 67 to 71 are contiguous; four of their five texts contain tokens such as 【金額】 or
	/// 【経験値】 that the caller must replace.
	/// </summary>
	public const int RST_GET_GOLD_ID = 67;
	public const int RST_GET_EXP_ID = 68;
	public const int RST_GET_ITEM_ID = 69;
	public const int RST_EXP_DOUBLE_ID = 70;
	public const int RST_LEARN_SKILL_ID = 71;

	/// <summary>
	/// BILL ids form two runs, 72 to 86 and 106 to 111; the second run are confirmation prompts
	/// that share the tokens 【通貨】, 【数値】 and 【所持数値】.
	/// </summary>
	public const int BILL_USE_STAR_YES_ID = 72;
	public const int BILL_USE_STAR_NO_ID = 73;
	public const int BILL_WATCH_VIDEO_ID = 74;
	public const int BILL_WATCH_VIDEO_YES_ID = 75;
	public const int BILL_WATCH_VIDEO_NO_ID = 76;
	public const int BILL_WATCH_VIDEO_BTN_ID = 77;
	public const int BILL_AUTOCHARGE_ID = 78;
	public const int BILL_RESTORE_ID = 79;
	public const int BILL_GOTO_LIB_ID = 80;
	public const int BILL_GOTO_LIB_YES_ID = 81;
	public const int BILL_GOTO_LIB_NO_ID = 82;
	public const int BILL_VIDEO_MES_NON_WATCH_ID = 83;
	public const int BILL_VIDEO_MES_SKIP_ID = 84;
	public const int BILL_VIDEO_MES_FAILED_ID = 85;
	public const int BILL_VIDEO_MES_SUCCESS_ID = 86;
	/// <summary>
	/// BILL_USE_STAR_TREASURE_ID to BUF_USE_STAR_EXP_ID are 106 to 111, between the SKL run ending
	/// at 105 and the TITLE run starting at 112.
	/// </summary>
	public const int BILL_USE_STAR_TREASURE_ID = 106;
	public const int BILL_USE_STAR_GATE_ID = 107;
	public const int BILL_USE_STAR_RECOVARY_ID = 108;
	public const int BILL_USE_STAR_ATTACK_ID = 109;
	public const int BILL_USE_STAR_REVIVAL_ID = 110;
	public const int BILL_USE_STAR_EXP_ID = 111;

	/// <summary>
	/// SS ids run 87 to 96; SS_SAVE_ID and SS_SAVE_FAILED_ID are also exported through TEXT_NAME.
	/// </summary>
	public const int SS_SAVE_ID = 87;
	public const int SS_SAVE_FAILED_ID = 88;
	public const int SS_SAVE_BTN_ID = 89;
	public const int SS_SHARE_BTN_ID = 90;
	public const int SS_DEL_ID = 91;
	public const int SS_DEL_OK_ID = 92;
	public const int SS_DEL_NO_ID = 93;
	public const int SS_PERMIT_CHECK_ID = 94;
	public const int SS_PERMIT_CHECK_YES_ID = 95;
	public const int SS_PERMIT_CHECK_NO_ID = 96;

	/// <summary>
	/// SKL ids run 98 to 105; the three FORMT ids hold format texts with a single 【数値】 token each.
	/// </summary>
	public const int SKL_TITLE_ID = 98;
	public const int SKL_EFF_ID = 99;
	public const int SKL_FLAG_ID = 100;
	public const int SKL_LIMIT_ID = 101;
	public const int SKL_NONE_ID = 102;
	public const int SKL_COUNT_FORMT_ID = 103;
	public const int SKL_COOL_FORMT_ID = 104;
	public const int SKL_TURN_FORMT_ID = 105;

	/// <summary>
	/// TITLE ids cover 112 to 138 except 131, plus TITLE_TRANSFOR_CHECK_2_ID at 339. Several
	/// dialogs use a CHECK, CHECK_YES and CHECK_NO triple: a question text and its two button
	/// labels.
	/// </summary>
	public const int TITLE_COPYRIGHT_ID = 112;
	public const int TITLE_TOUCH_SCREEN_ID = 113;
	public const int TITLE_CMD_TRANSFOR_ID = 114;
	public const int TITLE_CMD_CONTINUE_ID = 115;
	public const int TITLE_CMD_NEWGAME_ID = 116;
	public const int TITLE_EULA_CHECK_ID = 117;
	public const int TITLE_EULA_CHECK_YES_ID = 118;
	public const int TITLE_EULA_CHECK_NO_ID = 119;
	public const int TITLE_EULA_VERSION_ID = 120;
	public const int TITLE_NEWGAME_CHECK_ID = 121;
	public const int TITLE_NEWGAME_CHECK_YES_ID = 122;
	public const int TITLE_NEWGAME_CHECK_NO_ID = 123;
	public const int TITLE_NEWGAME_CHECK_2_ID = 124;
	public const int TITLE_NEWGAME_CHECK_2_YES_ID = 125;
	public const int TITLE_NEWGAME_CHECK_2_NO_ID = 126;
	public const int TITLE_TRANSFOR_CHECK_ID = 127;
	/// <summary>
	/// 339 is declared between the CHECK and YES ids of the same dialog, although its value is far
	/// from 127 and 128.
	/// </summary>
	public const int TITLE_TRANSFOR_CHECK_2_ID = 339;
	public const int TITLE_TRANSFOR_CHECK_YES_ID = 128;
	public const int TITLE_TRANSFOR_CHECK_NO_ID = 129;
	public const int TITLE_INPUT_NAME_ID = 130;
	/// <summary>
	/// 132 follows UTIL_DEF_PLAYER_NAME_ID at 131, so the TITLE run has a one-value gap here.
	/// </summary>
	public const int TITLE_INPUT_CONFIRM_ID = 132;
	public const int TITLE_INPUT_CHECK_ID = 133;
	public const int TITLE_INPUT_CHECK_YES_ID = 134;
	public const int TITLE_INPUT_CHECK_NO_ID = 135;
	public const int TITLE_QUIT_CHECK_ID = 136;
	public const int TITLE_QUIT_CHECK_YES_ID = 137;
	public const int TITLE_QUIT_CHECK_NO_ID = 138;

	/// <summary>
	/// FIELD ids are 140 to 146 and 158 to 160, with the SHOP run 147 to 157 between them.
	/// </summary>
	public const int FIELD_GUIDE_NON_1_ID = 140;
	public const int FIELD_GUIDE_NON_2_ID = 141;
	public const int FIELD_GET_STAR_ID = 142;
	public const int FIELD_GATE_NON_OPEN_ID = 143;
	public const int FIELD_TREASURE_NON_OPEN_ID = 144;
	public const int FIELD_TREASURE_GET_ITEM_ID = 145;
	public const int FIELD_TREASURE_GET_EMPTY_ID = 146;
	/// <summary>
	/// FIELD_TITLE_BACK_ID, _YES_ID and _NO_ID (158 to 160) form a question and its two buttons.
	/// </summary>
	public const int FIELD_TITLE_BACK_ID = 158;
	public const int FIELD_TITLE_BACK_YES_ID = 159;
	public const int FIELD_TITLE_BACK_NO_ID = 160;

	/// <summary>
	/// SHOP ids run 147 to 157 contiguously.
	/// </summary>
	public const int SHOP_HAVE_GOLD_ID = 147;
	public const int SHOP_BUY_YSE_ID = 148;
	public const int SHOP_BUY_NO_ID = 149;
	public const int SHOP_BUY_SELECT_ID = 150;
	public const int SHOP_SELL_SELECT_ID = 151;
	public const int SHOP_NON_HAVE_ID = 152;
	public const int SHOP_NON_SELL_ID = 153;
	public const int SHOP_NON_GOLD_ID = 154;
	public const int SHOP_BUY_CHECK_ID = 155;
	public const int SHOP_SELL_CHECK_ID = 156;
	public const int SHOP_HAVE_COUNT_ID = 157;

	/// <summary>
	/// Ids 161 to 166 form two dialogs: a message with two buttons (161 to 163) and a
	/// return-to-title question with its two buttons (164 to 166).
	/// </summary>
	public const int REVIEW_TEXT_ID = 161;
	public const int REVIEW_YSE_ID = 162;
	public const int REVIEW_NO_ID = 163;
	public const int REVIEW_TITLE_BACK_ID = 164;
	public const int REVIEW_TITLE_BACK_YES_ID = 165;
	public const int REVIEW_TITLE_BACK_NO_ID = 166;

	/// <summary>
	/// BTL ids run 167 to 183: seven command labels (167 to 173), then message and confirmation
	/// texts.
	/// </summary>
	public const int BTL_CMD_ATTACK_ID = 167;
	public const int BTL_CMD_GUARD_ID = 168;
	public const int BTL_CMD_AUTO_ON_ID = 169;
	public const int BTL_CMD_AUTO_OFF_ID = 170;
	public const int BTL_CMD_ITEM_ID = 171;
	public const int BTL_CMD_ESCAPE_ID = 172;
	public const int BTL_CMD_STAR_ID = 173;
	public const int BTL_USE_ITEM_ID = 174;
	public const int BTL_STEAL_SUCCESS_ID = 175;
	public const int BTL_STEAL_FAILED_ID = 176;
	public const int BTL_SKILL_SILENCE_ID = 177;
	public const int BTL_ESC_CHECK_ID = 178;
	public const int BTL_ESC_CHECK_YES_ID = 179;
	public const int BTL_ESC_CHECK_NO_ID = 180;
	public const int BTL_ESC_NON_ID = 181;
	public const int BTL_ESC_SUCCESS_ID = 182;
	public const int BTL_ESC_FAILED_ID = 183;

	/// <summary>
	/// LOSE ids run 217 to 228: three button labels, then one question with yes and no labels for
	/// each of the three actions, in the same order.
	/// </summary>
	public const int LOSE_TITLE_BACK_ID = 217;
	public const int LOSE_RETRY_ID = 218;
	public const int LOSE_REVIVAL_ID = 219;
	public const int LOSE_TITLE_BACK_CHECK_ID = 220;
	public const int LOSE_TITLE_BACK_CHECK_YES_ID = 221;
	public const int LOSE_TITLE_BACK_CHECK_NO_ID = 222;
	public const int LOSE_RETRY_CHECK_ID = 223;
	public const int LOSE_RETRY_CHECK_YES_ID = 224;
	public const int LOSE_RETRY_CHECK_NO_ID = 225;
	public const int LOSE_REVIVAL_CHECK_ID = 226;
	public const int LOSE_REVIVAL_CHECK_YES_ID = 227;
	public const int LOSE_REVIVAL_CHECK_NO_ID = 228;

	/// <summary>
	/// MENU ids cover 229 to 286 contiguously, plus MENU_AUTO_MES_ID 333, MENU_RECOVARY_20_BTN_2_ID
	/// 334 and MENU_SUGOTOKU_PP_ID 341.
	/// </summary>
	public const int MENU_PLAY_TIME_ID = 229;
	public const int MENU_USE_GOLD_ID = 230;
	public const int MENU_USE_STAR_ID = 231;
	public const int MENU_RECOVARY_BTN_ID = 232;
	public const int MENU_STATUS_BTN_ID = 233;
	public const int MENU_CONFIG_BTN_ID = 234;
	public const int MENU_CHAPTER_ID = 235;
	public const int MENU_CHAPTER_PROGRESS_ID = 236;
	public const int MENU_CHAPTER_NON_RELEASE_ID = 237;
	public const int MENU_CHAPTER_HUMEI_ID = 238;
	public const int MENU_CONFIG_ID = 239;
	public const int MENU_BGM_VOL_ID = 240;
	public const int MENU_SE_VOL_ID = 241;
	public const int MENU_EULA_ID = 242;
	public const int MENU_HELP_ID = 243;
	public const int MENU_DEEP_CONFIG_ID = 244;
	public const int MENU_OTOIAWASE_ID = 245;
	public const int MENU_QUIT_ID = 246;
	public const int MENU_QUIT_CHECK_ID = 247;
	public const int MENU_QUIT_CHECK_YES_ID = 248;
	public const int MENU_QUIT_CHECK_NO_ID = 249;
	public const int MENU_DEEP_CONFIG_TITILE_ID = 250;
	public const int MENU_MINMAP_ALPHA_ID = 251;
	public const int MENU_PAD_ALPHA_ID = 252;
	public const int MENU_PAD_SIZE_ID = 253;
	public const int MENU_PAD_SIZE_S_ID = 254;
	public const int MENU_PAD_SIZE_M_ID = 255;
	public const int MENU_PAD_SIZE_L_ID = 256;
	public const int MENU_PAD_SIZE_XL_ID = 257;
	public const int MENU_LOWMODE_ID = 258;
	public const int MENU_LOWMODE_ON_ID = 259;
	public const int MENU_LOWMODE_OFF_ID = 260;
	/// <summary>
	/// Each option group here is a heading id followed by its option ids; MENU_AUTO_DIR_ID at 261
	/// is followed by its four options, 262 to 265.
	/// </summary>
	public const int MENU_AUTO_DIR_ID = 261;
	public const int MENU_AUTO_DIR_FAST_ID = 262;
	public const int MENU_AUTO_DIR_DEF_ID = 263;
	public const int MENU_AUTO_DIR_SLOW_ID = 264;
	public const int MENU_AUTO_DIR_NONE_ID = 265;
	/// <summary>
	/// The heading for the second option group is 333, while its four options are 266 to 269,
	/// directly after MENU_AUTO_DIR_NONE_ID at 265.
	/// </summary>
	public const int MENU_AUTO_MES_ID = 333;
	public const int MENU_AUTO_MES_FAST_ID = 266;
	public const int MENU_AUTO_MES_DEF_ID = 267;
	public const int MENU_AUTO_MES_SLOW_ID = 268;
	public const int MENU_AUTO_MES_NONE_ID = 269;
	public const int MENU_NOTIFICATION_ID = 270;
	public const int MENU_NOTIFICATION_ON_ID = 271;
	public const int MENU_NOTIFICATION_OFF_ID = 272;
	public const int MENU_KEY_ID = 273;
	public const int MENU_KEY_ON_ID = 274;
	public const int MENU_KEY_OFF_ID = 275;
	public const int MENU_RECOVARY_20_BTN_ID = 276;
	/// <summary>
	/// 334 sits beside MENU_RECOVARY_20_BTN_ID at 276 by name only.
	/// </summary>
	public const int MENU_RECOVARY_20_BTN_2_ID = 334;
	public const int MENU_RECOVARY_ALL_BTN_ID = 277;
	public const int MENU_RECOVARY_USE_ID = 278;
	public const int MENU_STATUS_TITLE_ID = 279;
	public const int MENU_SKILL_LIST_ID = 280;
	public const int MENU_NON_EQUIP_ID = 281;
	public const int MENU_NON_LEARN_ID = 282;
	public const int MENU_ITEM_DEF_NONE_ID = 283;
	public const int MENU_ITEM_UP_ID = 284;
	public const int MENU_ITEM_DOWN_ID = 285;
	public const int MENU_ITEM_EFF_ID = 286;
	/// <summary>
	/// 341 has no other MENU id near it in value.
	/// </summary>
	public const int MENU_SUGOTOKU_PP_ID = 341;

	/// <summary>
	/// HELP ids cover 287 to 317 contiguously, plus HELP_BUF_REJENE_ID 337, HELP_BUF_AVOID_DOWN_ID
	/// 338 and HELP_STAR_PREMIUM_ID 342.
	/// </summary>
	public const int HELP_TITLE_ID = 287;
	public const int HELP_BTN_FIELD_ID = 288;
	public const int HELP_BTN_MENU_ID = 289;
	public const int HELP_BTN_BTL_ID = 290;
	public const int HELP_BTN_STAR_ID = 291;
	public const int HELP_BTN_STORAGE_ID = 292;
	/// <summary>
	/// The HELP_TITLE ids 293 to 297 follow the five HELP_BTN ids 288 to 292 in the same order:
	/// field, menu, battle, star, storage.
	/// </summary>
	public const int HELP_TITLE_FIELD_ID = 293;
	public const int HELP_TITLE_MENU_ID = 294;
	public const int HELP_TITLE_BTL_ID = 295;
	public const int HELP_TITLE_STAR_ID = 296;
	public const int HELP_TITLE_STORAGE_ID = 297;
	public const int HELP_MINMAP_ID = 298;
	public const int HELP_CAMERA_ID = 299;
	public const int HELP_GUIDE_ID = 300;
	public const int HELP_ITEM_ID = 301;
	public const int HELP_MENU_ID = 302;
	public const int HELP_MENU_MAIN_ID = 303;
	public const int HELP_BTL_ID = 304;
	public const int HELP_BUF_POISON_ID = 305;
	public const int HELP_BUF_SLIP_ID = 306;
	public const int HELP_BUF_SLEEP_ID = 307;
	public const int HELP_BUF_SILENCE_ID = 308;
	/// <summary>
	/// 337 is declared between SILENCE (308) and RAGE (309), but its case in GetLocaleText comes
	/// after HELP_BUF_COMBO_UP_ID; the order of cases does not affect lookup.
	/// </summary>
	public const int HELP_BUF_REJENE_ID = 337;
	public const int HELP_BUF_RAGE_ID = 309;
	public const int HELP_BUF_BARIA_BUF_ID = 310;
	public const int HELP_BUF_AT_UP_ID = 311;
	public const int HELP_BUF_AT_DOWN_ID = 312;
	public const int HELP_BUF_DF_UP_ID = 313;
	public const int HELP_BUF_DF_DOWN_ID = 314;
	/// <summary>
	/// 338 lies outside the 305 to 317 run of HELP_BUF ids.
	/// </summary>
	public const int HELP_BUF_AVOID_DOWN_ID = 338;
	public const int HELP_BUF_COMBO_UP_ID = 315;
	public const int HELP_STAR_ID = 316;
	public const int HELP_STORAGE_ID = 317;
	public const int HELP_STAR_PREMIUM_ID = 342;

	/// <summary>
	/// LAN ids are 320 to 329 plus LAN_CN_CHECK_ID 335 and LAN_BTN_ID 336, so the four
	/// language-name ids 321 to 324 and three of the four check ids 325 to 327 are contiguous.
	/// </summary>
	public const int LAN_BTN_ID = 336;
	public const int LAN_SEL_ID = 320;
	public const int LAN_JPN_ID = 321;
	public const int LAN_EN_ID = 322;
	public const int LAN_TW_ID = 323;
	public const int LAN_CN_ID = 324;
	public const int LAN_JPN_CHECK_ID = 325;
	public const int LAN_EN_CHECK_ID = 326;
	public const int LAN_TW_CHECK_ID = 327;
	/// <summary>
	/// 335 completes the set of per-language check ids that otherwise runs 325 to 327.
	/// </summary>
	public const int LAN_CN_CHECK_ID = 335;
	public const int LAN_CHANGE_YES_ID = 328;
	public const int LAN_CHANGE_NO_ID = 329;
	// CaptureManager が使う別名
	public static class TEXT_NAME
	{
		/// <summary>
		/// Each alias is a const equal to an outer id, so it adds no case:
		/// GetLocaleText(TEXT_NAME.GAME_TITLE) is the same lookup as
		/// GetLocaleText(UTIL_GAME_TITLE_ID), id 0.
		/// </summary>
		public const int GAME_TITLE = UTIL_GAME_TITLE_ID;
		/// <summary>
		/// An error flag of false maps to the save-success text (87), and
		/// CAPTURE_MESSAGE_ERROR_TRUE below maps to the failure text (88).
		/// </summary>
		public const int CAPTURE_MESSAGE_ERROR_FALSE = SS_SAVE_ID;
		public const int CAPTURE_MESSAGE_ERROR_TRUE = SS_SAVE_FAILED_ID;
		/// <summary>
		/// Resolves to id 97, whose text is a pair of hashtags rather than a sentence.
		/// </summary>
		public const int SNS_PLAY_ADVISE = UTIL_HASH_TAG_ID;
	}


	/// <summary>
	/// Uses whatever language is current when the call happens, so a string fetched once and kept
	/// does not change when the language setting changes later; callers showing persistent labels
	/// have to fetch them again.
	/// </summary>
	public static string GetLocaleText( int _id )
	{
		// The language is read from the LocaleManager singleton on every call, so that instance
		// has to exist before the first lookup; reading m_now_language through a null Instance
		// would throw.
		return GetLocaleText( _id , SingletonMonoBehaviour<LocaleManager>.Instance.m_now_language );
	}


	/// <summary>
	/// Looks up the text for one id in one language with two nested switches: the outer one selects
	/// the id, the inner one the language. Example: GetLocaleText(SHOP_BUY_CHECK_ID,
	/// eLocaleLanguage.CN) reaches case 155, takes the CN arm and returns "是否按照【金額】 金币 购买 【個数】个？"
	/// with both tokens still in place. There is no caching or file access; each call re-runs the
	/// switches and returns a string literal.
	/// </summary>
	public static string GetLocaleText( int _id , eLocaleLanguage _e )
	{
		// Starting from string.Empty is what makes unknown ids safe to pass: the outer switch has
		// no default arm, so an id such as 346 or -1 leaves text unchanged and the method returns
		// an empty string without throwing.
		string text = string.Empty ;

		// Every outer case ends with break after its inner switch, as C# requires; no case falls
		// into the next, so adding a case only needs its own inner switch and break.
		switch( _id ){
		// All named cases share one inner shape: an arm for JP, one for TW, one for CN, and a
		// default arm with the English text that also serves every other eLocaleLanguage value.
		// Only the literal cases 343 to 345 near the end use a different shape.
		case UTIL_GAME_TITLE_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "獅子王の伝説";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "狮子王传说";
				break;
			default:
				text = "Archlion Saga";
				break;
			}
			break;
		// The token 【数値】 is spelled identically in all three written arms, so a caller that
		// replaces it by that exact text gets a filled string in every language; JP writes it
		// directly after "Lv", CN after its own prefix.
		case UTIL_CHARA_LEVEL_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "Lv【数値】";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "等级【数値】";
				break;
			default:
				text = "Lv 【数値】";//英文後の空白を含む
				break;
			}
			break;

		// The EL cases 2 to 23 return short labels with no tokens, so their results can be
		// displayed as returned.
		case EL_BEAST_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "獣";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "兽";
				break;
			default:
				text = "Beast";
				break;
			}
			break;
		case EL_PLANT_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "植物";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "植物";
				break;
			default:
				text = "Plant";
				break;
			}
			break;
		case EL_ZOMBI_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "アンデッド";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "不死生物";
				break;
			default:
				text = "Undead";
				break;
			}
			break;
		case EL_MUSHI_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "昆虫";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "昆虫";
				break;
			default:
				text = "Insect";
				break;
			}
			break;
		case EL_GOST_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "ゴースト";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "幽灵";
				break;
			default:
				text = "Ghost";
				break;
			}
			break;
		case EL_HUMAN_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "人";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "人";
				break;
			default:
				text = "Humanoid";
				break;
			}
			break;
		// The English default "Waterside" is a separate literal from the JP and CN forms; editing
		// one language's text never touches the others.
		case EL_SUISEI_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "水辺";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "水边";
				break;
			default:
				text = "Waterside";
				break;
			}
			break;
		case EL_ZERI_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "ゼリー";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "果冻";
				break;
			default:
				text = "Jelly";
				break;
			}
			break;
		case EL_BIRD_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "鳥獣";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "鸟类";
				break;
			default:
				text = "Bird";
				break;
			}
			break;
		case EL_HEBI_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "蛇";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "大蛇";
				break;
			default:
				text = "Serpent";
				break;
			}
			break;
		case EL_DORAGON_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "ドラゴン";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "龙";
				break;
			default:
				text = "Dragon";
				break;
			}
			break;
		case EL_FIRE_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "火";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "火";
				break;
			default:
				text = "Fire";
				break;
			}
			break;
		case EL_WATER_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "水";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "水";
				break;
			default:
				text = "Water";
				break;
			}
			break;
		case EL_ICE_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "氷";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "冰";
				break;
			default:
				text = "Ice";
				break;
			}
			break;
		case EL_TUNDER_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "雷";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "雷";
				break;
			default:
				text = "Thunder";
				break;
			}
			break;
		case EL_EARTH_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "土";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "土";
				break;
			default:
				text = "Earth";
				break;
			}
			break;
		case EL_WIND_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "風";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "风";
				break;
			default:
				text = "Wind";
				break;
			}
			break;
		case EL_LIGHT_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "光";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "光";
				break;
			default:
				text = "Light";
				break;
			}
			break;
		case EL_DARK_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "闇";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "黑暗";
				break;
			default:
				text = "Darkness";
				break;
			}
			break;
		case EL_HEAL_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "癒し";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "治疗";
				break;
			default:
				text = "Healing";
				break;
			}
			break;
		case EL_PHYSICAL_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "物理";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "物理";
				break;
			default:
				text = "Physical";
				break;
			}
			break;
		// The JP, CN and English literals here are each written independently, as for every EL
		// case, and need not line up word for word.
		case EL_ALL_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "全ての";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "所有";
				break;
			default:
				text = "All";
				break;
			}
			break;
		// The BUF cases 24 to 42 return bare status names; the messages announcing these statuses
		// live in the BUF_MES cases and are separate literals, so renaming a status here does not
		// rename it there.
		case BUF_POISON_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "毒";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "毒";
				break;
			default:
				text = "Poison";
				break;
			}
			break;
		case BUF_YAKEDO_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "やけど";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "烧伤";
				break;
			default:
				text = "Burn";
				break;
			}
			break;
		case BUF_MOUDOKU_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "猛毒";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "剧毒";
				break;
			default:
				text = "Venom";
				break;
			}
			break;
		case BUF_SLIP_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "転倒";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "眩晕";
				break;
			default:
				text = "Tumble";
				break;
			}
			break;
		case BUF_MAHI_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "麻痺";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "麻痹";
				break;
			default:
				text = "Paralysis";
				break;
			}
			break;
		case BUF_SLEEP_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "睡眠";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "睡眠";
				break;
			default:
				text = "Sleep";
				break;
			}
			break;
		case BUF_FREEZ_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "凍結";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "冰冻";
				break;
			default:
				text = "Freezing";
				break;
			}
			break;
		case BUF_SILENCE_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "沈黙";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "沉默";
				break;
			default:
				text = "Silence";
				break;
			}
			break;
		case BUF_WEAK_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "弱化";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "虚弱";
				break;
			default:
				text = "Weakness";
				break;
			}
			break;
		case BUF_CURSE_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "呪い";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "诅咒";
				break;
			default:
				text = "Curse";
				break;
			}
			break;
		// English default "Regeneration" is the label; the related battle message,
		// BUF_MES_REJENE_ID, words the same state as "Auto-recovery".
		case BUF_RIJENE_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "リジェネ";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "自动恢复";
				break;
			default:
				text = "Regeneration";
				break;
			}
			break;
		case BUF_MIRAGE_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "幻影";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "幻影";
				break;
			default:
				text = "Mirage";
				break;
			}
			break;
		case BUF_RAGE_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "激昂";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "激昂";
				break;
			default:
				text = "Rage";
				break;
			}
			break;
		case BUF_CONCENT_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "集中";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "集中";
				break;
			default:
				text = "Concentration";
				break;
			}
			break;
		case BUF_BARRIER_BUF_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "状態バリア";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "状态屏障";
				break;
			default:
				text = "Status Barrier";
				break;
			}
			break;
		case BUF_BARRIER_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "バリア";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "屏障";
				break;
			default:
				text = "Barrier";
				break;
			}
			break;
		// The English default is "Empower", while the matching message, BUF_MES_BIKILT_ID,
		// describes preparing a strong attack without using that word.
		case BUF_BIKILT_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "バイキルト";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "百褶裙";
				break;
			default:
				text = "Empower";
				break;
			}
			break;
		// The label for the element-resistance status; its battle message is BUF_MES_EL_RESIST_ID,
		// 332, which names the element through the 【属性名】 token.
		case BUF_EL_RESIST_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "属性耐性";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "属性抗性";
				break;
			default:
				text = "Element Resistance";
				break;
			}
			break;
		case BUF_EL_MUKOU_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "属性無効";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "属性无效";
				break;
			default:
				text = "Element Ineffective";
				break;
			}
			break;
		// JP and default both return "HP" but as two separate literals, so changing the
		// abbreviation means editing both arms.
		case ST_HP_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "HP";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "生命";
				break;
			default:
				text = "HP";
				break;
			}
			break;
		case ST_AT_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "AT";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "攻击";
				break;
			default:
				text = "AT";
				break;
			}
			break;
		case ST_DF_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "DF";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "防御";
				break;
			default:
				text = "DF";
				break;
			}
			break;
		// Stat labels have no tokens; any number shown beside them is appended by the caller.
		case ST_CR_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "クリティカル率";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "暴击率";
				break;
			default:
				text = "Critical Rate";
				break;
			}
			break;
		case ST_COMBO_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "コンボ率";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "连击率";
				break;
			default:
				text = "Combo Rate";
				break;
			}
			break;
		case ST_AVOID_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "回避率";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "回避率";
				break;
			default:
				text = "Evasion";
				break;
			}
			break;
		case ST_GROW_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "成長値";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "成長値";
				break;
			default:
				text = "Growth";
				break;
			}
			break;
		// The resistance labels are complete literals per language, not built from the BUF name
		// plus a suffix, so renaming BUF_POISON_ID's text leaves this label unchanged.
		case ST_RS_POISON_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "毒耐性";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "毒抗性";
				break;
			default:
				text = "Poison Resistance";
				break;
			}
			break;
		case ST_RS_YAKEDO_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "やけど耐性";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "灼烧抗性";
				break;
			default:
				text = "Burn Resistance";
				break;
			}
			break;
		case ST_RS_MOUDOKU_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "猛毒耐性";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "剧毒抗性";
				break;
			default:
				text = "Venom Resistance";
				break;
			}
			break;
		case ST_RS_SLIP_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "転倒耐性";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "眩晕抗性";
				break;
			default:
				text = "Tumble Resistance";
				break;
			}
			break;
		case ST_RS_MAHI_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "麻痺耐性";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "麻痹抗性";
				break;
			default:
				text = "Paralysis Resistance";
				break;
			}
			break;
		case ST_RS_SLEEP_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "睡眠耐性";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "睡眠抗性";
				break;
			default:
				text = "Sleep Resistance";
				break;
			}
			break;
		case ST_RS_FREEZ_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "凍結耐性";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "冰冻抗性";
				break;
			default:
				text = "Freezing Resistance";
				break;
			}
			break;
		case ST_RS_SILENCE_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "沈黙耐性";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "沉默抗性";
				break;
			default:
				text = "Silence Resistance";
				break;
			}
			break;
		case ST_RS_WEAK_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "弱化耐性";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "弱化抗性";
				break;
			default:
				text = "Weakness Resistance";
				break;
			}
			break;
		case ST_RS_CURSE_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "呪い耐性";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "诅咒抗性";
				break;
			default:
				text = "Curse Resistance";
				break;
			}
			break;
		// JP returns the same ASCII "Now Loading" as the default arm; only CN has its own wording.
		case UTIL_LOADING_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "Now Loading" ;
				break;
			case eLocaleLanguage.TW:
				text = "" ;
				break;
			case eLocaleLanguage.CN:
				text = "加载中" ;
				break;
			default:
				text = "Now Loading";
				break;
			}
			break;
		// The same yes wording appears under ids 61, 72, 75, 122, 125, 128, 137, 148 and 179, each
		// in its own case, so a wording change has to be repeated in each.
		case ITEM_USE_YES_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "はい";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "是";
				break;
			default:
				text = "Yes";
				break;
			}
			break;
		case ITEM_USE_NO_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "いいえ";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "否";
				break;
			default:
				text = "No";
				break;
			}
			break;
		case ITEM_NON_HAVE_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "アイテムを所持していません";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "背包里没有任何物品";
				break;
			default:
				text = "You don't have any items.";
				break;
			}
			break;
		// The position of 【アイテム名】 differs by language: after the name in JP, inside the sentence
		// in CN, after "Use " in English. Callers therefore have to replace the token where it
		// stands rather than append the item name.
		case ITEM_USE_CHECK_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "【アイテム名】 を使用しますか？";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "使用【アイテム名】吗？";
				break;
			default:
				text = "Use 【アイテム名】?";
				break;
			}
			break;
		// Id 330 uses the token 【数値】, while SHOP_HAVE_COUNT_ID uses 【個数】 for a count; code that
		// fills one token name leaves the other untouched.
		case ITEM_HAVE_COUNT_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "所持数 【数値】";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "数量：【数値】";
				break;
			default:
				text = "Owned: 【数値】";
				break;
			}
			break;
		case ITEM_NON_BREAK_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "こわれない";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "永久可用";
				break;
			default:
				text = "Permanent";
				break;
			}
			break;
		case ITEM_NON_SELECT_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "どうぐを選択してください";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "请选择道具";
				break;
			default:
				text = "Please choose an item.";
				break;
			}
			break;
		// Example with 【金額】 replaced by 120: the English default becomes "GOLD + 120 G", JP "GOLD
		// +120G", and CN "金币 +120" with no unit, so spacing and units are fixed by these literals,
		// not by the caller.
		case RST_GET_GOLD_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "GOLD +【金額】G";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "金币 +【金額】";
				break;
			default:
				text = "GOLD + 【金額】 G";
				break;
			}
			break;
		// Same shape as the gold line, with the token 【経験値】; JP puts no space before the trailing
		// "EXP".
		case RST_GET_EXP_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "EXP +【経験値】EXP";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "经验值 +【経験値】";
				break;
			default:
				text = "EXP + 【経験値】 EXP";
				break;
			}
			break;
		// Two tokens, 【アイテム名】 and 【個数】, both have to be replaced; the multiplication sign is the
		// character ×, not the letter x.
		case RST_GET_ITEM_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "【アイテム名】 ×【個数】";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "【アイテム名】×【個数】";
				break;
			default:
				text = "【アイテム名】 × 【個数】";
				break;
			}
			break;
		case RST_EXP_DOUBLE_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "EXP ダブルアップ！";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "双倍奖励！";
				break;
			default:
				text = "Double EXP!";
				break;
			}
			break;
		// Uses 【キャラクター名】 for the character, a different token name from 【キャラ名】 in SKL_TITLE_ID, so
		// one replacement routine keyed on a single token name would not cover both.
		case RST_LEARN_SKILL_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "【キャラクター名】が【スキル名】を習得しました！";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "【キャラクター名】学会了【スキル名】";
				break;
			default:
				text = "【キャラクター名】  has learned  【スキル名】!";
				break;
			}
			break;
		case BILL_USE_STAR_YES_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "はい";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "是";
				break;
			default:
				text = "Yes";
				break;
			}
			break;
		case BILL_USE_STAR_NO_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "いいえ";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "否";
				break;
			default:
				text = "No";
				break;
			}
			break;
		// The star is wrapped in Unity rich-text color tags, which only render as color on labels
		// with rich text enabled. The cap of 30 is written into each language's literal, and
		// 【所持数値】 is the only token.
		case BILL_WATCH_VIDEO_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "動画広告を見て <color=#FFFF00>★</color> をゲットしますか？\n（<color=#FFFF00>★</color> の所持数が30未満のとき実行可能）\n所持 <color=#FFFF00>★</color>：【所持数値】";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "看视频可以获得<color=#FFFF00>★</color> \n ( <color=#FFFF00>★</color>的数量上限为30)\n当前拥有<color=#FFFF00>★</color> : 【所持数値】";
				break;
			default:
				text = "Get <color=#FFFF00>★</color> by watching a video ad?\n(Available when less than 30 <color=#FFFF00>★</color> owned.)\n<color=#FFFF00>★</color> owned: 【所持数値】";
				break;
			}
			break;
		case BILL_WATCH_VIDEO_YES_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "はい";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "是";
				break;
			default:
				text = "Yes";
				break;
			}
			break;
		case BILL_WATCH_VIDEO_NO_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "いいえ";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "否";
				break;
			default:
				text = "No";
				break;
			}
			break;
		// A button variant of the previous text: same tags and the same literal 30, but no count
		// token, so no substitution is needed.
		case BILL_WATCH_VIDEO_BTN_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "動画を視聴して <color=#FFFF00>★</color> をGET\n（<color=#FFFF00>★</color> の所持数が30未満のとき実行可能）";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "看视频可获得<color=#FFFF00>★</color>\n（<color=#FFFF00>★</color>的上限为30)";
				break;
			default:
				text = "Watch videos and get <color=#FFFF00>★</color>!\n(Available when less than 30 <color=#FFFF00>★</color> owned.)";
				break;
			}
			break;
		// JP splits the label over two lines with \n, while CN and English are single-line
		// literals, so the label's height differs by language.
		case BILL_AUTOCHARGE_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "オート\nチャージャー";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "自动";
				break;
			default:
				text = "Autocharger";
				break;
			}
			break;
		case BILL_RESTORE_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "購入の復元";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "回复购买";
				break;
			default:
				text = "Restore Purchases";
				break;
			}
			break;
		case BILL_GOTO_LIB_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "<color=#FFFF00>★</color>オートチャージャーを購入すると\n動画広告の視聴無しで1分ごとに<color=#FFFF00>★</color>が＋1されます！\n<color=#FFFF00>★</color>オートチャージャーを購入しますか？\n※<color=#FFFF00>★</color>の回復はゲーム起動中に行われます。\n※<color=#FFFF00>★</color>の上限値は30です。\n※<color=#FFFF00>★</color>オートチャージャー購入直後は\n\u3000<color=#FFFF00>★</color>が上限を超えて30加算されます。";
				break;
					case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "<color=#FFFF00>★</color>购买自动充电器时，\n无视听视频广告，每分钟<color=#FFFF00>★</color>为+ 1！ \n <color=#FFFF00>★</color>是否要购买自动充电器？ \n※<color=#FFFF00>★</color>的恢复在游戏启动过程中进行。 \n※<color=#FFFF00>★</color>的上限值为30。 \n※<color=#FFFF00>★</color>刚购买自动充电器后，\n <color=#FFFF00>★</color>超过上限加30。";
				break;
			default:
				text = "By purchasing a <color=#FFFF00>★</color> Autocharger, you can\ngain an extra <color=#FFFF00>★</color> every minute, without watching video ads!\nPurchase a <color=#FFFF00>★</color> Autocharger?\n※ <color=#FFFF00>★</color> will be gained while the game is running.\n※ Limit for <color=#FFFF00>★</color> is 30.\n※ Immediately after purchasing a <color=#FFFF00>★</color> Autocharger,\n30 <color=#FFFF00>★</color> will be added, over the limit.";
				break;
			}
			break;
		case BILL_GOTO_LIB_YES_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "購入";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "购买";
				break;
			default:
				text = "Purchase";
				break;
			}
			break;
		case BILL_GOTO_LIB_NO_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "キャンセル";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "取消";
				break;
			default:
				text = "Cancel";
				break;
			}
			break;
		// The three video-ad outcome messages (83 to 85) are plain texts with no tokens.
		case BILL_VIDEO_MES_NON_WATCH_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "動画広告を視聴することができません";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "视频播放失败";
				break;
			default:
				text = "Video ads cannot be watched.";
				break;
			}
			break;
		case BILL_VIDEO_MES_SKIP_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "動画広告が最後まで再生されなかったので\n報酬を受け取ることが出来ません";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "视频没有播放完成，\n无法领取奖励";
				break;
			default:
				text = "You didn't watch the video ad to the end.\nYou cannot receive the reward.";
				break;
			}
			break;
		case BILL_VIDEO_MES_FAILED_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "動画広告の再生に失敗しましたので\n報酬を受け取ることが出来ません";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "视频播放失败，\n无法领取奖励";
				break;
			default:
				text = "The video ad couldn't be played.\nYou cannot receive the reward.";
				break;
			}
			break;
		// The reward amount 1 is written into the literal in each language, not supplied through a
		// token.
		case BILL_VIDEO_MES_SUCCESS_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "<color=#FFFF00>★</color> を１取得しました！";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "<color=#FFFF00>★</color>取得1！ ";
				break;
			default:
				text = "1 <color=#FFFF00>★</color> gained!";
				break;
			}
			break;
		// Ids 106 to 111 share one template: 【通貨】 appears twice, plus 【数値】 and 【所持数値】. Since
		// string.Replace replaces every occurrence, a caller using it covers both 【通貨】 spots.
		// Example with 【通貨】 as ★, 【数値】 as 3 and 【所持数値】 as 12, the English default reads "Do you
		// want to use  3 ★\nto open the treasure chest?\n★  owned: 12".
		case BILL_USE_STAR_TREASURE_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "【通貨】 を 【数値】消費して\n宝箱を開けますか？\n所持 【通貨】：【所持数値】";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "是否消费 【数値】 【通貨】，打开宝箱？ \n拥有【通貨】: 【所持数値】";
				break;
			default:
				text = "Do you want to use  【数値】 【通貨】\nto open the treasure chest?\n【通貨】  owned: 【所持数値】";
				break;
			}
			break;
		// Differs from the treasure prompt only in its middle line; all three tokens are the same.
		case BILL_USE_STAR_GATE_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "【通貨】 を 【数値】消費して\n扉を開けますか？\n所持 【通貨】：【所持数値】";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "是否消费 【数値】 【通貨】，打开门？ \n拥有【通貨】: 【所持数値】";
				break;
			default:
				text = "Do you want to use  【数値】 【通貨】\nto open the door?\n【通貨】  owned: 【所持数値】";
				break;
			}
			break;
		// Same three-token template. Unlike the neighbouring English literals, this one has single
		// spaces around the tokens, so the output spacing differs slightly.
		case BILL_USE_STAR_RECOVARY_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "【通貨】 を 【数値】消費して\nHPを全回復しますか？\n所持 【通貨】：【所持数値】";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "是否消费 【数値】 【通貨】，恢复生命？ \n拥有【通貨】: 【所持数値】";
				break;
			default:
				text = "Do you want to use 【数値】 【通貨】\nto completely restore HP?\n【通貨】 owned: 【所持数値】";
				break;
			}
			break;
		// Same template again, with the action line about the next attack.
		case BILL_USE_STAR_ATTACK_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "【通貨】 を 【数値】消費して\n次の攻撃をクリティカルにしますか？\n所持 【通貨】：【所持数値】";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "是否消费 【数値】 【通貨】，使下次攻击触发暴击？ \n拥有【通貨】: 【所持数値】";
				break;
			default:
				text = "Do you want to use  【数値】 【通貨】\nto make the next attack critical?\n【通貨】  owned: 【所持数値】";
				break;
			}
			break;
		// JP and English add a line about items being carried over, making this the four-line
		// member of the family.
		case BILL_USE_STAR_REVIVAL_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "【通貨】 を 【数値】消費して\n復活しますか？\n使用したアイテムなどは全て引き継がれます\n所持 【通貨】：【所持数値】";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "是否消费 【数値】 【通貨】 复活？ \n使用的物品等全部继承\n拥有【通貨】:【所持数値】";
				break;
			default:
				text = "Do you want to use  【数値】 【通貨】\nfor recovery?\nUsed items, etc., will all be carried over.\n【通貨】  owned: 【所持数値】";
				break;
			}
			break;
		// Same template; the action is described differently in JP, CN and English, each a
		// separate literal.
		case BILL_USE_STAR_EXP_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "【通貨】 を 【数値】消費して\nもう１度 EXP と GOLD を入手しますか？\n所持 【通貨】：【所持数値】";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "是否消费 【数値】 【通貨】获得双倍经验和金币？ \n拥有【通貨】:【所持数値】";
				break;
			default:
				text = "Do you want to use  【数値】 【通貨】\nto gain EXP and Gold once again?\n【通貨】  owned: 【所持数値】";
				break;
			}
			break;

		// Also reached through TEXT_NAME.CAPTURE_MESSAGE_ERROR_FALSE, which has the same value,
		// 87.
		case SS_SAVE_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "スクリーンショットを保存しました";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "已保存截图";
				break;
			default:
				text = "Screenshot saved.";
				break;
			}
			break;
		// Also reached through TEXT_NAME.CAPTURE_MESSAGE_ERROR_TRUE, value 88.
		case SS_SAVE_FAILED_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "スクリーンショットの撮影に失敗しました";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "截图失败";
				break;
			default:
				text = "Screenshot couldn't be taken.";
				break;
			}
			break;
		// JP and the default arm both return "OK" as separate literals; only CN differs.
		case SS_SAVE_BTN_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "OK";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "确认";
				break;
			default:
				text = "OK";
				break;
			}
			break;
		case SS_SHARE_BTN_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "共有する";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "分享";
				break;
			default:
				text = "Share";
				break;
			}
			break;
		case SS_DEL_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "撮影した画像を削除しますか？";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "是否删除该图片？";
				break;
			default:
				text = "Delete screenshot?";
				break;
			}
			break;
		case SS_DEL_OK_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "削除する";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "删除";
				break;
			default:
				text = "Delete";
				break;
			}
			break;
		case SS_DEL_NO_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "キャンセル";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "取消";
				break;
			default:
				text = "Cancel";
				break;
			}
			break;
		// Paragraphs are separated by \n\n. The English default here is character for character
		// the same as HELP_STORAGE_ID's default, while the two JP texts differ in the phrase about
		// the next screen, so edits have to be made in both cases.
		case SS_PERMIT_CHECK_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "「カメラボタン」を使えば、ゲーム画面をゆっくりにし、\n好きなタイミングでスクリーンショットを撮れます。\n撮った写真はカンタンにSNSなどでシェアできます。\n\nお客様の端末に画像を保存できるようにするため、\n次の画面でファイルへのアクセスを「許可」していただく必要があります。\n\n※許可しない場合、「カメラボタン」機能は使えません\n\n※画像を保存する以外の目的で利用することはありません";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "使用“截屏按钮”\n可以随时截取屏幕画面。\n\n为了能够将截图保存至您的设备，\n需要您“允许”狮子王传说访问您设备上的照片、媒体内容和文件。 \n\n※禁止访问时，不能使用“截屏”功能\n\n※不能用于保存图像以外的目的";
				break;
			default:
				text = "By using the Camera Button, you can slow the game screen,\nand take a screenshot at just the right time.\nIt's simple to share the screenshot on social media.\n\nIn order to be able to save screenshots to your device,\nplease select 'Allow' on the next screen, to allow access to files.\n\n※ If you don't allow this, you will not be able to use the Camera Button.\n\n※ This will not be used for any purpose other than saving images.";
				break;
			}
			break;
		case SS_PERMIT_CHECK_YES_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "次の画面へ";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "下一页";
				break;
			default:
				text = "Next";
				break;
			}
			break;
		case SS_PERMIT_CHECK_NO_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "戻る";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "返回";
				break;
			default:
				text = "Return";
				break;
			}
			break;
		// Reached as TEXT_NAME.SNS_PLAY_ADVISE too; the returned text is two hashtags separated by
		// a space in JP and English.
		case UTIL_HASH_TAG_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "#短編RPG #獅子王の伝説";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "#短篇RPG#狮子王的传说";
				break;
			default:
				text = "#Pocket-sizedRPG #ArchlionSaga";
				break;
			}
			break;
		// The token is 【キャラ名】; the English default appends "'s Skills" after it.
		case SKL_TITLE_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "【キャラ名】のスキル";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "【キャラ名】的技能";
				break;
			default:
				text = "【キャラ名】's Skills";
				break;
			}
			break;
		case SKL_EFF_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "効果";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "效果";
				break;
			default:
				text = "Effect";
				break;
			}
			break;
		case SKL_FLAG_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "使用条件";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "使用条件";
				break;
			default:
				text = "Usage";
				break;
			}
			break;
		case SKL_LIMIT_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "使用制限";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "使用限制";
				break;
			default:
				text = "Limits";
				break;
			}
			break;
		case SKL_NONE_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "なし";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "无";
				break;
			default:
				text = "None";
				break;
			}
			break;
		// Example with 【数値】 replaced by 3: English gives "Used: 3 times", JP "使用回数：3回"; the unit
		// word is in the literal, so the caller supplies only the number.
		case SKL_COUNT_FORMT_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "使用回数：【数値】回";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "使用次数:【数値】次";
				break;
			default:
				text = "Used: 【数値】 times";
				break;
			}
			break;
		// Same single-token format as the count text, with a turn unit after the number in each
		// language.
		case SKL_COOL_FORMT_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "クールタイム：【数値】ターン";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "冷却时间:【数値】回合";
				break;
			default:
				text = "Cool Time: 【数値】 turns";
				break;
			}
			break;
		// Third FORMT text; same substitution rule as the two before.
		case SKL_TURN_FORMT_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "有効ターン：【数値】ターン";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "有效回合:【数値】回合";
				break;
			default:
				text = "Effective: 【数値】 turns";
				break;
			}
			break;
		// The JP and default arms hold the same literal, and CN holds a different one.
		case TITLE_COPYRIGHT_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "(C)2017-2018 Example Publisher/Example Studio";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "(C)2017-2019 Example Publisher/Example Studio/Example Localizer";
				break;
			default:
				text = "(C)2017-2018 Example Publisher/Example Studio";
				break;
			}
			break;
		// JP and default both return the same ASCII uppercase text; only CN is translated.
		case TITLE_TOUCH_SCREEN_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "TOUCH THE SCREEN";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "点击开始游戏";
				break;
			default:
				text = "TOUCH THE SCREEN";
				break;
			}
			break;
		case TITLE_CMD_TRANSFOR_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "引き継いで最初から";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "继承数据重新开始";
				break;
			default:
				text = "Start with Data";
				break;
			}
			break;
		case TITLE_CMD_CONTINUE_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "続きから";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "继续";
				break;
			default:
				text = "Continue";
				break;
			}
			break;
		case TITLE_CMD_NEWGAME_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "最初から";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "新游戏";
				break;
			default:
				text = "New Game";
				break;
			}
			break;
		// JP and English leave four newlines before the closing note, CN three, so the note sits
		// at a different height depending on language.
		case TITLE_EULA_CHECK_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "このアプリには追加課金要素が含まれていますが、\n追加課金なしでも、本編を最後までプレイできます。\n\nこのゲームをプレイするには、エンドユーザライセンス同意書\n（EULA）への同意が必要です。\n\n\n\n※EULAおよびプライバシーポリシーは設定からいつでも確認できます。";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "这个应用程序包含了追加收费要素，\n即使没有追加收费，本篇也能玩到最后。 \n\n要玩此游戏，必须接受最终用户许可协议\n ( EULA )。 \n\n\n※可以随时从设置中确认EULA和隐私策略。";
				break;
			default:
				text = "This app contains in-app purchases, but\nyou can play to the end of the game without making any in-app purchases.\n\nTo play this game, you must accept the\nEnd-User License (EULA).\n\n\n\n※ The EULA and the Privacy Policy can be checked at any time from the settings.";
				break;
			}
			break;
		case TITLE_EULA_CHECK_YES_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "同意する";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "同意";
				break;
			default:
				text = "Accept";
				break;
			}
			break;
		case TITLE_EULA_CHECK_NO_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "同意しない";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "不同意";
				break;
			default:
				text = "Don't Accept";
				break;
			}
			break;
		// The token 【バージョン】 is the only substitution; the text up to it is fixed per language.
		case TITLE_EULA_VERSION_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "■EULAおよびプライバシーポリシー Ver.【バージョン】";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "■EULA及隐私政策ver .【バージョン】";
				break;
			default:
				text = "■ EULA and Privacy Policy (Ver.【バージョン】)";
				break;
			}
			break;
		// First of two confirmations before new-game data is cleared; 124 is the second, and each
		// has its own yes and no ids.
		case TITLE_NEWGAME_CHECK_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "現在のセーブデータは消去されます\n最初からゲームをスタートしますか？";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "是否将现有保存的数据清除\n重新从头开始此游戏？";
				break;
			default:
				text = "The current saved data will be deleted.\nDo you want to play the game from the start?";
				break;
			}
			break;
		case TITLE_NEWGAME_CHECK_YES_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "はい";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "是";
				break;
			default:
				text = "Yes";
				break;
			}
			break;
		case TITLE_NEWGAME_CHECK_NO_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "いいえ";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "否";
				break;
			default:
				text = "No";
				break;
			}
			break;
		// Second confirmation; its yes and no texts (125, 126) are the same words as 122 and 123
		// but separate cases.
		case TITLE_NEWGAME_CHECK_2_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "本当にセーブデータを消去してもよろしいですか？";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "确定要删除所有已保存的数据吗？";
				break;
			default:
				text = "Is it really okay to delete the saved data?";
				break;
			}
			break;
		case TITLE_NEWGAME_CHECK_2_YES_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "はい";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "是";
				break;
			default:
				text = "Yes";
				break;
			}
			break;
		case TITLE_NEWGAME_CHECK_2_NO_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "いいえ";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "否";
				break;
			default:
				text = "No";
				break;
			}
			break;
		// The question text that 339 follows with a list; JP and English break the line with "
		// \n", keeping a trailing space before the break.
		case TITLE_TRANSFOR_CHECK_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "以下のデータを引き継いで \nNEW GAME しますか？";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "是否使用该存档\n进行游戏？";
				break;
			default:
				text = "Do you want to start a new game \nusing the following data?";
				break;
			}
			break;
		// Three short entries joined by \n, so the returned string is three lines in every written
		// arm.
		case TITLE_TRANSFOR_CHECK_2_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "?レベル\n?GOLD\n?★";
				break;
			case eLocaleLanguage.TW:
				text = "" ;
				break;
			case eLocaleLanguage.CN:
				text = "?等级\n?金币\n?★" ;
				break;
			default:
				text = "?Level\n?Gold\n?★";
				break;
			}
			break;
		case TITLE_TRANSFOR_CHECK_YES_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "はい";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "是";
				break;
			default:
				text = "Yes";
				break;
			}
			break;
		case TITLE_TRANSFOR_CHECK_NO_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "いいえ";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "否";
				break;
			default:
				text = "No";
				break;
			}
			break;
		// JP and English state a five-character limit inside the text; this method only returns
		// the words, so the number has to match whatever limit the input code applies. The CN
		// literal does not mention a limit.
		case TITLE_INPUT_NAME_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "主人公の名前を入力してください\n名前は最大5文字です";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "创建游戏角色";
				break;
			default:
				text = "Please enter the main character's name.\nMax 5 characters.";
				break;
			}
			break;
		// The default player name returned per language; it has no tokens and is used as-is.
		case UTIL_DEF_PLAYER_NAME_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "レオン";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "小番茄";
				break;
			default:
				text = "Leon";
				break;
			}
			break;
		case TITLE_INPUT_CONFIRM_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "決定";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "确认";
				break;
			default:
				text = "Confirm";
				break;
			}
			break;
		// The token is 【名前】; JP and English add a second line after \n.
		case TITLE_INPUT_CHECK_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "【名前】 でゲームを開始してもよろしいですか？\n※ ゲームを開始した後は名前を変更することはできません";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "是否确认使用【名前】开始游戏？";
				break;
			default:
				text = "Play with 【名前】 as the name?\n※ You cannot change the name after starting the game.";
				break;
			}
			break;
		case TITLE_INPUT_CHECK_YES_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "開始する";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "开始";
				break;
			default:
				text = "Start";
				break;
			}
			break;
		case TITLE_INPUT_CHECK_NO_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "やめる";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "取消";
				break;
			default:
				text = "Change";
				break;
			}
			break;
		case TITLE_QUIT_CHECK_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "アプリを終了しますか？";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "是否退出此应用？";
				break;
			default:
				text = "Quit the app?";
				break;
			}
			break;
		case TITLE_QUIT_CHECK_YES_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "はい";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "是";
				break;
			default:
				text = "Yes";
				break;
			}
			break;
		case TITLE_QUIT_CHECK_NO_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "いいえ";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "否";
				break;
			default:
				text = "No";
				break;
			}
			break;
		// Example with 【数値】 as 2: English gives "Chapter 2", JP "CHAPTER 2", CN "第2章", where the
		// number sits between two characters.
		case UTIL_CHAPTER_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "CHAPTER 【数値】";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "第【数値】章";
				break;
			default:
				text = "Chapter 【数値】";
				break;
			}
			break;
		// JP and CN give three lines; the English default drops the first sentence and gives two
		// lines.
		case FIELD_GUIDE_NON_1_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "目的地がここから見えない\n画面左上のヒントを参考に\n少し進んだ後また試そう";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "从这里无法看到目的地\n请以画面左上角的提示为参考\n稍微往前进一点再试试看";
				break;
			default:
				text = "Check the hints at the top-left of the screen,\nand try again when you've progressed a bit further.";
				break;
			}
			break;
		case FIELD_GUIDE_NON_2_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "現在の目的地はGuideを生成できない場所にあります";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "当前无法生成目的地指引";
				break;
			default:
				text = "No guide can be created for the current destination.";
				break;
			}
			break;
		// The token 【獲得量】 is a different name from the 【数値】 used elsewhere for amounts.
		case FIELD_GET_STAR_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "★ + 【獲得量】";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "★+【獲得量】";
				break;
			default:
				text = "★ + 【獲得量】";
				break;
			}
			break;
		case FIELD_GATE_NON_OPEN_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "この扉は開かないようだ";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "这扇门好像打不开";
				break;
			default:
				text = "It doesn't look like this door will open.";
				break;
			}
			break;
		case FIELD_TREASURE_NON_OPEN_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "この宝箱は開かないようだ";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "这个宝箱好像打不开";
				break;
			default:
				text = "It doesn't look like this treasure chest will open.";
				break;
			}
			break;
		// The first token's text is 【GOLD or EXP or ★】, ASCII words and spaces inside the
		// brackets, and a caller has to match it exactly, including the spaces.
		case FIELD_TREASURE_GET_ITEM_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "【GOLD or EXP or ★】 + 【数値】 を手に入れた！";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "你获得了【GOLD or EXP or ★】+【数値】！";
				break;
			default:
				text = "You gained 【GOLD or EXP or ★】 + 【数値】!";
				break;
			}
			break;
		case FIELD_TREASURE_GET_EMPTY_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "中身は空っぽだった???";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "里面是空的...";
				break;
			default:
				text = "The treasure chest was empty...";
				break;
			}
			break;
		case FIELD_TITLE_BACK_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "タイトル画面へ戻りますか？\nデータはセーブされません";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "\n请返回首页";
				break;
			default:
				text = "Return to the Title?\nThe data will not be saved.";
				break;
			}
			break;
		case FIELD_TITLE_BACK_YES_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "タイトルへ戻る";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "返回首页";
				break;
			default:
				text = "Return to the Title";
				break;
			}
			break;
		case FIELD_TITLE_BACK_NO_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "キャンセル";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "取消";
				break;
			default:
				text = "Cancel";
				break;
			}
			break;
		// The token 【所持金額】 is also used by MENU_USE_GOLD_ID, so one replacement value fits both
		// texts.
		case SHOP_HAVE_GOLD_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "所持金：【所持金額】 G";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "拥有金币:【所持金額】";
				break;
			default:
				text = "【所持金額】 G owned";
				break;
			}
			break;
		// Constant name used as declared; the case returns the plain yes labels, like the other
		// yes ids.
		case SHOP_BUY_YSE_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "はい";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "是";
				break;
			default:
				text = "Yes";
				break;
			}
			break;
		case SHOP_BUY_NO_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "いいえ";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "否";
				break;
			default:
				text = "No";
				break;
			}
			break;
		case SHOP_BUY_SELECT_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "購入したいアイテムを選んでください";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "请选择想要购买的商品";
				break;
			default:
				text = "Please select the item you want to purchase.";
				break;
			}
			break;
		case SHOP_SELL_SELECT_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "売却したいアイテムを選んでください";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "请选择想要出售的商品";
				break;
			default:
				text = "Please select the item you want to sell.";
				break;
			}
			break;
		case SHOP_NON_HAVE_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "これ以上は持てません";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "无法继续买进";
				break;
			default:
				text = "You can't carry any more.";
				break;
			}
			break;
		case SHOP_NON_SELL_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "これ以上は売れません";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "无法继续卖出";
				break;
			default:
				text = "You can't sell any more.";
				break;
			}
			break;
		case SHOP_NON_GOLD_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "所持金が足りません";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "你的金币不足";
				break;
			default:
				text = "You don't have enough Gold.";
				break;
			}
			break;
		// The order of tokens varies: JP and English put 【個数】 before 【金額】, CN the reverse. Example
		// with 2 and 300: English "Buy 2 for 300 G?", CN "是否按照300 金币 购买 2个？".
		case SHOP_BUY_CHECK_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "【個数】 コ を 【金額】 G で購入しますか？";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "是否按照【金額】 金币 购买 【個数】个？";
				break;
			default:
				text = "Buy 【個数】 for 【金額】 G?";
				break;
			}
			break;
		// The sell text mirrors the buy text token for token, including the CN reversal.
		case SHOP_SELL_CHECK_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "【個数】 コ を 【金額】 G で売却しますか？";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "是否按照【金額】 金币 卖出 【個数】个？";
				break;
			default:
				text = "Sell 【個数】 for 【金額】 G?";
				break;
			}
			break;
		// Uses 【個数】; compare ITEM_HAVE_COUNT_ID, which fills a similar line from 【数値】.
		case SHOP_HAVE_COUNT_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "もっているかず 【個数】";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "拥有数量:【個数】";
				break;
			default:
				text = "Owned: 【個数】";
				break;
			}
			break;
		// A multi-line message shown with the two buttons 162 and 163; line breaks are fixed in
		// each literal.
		case REVIEW_TEXT_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "ゲームクリア\nおめでとうございます\n\n今後の開発のため\nぜひレビューをお寄せ下さい";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "游戏通关\n恭喜您！\n\n是否返回首页？";
				break;
			default:
				text = "Game Cleared\nCongratulations!\n\nPlease write a review, to help us\nmake even better games in the future!";
				break;
			}
			break;
		case REVIEW_YSE_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "ストアへ";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "返回首页";
				break;
			default:
				text = "To the Store";
				break;
			}
			break;
		case REVIEW_NO_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "キャンセル";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "取消";
				break;
			default:
				text = "Cancel";
				break;
			}
			break;
		// Id 164 with its buttons 165 and 166 returns the same JP words as other return-to-title
		// prompts but in its own case.
		case REVIEW_TITLE_BACK_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "タイトルへ戻りますか？";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "是否返回首页";
				break;
			default:
				text = "Return to the Title?";
				break;
			}
			break;
		case REVIEW_TITLE_BACK_YES_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "タイトルへ戻る";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "返回首页";
				break;
			default:
				text = "Return to the Title";
				break;
			}
			break;
		case REVIEW_TITLE_BACK_NO_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "キャンセル";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "取消";
				break;
			default:
				text = "Cancel";
				break;
			}
			break;
		// Command labels 167 to 173 are single words or short phrases with no tokens.
		case BTL_CMD_ATTACK_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "攻撃";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "攻击";
				break;
			default:
				text = "Attack";
				break;
			}
			break;
		case BTL_CMD_GUARD_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "防御";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "防御";
				break;
			default:
				text = "Guard";
				break;
			}
			break;
		// The AUTO ON and OFF ids are two separate labels, so a toggle button has to fetch
		// whichever matches its state.
		case BTL_CMD_AUTO_ON_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "オート";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "自动";
				break;
			default:
				text = "Auto";
				break;
			}
			break;
		case BTL_CMD_AUTO_OFF_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "解除";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "解除";
				break;
			default:
				text = "Cancel";
				break;
			}
			break;
		case BTL_CMD_ITEM_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "道具";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "道具";
				break;
			default:
				text = "Items";
				break;
			}
			break;
		case BTL_CMD_ESCAPE_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "逃げる";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "逃跑";
				break;
			default:
				text = "Escape";
				break;
			}
			break;
		// The label reads as a critical attack in all three written arms; the star cost prompt for
		// it is BILL_USE_STAR_ATTACK_ID.
		case BTL_CMD_STAR_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "クリティカルアタック";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "暴击伤害";
				break;
			default:
				text = "Critical Attack";
				break;
			}
			break;
		// The only token is 【アイテム名】; the English literal has two spaces before "used!".
		case BTL_USE_ITEM_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "【アイテム名】 を使った！";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "【アイテム名】已使用！";
				break;
			default:
				text = "【アイテム名】  used!";
				break;
			}
			break;
		// Two tokens, 【アイテム名】 and 【個数】, in the same order in all three arms.
		case BTL_STEAL_SUCCESS_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "【アイテム名】 を × 【個数】 盗んだ！！！";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "偷到【アイテム名】  × 【個数】 ！！！";
				break;
			default:
				text = "【アイテム名】 × 【個数】 stolen!";
				break;
			}
			break;
		case BTL_STEAL_FAILED_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "アイテムを盗めなかった！！";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "没能偷到任何物品";
				break;
			default:
				text = "No item could be stolen!";
				break;
			}
			break;
		case BTL_SKILL_SILENCE_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "沈黙状態でスキルが使用できない！";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "在沉默状态下不能使用技能！";
				break;
			default:
				text = "In a Silence state: can't use skills!";
				break;
			}
			break;
		// Question text for ids 179 and 180, which hold its yes and no labels.
		case BTL_ESC_CHECK_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "敵から逃げますか？";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "有敌人，是否逃跑？";
				break;
			default:
				text = "Escape from the enemy?";
				break;
			}
			break;
		case BTL_ESC_CHECK_YES_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "はい";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "是";
				break;
			default:
				text = "Yes";
				break;
			}
			break;
		case BTL_ESC_CHECK_NO_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "いいえ";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "否";
				break;
			default:
				text = "No";
				break;
			}
			break;
		// Three fixed escape messages (181 to 183) with no tokens.
		case BTL_ESC_NON_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "この戦闘からは逃げられない！";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "无法从此战斗中逃跑";
				break;
			default:
				text = "You can't escape from this battle!";
				break;
			}
			break;
		case BTL_ESC_SUCCESS_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "逃げ切った！";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "成功逃出！";
				break;
			default:
				text = "You escaped!";
				break;
			}
			break;
		case BTL_ESC_FAILED_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "逃げ切れなかった！";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "未能逃出！";
				break;
			default:
				text = "You couldn't escape!";
				break;
			}
			break;
		// Every BUF_MES text starts with 【味方or敵】. Example with the token replaced by "Enemy": the
		// English default becomes "Enemy: poisoned!"; JP and CN attach their wording directly
		// after the token.
		case BUF_MES_POISON_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "【味方or敵】は毒にかかった！";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "【味方or敵】中毒了！";
				break;
			default:
				text = "【味方or敵】: poisoned!";
				break;
			}
			break;
		case BUF_MES_YAKEDO_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "【味方or敵】はやけどをおった！";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "【味方or敵】烧伤了！";
				break;
			default:
				text = "【味方or敵】: burnt!";
				break;
			}
			break;
		case BUF_MES_MOUDOKU_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "【味方or敵】は猛毒にかかった！";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "【味方or敵】中了剧毒！";
				break;
			default:
				text = "【味方or敵】: succumbed to Venom!";
				break;
			}
			break;
		case BUF_MES_SLIP_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "【味方or敵】は転倒した！";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "【味方or敵】眩晕了！";
				break;
			default:
				text = "【味方or敵】: tumbled!";
				break;
			}
			break;
		case BUF_MES_MAHI_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "【味方or敵】は麻痺した！";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "【味方or敵】麻痹了！";
				break;
			default:
				text = "【味方or敵】: paralysed!";
				break;
			}
			break;
		case BUF_MES_SLEEP_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "【味方or敵】は眠った！";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "【味方or敵】睡着了！";
				break;
			default:
				text = "【味方or敵】: asleep!";
				break;
			}
			break;
		case BUF_MES_FREEZ_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "【味方or敵】は凍った！";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "【味方or敵】冻住了！";
				break;
			default:
				text = "【味方or敵】: frozen!";
				break;
			}
			break;
		case BUF_MES_SILENCE_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "【味方or敵】は沈黙にかかった！";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "【味方or敵】沉默了！";
				break;
			default:
				text = "【味方or敵】: silenced!";
				break;
			}
			break;
		case BUF_MES_WEAK_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "【味方or敵】は弱化した！";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "【味方or敵】弱化了！";
				break;
			default:
				text = "【味方or敵】: weakened!";
				break;
			}
			break;
		case BUF_MES_CURSE_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "【味方or敵】は呪いにかかった！";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "【味方or敵】被诅咒了！";
				break;
			default:
				text = "【味方or敵】: under a curse!";
				break;
			}
			break;
		case BUF_MES_REJENE_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "【味方or敵】は自動回復状態になった！";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "【味方or敵】变成了自动恢复状态！";
				break;
			default:
				text = "【味方or敵】: in Auto-recovery state!";
				break;
			}
			break;
		// 195 has no BUF status of the same name; it is the message for the evasion stance.
		case BUF_MES_AVOID_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "【味方or敵】は回避の準備をしている！";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "【味方or敵】正在准备躲避！";
				break;
			default:
				text = "【味方or敵】: preparing to escape!";
				break;
			}
			break;
		case BUF_MES_COMBO_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "【味方or敵】はコンボ攻撃の準備をしている！";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "【味方or敵】正在准备连击！";
				break;
			default:
				text = "【味方or敵】: preparing for a Combo attack!";
				break;
			}
			break;
		// Case 331 is placed between 196 and 197 to sit beside the related combo message; the
		// switch matches by value, so placement does not matter.
		case BUF_MES_CR_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "【味方or敵】はクリティカル攻撃の準備をしている！";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "【味方or敵】正在准备致命攻击！";
				break;
			default:
				text = "【味方or敵】: preparing for a Critical attack!";
				break;
			}
			break;
		case BUF_MES_BARIA_BUF_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "【味方or敵】は状態バリアを張った！";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "【味方or敵】设置了状态障碍！";
				break;
			default:
				text = "【味方or敵】: put up a Status Barrier!";
				break;
			}
			break;
		case BUF_MES_BARIA_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "【味方or敵】はバリアを張った！";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "【味方or敵】设置了屏障！";
				break;
			default:
				text = "【味方or敵】: put up a Barrier!";
				break;
			}
			break;
		case BUF_MES_BIKILT_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "【味方or敵】は強攻撃の準備をしている！";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "【味方or敵】正在准备强势攻击！";
				break;
			default:
				text = "【味方or敵】: preparing for a strong attack!";
				break;
			}
			break;
		// Needs two tokens, 【味方or敵】 and 【属性名】; a caller filling only the first leaves the element
		// name token in the text.
		case BUF_MES_EL_RESIST_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "【味方or敵】は【属性名】属性に耐性ができた！";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "【味方or敵】对【属性名】的属性具有了抵抗性！";
				break;
			default:
				text = "【味方or敵】: developed resistance to 【属性名】 element!";
				break;
			}
			break;
		// Same two tokens as the resistance message, in the same order in all three arms.
		case BUF_MES_EL_MUKOU_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "【味方or敵】は【属性名】属性を無効化した！";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "【味方or敵】将【属性名】设置为无效了！";
				break;
			default:
				text = "【味方or敵】: made 【属性名】 element ineffective!";
				break;
			}
			break;
		// The ten stat up and down messages (201 to 210) use only the 【味方or敵】 token.
		case BUF_MES_AT_UP_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "【味方or敵】はATがアップした！";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "【味方or敵】攻击提升！";
				break;
			default:
				text = "【味方or敵】: AT up!";
				break;
			}
			break;
		case BUF_MES_DF_UP_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "【味方or敵】はDFがアップした！";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "【味方or敵】防御提升！";
				break;
			default:
				text = "【味方or敵】: DF up!";
				break;
			}
			break;
		case BUF_MES_CR_UP_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "【味方or敵】はクリティカル率がアップした！";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "【味方or敵】暴击率提升！";
				break;
			default:
				text = "【味方or敵】: Critical Rate up!";
				break;
			}
			break;
		case BUF_MES_COMBO_UP_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "【味方or敵】はコンボ率がアップした！";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "【味方or敵】连击率提升！";
				break;
			default:
				text = "【味方or敵】: Combo Rate up!";
				break;
			}
			break;
		case BUF_MES_AVOID_UP_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "【味方or敵】は回避率がアップした！";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "【味方or敵】躲避率提升！";
				break;
			default:
				text = "【味方or敵】: Evasion up!";
				break;
			}
			break;
		case BUF_MES_AT_DOWN_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "【味方or敵】はATがダウンした！";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "【味方or敵】攻击降低！";
				break;
			default:
				text = "【味方or敵】: AT down!";
				break;
			}
			break;
		case BUF_MES_DF_DOWN_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "【味方or敵】はDFがダウンした！";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "【味方or敵】防御降低！";
				break;
			default:
				text = "【味方or敵】: DF down!";
				break;
			}
			break;
		case BUF_MES_CR_DOWN_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "【味方or敵】はクリティカル率がダウンした！";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "【味方or敵】暴击率降低！";
				break;
			default:
				text = "【味方or敵】: Critical Rate down!";
				break;
			}
			break;
		case BUF_MES_COMBO_DOWN_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "【味方or敵】はコンボ率がダウンした！";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "【味方or敵】的连击率下降低！";
				break;
			default:
				text = "【味方or敵】: Combo Rate down!";
				break;
			}
			break;
		case BUF_MES_AVOID_DOWN_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "【味方or敵】は回避率がダウンした！";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "【味方or敵】躲避率降低！";
				break;
			default:
				text = "【味方or敵】: Evasion down!";
				break;
			}
			break;
		// The BUF_RUN texts differ from the BUF_MES ones in JP, but for SLIP, SLEEP and FREEZ the
		// English default literals are identical to their BUF_MES counterparts, so English shows
		// the same line when the status is applied and when it is in effect.
		case BUF_RUN_MOUDOKU_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "【味方or敵】は猛毒に倒れた…";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "【味方or敵】中毒倒下了…";
				break;
			default:
				text = "【味方or敵】: collapsed from Venom...";
				break;
			}
			break;
		case BUF_RUN_CURSE_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "【味方or敵】は呪いに倒れた…";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "【味方or敵】受诅咒倒下了…";
				break;
			default:
				text = "【味方or敵】: collapsed from Curse...";
				break;
			}
			break;
		case BUF_RUN_SLIP_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "【味方or敵】は転倒している！";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "【味方or敵】眩晕了…";
				break;
			default:
				text = "【味方or敵】: tumbled!";
				break;
			}
			break;
		// The English default here is "paralyzed!", while BUF_MES_MAHI_ID's default is
		// "paralysed!", so these two are not identical.
		case BUF_RUN_MAHI_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "【味方or敵】は麻痺している！";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "【味方or敵】麻痹了…";
				break;
			default:
				text = "【味方or敵】: paralyzed!";
				break;
			}
			break;
		case BUF_RUN_SLEEP_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "【味方or敵】は眠っている！";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "【味方or敵】睡着了…";
				break;
			default:
				text = "【味方or敵】: asleep!";
				break;
			}
			break;
		case BUF_RUN_FREEZ_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "【味方or敵】は凍っている！";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "【味方or敵】冻住了…";
				break;
			default:
				text = "【味方or敵】: frozen!";
				break;
			}
			break;
		// The three LOSE button labels (217 to 219); each action then has its own question and yes
		// and no texts.
		case LOSE_TITLE_BACK_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "タイトルに戻る";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "返回首页";
				break;
			default:
				text = "Return to the Title";
				break;
			}
			break;
		case LOSE_RETRY_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "リトライする";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "重试";
				break;
			default:
				text = "Retry";
				break;
			}
			break;
		case LOSE_REVIVAL_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "復活する";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "继续战斗";
				break;
			default:
				text = "Recover";
				break;
			}
			break;
		case LOSE_TITLE_BACK_CHECK_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "タイトルに戻りますか？";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "是否返回首页";
				break;
			default:
				text = "Return to the Title?";
				break;
			}
			break;
		// The JP literal is the same as LOSE_TITLE_BACK_ID's, but the English default is the
		// shorter "Title".
		case LOSE_TITLE_BACK_CHECK_YES_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "タイトルに戻る";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "返回首页";
				break;
			default:
				text = "Title";
				break;
			}
			break;
		case LOSE_TITLE_BACK_CHECK_NO_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "キャンセル";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "取消";
				break;
			default:
				text = "Cancel";
				break;
			}
			break;
		case LOSE_RETRY_CHECK_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "戦闘をやり直しますか？\n使用したアイテムなどもリセットされます";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "是否重新开始战斗？\n已使用物品等将会被重置";
				break;
			default:
				text = "Restart this battle?\nItems used, etc., will be reset.";
				break;
			}
			break;
		case LOSE_RETRY_CHECK_YES_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "やり直す";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "重新开始";
				break;
			default:
				text = "Restart";
				break;
			}
			break;
		case LOSE_RETRY_CHECK_NO_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "キャンセル";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "取消";
				break;
			default:
				text = "Cancel";
				break;
			}
			break;
		// The star here is plain text with no color tag, unlike the BILL texts, so it renders in
		// the label's own color.
		case LOSE_REVIVAL_CHECK_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "★ を消費して復活しますか？\n使用したアイテムなどは全て引き継がれます";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "是否消费★进行复活？\n已使用的物品等全部可以继承使用";
				break;
			default:
				text = "Use ★ to recover?\nItems used, etc., will be carried over.";
				break;
			}
			break;
		case LOSE_REVIVAL_CHECK_YES_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "復活する";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "复活";
				break;
			default:
				text = "Recover";
				break;
			}
			break;
		case LOSE_REVIVAL_CHECK_NO_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "キャンセル";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "取消";
				break;
			default:
				text = "Cancel";
				break;
			}
			break;
		// The same three-token literal appears in all three arms; any zero padding of hours,
		// minutes or seconds is left to the caller.
		case MENU_PLAY_TIME_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "【時間】:【分】:【秒】";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "【時間】:【分】:【秒】";
				break;
			default:
				text = "【時間】:【分】:【秒】";
				break;
			}
			break;
		case MENU_USE_GOLD_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "【所持金額】 G";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "【所持金額】";
				break;
			default:
				text = "【所持金額】 G";
				break;
			}
			break;
		// Only the English default appends " ★" after the token; JP and CN return the token alone.
		case MENU_USE_STAR_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "【所持★】";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "【所持★】";
				break;
			default:
				text = "【所持★】 ★";
				break;
			}
			break;
		// The token 【回復アイテムの個数】 appears after a multiplication sign in all three arms.
		case MENU_RECOVARY_BTN_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "回復 × 【回復アイテムの個数】";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "恢复× 【回復アイテムの個数】";
				break;
			default:
				text = "Recovery × 【回復アイテムの個数】";
				break;
			}
			break;
		case MENU_STATUS_BTN_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "ステータス";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "状态";
				break;
			default:
				text = "Statuses";
				break;
			}
			break;
		case MENU_CONFIG_BTN_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "設定";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "设置";
				break;
			default:
				text = "Settings";
				break;
			}
			break;
		// Example with 【現在のチャプター】 as 2 and 【チャプターの最大数】 as 5: English gives "Chapter 2/5".
		case MENU_CHAPTER_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "CHAPTER 【現在のチャプター】/【チャプターの最大数】";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "章节 【現在のチャプター】/【チャプターの最大数】";
				break;
			default:
				text = "Chapter 【現在のチャプター】/【チャプターの最大数】";
				break;
			}
			break;
		// The percent sign is part of the literal, so the caller supplies only the number; 40
		// yields "40%".
		case MENU_CHAPTER_PROGRESS_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "【進行度】%";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "【進行度】%";
				break;
			default:
				text = "【進行度】%";
				break;
			}
			break;
		case MENU_CHAPTER_NON_RELEASE_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "未解放のChapterです。";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "尚未开启的章节。";
				break;
			default:
				text = "Unopened Chapter";
				break;
			}
			break;
		case MENU_CHAPTER_HUMEI_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "？？？？？？";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "？？？？？？";
				break;
			default:
				text = "??????";
				break;
			}
			break;
		// Returns the same literals as MENU_CONFIG_BTN_ID in every arm, but as a separate case, so
		// the two can be changed independently.
		case MENU_CONFIG_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "設定";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "设置";
				break;
			default:
				text = "Settings";
				break;
			}
			break;
		case MENU_BGM_VOL_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "BGM音量";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "背景音量";
				break;
			default:
				text = "BGM Volume";
				break;
			}
			break;
		case MENU_SE_VOL_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "SE音量";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "SE音量";
				break;
			default:
				text = "SE Volume";
				break;
			}
			break;
		case MENU_EULA_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "EULAおよびプライバシーポリシー";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "EULA和隐私策略";
				break;
			default:
				text = "EULA and Privacy Policy";
				break;
			}
			break;
		case MENU_HELP_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "ヘルプ";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "帮助";
				break;
			default:
				text = "Help";
				break;
			}
			break;
		// MENU_DEEP_CONFIG_ID and MENU_DEEP_CONFIG_TITILE_ID return identical literals from
		// separate cases.
		case MENU_DEEP_CONFIG_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "詳細な設定";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "详细设置";
				break;
			default:
				text = "Detailed Settings";
				break;
			}
			break;
		case MENU_OTOIAWASE_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "お問い合わせ";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "联系我们";
				break;
			default:
				text = "Contact";
				break;
			}
			break;
		case MENU_QUIT_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "ゲームを中断する";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "退出游戏";
				break;
			default:
				text = "Quit the Game";
				break;
			}
			break;
		case MENU_QUIT_CHECK_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "現在の状況をセーブしてタイトル画面へ戻りますか？";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "是否保存当前状态返回首页？";
				break;
			default:
				text = "Save the Current State and Return to the Title?";
				break;
			}
			break;
		case MENU_QUIT_CHECK_YES_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "タイトルへ戻る";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "返回首页";
				break;
			default:
				text = "Return to the Title";
				break;
			}
			break;
		case MENU_QUIT_CHECK_NO_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "キャンセル";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "取消";
				break;
			default:
				text = "Cancel";
				break;
			}
			break;
		case MENU_DEEP_CONFIG_TITILE_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "詳細な設定";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "详细设置";
				break;
			default:
				text = "Detailed Settings";
				break;
			}
			break;
		case MENU_MINMAP_ALPHA_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "ミニマップ透明度";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "小地图透明度";
				break;
			default:
				text = "Mini Map Transparency";
				break;
			}
			break;
		case MENU_PAD_ALPHA_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "パッド透明度";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "透明度";
				break;
			default:
				text = "Pad Transparency";
				break;
			}
			break;
		case MENU_PAD_SIZE_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "パッドサイズ";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "尺寸";
				break;
			default:
				text = "Pad Size";
				break;
			}
			break;
		// The four pad-size options (254 to 257) are single characters in JP and CN and letter
		// sizes in English.
		case MENU_PAD_SIZE_S_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "小";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "小";
				break;
			default:
				text = "S";
				break;
			}
			break;
		case MENU_PAD_SIZE_M_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "中";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "中";
				break;
			default:
				text = "M";
				break;
			}
			break;
		case MENU_PAD_SIZE_L_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "大";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "大";
				break;
			default:
				text = "L";
				break;
			}
			break;
		case MENU_PAD_SIZE_XL_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "特大";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "特大";
				break;
			default:
				text = "XL";
				break;
			}
			break;
		case MENU_LOWMODE_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "低負荷モード";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "低负荷模式";
				break;
			default:
				text = "Low Stress Mode";
				break;
			}
			break;
		// ON and OFF texts are repeated in three option groups (LOWMODE, NOTIFICATION, KEY), each
		// with its own ids; JP writes them in uppercase, the English default as On and Off.
		case MENU_LOWMODE_ON_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "ON";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "开启";
				break;
			default:
				text = "On";
				break;
			}
			break;
		case MENU_LOWMODE_OFF_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "OFF";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "关闭";
				break;
			default:
				text = "Off";
				break;
			}
			break;
		case MENU_AUTO_DIR_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "自動方向転換";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "自动转换方向";
				break;
			default:
				text = "Auto-rotate";
				break;
			}
			break;
		// The AUTO_DIR options (262 to 265) and AUTO_MES options (266 to 269) return identical
		// literals but are separate ids, so the two groups can be worded differently.
		case MENU_AUTO_DIR_FAST_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "速い";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "快";
				break;
			default:
				text = "Fast";
				break;
			}
			break;
		case MENU_AUTO_DIR_DEF_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "標準";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "标准";
				break;
			default:
				text = "Normal";
				break;
			}
			break;
		case MENU_AUTO_DIR_SLOW_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "遅い";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "慢";
				break;
			default:
				text = "Slow";
				break;
			}
			break;
		case MENU_AUTO_DIR_NONE_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "なし";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "无";
				break;
			default:
				text = "None";
				break;
			}
			break;
		case MENU_AUTO_MES_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "戦闘メッセージ送り";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "发送战斗信息";
				break;
			default:
				text = "Battle Messages";
				break;
			}
			break;
		case MENU_AUTO_MES_FAST_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "速い";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "快";
				break;
			default:
				text = "Fast";
				break;
			}
			break;
		case MENU_AUTO_MES_DEF_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "標準";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "标准";
				break;
			default:
				text = "Normal";
				break;
			}
			break;
		case MENU_AUTO_MES_SLOW_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "遅い";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "慢";
				break;
			default:
				text = "Slow";
				break;
			}
			break;
		case MENU_AUTO_MES_NONE_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "なし";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "无";
				break;
			default:
				text = "None";
				break;
			}
			break;
		case MENU_NOTIFICATION_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "アプリ通知";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "应用通知";
				break;
			default:
				text = "Notifications";
				break;
			}
			break;
		case MENU_NOTIFICATION_ON_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "ON";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "开启";
				break;
			default:
				text = "On";
				break;
			}
			break;
		case MENU_NOTIFICATION_OFF_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "OFF";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "关闭";
				break;
			default:
				text = "Off";
				break;
			}
			break;
		case MENU_KEY_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "ハードキー";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "硬键";
				break;
			default:
				text = "Hard Keys";
				break;
			}
			break;
		case MENU_KEY_ON_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "ON";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "开启";
				break;
			default:
				text = "On";
				break;
			}
			break;
		case MENU_KEY_OFF_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "OFF";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "关闭";
				break;
			default:
				text = "Off";
				break;
			}
			break;
		// The figure 20% is inside the literal and not a token.
		case MENU_RECOVARY_20_BTN_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "HP20%";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "生命20%";
				break;
			default:
				text = "HP20%";
				break;
			}
			break;
		case MENU_RECOVARY_ALL_BTN_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "全回復する";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "全部恢复";
				break;
			default:
				text = "Restore All";
				break;
			}
			break;
		// Two tokens, 【回復アイテム個数】 and 【★所持数】, each after a multiplication sign.
		case MENU_RECOVARY_USE_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "所持数 ×【回復アイテム個数】 ×【★所持数】";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "数量 ×【回復アイテム個数】×【★所持数】";
				break;
			default:
				text = "Owned × 【回復アイテム個数】 × 【★所持数】";
				break;
			}
			break;
		case MENU_STATUS_TITLE_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "パーティステータス";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "人物状态";
				break;
			default:
				text = "Party Status";
				break;
			}
			break;
		case MENU_SKILL_LIST_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "スキル一覧";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "技能概览";
				break;
			default:
				text = "Skills";
				break;
			}
			break;
		case MENU_NON_EQUIP_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "変更できる装備がありません";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "没有可变更的装备";
				break;
			default:
				text = "No changeable equipment";
				break;
			}
			break;
		case MENU_NON_LEARN_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "スキルを習得していません";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "未能学习到技能";
				break;
			default:
				text = "No skills learned";
				break;
			}
			break;
		case MENU_ITEM_DEF_NONE_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "特殊効果無し";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "无特殊效果";
				break;
			default:
				text = "No Effects";
				break;
			}
			break;
		// The up and down texts use different token names, 【上昇値】 and 【減少値】, so a caller must
		// replace the one that matches the id it fetched.
		case MENU_ITEM_UP_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "↑【上昇値】";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "↑【上昇値】";
				break;
			default:
				text = "↑【上昇値】";
				break;
			}
			break;
		case MENU_ITEM_DOWN_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "↓【減少値】";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "↓【減少値】";
				break;
			default:
				text = "↓【減少値】";
				break;
			}
			break;
		// Two tokens, 【ステータス名】 and 【数値】; CN drops the spaces around the plus sign.
		case MENU_ITEM_EFF_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "【ステータス名】 + 【数値】";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "【ステータス名】+【数値】";
				break;
			default:
				text = "【ステータス名】 + 【数値】";
				break;
			}
			break;
		case HELP_TITLE_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "ヘルプ選択";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "帮助选项";
				break;
			default:
				text = "Help Menu";
				break;
			}
			break;
		// The HELP_BTN cases and the HELP_TITLE cases with the same suffix return matching words
		// but are separate ids.
		case HELP_BTN_FIELD_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "フィールド";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "野外";
				break;
			default:
				text = "Field";
				break;
			}
			break;
		case HELP_BTN_MENU_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "メニュー";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "菜单";
				break;
			default:
				text = "Menu";
				break;
			}
			break;
		case HELP_BTN_BTL_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "戦闘";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "战斗";
				break;
			default:
				text = "Battle";
				break;
			}
			break;
		// Contains a Unity rich-text color tag around the star, the same markup as the BILL texts.
		case HELP_BTN_STAR_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "<color=#FFFF00>★</color>(スター)";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "<color=#FFFF00>★</color> (星星)";
				break;
			default:
				text = "<color=#FFFF00>★</color> (Stars)";
				break;
			}
			break;
		case HELP_BTN_STORAGE_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "ストレージ許諾権限について";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "关于存储许诺权限";
				break;
			default:
				text = "Storage Permissions";
				break;
			}
			break;
		case HELP_TITLE_FIELD_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "フィールド";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "野外";
				break;
			default:
				text = "Field";
				break;
			}
			break;
		case HELP_TITLE_MENU_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "メニュー";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "菜单";
				break;
			default:
				text = "Menu";
				break;
			}
			break;
		case HELP_TITLE_BTL_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "戦闘";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "战斗";
				break;
			default:
				text = "Battle";
				break;
			}
			break;
		case HELP_TITLE_STAR_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "<color=#FFFF00>★</color>(スター)";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "<color=#FFFF00>★</color> (星星)";
				break;
			default:
				text = "<color=#FFFF00>★</color>  (Stars)";
				break;
			}
			break;
		case HELP_TITLE_STORAGE_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "ストレージ許諾権限について";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "关于存储允许权限";
				break;
			default:
				text = "Storage Permissions";
				break;
			}
			break;
		// Section headings inside help texts are marked with 《 》 and followed by \n; the layout
		// comes only from these literals.
		case HELP_MINMAP_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "《CHAPTER/ミニマップ》\n現在地点と現在の目標が表示されています。\nタップすると全体マップを表示できます。";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "《章节/小地图》\n表示当前地点及当前的目标。 \n点击可显示全部地图。";
				break;
			default:
				text = "《Chapter/Mini Map》\nShow the current location and the current goal.\nTap to show the whole map.";
				break;
			}
			break;
		case HELP_CAMERA_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "\u3000《カメラ》\nスクリーンショットを撮影できます。\nまた撮影した画像を保存、シェアできます。\nアイコンをタップしている間、ゲーム画面の速度がゆっくりになり、\nアイコンを右にスライドさせると、スクリーンショットを撮影できます。\nご使用の端末によっては共有機能が正常に動作しない可能性があります。";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "     《相机》\n可拍摄截图。\n按住该图标、缓慢移动到游戏画面、\n将图标往右滑动、即可拍摄截图。";
				break;
			default:
				text = "\u3000《Camera》\nTake a screenshot. You can also save and share the \nscreenshot.\nWhile you are tapping the icon, the game speed will be slowed,\nand by sliding the icon to the right, you can take a screenshot.\nThe share function might not work properly depending on the device\nyou are using.";
				break;
			}
			break;
		case HELP_GUIDE_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "\u3000《ガイド》\n目的地がマップ内にある場合、その道のりを示します。";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "     《指南》\n当目的地在地图内时，将为您指示具体的路线。";
				break;
			default:
				text = "\u3000《Guide》\nIf your destination is on the map, the route there can be shown.";
				break;
			}
			break;
		case HELP_ITEM_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "\u3000《アイテム》\n所持アイテムの確認ができます。";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "     《物品》\n可以确认自己所持有的物品状况。";
				break;
			default:
				text = "\u3000《Items》\nCheck owned items.";
				break;
			}
			break;
		case HELP_MENU_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "\u3000《メニュー》\nメニューを開きます。";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "     《菜单》\n可打开菜单。";
				break;
			default:
				text = "\u3000《Menu》\nOpen the Menu.";
				break;
			}
			break;
		// One literal holds four sections separated by blank lines; splitting them into separate
		// ids would need new cases.
		case HELP_MENU_MAIN_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "《CHAPTER》\n今までの目標を確認することができます。\n\n《回復》\nフィールド上でいつでも、回復アイテムを消費してＨＰ回復ができます。\n回復アイテムでのＨＰ回復は、戦闘中にも可能です。\n\n《ステータス》\nパーティ全体、各キャラクターのステータスを確認できます。\nまた装備の変更、習得スキルの確認ができます。\n\n《設定》\n各種設定です。";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "《章节》\n可以确认目前为止的目标。\n\n《恢复》\n在野外时，任何时候都可以通过消费恢复物品来恢复生命。\n用消费恢复物品来恢复生命、在战斗中也一样可以使用。\n\n《状态》\n可以确认自己团队的整体及各个角色的的状态。\n此外可以对装备进行变更、确认学习到的技能。\n\n《设置》\n各种设置。";
				break;
			default:
				text = "《Chapter》\nCheck the goals so far.\n\n《Recovery》\nAt any time while in the field, use recovery items to restore HP.\nRestoring HP with recovery items is also possible in battle.\n\n《Statuses》\nCheck the statuses of the whole party and of individual members.\nYou can also change equipment and check learned skills.\n\n《Settings》\nAdjust various settings.";
				break;
			}
			break;
		// The battle rules in this text, such as a limit of three combo hits, are written into
		// each language's literal and are not read from game data.
		case HELP_BTL_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "戦闘は味方→敵のターン制です。\n味方のHPが0になると敗北し、敵のHPが0になると勝利します。\n\n《攻撃》\n味方全員で通常攻撃を行います。\n通常攻撃は確率でコンボ（連撃）が発生します。\n\n《防御》\nパーティ全体が防御状態となり、敵から与えられるダメージを減少させます。\n\n《スキル》\n画面下の各キャラクターをタップして、固有のスキルを発動できます。\n発動には条件があり、いつでも使用できるわけではありません。\n条件やスキルの効果は、いつでもキャラクターをタップして確認できます。\n\n《道具》\nアイテムを使用できます。\n\n《オート》\n自動で毎ターン通常攻撃を行います。\n\n《逃げる》\n戦闘から一定確率で逃走します。\n逃げることのできない敵も存在します。\n\n《コンボ》\n通常攻撃時のみ確率でコンボが発生します。\nコンボが発生すると攻撃が連撃になりダメージが増加します。\n最大で3連撃まで発生します。\nコンボ発生率は装備品であげられます。\n\n《クリティカル》\n通常攻撃、スキルにて発生します。\nクリティカルが発生すると、ダメージが増加します。\nクリティカル発生率は、装備品であげられるほか、\n敵のＨＰが減れば減るほど発生しやすくなります。\n\n《状態アイコン》\n各種状態異常アイコンの説明です。";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "战斗是我方→敌人的回合制。 \n我方生命为0时败北，敌方生命为0时胜利。 \n《攻击》\n我方全体人员进行普通攻击。 \n普通攻击有概率触发暴击(连击)事件。 \n\n《防御》\n我方全体进入防御状态，减少敌人给予的伤害。 \n\n《技能》\n可以点击画面下面的各个角色，发动固有技能。 \n发动有条件，不能随时使用。 \n条件和技能的效果可以随时点击角色进行确认。 \n\n《道具》\n可以使用物品。 \n\n《自动》\n每回合自动进行普通攻击。 \n\n《逃跑》\n战斗中有一定概率逃跑。 \n与某些敌方战斗时不可以逃跑。 \n\n《连击》\n只有在普通攻击时，才会触发连击。 \n连击发生时，伤害会增加。\n最多产生3连击。 \n连击概率可以通过装备物品来提升。 \n\n《暴击》\n发生在普通攻击上技能发动时。 \n触发暴击事件时，伤害会增加。 \n暴击概率除了通过装备物品提升外，\n敌人的生命越少越容易发生。 \n\n《状态图标》\n各种状态异常图标的说明。";
				break;
			default:
				text = "Battles take place in turn, in the order allies → enemies.\nIf allies' HP drops to 0 you are defeated, and if enemies' HP drops to 0 you are victorious.\n\n《Attack》\nMount a normal attack with all allies.\nIn a normal attack, there is the possibility of a Combo attack.\n\n《Guard》\nThe whole party adopts a defensive stance, reducing damage sustained from the enemy.\n\n《Skills》\nTap a character (at the bottom of the screen) to use a skill.\nThere are conditions regarding usage, so skills cannot be used all the time.\nTap the character to check the skills and conditions at any time.\n\n《Items》\nUse items.\n\n《Auto》\nMount a normal attack each turn automatically.\n\n《Escape》\nThere is a certain probability of being able to escape from battle.\nWith some enemies, escape is not possible.\n\n《Combos》\nOnly with a normal attack, there is a possibility of a Combo attack.\nIn a Combo attack, there are consecutive hits, and damage is increased.\nUp to three consecutive hits can occur.\nThe probability of a Combo attack can be raised by equipment.\n\n《Critical》\nCan occur with a normal attack, or with a skill.\nIf Critical occurs, damage increases.\nThe probability of Critical occurring can be raised by equipment.\nAlso, the lower the enemy HP, the more likely Critical is to occur.\n\n《Status Icons》\nIcons for various abnormal states:";
				break;
			}
			break;
		// The turn count and the 5% figure are part of the text in every arm; if the battle rule
		// changes, all three literals have to be edited.
		case HELP_BUF_POISON_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "\u3000 (毒)…3ターンの間、行動後にＨＰ5％のダメージを受ける";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "     (毒药)…3回合期间，行动后将受到生命值5%的伤害";
				break;
			default:
				text = "\u3000 (Poison)... for 3 turns, after an action, damage (5％ of HP) sustained.";
				break;
			}
			break;
		case HELP_BUF_SLIP_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "\u3000 (転倒)…1ターンの間行動不能";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "     (眩晕)…1回合内不能行动";
				break;
			default:
				text = "\u3000 (Tumble)... unable to move for 1 turn.";
				break;
			}
			break;
		case HELP_BUF_SLEEP_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "\u3000 (睡眠)…2ターンの間行動不能";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "     (睡眠)…2回合期间无法行动";
				break;
			default:
				text = "\u3000 (Sleep)... unable to move for 2 turns.";
				break;
			}
			break;
		case HELP_BUF_SILENCE_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "\u3000 (沈黙)…3ターンの間、スキルがスキル条件を満たしているかに\n\u3000\u3000\u3000\u3000\u3000関わらず、使用不可";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "     (沉默)…在3回合内，无论技能是否满足技能条件都不能使用";
				break;
			default:
				text = "\u3000 (Silence)... for 3 turns, skills unusable, no matter whether the\n\u3000\u3000\u3000\u3000\u3000\u3000\u3000usage conditions have been met.";
				break;
			}
			break;
		case HELP_BUF_RAGE_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "\u3000 (激昂)…1ターンの間、必ずコンボが3連撃になる";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "     (激昂)…1回合期间，一定会有3连击";
				break;
			default:
				text = "\u3000 (Rage)... for 1 turn, a 3-hit Combo will be launched.";
				break;
			}
			break;
		case HELP_BUF_BARIA_BUF_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "\u3000 (状態バリア)…3ターンの間、\n\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u30001回のみ状態異常の付与を無効化するバリアを張る";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "     (状态障碍)…3回合期间，仅针对1次被赋予异常的状态，设置障碍让其失效";
				break;
			default:
				text = "\u3000 (Status Barrier)... for 3 turns, erects a barrier to make\n\u3000\u3000\u3000\u3000\u3000\u3000\u3000abnormal states unable to be sustained (1 time only).";
				break;
			}
			break;
		// The four AT and DF texts (311 to 314) share one sentence pattern with 20% and three
		// turns fixed in each literal.
		case HELP_BUF_AT_UP_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "\u3000 (ATアップ)…3ターンの間、ATを20％アップする";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "     ( 攻击上升)…3回合期间，攻击提升20%";
				break;
			default:
				text = "\u3000 (AT Up)... for 3 turns, AT 20％ up.";
				break;
			}
			break;
		case HELP_BUF_AT_DOWN_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "\u3000 (ATダウン)…3ターンの間、ATを20％ダウンする";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "     ( 攻击下降)…3回合期间，攻击下降20%";
				break;
			default:
				text = "\u3000 (AT Down)... for 3 turns, AT 20％ down.";
				break;
			}
			break;
		case HELP_BUF_DF_UP_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "\u3000 (DFアップ)…3ターンの間、DFを20％アップする";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "     ( 防御上升)…3回合期间，防御提升20%";
				break;
			default:
				text = "\u3000 (DF Up)... for 3 turns, DF 20％ up.";
				break;
			}
			break;
		case HELP_BUF_DF_DOWN_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "\u3000 (DFダウン)…3ターンの間、DFを20％ダウンする";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "     ( 防御下降)…3回合期间，防御下降20%";
				break;
			default:
				text = "\u3000 (DF Down)... for 3 turns, DF 20％ down.";
				break;
			}
			break;
		// This case is id 338 and sits with the other HELP_BUF cases by name, not by value.
		case HELP_BUF_AVOID_DOWN_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "\u3000 (回避率ダウン)…3ターンの間、回避率を30減少する";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "     (躲避率下降)…3回合期间，躲避率减少30";
				break;
			default:
				text = "\u3000 (Evasion Down)... for 3 turns, Evasion 30 down.";
				break;
			}
			break;
		case HELP_BUF_COMBO_UP_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "\u3000 (コンボ率アップ)…3ターンの間、コンボ率を30増加する";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "     (连击率上升)…3回合期间，连击率增加30";
				break;
			default:
				text = "\u3000 (Combo Rate Up)... for 3 turns, Combo Rate 30 up.";
				break;
			}
			break;
		// Id 337 is handled last among the HELP_BUF cases; the JP and English texts have a second,
		// indented line after \n.
		case HELP_BUF_REJENE_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "\u3000 (自動回復)…4ターンの間、行動前にＨＰ5％を回復\n\u3000\u3000\u3000\u3000\u3000\u3000\u3000※転倒?睡眠状態の場合、効果は発動しない";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "     (自动恢复)…4回合期间，行动前恢复生命值5%\n※眩晕， 睡眠状态时，不发动效果";
				break;
			default:
				text = "\u3000 (Auto-recovery)... for 4 turns, before an action, HP recovers by 5％.\n\u3000\u3000\u3000\u3000\u3000\u3000\u3000※ With Tumble and Sleep, auto-recovery has no effect.";
				break;
			}
			break;
		// A long multi-section text that repeats the 30 cap and the one-per-minute rate stated in
		// the BILL texts; those numbers live separately in each literal.
		case HELP_STAR_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "ゲーム内の様々な場面で使うことのできる通貨です。\nマップ上で拾い集めたり、動画広告の視聴で手に入ります。\n\n《スターの使い道》\n?特殊な扉を開け、ストーリーを進める\n?特殊な宝箱を開け、アイテムを入手する\n?戦闘後、リザルト画面で入手経験値とゴールドを2倍にする\n?メニュー画面で、HPを全快する\n?戦闘敗北時にHP全快して、戦闘を続行する\n?戦闘中に、次の攻撃を必ずクリティカルにする\n\n《スターセーブ》\nスターはゲームデータのセーブとは関係なく\n取得時または使用時に、随時セーブされます。\n\n《スターオートチャージャーについて》\n動画広告を見なくても、スターが自動的に溜まるようになります。\n?ゲーム起動中、スターの所持数が30コ以下の場合、\n\u30001分ごとにスターが1コ回復\n?オートチャージャー購入時に、スターを30コ付与\n※オートチャージャーでの1分につき1コ付与以外のスター取得は\n\u300030コを超えて行われます";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "可在游戏内各种场景下使用的货币。\n可在地图上捡了收集起来、或通过观看动画广告的方式获得。\n\n《使用星星的途径》\n?打开特殊的门、按照故事情节推进\n?打开特殊的宝箱、获得物品\n?战斗后、结果画面中将入手经验值及金币番2倍\n?菜单画面中、将HP设为痊愈\n?在输掉战斗时将HP恢复痊愈、继续战斗\n?在战斗中、将下一次进攻变成致命攻击\n\n《星星的保存》\n即使不看广告，星星数量也会自动积累\n星星与游戏数据的保存无关\n在获得或使用时随时自动保存。";
				break;
			default:
				text = "Currency that can be used in various parts of the game.\nIt can be collected on the map, or by watching video ads.\n\n《Uses for Stars》\n?Open special doors, and take the story forward.\n?Open special treasure chests, and obtain items.\n?On the results screen, double the EXP and Gold gained after battles.\n?Fully restore HP from the Menu.\n?When defeated in battle, completely restore HP, and continue the battle.\n?In battle, make the next attack Critical.\n\n《Star Save》\nStars are saved regularly when gained or used,\nirrespective of the state of the game data save.\n\n《Star Autocharger》\nStars will be collected automatically, even without watching video ads.\n?When the game is running, and fewer than 30 stars are owned,\n\u30001 star will be gained each minute.\n?When the Autocharger is purchased, 30 stars are gained.\n※ Stars gained other than by Autocharger (1 star per minute)\n\u3000will be gained even if the total is over 30.";
				break;
			}
			break;
		// Compare SS_PERMIT_CHECK_ID: the English defaults of the two cases are identical strings,
		// while the JP texts differ.
		case HELP_STORAGE_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "「カメラボタン」を使えば、ゲーム画面をゆっくりにし、\n好きなタイミングでスクリーンショットを撮れます。\n撮った写真はカンタンにSNSなどでシェアできます。\n\nお客様の端末に画像を保存できるようにするため、\nファイルへのアクセスを「許可」していただく必要があります。\n\n※許可しない場合、「カメラボタン」機能は使えません\n\n※画像を保存する以外の目的で利用することはありません";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "若您使用“相机键”、可以缓慢移动游戏画面、\n在您喜欢的情景画面进行截图。\n\n为了让您设备上可以保存截图、\n需要您在以下画面对文件的访问点击“允许”。\n\n※若未点击允许，则无法使用“相机键”。\n\n※截图不会另作他用";
				break;
			default:
				text = "By using the Camera Button, you can slow the game screen,\nand take a screenshot at just the right time.\nIt's simple to share the screenshot on social media.\n\nIn order to be able to save screenshots to your device,\nplease select 'Allow' on the next screen, to allow access to files.\n\n※ If you don't allow this, you will not be able to use the Camera Button.\n\n※ This will not be used for any purpose other than saving images.";
				break;
			}
			break;
		// Ids 318 and 319 return the words for the two sides in a battle, with no tokens.
		case UTIL_PLAYER_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "味方";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "我方";
				break;
			default:
				text = "Ally";
				break;
			}
			break;
		case UTIL_ENEMY_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "敵";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "敌方";
				break;
			default:
				text = "Enemy";
				break;
			}
			break;
		// Id 336, the label for the language button; LAN_SEL_ID, 320, is the heading for the
		// selection screen.
		case LAN_BTN_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "言語";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "语言";
				break;
			default:
				text = "Language";
				break;
			}
			break;
		case LAN_SEL_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "言語設定";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "语言设置";
				break;
			default:
				text = "Language Settings";
				break;
			}
			break;
		// JP and CN arms name each language in the viewer's language, while the default arm names
		// JPN and EN in English but TW and CN in their own scripts, as 繁體中文 and 简体中文.
		case LAN_JPN_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "日本語";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "日语";
				break;
			default:
				text = "Japanese";
				break;
			}
			break;
		case LAN_EN_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "英語";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "英语";
				break;
			default:
				text = "English";
				break;
			}
			break;
		case LAN_TW_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "中国語(繁体字)";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "中文（繁体字）";
				break;
			default:
				text = "繁體中文";
				break;
			}
			break;
		case LAN_CN_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "中国語(簡体字)";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "中文（简体）";
				break;
			default:
				text = "简体中文";
				break;
			}
			break;
		// The four check texts say the game will be saved; this method only returns the words, and
		// saving happens elsewhere.
		case LAN_JPN_CHECK_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "日本語に変更しますか？\n※ 現在の状況をセーブします";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "要换成日语吗？ \n※保存当前状况";
				break;
			default:
				text = "Change to Japanese?\n* The game will be saved.";
				break;
			}
			break;
		case LAN_EN_CHECK_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "英語に変更しますか？\n※ 現在の状況をセーブします";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "改成英语吗？ \n※保存当前状况";
				break;
			default:
				text = "Change to English?\n* The game will be saved.";
				break;
			}
			break;
		case LAN_TW_CHECK_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "中国語(繁体字)に変更しますか？\n※ 現在の状況をセーブします";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "变更为中文(繁体字)吗？ \n※保存当前状况";
				break;
			default:
				text = "Change to Traditional Chinese?\n* The game will be saved.";
				break;
			}
			break;
		case LAN_CN_CHECK_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "中国語(簡体字)に変更しますか？\n※ 現在の状況をセーブします";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "改成中文(简体字)吗？ \n※当前状态将被保存";
				break;
			default:
				text = "Change to Simplified Chinese?\n* The game will be saved.";
				break;
			}
			break;
		case LAN_CHANGE_YES_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "変更する";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "变更";
				break;
			default:
				text = "Change";
				break;
			}
			break;
		case LAN_CHANGE_NO_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "キャンセル";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "取消";
				break;
			default:
				text = "Cancel";
				break;
			}
			break;
		// A short dot string: JP and default return a dot followed by a space, CN a dot without
		// the space, so repeated copies are spaced differently.
		case UTIL_LOADING_2_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = ". " ;
				break;
			case eLocaleLanguage.TW:
				text = "" ;
				break;
			case eLocaleLanguage.CN:
				text = "." ;
				break;
			default:
				text = ". ";
				break;
			}
			break;
		case HELP_STAR_PREMIUM_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "ゲーム内の様々な場面で使うことのできる通貨です。\nマップ上で拾ったり、スターオートチャージャー効果で入手します。\n\n《スターの使い道》\n?特殊な扉を開け、ストーリーを進める\n?特殊な宝箱を開け、アイテムを入手する\n?戦闘後、リザルト画面で入手経験値とゴールドを2倍にする\n?メニュー画面で、HPを全快する\n?戦闘敗北時にHP全快して、戦闘を続行する\n?戦闘中に、次の攻撃を必ずクリティカルにする\n\n《スターセーブ》\nスターはゲームデータのセーブとは関係なく\n取得時または使用時に、随時セーブされます。\n\n《スターオートチャージャーについて》\n?ゲーム起動中、スターの所持数が30コ以下の場合、\n\u30001分ごとにスターが1コ回復\n?オートチャージャー購入時に、スターを30コ付与\n※オートチャージャーでの1分につき1コ付与以外のスター取得は\n\u300030コを超えて行われます";
				break;
			case eLocaleLanguage.TW:
				text = "";
				break;
			case eLocaleLanguage.CN:
				text = "ゲーム内の様々な場面で使うことのできる通貨です。\nマップ上で拾ったり、スターオートチャージャー効果で入手します。\n\n《スターの使い道》\n?特殊な扉を開け、ストーリーを進める\n?特殊な宝箱を開け、アイテムを入手する\n?戦闘後、リザルト画面で入手経験値とゴールドを2倍にする\n?メニュー画面で、HPを全快する\n?戦闘敗北時にHP全快して、戦闘を続行する\n?戦闘中に、次の攻撃を必ずクリティカルにする\n\n《スターセーブ》\nスターはゲームデータのセーブとは関係なく\n取得時または使用時に、随時セーブされます。\n\n《スターオートチャージャーについて》\n?ゲーム起動中、スターの所持数が30コ以下の場合、\n\u30001分ごとにスターが1コ回復\n?オートチャージャー購入時に、スターを30コ付与\n※オートチャージャーでの1分につき1コ付与以外のスター取得は\n\u300030コを超えて行われます";
				break;
			default:
				text = "ゲーム内の様々な場面で使うことのできる通貨です。\nマップ上で拾ったり、スターオートチャージャー効果で入手します。\n\n《スターの使い道》\n?特殊な扉を開け、ストーリーを進める\n?特殊な宝箱を開け、アイテムを入手する\n?戦闘後、リザルト画面で入手経験値とゴールドを2倍にする\n?メニュー画面で、HPを全快する\n?戦闘敗北時にHP全快して、戦闘を続行する\n?戦闘中に、次の攻撃を必ずクリティカルにする\n\n《スターセーブ》\nスターはゲームデータのセーブとは関係なく\n取得時または使用時に、随時セーブされます。\n\n《スターオートチャージャーについて》\n?ゲーム起動中、スターの所持数が30コ以下の場合、\n\u30001分ごとにスターが1コ回復\n?オートチャージャー購入時に、スターを30コ付与\n※オートチャージャーでの1分につき1コ付与以外のスター取得は\n\u300030コを超えて行われます";
				break;
			}
			break;
		// Id 334 returns a shorter restore label than the HP20% text of MENU_RECOVARY_20_BTN_ID.
		case MENU_RECOVARY_20_BTN_2_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "回復する";
				break;
			case eLocaleLanguage.TW:
				text = "" ;
				break;
			case eLocaleLanguage.CN:
				text = "恢复" ;
				break;
			default:
				text = "Restore";
				break;
			}
			break;
		case MENU_SUGOTOKU_PP_ID:
			switch( _e ){
			case eLocaleLanguage.JP:
				text = "アプリプライバシーポリシー";
				break;
			case eLocaleLanguage.TW:
				text = "" ;
				break;
			case eLocaleLanguage.CN:
				text = "应用保密策略" ;
				break;
			default:
				text = "アプリプライバシーポリシー";
				break;
			}
			break;
		// Ids 343 to 345 have no named constant, so callers pass the number directly. Only the CN
		// arm has text; every other language, TW included since there is no TW arm, takes the
		// default arm and gets string.Empty. Example: GetLocaleText(343, eLocaleLanguage.JP)
		// returns an empty string.
		case 343:
			switch( _e ){
			case eLocaleLanguage.CN:
				text = "免费金币";
				break;
			default:
				text = string.Empty;
				break;
			}
			break;
		// Same shape as 343: CN text only, string.Empty for every other language.
		case 344:
			switch( _e ){
			case eLocaleLanguage.CN:
				text = "三倍奖励";
				break;
			default:
				text = string.Empty;
				break;
			}
			break;
		// Last case; ids beyond 345 have no case and return string.Empty through the initial value
		// of text.
		case 345:
			switch( _e ){
			case eLocaleLanguage.CN:
				text = "恢复所有生命";
				break;
			default:
				text = string.Empty;
				break;
			}
			break;
		}

		// The only exit point: whichever literal the switches assigned, or the initial
		// string.Empty when no case matched.
		return text;		
	}
}

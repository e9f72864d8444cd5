/*
 * Runs a turn-based battle screen as a per-frame state machine. Update repeatedly dispatches on
 * exData[I_TURN_STATE] to one handler per phase. A handler returns false after switching to a new
 * state, so that state runs in the same frame, or true to wait for a later frame. Nearly all
 * progress lives in three flat arrays from the base class (exData, exDataf, isEx), addressed by
 * the I_, F_ and IS_ index constants, while HP, statuses and damage maths are read from and
 * written to the shared OriginalGameData singleton. A round runs command input, attacker talk, the
 * action's effect with the HP bar animation, queued status messages, optional defender talk and
 * bad-state checks, then the enemy turn through the same handlers. Battle events can interrupt at
 * three timings and later resume at the saved point; victory, defeat with revival or retry, and
 * escape each lead to their own screens and, when the battle ends, to a scene change driven by a
 * loading coroutine.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using UserUI;
using UserLibrary;
using UserStructDefine;

/// <summary>
/// 戦闘画面
/// </summary>
public class BattleScene : BaseScene {

    ///////////////////////////////////////////////////////////////////////////////////////////////
    ///
    /// Defines
    /// 
    ///////////////////////////////////////////////////////////////////////////////////////////////
    #region.

    /// <summary>
    /// 戦闘に使うスクリプト内のint配列変数の数
    /// </summary>
    private const int EX_INT_LEN = 51;
    /// <summary>
    /// 戦闘に使うスクリプト内のfloat配列変数の数
    /// </summary>
    private const int EX_FLOAT_LEN = 11;
    /// <summary>
    /// 戦闘に使うスクリプト内のbool配列変数の数
    /// </summary>
    private const int EX_IS_LEN = 37;
    /// <summary>
    /// 戦闘に使うスクリプト内のstring配列変数の数
    /// </summary>
    private const int EX_STR_LEN = 2;

    /// <summary>
    /// exData : 配列内のindex : ターン状態を持っている値
    /// </summary>
    private const int I_TURN_STATE = 0;
    /// <summary>
    /// exData : 配列内のindex : 単一攻撃で出たダメージ
    /// </summary>
    private const int I_DAMAGE_0 = 1;
    /// <summary>
    /// exData : 配列内のindex : 2回目の攻撃で出たダメージ
    /// </summary>
    private const int I_DAMAGE_1 = 2;
    /// <summary>
    /// exData : 配列内のindex : 3回目の攻撃で出たダメージ
    /// </summary>
    private const int I_DAMAGE_2 = 3;
    /// <summary>
    /// exData : 配列内のindex : 攻撃回数
    /// </summary>
    private const int I_ATTACK_COUNT = 4;
    /// <summary>
    /// exData : 配列内のindex : 入力したコマンド番号
    /// </summary>
    private const int I_INPUT_COMMAND_KIND = 5;
    /// <summary>
    /// exData : 配列内のindex : ターン終了時のダメージ合計値
    /// </summary>
    private const int I_TOTAL_DAMAGE = 6;
    /// <summary>
    /// exData : 配列内のindex : ダメージ前のHP
    /// </summary>
    private const int I_PREV_HP = 7;
    /// <summary>
    /// exData : 配列内のindex : ダメージ前のHP_EN
    /// </summary>
    private const int I_PREV_HP_EN = 8;
    /// <summary>
    /// exData : 配列内のindex : 状態異常のアイコンの数
    /// </summary>
    private const int I_AB_ST_COUNT = 9;
    /// <summary>
    /// exData : 配列内のindex : プレイヤー種別
    /// </summary>
    private const int I_PLAYER_KIND = 10;
    /// <summary>
    /// exData : 配列内のindex : ダメージの種別
    /// </summary>
    private const int I_DAMAGE_KIND = 11;
    /// <summary>
    /// exData : 配列内のindex : エフェクトの数
    /// </summary>
    private const int I_EFFECT_COUNT = 12;
    /// <summary>
    /// exData : 配列内のindex : 敵の行動
    /// </summary>
    private const int I_EN_ACTION_KIND = 13;
    /// <summary>
    /// exData : 配列内のindex : 前のターンでのエフェクト
    /// </summary>
    private const int I_PREV_EF_ACTION = 14;
    /// <summary>
    /// exData : 配列内のindex : アイテムID
    /// </summary>
    private const int I_USE_ITEM_ID = 15;
    /// <summary>
    /// exData : 配列内のindex : SK_SELF_DAMAGE
    /// </summary>
    private const int I_SK_SELF_DA = 16;
    /// <summary>
    /// exData : 配列内のindex : SK_SELF_REGEN
    /// </summary>
    private const int I_SK_SELF_RE = 17;
    /// <summary>
    /// exData : 配列内のindex : SK_ENEMY_DAMAGE
    /// </summary>
    private const int I_SK_ENEMY_DA = 18;
    /// <summary>
    /// exData : 配列内のindex : SK_ENEMY_REGEN
    /// </summary>
    private const int I_SK_ENEMY_RE = 19;
    /// <summary>
    /// exData : 配列内のindex : スキルID
    /// </summary>
    private const int I_USE_SKILL_ID = 20;
    /// <summary>
    /// exData : 配列内のindex : 技を使用したキャラID
    /// </summary>
    private const int I_USE_SKILL_CHARA = 21;
    /// <summary>
    /// exData : 配列内のindex : イベントの戦闘種別
    /// </summary>
    private const int I_EV_BT_SK_TYPE = 22;
    /// <summary>
    /// exData : 配列内のindex : イベントの戦闘キャラID指定
    /// </summary>
    private const int I_EV_BT_SK_CHAR_ID = 23;
    /// <summary>
    /// exData : 配列内のindex : イベントの戦闘技ID指定
    /// </summary>
    private const int I_EV_BT_SK_ID = 24;
    /// <summary>
    /// exData : 配列内のindex : イベントの会話終了後にジャンプする場所
    /// </summary>
    private const int I_PREV_EV_TURN = 25;
    /// <summary>
    /// exData : 配列内のindex : データに記録しているスキルID
    /// </summary>
    private const int I_TALK_SKILL_ID = 26;
    /// <summary>
    /// exData : 配列内のindex : 再生したエフェクト
    /// </summary>
    private const int I_PLAY_EFF_VIEW_LIST = 27;
    /// <summary>
    /// exData : 配列内のindex : タップ待ちエフェクト
    /// </summary>
    private const int I_CMD_TAP_WAIT_EFF_VIEW_ID = 28;
    /// <summary>
    /// exData : 配列内のindex : タップ待ち終了エフェクト
    /// </summary>
    private const int I_CMD_TAP_END_EFF_VIEW_ID = 29;
    /// <summary>
    /// exData : 配列内のindex : 前の会話処理
    /// </summary>
    private const int I_TALK_PREV_ACTION = 30;
    /// <summary>
    /// exData : 配列内のindex : 会話のキャラ指定
    /// </summary>
    private const int I_TALK_CHAR_ID = 31;
    /// <summary>
    /// exData : 配列内のindex : ビューに出力された数値
    /// </summary>
    private const int I_BT_NUM_VIEW_ID = 32;
    /// <summary>
    /// exData : 配列内のindex : 敵の行動パターンのターン
    /// </summary>
    private const int I_EN_AC_PATTRN = 33;
    /// <summary>
    /// exData : 配列内のindex : 敵の行動パターンのカウント
    /// </summary>
    private const int I_EN_AC_COUNT = 34;
    /// <summary>
    /// exData : 配列内のindex : 勝利時に取得した経験値
    /// </summary>
    private const int I_WIN_GET_EXP = 35;
    /// <summary>
    /// exData : 配列内のindex : ビューに表示している技を出した味方ID
    /// </summary>
    private const int I_SKILL_SEL_NUM_CHAR = 36;
    /// <summary>
    /// exData : 配列内のindex : 技を出す前のイベント0
    /// </summary>
    private const int I_SKILL_READY_EFF_0 = 37;
    /// <summary>
    /// exData : 配列内のindex : 技を出す前のイベント1
    /// </summary>
    private const int I_SKILL_READY_EFF_1 = 38;
    /// <summary>
    /// exData : 配列内のindex : 技を出す前のイベント2
    /// </summary>
    private const int I_SKILL_READY_EFF_2 = 39;
    /// <summary>
    /// exData : 配列内のindex : 技を出す前のイベント3
    /// </summary>
    private const int I_SKILL_READY_EFF_3 = 40;
    /// <summary>
    /// exData : 配列内のindex : 選択したアイテムのリストID
    /// </summary>
    private const int I_ITEM_LIST_ID = 41;
    /// <summary>
    /// exData : 配列内のindex : 選択した技のリストID
    /// </summary>
    private const int I_SKILL_LIST_ID = 42;
    /// <summary>
    /// exData : 配列内のindex : 盗んだアイテムID
    /// </summary>
    private const int I_STEAL_ID = 43;
    /// <summary>
    /// exData : 配列内のindex : 盗んだアイテムの個数
    /// </summary>
    private const int I_STEAL_COUNT = 44;
    /// <summary>
    /// exData : 配列内のindex : シーン変更の種別
    /// </summary>
    private const int I_CHANGE_SCENE_KIND = 45;
    /// <summary>
    /// exData : 配列内のindex : 敗北時のエフェクト1
    /// </summary>
    private const int I_LOSE_EFF_0 = 46;
    /// <summary>
    /// exData : 配列内のindex : 敗北時のエフェクト2
    /// </summary>
    private const int I_LOSE_EFF_1 = 47;
    /// <summary>
    /// exData : 配列内のindex : フラッシュ処理の種類
    /// </summary>
    private const int I_FLASH_IMAGE_KIND = 48;
    /// <summary>
    /// exData : 配列内のindex : WindowCheckの種別
    /// </summary>
    private const int I_LOSE_CHECK_KIND = 49;
    /// <summary>
    /// exData : 配列内のindex : 技がミスした側
    /// </summary>
    private const int I_SKILL_MISS_SIDE = 50;

    /// <summary>
    /// exDataf : 配列内のindex : 入力待ち時間
    /// </summary>
    private const int F_RUN_INIT_WAIT_TIME = 0;
    /// <summary>
    /// exDataf : 配列内のindex : エフェクトが発生する間隔時間
    /// </summary>
    private const int F_EF_INTERVAL_TIME = 1;
    /// <summary>
    /// exDataf : 配列内のindex : ダメージ時間
    /// </summary>
    private const int F_DAMAGE_TIME = 2;
    /// <summary>
    /// exDataf : 配列内のindex : ダメージ時間_EN
    /// </summary>
    private const int F_DAMAGE_TIME_EN = 3;
    /// <summary>
    /// exDataf : 配列内のindex : 更新前のダメージ前のHP
    /// </summary>
    private const int F_PREV_HP_IMAGE_W = 4;
    /// <summary>
    /// exDataf : 配列内のindex : 経験値取得時間
    /// </summary>
    private const int F_EXP_TIME = 5;
    /// <summary>
    /// exDataf : 配列内のindex : 経験値取得前時間
    /// </summary>
    private const int F_EXP_TIME_PREV = 6;
    /// <summary>
    /// exDataf : 配列内のindex : オート時にスキップする時間
    /// </summary>
    private const int F_AUTO_SKIP_TIME = 7;
    /// <summary>
    /// exDataf : 配列内のindex : 会話をスキップする時間
    /// </summary>
    private const int F_TALK_SKIP_TIME = 8;
    /// <summary>
    /// exDataf : 配列内のindex : 敗北エフェクトが再生されるまでの時間
    /// </summary>
    private const int F_LOSE_EFF_WAIT_TIME = 9;
    /// <summary>
    /// exDataf : 配列内のindex : フラッシュ処理の進捗
    /// </summary>
    private const int F_FLASH_IMAGE_TIME = 10;

    /// <summary>
    /// isEx : 配列内のindex : 初めの処理が処理中かどうか
    /// </summary>
    private const int IS_RUN_INIT = 0;
    /// <summary>
    /// isEx : 配列内のindex : 初めの敵出現が処理中かどうか
    /// </summary>
    private const int IS_INIT_ENEMY_APPEAR = 1;
    /// <summary>
    /// isEx : 配列内のindex : コンボが発生したかどうか
    /// </summary>
    private const int IS_COMBO = 2;
    /// <summary>
    /// isEx : 配列内のindex : エフェクトが再生されているかどうか
    /// </summary>
    private const int IS_RUN_EF = 3;
    /// <summary>
    /// isEx : 配列内のindex : スキルの効果が命中したかどうか
    /// </summary>
    private const int IS_SK_HIT = 4;
    /// <summary>
    /// isEx : 配列内のindex : オートかどうか
    /// </summary>
    private const int IS_AUTO_BATTLE = 6;
    /// <summary>
    /// isEx : 配列内のindex : イベント戦闘で技を使用するかどうか
    /// </summary>
    private const int IS_EV_BT_SK = 7;
    /// <summary>
    /// isEx : 配列内のindex : 会話終了後に省略した処理を再開するかどうか
    /// </summary>
    private const int IS_PREV_EV = 8;
    /// <summary>
    /// isEx : 配列内のindex : 習得する経験値をセットしたかどうか
    /// </summary>
    private const int IS_WIN_EXP_END_0 = 9;
    /// <summary>
    /// isEx : 配列内のindex : 経験値増加のエフェクトが終了したかどうか
    /// </summary>
    private const int IS_WIN_EXP_END_1 = 10;
    /// <summary>
    /// isEx : 配列内のindex : 経験値増加処理を行ったかどうか
    /// </summary>
    private const int IS_WIN_EXP_END_2 = 11;
    /// <summary>
    /// isEx : 配列内のindex : 経験値増加処理が終了したかどうか
    /// </summary>
    private const int IS_WIN_EXP_END_3 = 12;
    /// <summary>
    /// isEx : 配列内のindex : コマンドを初期状態にするかどうか
    /// </summary>
    private const int IS_CMD_CHANGE_AC = 13;
    /// <summary>
    /// isEx : 配列内のindex : コマンドを変更した時に表示するかどうか
    /// </summary>
    private const int IS_CMD_CHANGE_CN = 14;
    /// <summary>
    /// isEx : 配列内のindex : 味方ダメージを遅延表示するかどうか
    /// </summary>
    private const int IS_DAMAGE_NUM_VIEW = 15;
    /// <summary>
    /// isEx : 配列内のindex : 終了後にコマンドを元に戻すかどうか
    /// </summary>
    private const int IS_TURN_END_CMD_MOVE = 16;
    /// <summary>
    /// isEx : 配列内のindex : イベントの攻撃系会話を表示するかどうか
    /// </summary>
    private const int IS_EV_BT_AT_TALK = 17;
    /// <summary>
    /// isEx : 配列内のindex : イベントの防御系会話を表示するかどうか
    /// </summary>
    private const int IS_EV_BT_DF_TALK = 18;
    /// <summary>
    /// isEx : 配列内のindex : キャラの表示に順番にあわせるために親を変更したかどうか
    /// </summary>
    private const int IS_CHANGE_PLAYER_PARENT = 19;
    /// <summary>
    /// isEx : 配列内のindex : ターンをスキップするかどうか
    /// </summary>
    private const int IS_TURN_SKIP = 20;
    /// <summary>
    /// isEx : 配列内のindex : アイテムを盗んだかどうか
    /// </summary>
    private const int IS_STEAL = 21;
    /// <summary>
    /// isEx : 配列内のindex : フィールドへ移動するかどうか
    /// </summary>
    private const int IS_CHANGE_FIELD = 22;
    /// <summary>
    /// isEx : 配列内のindex : タイトルへ移動するかどうか
    /// </summary>
    private const int IS_CHANGE_TITLE = 23;
    /// <summary>
    /// isEx : 配列内のindex : 画面遷移をロードしたかどうか
    /// </summary>
    private const int IS_LOADING = 24;
    /// <summary>
    /// isEx : 配列内のindex : フラッシュ処理が行われているかどうか
    /// </summary>
    private const int IS_FLASH_IMAGE_PROC = 25;
    /// <summary>
    /// isEx : 配列内のindex : 敗北時に確認画面を表示しているかどうか
    /// </summary>
    private const int IS_LOSE_CHECK = 26;
    /// <summary>
    /// isEx : 配列内のindex : シーンのリロードを行うかどうか
    /// </summary>
    private const int IS_RELOAD_SCENE = 27;
    /// <summary>
    /// isEx : 配列内のindex : ヒーロー強化下かどうか
    /// </summary>
    private const int IS_HERO_ON = 28;
    /// <summary>
    /// isEx : 配列内のindex : エフェクトウインドウのビハインドを表示しているかどうか
    /// </summary>
    private const int IS_ON_EFF_WIN_PREV = 29;
    /// <summary>
    /// isEx : 配列内のindex : エフェクトウインドウの本文を表示しているかどうか
    /// </summary>
    private const int IS_ON_EFF_WIN_AFTER = 30;
    /// <summary>
    /// isEx : 配列内のindex : オートボタンの入力を受け付けるかどうか
    /// </summary>
    private const int IS_CAN_INPUT_AUTO = 31;
    /// <summary>
    /// isEx : 配列内のindex : 状態異常で死の演出を行うかどうか
    /// </summary>
    private const int IS_BAD_STATE_DEAD = 33;
    /// <summary>
    /// isEx : 配列内のindex : スキルをミスのエフェクトを再生するか
    /// </summary>
    private const int IS_SKILL_MISS = 34;
    /// <summary>
    /// isEx : 配列内のindex : 勝利した演出を行ったかどうか
    /// </summary>
    private const int IS_WIN = 35;
    /// <summary>
    /// isEx : 配列内のindex : 敗北した演出を行ったかどうか
    /// </summary>
    private const int IS_LOSE = 36;

    /// <summary>
    /// 文字列 : アイテムを入手0
    /// </summary>
    public const int STR_GET_ITEM_0 = 0;
    /// <summary>
    /// 文字列 : アイテムを入手1
    /// </summary>
    public const int STR_GET_ITEM_1 = 1;

    #region.UI
    /// <summary>
    /// These child paths are shared by the player and enemy state canvases. The same strings are
    /// looked up under Canvas_Battle_PlayerState or Canvas_Battle_EnemyState, so both HP panels
    /// must keep this hierarchy.
    /// </summary>
    private const string HP_TEXT_NAME = "Group1/HitPointNumber";
    /// <summary>
    /// The size of the rect at this path is the full-HP bar size. SetHPImage multiplies its width
    /// by the HP rate, so a 300-wide rect at a rate of 0.4 gives a 120-wide front bar.
    /// </summary>
    private const string HP_IMAGE_SIZE = "Group1/BarBack/BarRect";
    private const string HP_IMAGE_NAME = "Group1/BarBack/BarRect/BarFront";
    /// <summary>
    /// The damage bar sits under the front bar. SetHPDamageImage sets its width to the lost
    /// portion, and UpdateHitPointUI shrinks it to zero as the drain animation plays.
    /// </summary>
    private const string HP_DAMAGE_IMAGE_NAME = "Group1/BarBack/BarRect/BarFront/BarDamage";
    #endregion.

    /// <summary>
    /// コマンド入力待ち種別 : 待ち
    /// </summary>
    private const int WAIT_KIND_WAIT = 0;
    /// <summary>
    /// コマンド入力待ち種別 : 待ち終了後
    /// </summary>
    private const int WAIT_KIND_RUN = 1;
    /// <summary>
    /// コマンド入力待ち種別 : 待ち終了直後の初回
    /// </summary>
    private const int WAIT_KIND_RUN_INIT = 2;

    /// <summary>
    /// 逃走成功率[%]
    /// </summary>
    private const int ESCAPE_SUCCESS_RATE = 80;
    /// <summary>
    /// 逃走時のポップアップ文のパス
    /// </summary>
    private const string ESCAPE_PATH = "Image/Text";

    /// <summary>
    /// 味方敵のアクションの処理 : 敵ターン設定まで
    /// </summary>
    private const int NE_AC_WAIT_EN_AP_CO = 0;
    /// <summary>
    /// 味方敵のアクションの処理 : 味方ターンに入力
    /// </summary>
    private const int NE_AC_WAIT_IN_CMD = 1;
    /// <summary>
    /// 味方敵のアクションの処理 : 味方ターン入力後
    /// </summary>
    private const int NE_AC_WAIT_CMD_AFT = 2;
    /// <summary>
    /// 味方敵のアクションの処理 : ダメージの処理
    /// </summary>
    private const int NE_AC_WAIT_DA = 3;
    /// <summary>
    /// 味方敵のアクションの処理 : 敵ターン開始
    /// </summary>
    private const int NE_AC_WAIT_EN_START = 4;
    /// <summary>
    /// 味方敵のアクションの処理 : 敵アクション設定
    /// </summary>
    private const int NE_AC_WAIT_EN_AC = 5;
    /// <summary>
    /// 味方敵のアクションの処理 : 味方ターン開始
    /// </summary>
    private const int NE_AC_WAIT_START = 6;
    /// <summary>
    /// 味方敵のアクションの処理 : リジェネ処理
    /// </summary>
    private const int NE_AC_WAIT_REGEN = 7;
    /// <summary>
    /// 味方敵のアクションの処理 : 行動不能の処理
    /// </summary>
    private const int NE_AC_WAIT_NOT_AC = 8;
    /// <summary>
    /// 味方敵のアクションの処理 : 状態異常の処理
    /// </summary>
    private const int NE_AC_WAIT_AB_ST = 9;
    /// <summary>
    /// 味方敵のアクションの処理 : 勝利後に敵が消える
    /// </summary>
    private const int NE_AC_WAIT_WIN_EN_HIDE = 10;
    /// <summary>
    /// 味方敵のアクションの処理 : 勝利時のウィンドウが出てくるまで
    /// </summary>
    private const int NE_AC_WAIT_WIN_RS_UI = 11;
    /// <summary>
    /// 味方敵のアクションの処理 : 敗北時の味方敗北ウィンドウを出すまで
    /// </summary>
    private const int NE_AC_WAIT_LOSE_SHOW = 12;
    /// <summary>
    /// 味方敵のアクションの処理 : 敗北時の味方クリックを待つまで
    /// </summary>
    private const int NE_AC_WAIT_LOSE_IN = 13;
    /// <summary>
    /// 味方敵のアクションの処理 : 逃走確認
    /// </summary>
    private const int NE_AC_WAIT_CE_ESC = 14;
    /// <summary>
    /// 味方敵のアクションの処理 : 逃走成功時の演出
    /// </summary>
    private const int NE_AC_WAIT_ESC_SUC = 15;
    /// <summary>
    /// 味方敵のアクションの処理 : 逃走失敗時の演出
    /// </summary>
    private const int NE_AC_WAIT_ESC_FAI = 16;
    /// <summary>
    /// 味方敵のアクションの処理 : アイテム効果設定
    /// </summary>
    private const int NE_AC_WAIT_IT_SET = 17;
    /// <summary>
    /// 味方敵のアクションの処理 : アイテム効果の演出
    /// </summary>
    private const int NE_AC_WAIT_IT_CALC = 18;
    /// <summary>
    /// 味方敵のアクションの処理 : スキル効果設定
    /// </summary>
    private const int NE_AC_WAIT_SK_SET = 19;
    /// <summary>
    /// 味方敵のアクションの処理 : スキル効果の演出
    /// </summary>
    private const int NE_AC_WAIT_SK_CALC = 20;
    /// <summary>
    /// 味方敵のアクションの処理 : 戦闘系UI出現
    /// </summary>
    private const int NE_AC_WAIT_UI_IN = 21;
    /// <summary>
    /// 味方敵のアクションの処理 : コマンド入力後の待ち
    /// </summary>
    private const int NE_AC_WAIT_CMD_TAP_WAIT = 22;
    /// <summary>
    /// 味方敵のアクションの処理 : タップ待ちからコマンド入力に戻るまで
    /// </summary>
    private const int NE_AC_WAIT_BACK_CMD_TAP = 23;
    /// <summary>
    /// 味方敵のアクションの処理 : コマンド後のタップ待ち終了
    /// </summary>
    private const int NE_AC_WAIT_CMD_TAP_END = 24;
    /// <summary>
    /// 味方敵のアクションの処理 : 攻撃側の会話
    /// </summary>
    private const int NE_AC_WAIT_TALK_OF = 25;
    /// <summary>
    /// 味方敵のアクションの処理 : 行動時に出す画面
    /// </summary>
    private const int NE_AC_WAIT_ON_EFF = 26;
    /// <summary>
    /// 味方敵のアクションの処理 : 防御側の会話
    /// </summary>
    private const int NE_AC_WAIT_TALK_DF = 27;
    /// <summary>
    /// 味方敵のアクションの処理 : 敵反撃コメント
    /// </summary>
    private const int NE_AC_WAIT_EN_AT_CO = 28;
    #endregion.

    /// <summary>
    /// This prefab is only exposed here, through GaugeNumPrefab; the number controllers receive
    /// this scene in SetNumber and can read it from there.
    /// </summary>
    [SerializeField]
    private GameObject gaugeNumPrefab;
    /// <summary>
    /// The state icon prefab and digit sprites are exposed read-only through StateIconPrefab and
    /// StateIconNumSprite. StateIconCreator receives this scene in AddState, OverrideState and
    /// UpdateState.
    /// </summary>
    [SerializeField]
    private GameObject stateIconPrefab;
    [SerializeField]
    private Sprite[] stateIconNumSprite;

    #region.Sprite

    /// <summary>
    /// GetNumberSprite chooses among five digit sprite sets by the kind value 0 to 4, in this
    /// order: normal, heal, critical, element, miss. Each set is indexed by the single digit passed
    /// in, so it needs an entry for every digit a number creator asks for.
    /// </summary>
    [Header("-----Number Sprite -----")]
    [SerializeField]
    private Sprite[] normalNumSprite;
    /// <summary>
    /// This is kind 1 in GetNumberSprite. TalkWaitingSetEffect uses it for regeneration and for a
    /// skill or item heal shown without damage.
    /// </summary>
    [SerializeField]
    private Sprite[] healNumSprite;
    /// <summary>
    /// This is kind 2. It is used when btCount[side][8] equals 1, the same condition that selects
    /// the critical talk lines.
    /// </summary>
    [SerializeField]
    private Sprite[] criticalNumSprite;
    /// <summary>
    /// This is kind 3. TalkWaitingSetEffect forces it whenever dt.IsAttackElement is set, except on
    /// the acting side's own pass of a skill or item.
    /// </summary>
    [SerializeField]
    private Sprite[] elementNumSprite;
    /// <summary>
    /// This is kind 4. It is used only for the miss marker that TalkWaitingSetEffect creates after
    /// SetMissShow when no other number was produced.
    /// </summary>
    [SerializeField]
    private Sprite[] missNumSprite;
    #endregion.

    #region.待ち時間

    /// <summary>
    /// 最初に敵がフェードインする速度
    /// </summary>
    [SerializeField]
    [Range(0.0f, 5.0f)]
    [Tooltip("最初に敵がフェードインする速度を設定してください。")]
    private float enemyFadeInSpeed = 0.5f;
    /// <summary>
    /// 次の行動までの待ち時間
    /// </summary>
    [SerializeField]
    [Tooltip("次の行動までの待機時間を設定してください。\n"
            + "0:敵が出現した後にコメントを出すまで\n"
            + "1:コマンド入力まで\n"
            + "2:コマンド入力後\n"
            + "3:ダメージ処理まで\n"
            + "4:敵のターン開始まで\n"
            + "5:敵のアクションまで\n"
            + "6:プレイヤーのターン開始まで\n"
            + "7:リジェネ処理まで\n"
            + "8:行動不能処理まで\n"
            + "9:状態異常ダメージ処理まで\n"
            + "10:勝利後に敵が消えるまで\n"
            + "11:勝利後にUIを出すまで\n"
            + "12:敗北後にUIを出すまで\n"
            + "13:敗北後の入力\n"
            + "14:逃亡確認まで\n"
            + "15:逃亡成功まで\n"
            + "16:逃亡失敗まで\n"
            + "17:アイテム設定まで\n"
            + "18:アイテム計算まで\n"
            + "19:スキル設定まで\n"
            + "20:スキル計算まで\n"
            + "21:UI表示まで\n"
            + "22:コマンド後のタップ待ちまで\n"
            + "23:コマンド後のタップ待ちからコマンド入力に戻るまで\n"
            + "24:コマンド後のタップ待ち終了まで\n"
            + "25:攻撃側の会話まで\n"
            + "26:エフェクト表示まで\n"
            + "27:防御側の会話まで\n"
            + "28:敵反撃コメントまで")]
    private float[] nextActionWait = new float[29] { 0.8f, 0.8f, 0.3f, 0.2f, 0.5f, 0.8f, 0.5f, 0.5f, 0.5f, 0.5f,
                                                     0.5f, 0.5f, 0.5f, 0.5f, 0.3f, 0.3f, 0.3f, 0.05f, 0.2f, 0.05f,
                                                     0.2f, 0.2f, 0.2f, 0.2f, 0.2f, 0.2f, 0.2f, 0.2f, 0.2f};

    /// <summary>
    /// This is the length in seconds of the HP drain or fill animation. UpdateHitPointUI advances
    /// its progress by deltaTime / DamageTime, so 1.5 takes 1.5 seconds. A value of 0 makes the
    /// step infinite: progress clamps to 1 at once, and the animation completes on the following
    /// call.
    /// </summary>
    [SerializeField]
    [Range(0, 3.0f)]
    [Tooltip("ダメージ処理の時間を設定してください。")]
    private float damageTime = 1.5f;
    /// <summary>
    /// This fade duration is handed to ui.SetUIFade in OnWinEnemyHide. That state then waits until
    /// the enemy parent's alpha drops to 0.0001 or below.
    /// </summary>
    [SerializeField]
    [Range(0, 3.0f)]
    [Tooltip("勝利時に、敵がフェードアウトする時間を設定してください。")]
    private float winEnemyFadeOutTime = 0.8f;
    /// <summary>
    /// This is the fade-in duration of the game-over canvas, started once in OnLoseWindowShow.
    /// </summary>
    [SerializeField]
    [Range(0, 3.0f)]
    [Tooltip("敗北時に、GameOver画面がフェードインする時間を設定してください。")]
    private float loseUIFadeInTime = 0.5f;
    #endregion.

    #region.Variable

    /// <summary>
    /// UIが画面内に入ってくる速度
    /// </summary>
    [SerializeField]
    private float windowInSpeed = 20.0f;
    /// <summary>
    /// コマンドボタンの切り替え速度
    /// </summary>
    [SerializeField]
    private float commandChangeSpeed = 40.0f;

    /// <summary>
    /// トークアイコンサイズ
    /// </summary>
    [SerializeField]
    private float talkIconSize = 64;

    /// <summary>
    /// 防御時の会話が出る際のトークウインドウのシェイク時間
    /// </summary>
    [SerializeField]
    private float DefenseTalkWindowShakeTime = 0.7f;
    /// <summary>
    /// オート時にスキップする時間
    /// </summary>
    [SerializeField]
    private float autoSkipTime = 0.5f;
    /// <summary>
    /// 会話をスキップする時間
    /// </summary>
    [SerializeField]
    private float talkSkipTime = 1.0f;
    /// <summary>
    /// 敗北時のエフェクトを再生するまでの時間
    /// </summary>
    [SerializeField]
    private float LoseEffectWaitTime = 1.0f;

    /// <summary>
    /// フラッシュ処理の時間
    /// </summary>
    [Header("----- Flash Image -----")]
    [SerializeField]
    private float FlashTime = 0.5f;
    /// <summary>
    /// フラッシュ処理の色の変化
    /// </summary>
    [SerializeField]
    private AnimationCurve FlashCurve = new AnimationCurve();

    /// <summary>
    /// 戦闘中のヒーロー使用数
    /// </summary>
    [Header("----- Hero -----")]
    [SerializeField]
    private int BattleHeroCount = 1;
    /// <summary>
    /// 復活時のヒーロー使用数
    /// </summary>
    [SerializeField]
    private int RivivalHeroCount = 1;
    /// <summary>
    /// リザルト時のヒーロー使用数
    /// </summary>
    [SerializeField]
    private int ResultHeroCount = 1;

    /// <summary>
    /// ダメージゲージの最小幅
    /// </summary>
    [Header("----- Other -----")]
    [SerializeField]
    private float HPGaugeMinWidth = 3f;

    /// <summary>
    /// 体力バー : プレイヤーのゲージバー
    /// </summary>
    private Image playerHpImage;
    /// <summary>
    /// 体力バー : プレイヤーのダメージゲージバー
    /// </summary>
    private Image playerHpDamageImage;
    /// <summary>
    /// 体力バー : 現在のプレイヤーゲージバーのサイズ
    /// </summary>
    private Vector2 playerHpImageSize = Vector2.zero;

    /// <summary>
    /// 体力バー : 敵のゲージバー
    /// </summary>
    private Image enemyHpImage;
    /// <summary>
    /// 体力バー : 敵のダメージゲージバー
    /// </summary>
    private Image enemyHpDamageImage;
    /// <summary>
    /// 体力バー : 現在の敵ゲージバーのサイズ
    /// </summary>
    private Vector2 enemyrHpImageSize = Vector2.zero;

    /// <summary>
    /// オートボタンのテキスト
    /// </summary>
    private Text ___autoButtonText;

    /// <summary>
    /// エフェクトの再生番号
    /// </summary>
    private List<int> TapWaitEffIndexList = new List<int>();

    #region.会話のConst

    /// <summary>
    /// 攻撃側の会話 : 通常攻撃
    /// </summary>
    private const int TALK_AT_AT = 0;
    /// <summary>
    /// 攻撃側の会話 : クリティカル
    /// </summary>
    private const int TALK_AT_CR = 1;
    /// <summary>
    /// 攻撃側の会話 : 防御
    /// </summary>
    private const int TALK_AT_GU = 2;
    /// <summary>
    /// 攻撃側の会話 : 逃走
    /// </summary>
    private const int TALK_AT_ES = 3;
    /// <summary>
    /// 攻撃側の会話 : プレイヤーの数
    /// </summary>
    private const int TALK_AT_P_LENGTH = 4;
    /// <summary>
    /// 攻撃側の会話 : 敵の数
    /// </summary>
    private const int TALK_AT_E_LENGTH = 3;

    /// <summary>
    /// These are the defender line indexes. SetTalkData reads them in this order: attack, guard,
    /// critical and element, then the fifth string goes to TALK_DF_DF and the sixth to TALK_DF_RE.
    /// Enemies have a seventh string, stored in TALK_DF_ES.
    /// </summary>
    private const int TALK_DF_AT = 0;
    private const int TALK_DF_GU = 1;
    private const int TALK_DF_CR = 2;
    private const int TALK_DF_EL = 3;
    private const int TALK_DF_RE = 4;
    private const int TALK_DF_DF = 5;
    private const int TALK_DF_ES = 6;
    /// <summary>
    /// Players get six defender columns, 0 to 5, so TALK_DF_ES has no player slot; enemies get
    /// seven. A failed escape therefore has a defender line only on the enemy side, and an attacker
    /// escape line only on the player side.
    /// </summary>
    private const int TALK_DF_P_LENGTH = 6;
    private const int TALK_DF_E_LENGTH = 7;

    #endregion.

    #region.会話
    /// <summary>
    /// プレイヤーの会話ID
    /// </summary>
    private int[] playerTalkID;
    /// <summary>
    /// 敵の会話ID
    /// </summary>
    private int[] enemyTalkID;

    /// <summary>
    /// プレイヤーの攻撃側の通常時の会話
    /// </summary>
    private string[,] playerTalkAT;
    /// <summary>
    /// プレイヤーの防御側の通常時の会話
    /// </summary>
    private string[,] playerTalkDF;

    /// <summary>
    /// 敵の攻撃側の通常時の会話
    /// </summary>
    private string[,] enemyTalkAT;
    /// <summary>
    /// 敵の防御側の通常時の会話
    /// </summary>
    private string[,] enemyTalkDF;

    /// <summary>
    /// プレイヤーのExDataの指定されているIndex番号
    /// </summary>
    private int[] playerExNum;
    /// <summary>
    /// 敵のExDataの指定されているIndex番号
    /// </summary>
    private int[] enemyExNum;
    #endregion.

    /// <summary>
    /// These are the backing fields for the lazily resolved ui, dt and debug properties. They stay
    /// null until a property is first read, so always go through the properties.
    /// </summary>
    private UIManager ___ui;
    private OriginalGameData ___dt;
    private DebugController ___debug;

    /// <summary>
    /// These are the images tinted during a hit flash. FlashImageInit builds them once: one per
    /// counted party member, and one per child of the enemy canvas.
    /// </summary>
    private UnityEngine.UI.Image[] FlashImagePlayer;
    private UnityEngine.UI.Image[] FlashImageEnemy;

    /// <summary>
    /// This cache for GetRectPlayer has one slot for each of the four party positions. An entry is
    /// filled on its first request.
    /// </summary>
    private UnityEngine.RectTransform[] RectPlayer = new UnityEngine.RectTransform[4];

    /// <summary>
    /// フラッシュ処理中のカラー
    /// </summary>
    private Color FlashColor = new Color();

    /// <summary>
    /// These are parallel queues for the status-message window. Each AddOnEffWin appends a message
    /// code and the side it concerns, and OnBattleEffect shows and removes the pair at index 0
    /// together, so the two lists must always have the same length.
    /// </summary>
    private List<int> OnEffWindList = new List<int>();
    private List<int> OnEffTargList = new List<int>();

    /// <summary>
    /// HP残量警告ゲージの処理
    /// </summary>
    private Coroutine timeImageCoroutine;

    /// <summary>
    /// Awake sets this only while no instance is held, so the first BattleScene to wake keeps it.
    /// Unity's == reports a destroyed object as null, which lets a later instance take the slot
    /// once the earlier one is gone.
    /// </summary>
    public static BattleScene Instance;

    #endregion.

    #region.Property

    /// <summary>
    /// 敵の出現時間
    /// </summary>
    public float EnemyFadeInSpeed { get { return enemyFadeInSpeed; } set { enemyFadeInSpeed = value; } }

    /// <summary>
    /// ダメージ時間
    /// </summary>
    public float DamageTime { get { return damageTime; } set { damageTime = value; } }
    /// <summary>
    /// 勝利時の敵消失時間
    /// </summary>
    public float WinEnemyFadeOutTime { get { return winEnemyFadeOutTime; } set { winEnemyFadeOutTime = value; } }
    /// <summary>
    /// 敗北時フェードイン時間
    /// </summary>
    public float LoseUIFadeInTime { get { return loseUIFadeInTime; } set { loseUIFadeInTime = value; } }

    /// <summary>
    /// UIが画面内に入ってくる速度
    /// </summary>
    public float WindowInSpeed { get { return windowInSpeed * this.debug.DebugBattleSpeed * UnityEngine.Time.deltaTime; } set { windowInSpeed = value; } }
    /// <summary>
    /// コマンド切り替え速度
    /// </summary>
    public float CommandChangeSpeed { get { return commandChangeSpeed * this.debug.DebugBattleSpeed; } set { commandChangeSpeed = value; } }
    /// <summary>
    /// トークアイコンサイズ
    /// </summary>
    public float TalkIconSize { get { return talkIconSize; } set { talkIconSize = value; } }

    /// <summary>
    /// オートスキップ用のメッセージスキップ時間
    /// </summary>
    private float AutoSkipTime { get { return this.dt.GetSysTalkTime(); } }
    /// <summary>
    /// メッセージのスキップ時間
    /// </summary>
    private float TalkSkipTime { get { return this.dt.GetSysTalkTime(); } }

    /// <summary>
    /// These are read-only accessors for the inspector assets, used by the number and icon creators
    /// that are handed this scene.
    /// </summary>
    public GameObject GaugeNumPrefab { get { return this.gaugeNumPrefab; } }
    public GameObject StateIconPrefab { get { return this.stateIconPrefab; } }
    public Sprite[] StateIconNumSprite { get { return this.stateIconNumSprite; } }

    public Sprite[] NormalNumSprite { get { return this.normalNumSprite; } }
    public Sprite[] HealNumSprite { get { return this.healNumSprite; } }
    public Sprite[] CriticalNumSprite { get { return this.criticalNumSprite; } }
    public Sprite[] ElementNumSprite { get { return this.elementNumSprite; } }
    public Sprite[] MissNumSprite { get { return this.missNumSprite; } }

    /// <summary>
    /// プレイヤー側のゲージ
    /// </summary>
    public Image HpTimeImage  {
        // This is looked up again on every access rather than cached. TimeImageIE and
        // PlayerTurnStart read it several times per call.
        get { return ui.GetUIChild<Image>(UserUI.eUIKind.Canvas_Battle_PlayerState, "Group1/HpTimeButton/HPImage"); }
    }

    /// <summary>
    /// The size is cached on first use. Vector2.zero doubles as the not-yet-read marker, so a bar
    /// rect whose size is really zero is looked up again on every access.
    /// </summary>
    private Vector2 PlayerHpImageSize {
        get {
            if (this.playerHpImageSize == Vector2.zero) {
                this.playerHpImageSize = ui.GetUIChild<RectTransform>(UserUI.eUIKind.Canvas_Battle_PlayerState, HP_IMAGE_SIZE).sizeDelta;
            }
            return this.playerHpImageSize;
        }
    }

    /// <summary>
    /// This is resolved from the player state canvas the first time it is read and kept afterwards;
    /// the image and size properties below follow the same pattern.
    /// </summary>
    private Image PlayerHpImage {
        get {
            if (this.playerHpImage == null) {
                this.playerHpImage = ui.GetUIChild<Image>(UserUI.eUIKind.Canvas_Battle_PlayerState, HP_IMAGE_NAME);
            }
            return this.playerHpImage;
        }
    }

    private Image PlayerHpDamageImage {
        get {
            if (this.playerHpDamageImage == null) {
                this.playerHpDamageImage = ui.GetUIChild<Image>(UserUI.eUIKind.Canvas_Battle_PlayerState, HP_DAMAGE_IMAGE_NAME);
            }
            return this.playerHpDamageImage;
        }
    }

    /// <summary>
    /// This uses the same caching rule as PlayerHpImageSize, against the enemy state canvas.
    /// </summary>
    private Vector2 EnemyHpImageSize {
        get {
            if (this.enemyrHpImageSize == Vector2.zero) {
                this.enemyrHpImageSize = ui.GetUIChild<RectTransform>(UserUI.eUIKind.Canvas_Battle_EnemyState, HP_IMAGE_SIZE).sizeDelta;
            }
            return this.enemyrHpImageSize;
        }
    }

    private Image EnemyHpImage {
        get {
            if (this.enemyHpImage == null) {
                this.enemyHpImage = ui.GetUIChild<Image>(UserUI.eUIKind.Canvas_Battle_EnemyState, HP_IMAGE_NAME);
            }
            return this.enemyHpImage;
        }
    }

    private Image EnemyHpDamageImage {
        get {
            if (this.enemyHpDamageImage == null) {
                this.enemyHpDamageImage = ui.GetUIChild<Image>(UserUI.eUIKind.Canvas_Battle_EnemyState, HP_DAMAGE_IMAGE_NAME);
            }
            return this.enemyHpDamageImage;
        }
    }

    /// <summary>
    /// This is the label of the auto button; SetAutoButton swaps it between two locale texts.
    /// </summary>
    private Text AutoButtonText {
        get {
            if(this.___autoButtonText == null) {
                this.___autoButtonText = ui.GetUIChild<Text>(UserUI.eUIKind.Canvas_Battle_Command, "AutoButton/Text");
            }
            return this.___autoButtonText;
        }
    }

    /// <summary>
    /// 会話データを読み込んでいるキャラのID
    /// </summary>
    private int TalkEventID { get; set; }

    /// <summary>
    /// The singletons are fetched on first use rather than in Awake, so each only needs to exist by
    /// the time its property is first read.
    /// </summary>
    private UIManager ui {
        get { if (this.___ui == null) { this.___ui = SingletonMonoBehaviour<UIManager>.Instance; } return this.___ui; }
    }
    private OriginalGameData dt {
        get { if (this.___dt == null) { this.___dt = SingletonMonoBehaviour<OriginalGameData>.Instance; } return this.___dt; }
    }
    private DebugController debug {
        get { if (this.___debug == null) { this.___debug = SingletonMonoBehaviour<DebugController>.Instance; } return this.___debug; }
    }
    #endregion.

    /// <summary>
    /// プレイヤーの位置情報取得
    /// </summary>
    /// <param name="_index"></param>
    /// <returns></returns>
    private RectTransform GetRectPlayer(int _index) {
        // The cache is kept per slot. ChangePlayerCanvas moves the same transforms with SetParent,
        // so entries cached before the move still refer to the right objects. Lookups made after
        // the move go to the new canvas and path.
        if (this.RectPlayer[_index] == null) {
            this.RectPlayer[_index] = ui.GetUIChild<RectTransform>(this.GetPlayerUIKind(), this.GetPlayerPath(_index));
        }
        return this.RectPlayer[_index];
    }

    #region.初期化

    /// <summary>
    /// 初期化
    /// </summary>
    private void Awake() {
        //親クラスの初期化関数を実行
        base.Init();

        //配列を初期化
        this.InitEx(EX_INT_LEN, EX_FLOAT_LEN, EX_STR_LEN, EX_IS_LEN);

        //このシーン独自の初期化処理
        this.Init();

        // Instance is assigned after the arrays are initialized, so the scene it exposes already
        // has its state arrays in place.
        if (Instance == null) {
            Instance = this;
        }
    }
    
    /// <summary>
    /// This exposes the base class's string slots. OnWinWindowShow fills entries 0 and 1, named by
    /// STR_GET_ITEM_0 and STR_GET_ITEM_1, with the result item texts.
    /// </summary>
    public string[] ExStr { get { return this.exStr; } }

    /// <summary>
    /// 初期化
    /// </summary>
    private void Init() {
        // Every slot is cleared, so the state machine starts at turn state 0 (EnemyAppear) with
        // all flags false and all timers at zero.
        for (int i = 0; i < EX_INT_LEN; ++i) {
            this.exData[i] = 0;
        }
        for (int i = 0; i < EX_FLOAT_LEN; ++i) {
            this.exDataf[i] = 0.0f;
        }
        for (int i = 0; i < EX_IS_LEN; ++i) {
            this.isEx[i] = false;
        }

        this.exData[I_TURN_STATE] = 0;
        // -1 marks a party slot that has no skill-ready effect. InputCommand creates an effect
        // only for a slot still at -1 and destroys one only when the slot is not -1. The four
        // slots are consecutive, so member i uses I_SKILL_READY_EFF_0 + i.
        this.exData[I_SKILL_READY_EFF_0] = -1;
        this.exData[I_SKILL_READY_EFF_1] = -1;
        this.exData[I_SKILL_READY_EFF_2] = -1;
        this.exData[I_SKILL_READY_EFF_3] = -1;

        // Clears any event-requested skill or talk, so the first turn starts with no pending event
        // action.
        this.BattleEventDataInit();
    }

    /// <summary>
    /// 開始処理
    /// </summary>
    private void Start () {
        base.Start();

        // The battle data is reset first, because the image, talk and HP setup below read party,
        // enemy table and HP values from dt.
        this.dt.SetAllBattleDataInit();

        //配置処理
        this.SetPlayerImage();
        // This must run before FlashImageInit, which collects the enemy images as the children
        // that CreateEnemyImage adds to the enemy canvas.
        this.SetEnemyImage();

        //会話の設定
        this.SetTalkData();
        // The battle events load after the talk data. Both go through SetEventer and
        // IsPlayAllEvent; the talk path sets TalkEventID first, so SetTalkData(int, GEvent) knows
        // whose lines it is receiving.
        this.SetBattleEventData();

        //敵の行動パターンのカウント
        this.exData[I_EN_AC_COUNT] = 0;

        // SetUIInit calls dt.SetAllBattleDataInit again before it draws the HP panels.
        this.SetUIInit();

        // FlashImageInit runs after SetPlayerImage and SetEnemyImage, so the images it collects
        // already exist.
        this.FlashImageInit();

        // Hands hardware-key focus to the battle command buttons for the first input turn.
        this.hardKey.SetGroup(eHardKeyButtonKind.Battle_Command, 0, false, true, true);
    }

    /// <summary>
    /// Draws the background and both HP panels from the current battle data. Each state canvas is
    /// switched on only for the writes and then set back to its previous active state, so panels
    /// still hidden before EnemyAppear and ShowBattleUIWindowIn stay hidden.
    /// </summary>
    private void SetUIInit() {
        this.dt.SetAllBattleDataInit();

        this.SetBackGround();

        this.SetPlayerHPImage();

        bool isEnemyStateUIActive = ui.IsUIActive(eUIKind.Canvas_Battle_EnemyState);
        if(!isEnemyStateUIActive) {
            ui.SetUIActive(eUIKind.Canvas_Battle_EnemyState, true);
        }
        // The enemy side is index 1 in btAB. Entry [1][0] is shown as the current HP and entry
        // [1][1] as the maximum, each through its own number controller.
        this.CreateHPNumber(1, false, this.dt.btAB[1][0]);
        this.CreateHPNumber(1, true, this.dt.btAB[1][1]);
        this.SetHPImage(1);
        // The damage bar starts with width 0, since nothing has been lost yet.
        this.SetHPDamageImage(1);
        if (!isEnemyStateUIActive) {
            ui.SetUIActive(eUIKind.Canvas_Battle_EnemyState, false);
        }
    }

    /// <summary>
    /// 背景を設定
    /// </summary>
    private void SetBackGround() {
        // The background sprite is chosen from OriginalTexture.BattleBgSprite by the battle
        // table's BG index.
        ui.GetUIChild<UnityEngine.UI.Image>(eUIKind.Canvas_Battle_BackGround, "BackImage").sprite = SingletonMonoBehaviour<OriginalTexture>.Instance.BattleBgSprite[this.dt.TableBG];
    }

    /// <summary>
    /// プレイヤーの画像を設定
    /// </summary>
    private void SetPlayerImage() {
        OriginalTexture ot = SingletonMonoBehaviour<OriginalTexture>.Instance;
        // There are four fixed party slots. A slot whose party sprite is null has its image object
        // deactivated, while other code still addresses the slots by position.
        for (int i = 0; i < 4; ++i) {
            if (ot.PartySprite[i] != null) {
                ui.GetUIChild<Image>(this.GetPlayerUIKind(), this.GetPlayerPath(i)).sprite = ot.PartySprite[i];
            } else {
                ui.GetUIChild<Image>(this.GetPlayerUIKind(), this.GetPlayerPath(i)).gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// プレイヤーのHPをセットする。
    /// </summary>
    private void SetPlayerHPImage() {
        // Uses the same temporary activation as SetUIInit. SDKGameOverCallBack calls this too, to
        // redraw the player's HP after a revival.
        bool isPlayerStateUIActive = ui.IsUIActive(UserUI.eUIKind.Canvas_Battle_PlayerState);
        if (!isPlayerStateUIActive) {
            ui.SetUIActive(eUIKind.Canvas_Battle_PlayerState, true);
        }
        this.CreateHPNumber(0, false, this.dt.btAB[0][0]);
        this.CreateHPNumber(0, true, this.dt.btAB[0][1]);
        this.SetHPImage(0);
        this.SetHPDamageImage(0);
        if (!isPlayerStateUIActive) {
            ui.SetUIActive(eUIKind.Canvas_Battle_PlayerState, false);
        }
    }

    /// <summary>
    /// 敵の画像を設定
    /// </summary>
    private void SetEnemyImage() {
        // The enemy canvas is active only while the images are created and is then deactivated
        // again. EnemyAppear turns it back on and fades it in.
        ui.SetUIActive(eUIKind.Canvas_Battle_Enemy, true);
        EnemyCreator creator = ui.GetUI<EnemyCreator>(eUIKind.Canvas_Battle_Enemy);

        int len = this.dt.TableEnemyID.Length;
        // The slots are created first and then one image per table entry, so the order of children
        // on the canvas follows TableEnemyID. FlashImageInit relies on that child list.
        creator.CreateEnemyCount(len);
        // TableScale is read as a percentage: 150 gives a scale of 1.5, and 100 gives 1.0.
        float scale = this.dt.TableScale / 100f;

        for (int i = 0; i < len; ++i) {
            creator.CreateEnemyImage(this.dt.TableEnemyID[i], scale);
        }

        ui.SetUIActive(eUIKind.Canvas_Battle_Enemy, false);
    }

    /// <summary>
    /// Builds the per-character line tables. The arrays are sized to the party and enemy counts,
    /// then each character's talk event is run. GetTalkEventData records the character ID before
    /// each run, so the SetTalkData(int, GEvent) overload can claim a slot for it.
    /// </summary>
    private void SetTalkData () {
        int plen = this.dt.BattlePartyLength;
        int elen = this.dt.TableEnemyID.Length;
        
        this.CreateTalkData(plen, elen);

        int id;
        for (int i = 0; i < plen; ++i) {
            id = this.dt.dataParty[i];
            // Column 1 of charStr (and of enemyStr below) names the character's event in the talk
            // file. TalkWindowShowInitProc reads column 0 as the display name.
            this.GetTalkEventData(id, "ev_talk_p", this.dt.charStr[id, 1]);
        }

        for (int i = 0; i < elen; ++i) {
            id = this.dt.TableEnemyID[i];
            this.GetTalkEventData(id, "ev_talk_e", this.dt.enemyStr[id, 1]);
        }
    }

    /// <summary>
    /// Starts the battle event manager and runs the table's event file. IsCheckEvent polls its
    /// checks later at timings 0, 1 and 2.
    /// </summary>
    private void SetBattleEventData() {
        //戦闘開始イベント
        SingletonMonoBehaviour<BattleEventerManager>.Instance.Init();
        this.SetEventer(this.dt.TableFileName, this.dt.TableEvName);
        this.IsPlayAllEvent(); 
    }

    #endregion.

    #region.シーン処理

    /// <summary>
    /// This override starts the BGM only after a fixed two-second delay, then waits for the clip to
    /// load.
    /// </summary>
    protected override void OnSceneChangeAfterChild() {
        StartCoroutine(this.BgmPlayLoadWait(2f));
    }

    /// <summary>
    /// 指定時間待った後、BGMの読み込みを待って再生する
    /// </summary>
    /// <param name="_wait"></param>
    /// <returns></returns>
    private IEnumerator BgmPlayLoadWait(float _wait) {
        // Polls Time.time once per frame. With _wait 2 started at time 10.0, it yields until
        // Time.time reaches 12.0.
        float endTime = UnityEngine.Time.time + _wait;
        while (endTime > UnityEngine.Time.time) {
            yield return null;
        }
        AudioManager audio = SingletonMonoBehaviour<AudioManager>.Instance;
        // The table's BGM number is cast to the eBgmName enum and turned into the dictionary key.
        string bgmName = eBgmNameExtension.GetName((AUDIO.eBgmName)this.dt.TableBGM);
        // Waits until the audio manager has the clip registered, so playback starts only after
        // loading. If the key never appears, it keeps waiting.
        while (!audio.BgmDic.ContainsKey(bgmName)) {
            yield return null;
        }
        audio.PlayBgm(bgmName, -1f, -1f);
    }

    /// <summary>
    /// 更新処理
    /// </summary>
    private void Update() {
        // Play time is counted every frame, including frames that the checks below stop.
        this.dt.UpdatePlayTime();
        // Each early return below stops the battle logic for this frame. Their order sets
        // priority: a running scene change comes first, then this scene's own scene-change
        // request.
        if (this.IsSceneChange()) {
            return;
        }
        if (this.IsCheckSceneChange()) {
            return;
        }
        // The hit flash is advanced here, before the debug and capture checks, so it keeps running
        // even while those hold the battle.
        this.OnSceneChangeAfter();
        this.FlashImageProc();
        if (this.debug.IsCheckDebugProc()) {
            return;
        }
        SingletonMonoBehaviour<CaptureManager>.Instance.ProcCapture();
        if (SingletonMonoBehaviour<CaptureManager>.Instance.IsCheckCapture()) {
            return;
        }
        // UpdateBefore comes from the base class; a false result skips the battle logic for this
        // frame.
        if (!this.UpdateBefore()) {
            return;
        }
        // While a battle event is playing, the state machine is held so the event's requests are
        // in place before the next phase runs.
        if (this.IsPlayAllEventNowPlaying()) {
            return;
        }
        // Accepted only once InputCommand has set IS_CAN_INPUT_AUTO, which happens after the
        // command buttons first slide in. Nothing in this class clears the flag after Init, so
        // from then on the screen button or the R key toggles auto in every phase.
        if (this.isEx[IS_CAN_INPUT_AUTO]) {
            if (ui.IsButtonEventUnique(eButtonUniquType.Battle_Auto, false, true) || hardKey.GetInputKey(eHardKeyKind.R, eHardKeyInput.Down)) {
                this.SetAutoButton(!this.isEx[IS_AUTO_BATTLE]);
            }
        }
        // While the hard key manager is still applying a group change, no state runs.
        if (this.hardKey.IsGroupSetWaiting()) {
            return;
        }

        //処理がfalseを返した場合は同じフレーム内で次の処理を行う
        bool isNext = true;
        // A handler that switched I_TURN_STATE returns false, so the new state runs at once in
        // this frame; true means wait for the next frame. A state value with no case ends the loop
        // through default.
        while (isNext) {
            // The state numbers are the values passed to SetChangeTurnTimeWait. A new phase needs
            // both a case here and a caller that sets it.
            switch (this.exData[I_TURN_STATE]) {
                case 0:
                    isNext = !this.EnemyAppear();
                    break;
                case 32:
                    isNext = !this.ShowBattleUIWindowIn();
                    break;
                case 1:
                    isNext = !this.EnemyAppearComment();
                    break;
                case 5:
                    isNext = !this.InputCommand();
                    break;
                case 33:
                    isNext = !this.CommandTapWait();
                    break;
                case 34:
                    isNext = !this.CommandTapWaitEnd();
                    break;
                case 35:
                    // The acting side recorded by SettingTalkData is handed to the attacker talk,
                    // effect and defender talk handlers.
                    isNext = !this.OnTalkOffense(this.exData[I_PLAYER_KIND]);
                    break;
                case 36:
                    isNext = !this.OnBattleEffect(this.exData[I_PLAYER_KIND]);
                    break;
                case 37:
                    isNext = !this.OnTalkDefense(this.exData[I_PLAYER_KIND]);
                    break;
                case 38:
                    isNext = !this.EnemyAttackComment();
                    break;
                case 9:
                    isNext = !this.EnemyTurnStart();
                    break;
                case 10:
                    isNext = !this.EnemyAction();
                    break;
                case 11:
                    isNext = !this.PlayerTurnStart();
                    break;
                case 16:
                    isNext = !this.OnWinEnemyHide();
                    break;
                case 17:
                    isNext = !this.OnWinWindowShow();
                    break;
                case 18:
                    isNext = !this.OnLoseWindowShow();
                    break;
                case 19:
                    isNext = !this.OnLoseInput();
                    break;
                case 20:
                    isNext = !this.CheckEscape();
                    break;
                case 21:
                    isNext = !this.OnEscapeSuccess();
                    break;
                case 22:
                    isNext = !this.OnEscapeFailure();
                    break;
                case 23:
                    isNext = !this.SetItem();
                    break;
                case 24:
                    isNext = !this.SelectItem();
                    break;
                case 27:
                    isNext = !this.SetSkill();
                    break;
                case 28:
                    isNext = !this.SelectSkill();
                    break;
                // IsCheckPrevEvent writes state 31 directly, without a wait, to resume the flow
                // after a battle event.
                case 31:
                    isNext = !this.OnPrevEvent();
                    break;
                default:
                    isNext = false;
                    break;
            }
        }

        // The debug stats are drawn after the state machine, so they reflect this frame's changes.
        if (this.debug.IsDebugViewState) {
            this.DebugStateView();
        }
    }

    /// <summary>
    /// ターンを切り替え、待ち時間を設定する
    /// </summary>
    /// <param name="_turn">次のターン</param>
    /// <param name="_time">待ち時間</param>
    /// <param name="_isUseWait">デバッグの待ち時間倍率を使わないかどうか</param>
    private void SetChangeTurnTimeWait(int _turn, float _time, bool _isUseWait = false) {
        // Setting the state and clearing IS_RUN_INIT together gives every handler its wait period
        // and its single RUN_INIT call. A handler that writes I_TURN_STATE directly gets neither.
        this.exData[I_TURN_STATE] = _turn;
        // The wait is scaled by the debug wait rate unless _isUseWait is true, in which case the
        // raw time is kept. Example: a 0.8 s wait at rate 0.5 becomes 0.4 s.
        this.exDataf[F_RUN_INIT_WAIT_TIME] = _time * this.debug.DebugBattleWaitRate;
        if (_isUseWait) {
            this.exDataf[F_RUN_INIT_WAIT_TIME] = _time;
        }
        this.isEx[IS_RUN_INIT] = false;
    }

    /// <summary>
    /// ターンの待ち時間を確認する
    /// </summary>
    /// <returns>待ち中・待ち終了直後・待ち終了後</returns>
    private int CheckTurnTimeWait() {
        // Returns WAIT while time remains, RUN_INIT exactly once on the first call after the time
        // runs out, and RUN on every call after that until the next SetChangeTurnTimeWait.
        // Example: a 0.8 s wait at 60 frames per second gives about 48 WAIT results, then one
        // RUN_INIT. The handler that runs in the same frame as the state change already subtracts
        // one deltaTime.
        if (!this.isEx[IS_RUN_INIT]) {
            this.exDataf[F_RUN_INIT_WAIT_TIME] -= UnityEngine.Time.deltaTime;
            if (this.exDataf[F_RUN_INIT_WAIT_TIME] > 0f) {
                return WAIT_KIND_WAIT;
            }
            this.isEx[IS_RUN_INIT] = true;
            return WAIT_KIND_RUN_INIT;
        }
        return WAIT_KIND_RUN;
    }

    /// <summary>
    /// エフェクトを事前に読み込む
    /// </summary>
    public void EffectBeforeLoad() {
        // Creates effect 8, the one InputCommand later shows for skill-ready members, and
        // immediately requests its destruction.
        EffectManager em = SingletonMonoBehaviour<EffectManager>.Instance;
        int index = em.CreateEffectDataList(8, Vector2.zero, false, 0, 0, true, false);
        em.RequestDestory(index);
    }

    /// <summary>
    /// シーン変更を行うかどうか確認する
    /// </summary>
    /// <returns>シーン変更中ならtrue</returns>
    private bool IsCheckSceneChange() {
        // When several flags are set, field wins, then title, then reload. The kind values 2, 3
        // and 0 match the cases in ChangeScene and IsCheckSceneChangeEnd.
        bool isChange = false;
        if (this.isEx[IS_CHANGE_FIELD]) {
            isChange = true;
            this.exData[I_CHANGE_SCENE_KIND] = 2;
        } else if (this.isEx[IS_CHANGE_TITLE]) {
            isChange = true;
            this.exData[I_CHANGE_SCENE_KIND] = 3;
        } else if (this.isEx[IS_RELOAD_SCENE]) {
            isChange = true;
            this.exData[I_CHANGE_SCENE_KIND] = 0;
        }
        if (!isChange) {
            return false;
        }
        // Loading is started only once. On later frames this just reports true, so Update keeps
        // the battle logic stopped until the scene is replaced.
        if (this.isEx[IS_LOADING]) {
            return true;
        }

        bool isViewLoadBar = false;
        // Field and title stop the battle BGM, and only the title shows a load bar. A reload keeps
        // the BGM and calls AllDeleteEventer instead.
        switch (this.exData[I_CHANGE_SCENE_KIND]) {
            case 2:
                SingletonMonoBehaviour<AudioManager>.Instance.StopBgm();
                break;
            case 3:
                isViewLoadBar = true;
                SingletonMonoBehaviour<AudioManager>.Instance.StopBgm();
                break;
            case 0:
                this.AllDeleteEventer();
                break;
        }
        this.isEx[IS_LOADING] = true;
        // Input stays disabled for the rest of the transition, so no button can act on the old
        // scene.
        ui.EventSystemDisable();

        LoadingManager loading = SingletonMonoBehaviour<LoadingManager>.Instance;
        loading.InitAction(isViewLoadBar, false);
        // The loading manager drives ChangeScene as an IEnumerator<float>.
        loading.SetAction(new System.Func<IEnumerator<float>>(this.ChangeScene), 1);
        loading.LoadStart(-1, -1);
        return true;
    }

    /// <summary>
    /// シーン変更処理
    /// </summary>
    /// <returns></returns>
    private IEnumerator<float> ChangeScene() {
        // Clears the hard key groups before the new scene installs its own.
        this.hardKey.InitGroup();
        SingletonMonoBehaviour<SceneChangeManager>.Instance.IsNowSceneChange = true;
        int kind = this.exData[I_CHANGE_SCENE_KIND];
        // BattleScene is both the default and the reload target.
        eSceneName sceneName = eSceneName.BattleScene;
        switch (kind) {
            case 2:
                sceneName = eSceneName.FieldScene;
                break;
            case 3:
                sceneName = eSceneName.TitleScene;
                break;
            case 0:
                sceneName = eSceneName.BattleScene;
                break;
        }

        IEnumerator<float> scene = SingletonMonoBehaviour<SceneChangeManager>.Instance.ChangeSceneAsync_2(sceneName);
        // Steps the manager's scene change and passes each yielded value up to the loading
        // manager.
        while (scene.MoveNext()) {
            yield return scene.Current;
        }
        // Advances the loading manager's progress counter once the scene change iterator has
        // finished.
        SingletonMonoBehaviour<LoadingManager>.Instance.NowProcCount++;

        // Yields -1 until SceneManager returns a scene object of the destination kind.
        while (!this.IsCheckSceneChangeEnd(kind)) {
            yield return -1f;
        }
        // The effects belong to the old battle, so they are cleared before handing over.
        SingletonMonoBehaviour<EffectManager>.Instance.DataClear();

        bool isFadeOutSkip = false;
        switch (kind) {
            case 2: {
                SingletonMonoBehaviour<OriginalTexture>.Instance.DeleteImageData(3);
                FieldScene field = SingletonMonoBehaviour<SceneManager>.Instance.GetScene<FieldScene>(UserScene.eSceneKind.Field);
                // Copies the player's current battle HP, btAB[0][0], into dataUser[3] before the
                // field restores its held data.
                this.dt.dataUser[3] = this.dt.btAB[0][0];
                field.HoldDataAllPrev(0);
                break;
            }
            case 3: {
                SingletonMonoBehaviour<OriginalTexture>.Instance.DeleteImageData(3);
                TitleScene title = SingletonMonoBehaviour<SceneManager>.Instance.GetScene<TitleScene>(UserScene.eSceneKind.Title);
                // Returning to the title saves, clears the data held across scene changes and lets
                // the title reinitialize itself. The after-battle fade-out is skipped in this
                // case.
                SingletonMonoBehaviour<OriginalGameData>.Instance.SaveGameData(false, 1, 11);
                SingletonMonoBehaviour<SceneChangeDataHold>.Instance.AllDataClear();
                title.LoadAfterInitSetting(true);
                isFadeOutSkip = true;
                SingletonMonoBehaviour<CaptureManager>.Instance.SetActive(false);
                break;
            }
        }

        // In every case, including a reload, the result UI is finalized and hidden.
        ui.GetUI<ResultUIController>(eUIKind.Canvas_Battle_Result).EndSetting();
        ui.SetUIActive(eUIKind.Canvas_Battle_Result, false);
        // Clears the flag set at the start of ChangeScene, so the scene change manager no longer
        // reports a change in progress.
        SingletonMonoBehaviour<SceneChangeManager>.Instance.IsNowSceneChange = false;
        if (!isFadeOutSkip) {
            this.BattleAfterFadeOut();
        }
    }

    /// <summary>
    /// 変更先のシーンが読み込まれたかどうか
    /// </summary>
    /// <param name="_kind"></param>
    /// <returns></returns>
    private bool IsCheckSceneChangeEnd(int _kind) {
        // Each kind polls SceneManager for its target scene. Any other kind returns false, so
        // ChangeScene keeps waiting.
        switch (_kind) {
            case 2:
                return SingletonMonoBehaviour<SceneManager>.Instance.GetScene<FieldScene>(UserScene.eSceneKind.Field) != null;
            case 3:
                return SingletonMonoBehaviour<SceneManager>.Instance.GetScene<TitleScene>(UserScene.eSceneKind.Title) != null;
            case 0:
                return SingletonMonoBehaviour<SceneManager>.Instance.GetScene<BattleScene>(UserScene.eSceneKind.Battle) != null;
        }
        return false;
    }

    /// <summary>
    /// 戦闘後のフェードアウト
    /// </summary>
    private void BattleAfterFadeOut() {
        SceneChangeDataHold hold = SingletonMonoBehaviour<SceneChangeDataHold>.Instance;
        // The fade-out happens only when no after-battle fade-in was requested. The request flag
        // is cleared either way.
        if (!hold.IsBattleAfterFadeIn) {
            Evt.FadeOut(0.1f);
        }
        hold.IsBattleAfterFadeIn = false;
    }

    #endregion.

    #region.会話

    /// <summary>
    /// 会話データの配列を作成する
    /// </summary>
    /// <param name="_playerCount"></param>
    /// <param name="_enemyCount"></param>
    private void CreateTalkData(int _playerCount, int _enemyCount) {
        // Slots start at -1, meaning free. SetTalkData claims the first free slot, so slot order
        // follows the order of the GetTalkEventData calls: party order first, then TableEnemyID
        // order.
        this.playerTalkID = new int[_playerCount];
        this.enemyTalkID = new int[_enemyCount];
        this.playerExNum = new int[_playerCount];
        this.enemyExNum = new int[_enemyCount];
        // The column counts come from the TALK_ length constants: four attacker lines for players
        // and three for enemies, six defender lines for players and seven for enemies.
        this.playerTalkAT = new string[_playerCount, TALK_AT_P_LENGTH];
        this.playerTalkDF = new string[_playerCount, TALK_DF_P_LENGTH];
        this.enemyTalkAT = new string[_enemyCount, TALK_AT_E_LENGTH];
        this.enemyTalkDF = new string[_enemyCount, TALK_DF_E_LENGTH];
        for (int i = 0; i < _playerCount; ++i) {
            this.playerTalkID[i] = -1;
        }
        for (int i = 0; i < _enemyCount; ++i) {
            this.enemyTalkID[i] = -1;
        }
    }

    /// <summary>
    /// 会話データ 外部ファイルから取得
    /// </summary>
    /// <param name="_id">キャラidかエネミーidをセット。</param>
    /// <param name="_fileName">ev_talk_p or ev_talk_e</param>
    /// <param name="_evtName">キャラ又はエネミー毎に設定されているイベント名</param>
    private void GetTalkEventData(int _id, string _fileName, string _evtName) {
        // TalkEventID must be set before the event runs, because SetTalkData(int, GEvent) stores
        // it in the slot it claims.
        this.TalkEventID = _id;
        this.SetEventer(_fileName, _evtName);
        this.IsPlayAllEvent();
    }

    /// <summary>
    /// 会話データをセットする
    /// </summary>
    /// <param name="_type">プレイヤーか敵か</param>
    /// <param name="_evt">会話データ</param>
    public void SetTalkData (int _type, GEvent _evt) {
        // i is declared outside the loops, so its final value is the slot index used below. The
        // code relies on a free slot being found, which holds when each character is loaded once
        // into arrays sized to the character counts.
        int i, id = -1;

        //情報をセットするキャラクターのIDを設定する。
        if (_type == 0) {
            //プレイヤー側の会話データをセット
            for (i = 0; i < this.playerTalkID.Length; ++i) {
                // Duplicate character IDs get separate slots, but the lookups in
                // TalkWindowShowInitProc take the first matching slot.
                if (this.playerTalkID[i] == -1) {
                    id = this.TalkEventID;
                    this.playerTalkID[i] = id;
                    break;
                }
            }
        } else {
            //敵側の会話データをセット
            for (i = 0; i < this.enemyTalkID.Length; ++i) {
                if (this.enemyTalkID[i] == -1) {
                    id = this.TalkEventID;
                    this.enemyTalkID[i] = id;
                    break;
                }
            }
        }
        //会話データをセット
        if (_type == 0) {
            // The strings are read in a fixed order that must match the event data: first the four
            // player attacker lines (attack, critical, guard, escape), then the defender lines.
            this.playerTalkAT[i, TALK_AT_AT] = _evt.ReadEventString();
            this.playerTalkAT[i, TALK_AT_CR] = _evt.ReadEventString();
            this.playerTalkAT[i, TALK_AT_GU] = _evt.ReadEventString();
            this.playerTalkAT[i, TALK_AT_ES] = _evt.ReadEventString();

            this.playerTalkDF[i, TALK_DF_AT] = _evt.ReadEventString();
            this.playerTalkDF[i, TALK_DF_GU] = _evt.ReadEventString();
            this.playerTalkDF[i, TALK_DF_CR] = _evt.ReadEventString();
            this.playerTalkDF[i, TALK_DF_EL] = _evt.ReadEventString();
            // The fifth defender string is stored under TALK_DF_DF and the sixth under TALK_DF_RE,
            // the reverse of the constants' numeric order, so the event data must list them that
            // way.
            this.playerTalkDF[i, TALK_DF_DF] = _evt.ReadEventString();
            this.playerTalkDF[i, TALK_DF_RE] = _evt.ReadEventString();

            // The two-byte read is cast to short and sign-extended. This value indexes
            // skillExTalkData for the defender line of skills whose effect kind is 7.
            this.playerExNum[i] = (short)_evt.ReadEvent(2);
        } else {
            // Enemies have no attacker escape line but have a seventh defender line, TALK_DF_ES,
            // which is shown after a player's failed escape.
            this.enemyTalkAT[i, TALK_AT_AT] = _evt.ReadEventString();
            this.enemyTalkAT[i, TALK_AT_CR] = _evt.ReadEventString();
            this.enemyTalkAT[i, TALK_AT_GU] = _evt.ReadEventString();

            this.enemyTalkDF[i, TALK_DF_AT] = _evt.ReadEventString();
            this.enemyTalkDF[i, TALK_DF_GU] = _evt.ReadEventString();
            this.enemyTalkDF[i, TALK_DF_CR] = _evt.ReadEventString();
            this.enemyTalkDF[i, TALK_DF_EL] = _evt.ReadEventString();
            this.enemyTalkDF[i, TALK_DF_DF] = _evt.ReadEventString();
            this.enemyTalkDF[i, TALK_DF_RE] = _evt.ReadEventString();
            this.enemyTalkDF[i, TALK_DF_ES] = _evt.ReadEventString();

            this.enemyExNum[i] = (short)_evt.ReadEvent(2);
        }
        //最後の終端データ受け取り
        id = (short)_evt.ReadEvent(2);

    }

    /// <summary>
    /// 行動選択された際に会話などで使用するキャラを決定する処理
    /// </summary>
    /// <param name="_type">攻撃側かどうか</param>
    /// <param name="_action">行動の対象</param>
    /// <param name="_charID">設定する場合キャラID</param>
    /// <param name="_skillID">会話などで参照するスキルID</param>
    /// <param name="_itemID">会話などで参照するアイテムID</param>
    private void SettingTalkData(int _type, int _action, int _charID = -1, int _skillID = -1, int _itemID = -1) {
        // Any player action makes OnTalkOffense slide the command buttons away.
        if(_type == 0) {
            this.isEx[IS_TURN_END_CMD_MOVE] = true;
        }
        // Stores the acting side and the action code that the talk, effect and damage handlers
        // switch on. Callers use 3 for unable to act, 4 for regeneration, 5 for a player command,
        // 8 for a bad state, 10 for an enemy attack or guard, 22 for a failed escape, 25 for an
        // item, 29 for a skill and 39 for event talk only.
        this.exData[I_PLAYER_KIND] = _type;
        this.exData[I_TALK_PREV_ACTION] = _action;
        
        // -1 means the caller chose no character, so SetTalkID picks one: a random party member
        // for side 0, the enemy table ID otherwise.
        if (_charID != -1) {
            this.exData[I_TALK_CHAR_ID] = _charID;
        } else {
            this.SetTalkID(_type);
        }
        // The skill and item IDs are overwritten on every call, so an action without them resets
        // them to -1.
        this.exData[I_USE_SKILL_ID] = _skillID;
        this.exData[I_USE_ITEM_ID] = _itemID;
    }

    /// <summary>
    /// 会話ウィンドウを初期化
    /// </summary>
    private void InitTalkWindow() {
        // Clears the name, text and icon (alpha 0) and opens the window. TalkWindowShowInitProc
        // fills it on the call where the window's IsInitCheckEnded is true.
        ui.SetUIActive(eUIKind.Canvas_Battle_Talk, true);
        this.BTTalkNameText.text = string.Empty;
        this.BTTalkIconImage.color = new Color(1, 1, 1, 0);
        this.BTTalkText.text = string.Empty;
        this.BTTalkRect.anchoredPosition = new Vector2(0, 0);
        this.BTTalkWindow.SetChangeData(true);
    }

    /// <summary>
    /// トークウィンドウが表示済みか
    /// </summary>
    /// <returns>表示済みならtrueを返す</returns>
    private bool IsTalkWindowShow() {
        // Handlers call this to wait both after opening and after closing the window, not only to
        // test whether it is visible.
        return this.BTTalkWindow.IsEnded;
    }

    //会話表示されるときの初期化
    private bool TalkWindowShowInitProc(bool _isOffense, int _type) {
        // The body runs once per displayed line. The window's IsInitCheckEnded flag is cleared on
        // entry, so the method returns true only on that call and false on every later one.
        if (this.BTTalkWindow.IsInitCheckEnded) {
            this.BTTalkWindow.IsInitCheckEnded = false;
            Sprite pic = null;
            // Event branch: lines come from the queues filled by BattleEventDataSetATTalk or
            // BattleEventDataSetDFTalk and are consumed from the front. _type is replaced by the
            // speaker type stored with the line.
            if (this.isEx[IS_PREV_EV]) {
                //イベント中の場合、イベントで設定された会話を表示する
                if (_isOffense) {
                    // With no queued line for this side, the window stays empty and the call still
                    // reports that it initialized.
                    if (!this.isEx[IS_EV_BT_AT_TALK]) {
                        return true;
                    }
                } else {
                    if (!this.isEx[IS_EV_BT_DF_TALK]) {
                        return true;
                    }
                }
                    
                int id = 0;
                string name = string.Empty;
                string talk = string.Empty;
                if (_isOffense) {
                    _type = this.EvTalkTypeAT[0];
                    id = this.EvTalkIdAT[0];
                    talk = this.EvTalkTextAT[0];
                    // The three parallel lists are trimmed together, so type, ID and text stay
                    // aligned.
                    this.EvTalkTypeAT.RemoveAt(0);
                    this.EvTalkIdAT.RemoveAt(0);
                    this.EvTalkTextAT.RemoveAt(0);
                } else {
                    _type = this.EvTalkTypeDF[0];
                    id = this.EvTalkIdDF[0];
                    talk = this.EvTalkTextDF[0];
                    this.EvTalkTypeDF.RemoveAt(0);
                    this.EvTalkIdDF.RemoveAt(0);
                    this.EvTalkTextDF.RemoveAt(0);
                }
                if (_type == 0) {
                    name = this.dt.charStr[id, 0];
                } else {
                    name = this.dt.enemyStr[id, 0];
                }
                    
                if (_type == 0) {
                    pic = SingletonMonoBehaviour<OriginalTexture>.Instance.PartySprite[id];
                } else {
                    // Enemy portraits are indexed by column 29 of enemyData, not by the enemy ID
                    // itself.
                    pic = SingletonMonoBehaviour<OriginalTexture>.Instance.EnemySprite[this.dt.enemyData[id,29]];
                }
                    
                this.BTTalkNameText.text = name;
                // "%r" in the talk data marks a line break.
                this.BTTalkText.text = Util.StringReplace(talk, "%r", "\n");
            } else {
                //イベントを使用しないただのバトルの場合
                if (this.exData[I_TALK_PREV_ACTION] == 25) {
                    // Item use shows a fixed locale template with the item name filled in from the
                    // selected list entry. No speaker name or icon is set in this case.
                    this.BTTalkText.text = LocaleTextNames.GetLocaleText(174).Replace("【アイテム名】", this.dt.itemStr[this.exData[I_ITEM_LIST_ID], 0]);
                } else {
                    OriginalTexture ot = SingletonMonoBehaviour<OriginalTexture>.Instance;
                    string name = string.Empty;
                    string talk = string.Empty;

                    // For the defender, a speaker is drawn now with SetTalkID, overwriting
                    // I_TALK_CHAR_ID; the caller passes the defending side as _type. The
                    // attacker's speaker was set earlier by SettingTalkData.
                    if (!_isOffense) {
                        SetTalkID(_type);
                    }

                    // Finds the talk slot that holds this speaker's ID; the line tables below are
                    // indexed by it.
                    int i = -1;
                    if(_type == 0) {
                        for (int t = 0; t < this.playerTalkID.Length; ++t) {
                            if (this.playerTalkID[t] == this.exData[I_TALK_CHAR_ID]) {
                                i = t;
                                break;
                            }
                        }
                    } else {
                        for(int t = 0; t < this.enemyTalkID.Length; ++t) {
                            if(this.enemyTalkID[t] == exData[I_TALK_CHAR_ID]) {
                                i = t;
                                break;
                            }
                        }
                    }

                    if (_type == 0) {
                        name = this.dt.charStr[this.exData[I_TALK_CHAR_ID], 0];
                    } else {
                        name = this.dt.enemyStr[this.exData[I_TALK_CHAR_ID], 0];
                    }

                    if (_type == 0) {
                        pic = ot.PartySprite[this.exData[I_TALK_CHAR_ID]];
                    } else {
                        pic = ot.EnemySprite[this.dt.enemyData[this.exData[I_TALK_CHAR_ID], 29]];
                    }

                    int skillEfID = -1;
                    // The line is chosen by action code; action codes not listed here leave the
                    // text empty.
                    switch (this.exData[I_TALK_PREV_ACTION]) {
                        case 22:
                            //逃走失敗時
                            if(_isOffense) {
                                if (_type == 0) {
                                    talk = this.playerTalkAT[i, TALK_AT_ES];
                                }
                            } else {
                                if (_type == 1) {
                                    talk = this.enemyTalkDF[i, TALK_DF_ES];
                                }
                            }
                            break;
                        case 5:
                        case 10:
                            // A player command uses the pressed command kind and an enemy action
                            // uses the chosen enemy action. 9 selects the attack lines and 10 the
                            // guard lines.
                            int actionID = this.exData[I_TALK_PREV_ACTION] == 5 ? this.exData[I_INPUT_COMMAND_KIND] : this.exData[I_EN_ACTION_KIND];
                            switch (actionID) {
                                case 9:
                                    if (_isOffense) {
                                        // btCount[side][8] equal to 1 selects the critical line.
                                        // For the defender, a positive btGU[side][0] selects the
                                        // guard line next, otherwise the plain hit line.
                                        if (this.dt.btCount[_type][8] == 1) {
                                            skillEfID = TALK_AT_CR;
                                        } else {
                                            skillEfID = TALK_AT_AT;
                                        }
                                        if (_type == 0) {
                                            talk = this.playerTalkAT[i, skillEfID];
                                        } else {
                                            talk = this.enemyTalkAT[i, skillEfID];
                                        }
                                    } else {
                                        if (this.dt.btCount[_type][8] == 1) {
                                            skillEfID = TALK_DF_CR;
                                        } else if (this.dt.btGU[_type][0] > 0) {
                                            skillEfID = TALK_DF_GU;
                                        } else {
                                            skillEfID = TALK_DF_AT;
                                        }
                                        if (_type == 0) {
                                            talk = this.playerTalkDF[i, skillEfID];
                                        } else {
                                            talk = this.enemyTalkDF[i, skillEfID];
                                        }
                                    }
                                    break;
                                case 10:
                                    if (_isOffense) {
                                        if (_type == 0) {
                                            talk = this.playerTalkAT[i, TALK_AT_GU];
                                        } else {
                                            talk = this.enemyTalkAT[i, TALK_AT_GU];
                                        }
                                    } else {
                                        if (_type == 0) {
                                            talk = this.playerTalkDF[i, TALK_DF_DF];
                                        } else {
                                            talk = this.enemyTalkDF[i, TALK_DF_DF];
                                        }
                                    }
                                    break;
                            }
                            break;
                        case 29:
                        case 25:
                            if (_isOffense) {
                                switch (this.exData[I_TALK_PREV_ACTION]) {
                                    case 29:
                                        // For skills and items, the attacker's text comes from
                                        // column 3 of the skill or item string table rather than
                                        // from the character's own lines.
                                        talk = this.dt.skillStr[this.exData[I_USE_SKILL_ID], 3];
                                        break;
                                    case 25:
                                        talk = this.dt.itemStr[this.exData[I_USE_ITEM_ID], 3];
                                        break;
                                }
                            } else {
                                // The defender's reaction depends on the skill's effect kind.
                                // Kinds 2 to 4 use the regeneration line, kind 7 uses the extra
                                // line chosen by the character's ExNum, and any other kind uses
                                // the critical, guard or hit line as for attacks.
                                int skillKind = this.dt.skillEfData[this.dt.skillData[this.exData[I_USE_SKILL_ID], 1], 2]; 
                                switch (skillKind) {
                                    case 2:
                                    case 3:
                                    case 4:
                                        if (_type == 0) {
                                            talk = this.playerTalkDF[i, TALK_DF_RE];
                                        } else {
                                            talk = this.enemyTalkDF[i, TALK_DF_RE];
                                        }
                                        break;
                                    case 7:
                                        if (_type == 0) {
                                            talk = this.dt.skillExTalkData[playerExNum[i]];
                                        } else {
                                            talk = this.dt.skillExTalkData[enemyExNum[i]];
                                        }
                                        break;
                                    default:
                                        if (this.dt.btCount[_type][8] == 1) {
                                            skillEfID = TALK_DF_CR;
                                        } else if (this.dt.btGU[_type][0] > 0) {
                                            skillEfID = TALK_DF_GU;
                                        } else {
                                            skillEfID = TALK_DF_AT;
                                        }
                                        if (_type == 0) {
                                            talk = this.playerTalkDF[i, skillEfID];
                                        } else {
                                            talk = this.enemyTalkDF[i, skillEfID];
                                        }
                                        break;
                                }
                            }
                            break;
                    }

                    this.BTTalkNameText.text = name;
                    this.BTTalkText.text = Util.StringReplace(talk, "%r", "\n");
                }
            }
            // The portrait is skipped for item use, where pic is never assigned.
            if (this.exData[I_TALK_PREV_ACTION] != 25) {
                Image image = this.BTTalkIconImage;
                image.color = new Color(1, 1, 1, 1);
                image.sprite = pic;
                image.SetNativeSize();
                // Scales the portrait so its longer side equals TalkIconSize: at size 64, a 128×64
                // sprite becomes 64×32 and a 50×100 sprite becomes 32×64.
                if(image.sprite.rect.width > image.sprite.rect.height) {
                    image.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(this.TalkIconSize, this.TalkIconSize / image.sprite.rect.width * image.sprite.rect.height);
                } else {
                    image.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(this.TalkIconSize / image.sprite.rect.height * image.sprite.rect.width, this.TalkIconSize);
                }
            }

            //防御側の会話の際にウィンドウをシェイクさせる
            RectTransform windowRect = this.BTTalkRect;
            // Only a defender's line shakes the window, for DefenseTalkWindowShakeTime seconds,
            // starting from its current position.
            if (!_isOffense) {
                StartCoroutine(Util.ShakeProc(2, this.DefenseTalkWindowShakeTime, windowRect.anchoredPosition, (_x, _y) => { windowRect.anchoredPosition = new Vector2(_x, _y); }));
            }

            // Restarts both skip timers, so the automatic advance counts from the moment this line
            // appears.
            SetTalkSkipTime();
            return true;
        }
        return false;
    }

    /// <summary>
    /// 会話ウィンドウを非表示にする
    /// </summary>
    /// <param name="_isOffense"></param>
    /// <returns></returns>
    private bool ClickTalkWindowHide(bool _isOffense) {
        //自動処理と選択の場合処理
        bool isSkip = this.IsCheckTalkSkip();

        bool skillTalkNext = false;
        // A tap, A, B or an expired skip timer each closes the line.
        if(SingletonMonoBehaviour<TouchManager>.Instance.GetTouch(TouchManager.eTouchState.Clicked) || hardKey.GetInputKey(eHardKeyKind.A, eHardKeyInput.Down) || hardKey.GetInputKey(eHardKeyKind.B, eHardKeyInput.Down) || isSkip) {
            // During an event, a queued line for the same side is shown next instead of closing
            // the window, and the method returns false.
            if (this.isEx[IS_PREV_EV]) {
                skillTalkNext = false;
                if (_isOffense) {
                    //攻撃側の会話が残っている場合
                    if (this.EvTalkIdAT.Count > 0) {
                        skillTalkNext = true;
                    }
                } else {
                    //防御側の会話が残っている場合
                    if (this.EvTalkIdDF.Count > 0) {
                        skillTalkNext = true;
                    }

                }
                if (skillTalkNext) {
                    this.TalkWindowShowInitProc(_isOffense, -1);
                    SetTalkSkipTime();
                    // Re-arming IsInitCheckEnded makes the caller's next TalkWindowShowInitProc
                    // call take and show the next queued line.
                    this.BTTalkWindow.IsInitCheckEnded = true;
                    return false;
                }
            }
            // Clears the contents and starts closing the window; callers then wait on
            // IsTalkWindowShow.
            this.BTTalkNameText.text = string.Empty;
            this.BTTalkIconImage.color = new Color(1, 1, 1, 0);
            this.BTTalkText.text = string.Empty;
            this.BTTalkWindow.SetChangeData(false);

            return true;
        }
        return false;
    }

    /// <summary>
    /// Both timers restart together whenever a new message appears.
    /// </summary>
    private void SetTalkSkipTime() {
        this.exDataf[F_TALK_SKIP_TIME] = 0;
        this.exDataf[F_AUTO_SKIP_TIME] = 0;
    }
    /// <summary>
    /// Both thresholds come from dt.GetSysTalkTime. In auto mode the auto timer reaches it; outside
    /// auto mode the talk timer still does, so lines also advance by themselves. Example: if 1.0 is
    /// returned, a line closes about one second after SetTalkSkipTime even without a tap.
    /// </summary>
    private bool IsCheckTalkSkip() {
        if (this.isEx[IS_AUTO_BATTLE]) {
            this.exDataf[F_AUTO_SKIP_TIME] += UnityEngine.Time.deltaTime;
            if(this.exDataf[F_AUTO_SKIP_TIME] > this.AutoSkipTime) {
                return true;
            }
        }

        this.exDataf[F_TALK_SKIP_TIME] += UnityEngine.Time.deltaTime;
        if(this.exDataf[F_TALK_SKIP_TIME] > this.TalkSkipTime) {
            return true;
        }

        return false;
    }

    /// <summary>
    /// 会話に出すキャラクターを決める
    /// </summary>
    /// <param name="_type"></param>
    private void SetTalkID(int _type) {
        // For players, picks a random occupied party slot. value is an index among members only,
        // and chk counts occupied slots as the loop skips -1 entries. Example: dataParty {3, -1,
        // 7, 5} with value 1 selects 7.
        if(_type == 0) {
            int chk = 0;
            int value = UnityEngine.Random.Range(0, this.dt.GetBattlePartyLength());
            for (int i = 0; i < 4; ++i) {
                if (this.dt.dataParty[i] == -1) {
                    continue;
                }
                if (chk == value) {
                    this.exData[I_TALK_CHAR_ID] = this.dt.dataParty[i];
                    break;
                } else {
                    chk++;
                }
            }
        } else {
            // For the enemy side the table's enemy ID is used, with no random choice.
            this.exData[I_TALK_CHAR_ID] = this.dt.GetEnemyTableID();
        }
    }

    #endregion.

    #region.効果ウィンドウ

    /// <summary>
    /// Queues a status message code with its side and flags OnBattleEffect to open the comment
    /// window for it. Codes 2 to 36 are locale templates that name the side; 0, 1 and 37 are fixed
    /// cases in GetOnEffWinComment.
    /// </summary>
    public void AddOnEffWin(int _kind, int _type) {
        this.OnEffWindList.Add(_kind);
        this.OnEffTargList.Add(_type);
        this.isEx[IS_ON_EFF_WIN_PREV] = true;
    }

    private string GetOnEffWinComment() {
        // Only the head of the queue is read here; OnBattleEffect removes it after the tap.
        int _EX_ON_EFF_WIN_EX = this.OnEffWindList[0];
        // Codes 2 to 36 each map to one locale ID, mostly consecutive, with codes 15 and 19 taken
        // from a separate range. The side text, locale 318 for side 0 and 319 otherwise, replaces
        // the side placeholder.
        if(2 <= _EX_ON_EFF_WIN_EX && _EX_ON_EFF_WIN_EX <= 36) {
            int id = -1;
            switch (_EX_ON_EFF_WIN_EX) {
                case 2:
                    id = 184;
                    break;
                case 3:
                    id = 185;
                    break;
                case 4:
                    id = 186;
                    break;
                case 5:
                    id = 187;
                    break;
                case 6:
                    id = 188;
                    break;
                case 7:
                    id = 189;
                    break;
                case 8:
                    id = 190;
                    break;
                case 9:
                    id = 191;
                    break;
                case 10:
                    id = 192;
                    break;
                case 11:
                    id = 193;
                    break;
                case 12:
                    id = 194;
                    break;
                case 13:
                    id = 195;
                    break;
                case 14:
                    id = 196;
                    break;
                case 15:
                    id = 331;
                    break;
                case 16:
                    id = 197;
                    break;
                case 17:
                    id = 198;
                    break;
                case 18:
                    id = 199;
                    break;
                case 19:
                    id = 332;
                    break;
                case 20:
                    id = 200;
                    break;
                case 21:
                    id = 201;
                    break;
                case 22:
                    id = 202;
                    break;
                case 23:
                    id = 203;
                    break;
                case 24:
                    id = 204;
                    break;
                case 25:
                    id = 205;
                    break;
                case 26:
                    id = 206;
                    break;
                case 27:
                    id = 207;
                    break;
                case 28:
                    id = 208;
                    break;
                case 29:
                    id = 209;
                    break;
                case 30:
                    id = 210;
                    break;
                case 31:
                    id = 211;
                    break;
                case 32:
                    id = 212;
                    break;
                case 33:
                    id = 213;
                    break;
                case 34:
                    id = 214;
                    break;
                case 35:
                    id = 215;
                    break;
                case 36:
                    id = 216;
                    break;
            }

            string targ = this.OnEffTargList[0] == 0 ? LocaleTextNames.GetLocaleText(318) :LocaleTextNames.GetLocaleText(319);
            return LocaleTextNames.GetLocaleText(id).Replace("【味方or敵】", targ);
        } else {
            switch (_EX_ON_EFF_WIN_EX) {
                case 0:
                    // Code 0 is a successful steal; the item name and count come from the ID and
                    // count that SetSteal stored.
                    return LocaleTextNames.GetLocaleText(175).Replace("【アイテム名】", this.dt.itemStr[this.exData[I_STEAL_ID], 0]).Replace("【個数】", this.exData[I_STEAL_COUNT].ToString());
                case 1:
                    return LocaleTextNames.GetLocaleText(176);
                case 37:
                    return LocaleTextNames.GetLocaleText(183);
            }
        }
        // Any other code yields an empty string, which the comment window still shows and waits
        // on.
        return string.Empty;
    }

    #endregion.

    #region.行動の設定

    /// <summary>
    /// Any positive result from dt.CheckNotAction counts as unable to act. SettingNotAction and
    /// TalkWaitingSetEffect then switch on the values 3 to 6.
    /// </summary>
    private bool IsCheckNotAction(int _type) {
        if (this.dt.CheckNotAction(_type) > 0) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Regeneration is active while status slot 10 of btST holds a positive value.
    /// </summary>
    private bool IsCheckRegen(int _type) {
        if (this.dt.btST[_type][10] > 0) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// A non-negative result from CheckBadState means a bad state applies; any negative result
    /// means none.
    /// </summary>
    private bool IsCheckBadState(int _type) {
        if(this.dt.CheckBadState(_type) >= 0) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 行動の内容に合わせてダメージなどの計算を行う
    /// </summary>
    private void TalkWaitingSetAction(int _type) {
        // Dispatches the calculation for the current action. The handlers leave their results in
        // exData for TalkWaitingSetEffect and the Run* HP handlers. Action 22, a failed escape,
        // calculates nothing.
        switch (this.exData[I_TALK_PREV_ACTION]) {
            case 5:
            case 10:
                int actionID = this.exData[I_TALK_PREV_ACTION] == 5 ? this.exData[I_INPUT_COMMAND_KIND] : this.exData[I_EN_ACTION_KIND];
                switch (actionID) {
                    case 9:
                        this.SettingAttack(_type);
                        break;
                    case 10:
                        this.SettingGuard(_type);
                        break;
                }
                break;
            case 29:
                this.SettingSkill(_type);
                break;
            case 25:
                this.SettingItem(_type);
                break;
            case 4:
                this.SettingRegen(_type);
                break;
            case 3:
                this.SettingNotAction(_type);
                break;
            case 8:
                this.SettingBadState(_type); 
                break;
            case 22:
                break;
        }
    }

    /// <summary>
    /// Rolls the hits of a normal attack. Each pass stores one hit in the consecutive damage slots
    /// and continues while the calculation sets IS_COMBO. Example: a two-hit combo fills I_DAMAGE_0
    /// and I_DAMAGE_1 and leaves I_ATTACK_COUNT at 1, the index of the last hit.
    /// </summary>
    private void SettingAttack(int _type) {
        //ターン開始時に設定しているダメージ計算値をリセット。
        this.dt.ResetBattleCountData(_type);
        this.exData[I_ATTACK_COUNT] = 0;

        //ダメージ計算
        while (true) {
            this.exData[I_DAMAGE_0 + this.exData[I_ATTACK_COUNT]] = this.dt.GetCalcAttackDamage(_type, this.exData[I_ATTACK_COUNT], ref this.isEx[IS_COMBO]);
            //コンボが発生した場合、攻撃をやり直す
            if (this.isEx[IS_COMBO]) {
                this.exData[I_ATTACK_COUNT]++;
            } else {
                break;
            }
        }
        // When btCount[side][8] is 1, the condition the display code treats as critical,
        // btCount[side][2] is incremented.
        if(this.dt.btCount[_type][8] == 1) {
            this.dt.btCount[_type][2]++;
        }
    }

    /// <summary>
    /// Guarding deals no damage. The count reset and dt.SetGuard apply the guard to this side.
    /// </summary>
    private void SettingGuard(int _type) {
        //ターン開始時に設定しているダメージ計算値をリセット。
        this.dt.ResetBattleCountData(_type);
        this.exData[I_ATTACK_COUNT] = 0;

        //防御アップ付与
        this.dt.SetGuard(_type);
    }

    //スキルで使用
    private void SettingSkill(int _type) {
        //イベント中の場合はリセットしない
        bool isTalkProc = this.isEx[IS_PREV_EV];

        // During an event the counts are not reset and the use is not recorded, so an event-forced
        // skill leaves the side's tallies unchanged.
        if (!isTalkProc) {
            //ターン開始時に設定しているダメージ計算値をリセット。
            this.dt.ResetBattleCountData(_type);
        }

        this.exData[I_ATTACK_COUNT] = 0;
        //スキル発動へダメージ計算
        this.CalcSkillDamage(_type, this.exData[I_USE_SKILL_ID], this.exData[I_TALK_CHAR_ID]);

        if (!isTalkProc) {
            // Records a skill use: the count in column 5, the skill ID in column 11 and the value
            // 5 in column 10. Item use writes 6 and escape writes 7 to the same column 10.
            this.dt.btCount[_type][5]++;
            this.dt.btCount[_type][11] = this.exData[I_USE_SKILL_ID];
            this.dt.btCount[_type][10] = 5;

            //スキルを使用したことを記録
            this.dt.UpdateBattleSkillData(_type, this.exData[I_USE_SKILL_CHARA], this.exData[I_USE_SKILL_ID]);
        }
    }

    //アイテムで使用
    private void SettingItem(int _type) {
        //ターン開始時に設定しているダメージ計算値をリセット。
        this.dt.ResetBattleCountData(_type);
        this.exData[I_ATTACK_COUNT] = 0;
        //アイテムのスキル効果のダメージ計算
        this.CalcSkillDamage(0, this.exData[I_USE_SKILL_ID], this.exData[I_TALK_CHAR_ID]);

        this.dt.btCount[0][12]++;
        this.dt.btCount[0][13] = this.exData[I_USE_ITEM_ID];
        this.dt.btCount[0][10] = 6;
    }

    //リジェネの場合　回復
    private void SettingRegen (int _type) {
        this.exData[I_ATTACK_COUNT] = 0;
        // The regeneration amount is stored as the total, which RunRegen then applies as healing.
        this.exData[I_TOTAL_DAMAGE] = this.dt.GetRegenValue(_type);
    }

    //行動不能の場合
    private void SettingNotAction(int _type) {
        this.exData[I_ATTACK_COUNT] = 0;
        this.exData[I_TOTAL_DAMAGE] = 0;

        // Unable-to-act kinds 3 to 6 queue status messages 33 to 36 for this side; any other kind
        // queues none.
        int ef = -1;
        switch (this.dt.CheckNotAction(_type)) {
            case 3:
                ef = 33;
                break;
            case 4:
                ef = 34;
                break;
            case 5:
                ef = 35;
                break;
            case 6:
                ef = 36;
                break;
        }
        if(ef != -1) {
            this.AddOnEffWin(ef, _type);
        }
    }

    //状態異常の場合
    private void SettingBadState(int _type) {
        this.exData[I_ATTACK_COUNT] = 0;

        bool isDead = false;
        // The bad-state damage also reports through isDead whether it is lethal. Only kinds 2 and
        // 9 then queue a death message and set IS_BAD_STATE_DEAD.
        this.exData[I_TOTAL_DAMAGE] = this.dt.GetCalcBadStateDamage(_type, ref isDead);

        //状態異常で死亡する場合
        if (isDead) {
            int ef = -1;
            switch (this.dt.CheckBadState(_type)) {
                case 2:
                    ef = 31;
                    break;
                case 9:
                    ef = 32;
                    break;
            }
            if(ef != -1) {
                this.isEx[IS_BAD_STATE_DEAD] = true;
                this.AddOnEffWin(ef, _type);
            }
        }
    }

    //スキルのダメージ・回復値を計算
    private void CalcSkillDamage(int _type, int _id, int _charID) {
        // Keeps the skill ID and resets the four results to -1, meaning nothing for that entry.
        // dt.CalcSkillDamage writes the results through ref and returns whether the skill hit.
        this.exData[I_TALK_SKILL_ID] = _id;
        this.exData[I_SK_SELF_DA] = -1;
        this.exData[I_SK_SELF_RE] = -1;
        this.exData[I_SK_ENEMY_DA] = -1;
        this.exData[I_SK_ENEMY_RE] = -1;

        this.isEx[IS_SK_HIT] = this.dt.CalcSkillDamage(_type, _id, _charID, ref this.exData[I_SK_SELF_DA], ref this.exData[I_SK_SELF_RE], ref this.exData[I_SK_ENEMY_DA], ref this.exData[I_SK_ENEMY_RE]);

        // Uses the same critical counter rule as SettingAttack.
        if (this.dt.btCount[_type][8] == 1) {
            this.dt.btCount[_type][2]++;
        }

        //ダメージと回復が両方ある場合は差し引きする
        if (this.exData[I_SK_SELF_DA] >= 0 && this.exData[I_SK_SELF_RE] >= 0) {
            if (this.exData[I_SK_SELF_DA] > this.exData[I_SK_SELF_RE]) {
                this.exData[I_SK_SELF_DA] -= this.exData[I_SK_SELF_RE];
                this.exData[I_SK_SELF_RE] = -1;
            } else if (this.exData[I_SK_SELF_RE] > this.exData[I_SK_SELF_DA]) {
                this.exData[I_SK_SELF_RE] -= this.exData[I_SK_SELF_DA];
                this.exData[I_SK_SELF_DA] = -1;
            } else {
                this.exData[I_SK_SELF_DA] = -1;
                this.exData[I_SK_SELF_RE] = -1;
            }
        }
        // The same netting is applied to the opposing side.
        if (this.exData[I_SK_ENEMY_DA] >= 0 && this.exData[I_SK_ENEMY_RE] >= 0) {
            if (this.exData[I_SK_ENEMY_DA] > this.exData[I_SK_ENEMY_RE]) {
                this.exData[I_SK_ENEMY_DA] -= this.exData[I_SK_ENEMY_RE];
                this.exData[I_SK_ENEMY_RE] = -1;
            } else if (this.exData[I_SK_ENEMY_RE] > this.exData[I_SK_ENEMY_DA]) {
                this.exData[I_SK_ENEMY_RE] -= this.exData[I_SK_ENEMY_DA];
                this.exData[I_SK_ENEMY_DA] = -1;
            } else {
                this.exData[I_SK_ENEMY_DA] = -1;
                this.exData[I_SK_ENEMY_RE] = -1;
            }
        }
    }

    /// <summary>
    /// 行動のエフェクトとダメージ数値を表示する
    /// </summary>
    /// <param name="_type"></param>
    private void TalkWaitingSetEffect(int _type) {
        // These locals start at -1, meaning unset. target is the side the effect plays on (0 is
        // the player), skillEfID is the effect to spawn, and syaID decides how the effect is
        // placed over the enemies.
        int target = -1;
        int skillEfID = -1;
        int syaID = -1;
        int sts = -1;
        int num = -1;
        int effKind = -1;
        UnityEngine.Vector2 pos = UnityEngine.Vector2.zero;
        // Both view IDs start at -1, so OnBattleEffect waits only on the effects and numbers
        // created by this call.
        this.exData[I_PLAY_EFF_VIEW_LIST] = -1;
        this.exData[I_BT_NUM_VIEW_ID] = -1;

        // Event talk without a skill has nothing to show.
        if (this.isEx[IS_PREV_EV] && this.exData[I_TALK_PREV_ACTION] == 39) {
            return;
        }

        switch (this.exData[I_TALK_PREV_ACTION]) {
            case 22:
                //逃走失敗時
                return;
            case 5:
            case 10:
                int ac = this.exData[I_TALK_PREV_ACTION] == 5 ? this.exData[I_INPUT_COMMAND_KIND] : this.exData[I_EN_ACTION_KIND];
                switch (ac) {
                    case 9:
                        // An attack plays on the defending side. Against the player, the effect
                        // comes from column 32 of the attacking enemy's data. Against the enemy,
                        // the effect and placement come from the weapon data of the item in the
                        // attacker's dataChara slot 2.
                        target = this.dt.GetEnemyType(_type);
                        if (target == 0) {
                            skillEfID = this.dt.enemyData[this.exData[I_TALK_CHAR_ID], 32];
                        } else {
                            int itemID =  this.dt.dataChara[this.exData[I_TALK_CHAR_ID]][2] ;
                            skillEfID = this.dt.weaponData[this.dt.itemData[itemID, 8], 5];
                            syaID = this.dt.weaponData[this.dt.itemData[itemID, 8], 6];
                        }
                        break;
                    // A guard shows no effect and no number.
                    case 10:
                        return;
                }
                break;
            case 25:
            case 29:
                //技発動
                int efTarget = this.dt.skillEfData[this.dt.skillData[this.exData[I_USE_SKILL_ID], 1], 1];
                target = efTarget == 0 ? _type : this.dt.GetEnemyType(_type);
                
                skillEfID = this.dt.skillData[this.exData[I_USE_SKILL_ID], 6];
                syaID = this.dt.skillData[this.exData[I_USE_SKILL_ID], 7];
                break;
            case 4:
                //リジェネの場合
                target = _type;
                // Regeneration, unable-to-act and bad-state effects play on the affected side with
                // placement 5, which puts an enemy-side effect at the screen center.
                skillEfID = 94;
                syaID = 5;
                break;
            case 3:
                //行動不能の場合
                target = _type;
                switch (this.dt.CheckNotAction(_type)) {
                    case 3:
                        skillEfID = 89;
                        break;
                    case 4:
                        skillEfID = 90;
                        break;
                    case 5:
                        skillEfID = 91;
                        break;
                    case 6:
                        skillEfID = 92;
                        break;
                }
                syaID = 5;
                break;
            case 8:
                //状態異常の場合
                target = _type;
                switch (this.dt.CheckBadState(_type)) {
                    case 0:
                        skillEfID = 86;
                        break;
                    case 1:
                        skillEfID = 87;
                        break;
                    case 2:
                        skillEfID = 88;
                        break;
                    case 9:
                        // Kind 9 shows nothing when the recalculated bad-state damage is -1.
                        bool __isBadDead = false;
                        if(this.dt.GetCalcBadStateDamage(_type, ref __isBadDead) == -1) {
                            return;
                        }
                        skillEfID = 93;
                        break;
                }
                syaID = 5;
                break;
        }
        //エフェクト再生
        if (target == 0) {
            // Player-side effects appear at the player HP gauge, raised by one gauge height, with
            // one effect per hit. With I_ATTACK_COUNT at 1 two effects are created, and only the
            // last one's view ID is kept for OnBattleEffect to wait on.
            pos = Camera.main.ScreenToWorldPoint(this.GetPlayerGaugePosition(1.0f));
            for (int i = 0; i <= this.exData[I_ATTACK_COUNT]; ++i) {
                this.exData[I_PLAY_EFF_VIEW_LIST] = SingletonMonoBehaviour<EffectManager>.Instance.CreateEffectDataList(skillEfID, pos, false, i, i, true, true);
            }
        } else {
            RectTransform canvasEnemy = ui.GetUI<RectTransform>(UserUI.eUIKind.Canvas_Battle_Enemy);
            int canvasChildCount = canvasEnemy.transform.childCount;

            int chk = -1;
            float height = 0;
            // Placements 2 and 3 repeat the effect over every child of the enemy canvas; all other
            // placements play it once.
            switch (syaID) {
                case 2:
                case 3:
                    sts = canvasChildCount;
                    break;
                default:
                    sts = 1;
                    break;
            }
            
            for (int i = 0; i < sts; ++i) {
                switch (syaID) {
                    case 0:
                    case 1:
                    case 2:
                    case 3:
                        // For a single play with several enemies, a random enemy is chosen;
                        // otherwise enemy i is used.
                        if (sts == 1 && canvasChildCount > 1) {
                            chk = UnityEngine.Random.Range(0, canvasChildCount);
                        } else {
                            chk = i;
                        }
                        height = 0;
                        switch (syaID) {
                            case 1:
                            case 3:
                                // Placements 1 and 3 lift the effect by half the enemy image's
                                // height.
                                height = 0.5f;
                                break;
                        }
                        pos = this.GetEnemyUIntPosition(chk, height);
                        break;
                    case 4:
                    case 5:
                        // Placements 4 and 5 use the screen center.
                        pos.x = Screen.width / 2;
                        pos.y = Screen.height / 2;
                        break;
                }
                pos = Camera.main.ScreenToWorldPoint(pos);
                // Within each position, one effect is created per hit, with the target index and
                // the hit index passed along.
                for (int j = 0; j <=  this.exData[I_ATTACK_COUNT]; ++j) {
                    this.exData[I_PLAY_EFF_VIEW_LIST] = SingletonMonoBehaviour<EffectManager>.Instance.CreateEffectDataList(skillEfID, pos, false, i, j, true, true);
                }
            }
        }

        //ダメージ表示
        BattleNumberCreator create = ui.GetUIChild<BattleNumberCreator>(eUIKind.Canvas_Battle_Damage, "View");
        // Damage numbers for the player sit at the center of the player gauge, in 1334×750 units;
        // Vector2.zero is used for the enemy side.
        if (target == 0) {
            pos = this.GetPlayetGaugePosition_Center(1.0f);
        } else {
            pos = Vector2.zero;
        }
        // Attacks show one number per hit. Skills and items always run two passes, self then the
        // opposing side, and put every number at slot 0 rather than at the pass index.
        int dataTimes = this.exData[I_ATTACK_COUNT];
        bool isSkillMess = false;
        bool isNowDamageEn = false;
        switch (this.exData[I_TALK_PREV_ACTION]) {
            case 29:
            case 25:
                dataTimes = 1;
                isSkillMess = true;
                break;
        }
        for (int i = 0; i <= dataTimes; ++i) {
            isNowDamageEn = false;
            switch (this.exData[I_TALK_PREV_ACTION]) {
                case 5:
                case 10:
                    int actionID = this.exData[I_TALK_PREV_ACTION] == 5 ? this.exData[I_INPUT_COMMAND_KIND] : this.exData[I_EN_ACTION_KIND];
                    if (actionID == 9) {
                        num = this.exData[I_DAMAGE_0 + i];
                        if (this.dt.btCount[_type][8] == 1) {
                            effKind = 2;
                        } else {
                            effKind = 0;
                        }
                    }
                    break;
                case 29:
                case 25:
                    int numNo, effNo;
                    if (i == 0) {
                        numNo = I_SK_SELF_DA;
                        effNo = I_SK_SELF_RE;
                        isNowDamageEn = true;
                    } else {
                        numNo = I_SK_ENEMY_DA;
                        effNo = I_SK_ENEMY_RE;
                    }
                    // A side whose damage and heal were both netted away, or never set, produces
                    // no number.
                    if(this.exData[numNo] < 0 && this.exData[effNo] < 0) {
                        continue;
                    }

                    if ((i == 0 ? _type : this.dt.GetEnemyType(_type)) == 0) {
                        pos = this.GetPlayetGaugePosition_Center(1.0f);
                    } else {
                        pos = Vector2.zero;
                    }
                    
                    //ダメージが無い場合は回復値を表示
                    int dataNo = numNo;
                    bool isSkillHealNotDamage = true;
                    // Damage is shown in preference to healing. With no damage, the heal is shown
                    // with the heal digits (kind 1).
                    if (this.exData[numNo] < 0) {
                        dataNo = effNo;
                        isSkillHealNotDamage = false;
                    }
                    num = this.exData[dataNo];
                    if (!isSkillHealNotDamage) {
                        effKind = 1;
                    } else if (this.dt.btCount[_type][8] == 1) {
                        effKind = 2;
                    } else {
                        effKind = 0;
                    }
                    break;
                case 4:
                    num = this.exData[I_TOTAL_DAMAGE];
                    effKind = 1;
                    break;
                case 8:
                    num = this.exData[I_TOTAL_DAMAGE];
                    effKind = 0;
                    break;
            }
            // An element hit overrides the digit kind once, except on a skill's self pass. The
            // flag is cleared right away, so later passes use their own kind.
            if (this.dt.IsAttackElement && !isNowDamageEn) {
                effKind = 3;
                this.dt.IsAttackElement = false;
            }
            // Actions that set no number, such as being unable to act, leave num at -1 and are
            // skipped.
            if (num == -1) {
                continue;
            }
            if (effKind == -1) {
                continue;
            }
            // Only the last created number's view ID is kept; OnBattleEffect waits on it.
            this.exData[I_BT_NUM_VIEW_ID] = create.CreateNumber(this, num, effKind, isSkillMess ? 0 : i, pos);
        }
        // Cleared again in case no pass consumed the flag.
        this.dt.IsAttackElement = false;
        // If nothing was shown but SetMissShow was called during the calculation, one marker with
        // kind 4, the miss digits, is created on the side it named.
        if (this.exData[I_BT_NUM_VIEW_ID] == -1 && this.isEx[IS_SKILL_MISS]) {
            this.isEx[IS_SKILL_MISS] = false;
            if(this.exData[I_SKILL_MISS_SIDE] == 0) {
                pos = this.GetPlayetGaugePosition_Center(1.0f);
            } else {
                pos = Vector2.zero;
            }
            this.exData[I_BT_NUM_VIEW_ID] = create.CreateNumber(this, -999, 4, 0, pos);
        }
        //ターン終了時のダメージ確認
        this.dt.UpdateBattleDataTurnSave();
    }

    #endregion.

    #region.ＨＰ減少処理

    /// <summary>
    /// 通常攻撃のダメージ処理
    /// </summary>
    /// <param name="_type">プレイヤーか敵か</param>
    /// <param name="_isInit">初めの処理かどうか</param>
    /// <returns></returns>
    private bool RunDamage(int _type, bool _isInit) {
        // Sums every hit once at the start, leaving out negative entries. Example: hits 40 and -1
        // give 40. UpdateHitPointUI later replaces the total with the HP actually lost.
        if (_isInit) {
            this.exData[I_TOTAL_DAMAGE] = 0;
            for (int i = 0; i < this.exData[I_ATTACK_COUNT] + 1; ++ i) {
                if (this.exData[I_DAMAGE_0 + i] >= 0) {
                    this.exData[I_TOTAL_DAMAGE] += this.exData[I_DAMAGE_0 + i];
                }
            }
        }

        // _type is the side being hit, because OnBattleEffect passes the attacker's opposing side.
        // Once the bar finishes, a dead enemy sets IS_WIN and a dead player sets IS_LOSE;
        // OnBattleEffect acts on those flags after the status messages.
        if (this.UpdateHitPointUI(_type, _isInit, true)) {
            bool isDead = this.dt.IsDead(_type);
            if (_type == 1) {
                if (isDead) {
                    this.isEx[IS_WIN] = true;
                    return true;
                }
                return true;
            } else {
                if (isDead) {
                    this.isEx[IS_LOSE] = true;
                    return true;
                }
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// スキルのダメージ処理
    /// </summary>
    /// <param name="_type">プレイヤーか敵か</param>
    /// <param name="_isInit">初めの処理かどうか</param>
    /// <returns></returns>
    private bool RunSkillDamage(int _type, bool _isInit) {
        // Animates both sides on every call until each has finished; a side with nothing to apply
        // counts as finished at once.
        bool isEndSelf = false;
        bool isEndEnemy = false;
        for (int i = 0; i < 2; ++i) {
            int type, damageNo, regenNo;
            if (i == 0) {
                type = _type;
                damageNo = I_SK_SELF_DA;
                regenNo = I_SK_SELF_RE;
            } else {
                type = this.dt.GetEnemyType(_type);
                damageNo = I_SK_ENEMY_DA;
                regenNo = I_SK_ENEMY_RE;
            }

            bool isEnd = false;
            if (this.exData[damageNo] < 0 && this.exData[regenNo] < 0) {
                isEnd = true;
            } else {
                int dataNo = damageNo;
                bool isDamage = true;
                if (this.exData[damageNo] < 0) {
                    dataNo = regenNo;
                    isDamage = false;
                }

                //HPバーを処理
                if (this.UpdateHitPointUI(type, _isInit, isDamage, I_PREV_HP + i, dataNo, F_DAMAGE_TIME + i)) {
                    isEnd = true;
                }
            }

            if (isEnd) {
                if (i == 0) {
                    isEndSelf = true;
                } else {
                    isEndEnemy = true;
                }
            }
        }

        // Returns true only when both sides are done; until then OnBattleEffect keeps waiting.
        if (!isEndSelf || !isEndEnemy) {
            return false;
        }

        // Both outcomes can be flagged at once. OnBattleEffect handles IS_LOSE first, and
        // SDKGameOverCallBack calls SetWin after a revival if IS_WIN is still set.
        if (this.dt.IsDead(0)) {
            this.isEx[IS_LOSE] = true;
        }
        if (this.dt.IsDead(1)) {
            this.isEx[IS_WIN] = true;
        }
        return true;
    }


    /// <summary>
    /// リジェネの特殊ダメージ処理
    /// </summary>
    /// <param name="_type">プレイヤーか敵か</param>
    /// <param name="_isInit">初めの処理かどうか</param>
    /// <returns></returns>
    private bool RunRegen(int _type, bool _isInit) {
        // Heals by I_TOTAL_DAMAGE, using the default animation slots.
        if (this.UpdateHitPointUI(_type, _isInit, false, I_PREV_HP, I_TOTAL_DAMAGE, F_DAMAGE_TIME)) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 状態異常の特殊ダメージ処理
    /// </summary>
    /// <param name="_type">プレイヤーか敵か</param>
    /// <param name="_isInit">初めの処理かどうか</param>
    /// <returns></returns>
    private bool RunBadState(int _type, bool _isInit) {
        if (_isInit) {
            // Bad-state kind 9 can produce -1 damage. It is clamped to 0, so the bar treats it as
            // no change and finishes at once.
            if (this.dt.CheckBadState(_type) == 9 && this.exData[I_TOTAL_DAMAGE] < 0) {
                this.exData[I_TOTAL_DAMAGE] = 0;
            }
        }

        // Then applies the same death check as RunDamage, choosing the flag by _type.
        if (this.UpdateHitPointUI(_type, _isInit, true, I_PREV_HP, I_TOTAL_DAMAGE, F_DAMAGE_TIME)) {
            bool isDead = this.dt.IsDead(_type);
            if (_type == 0) {
                if (isDead) {
                    this.isEx[IS_LOSE] = true;
                    return true;
                }
            } else {
                if (isDead) {
                    this.isEx[IS_WIN] = true;
                    return true;
                }
            }
            return true;
        }
        return false;
    }

    #endregion.

    #region.味方敵アクション時の行動処理

    #region.初めの演出

    /// <summary>
    /// 敵出現処理
    /// </summary>
    /// <returns></returns>
    private bool EnemyAppear() {
        // On the first call, shows both enemy canvases with the enemy parent at alpha 0, starts a
        // fade to 1 at EnemyFadeInSpeed and disables the command buttons. It returns true to wait
        // a frame.
        if (!this.isEx[IS_INIT_ENEMY_APPEAR]) {
            this.isEx[IS_INIT_ENEMY_APPEAR] = true;

            ui.SetUIActive(eUIKind.Canvas_Battle_Enemy, true);
            ui.SetUIActive(eUIKind.Canvas_Battle_EnemyState, true);
            ui.SetUIAlpha(eUIKind.Canvas_Battle_EnemyParent, 0.0f);
            ui.SetUIFade(eUIKind.Canvas_Battle_EnemyParent, this.EnemyFadeInSpeed, 1.0f);

            this.SetInputButtonActive(false);
        } else {
            // The fade counts as done at alpha 0.999, so a value just short of 1 cannot keep it
            // waiting.
            if (ui.GetUIAlpha(eUIKind.Canvas_Battle_EnemyParent) >= 0.999f) {
                this.SetChangeTurnTimeWait(32, this.nextActionWait[NE_AC_WAIT_UI_IN], false);
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// バトル用のUIを表示
    /// </summary>
    /// <returns></returns>
    private bool ShowBattleUIWindowIn() {
        // Slides four UI groups toward anchored position 0 by WindowInSpeed each frame; that speed
        // already includes deltaTime and the debug speed factor.
        if(CheckTurnTimeWait() == WAIT_KIND_WAIT) {
            return true;
        }

        RectTransform group1;
        eUIKind kind = eUIKind.Canvas_Battle_EnemyState;
        float _pos = 0;
        float _speed = this.WindowInSpeed;

        for (int i = 0; i < 4; ++i) {
            switch (i) {
                case 0:
                    kind = eUIKind.Canvas_Battle_EnemyState;
                    break;
                case 1:
                    kind = this.GetPlayerUIKind();
                    break;
                case 2:
                    kind = eUIKind.Canvas_Battle_PlayerState;
                    break;
                case 3:
                    kind = eUIKind.Canvas_Battle_Command;
                    break;
            }
            group1 = ui.GetUIChild<RectTransform>(kind, "Group1");
            // A group moves down when above 0 and up when below, clamped so it stops exactly at 0.
            // Example: y 10 with a step of 4 goes 6, 2, 0.
            if (0 < group1.anchoredPosition.y) {
                _pos = Mathf.Clamp(group1.anchoredPosition.y - _speed, 0, group1.anchoredPosition.y);
            } else if (group1.anchoredPosition.y < 0) {
                _pos = Mathf.Clamp(group1.anchoredPosition.y + _speed, group1.anchoredPosition.y, 0);
            }
            group1.anchoredPosition = new Vector2(group1.anchoredPosition.x, _pos);

            // The command canvas also has groups 2 and 4, which slide in along x.
            if (i == 3) {
                RectTransform group2 = ui.GetUIChild<RectTransform>(kind, "Group2");
                if (0 < group2.anchoredPosition.x) {
                    _pos = Mathf.Clamp(group2.anchoredPosition.x - _speed, 0, group2.anchoredPosition.x);
                } else if (group2.anchoredPosition.x < 0) {
                    _pos = Mathf.Clamp(group2.anchoredPosition.x + _speed, group2.anchoredPosition.x, 0);
                }
                group2.anchoredPosition = new Vector2(_pos, group2.anchoredPosition.y);

                RectTransform group4 = ui.GetUIChild<RectTransform>(kind, "Group4");
                if (0 < group4.anchoredPosition.x) {
                    _pos = Mathf.Clamp(group4.anchoredPosition.x - _speed, 0, group4.anchoredPosition.x);
                } else if (group4.anchoredPosition.x < 0) {
                    _pos = Mathf.Clamp(group4.anchoredPosition.x + _speed, group4.anchoredPosition.x, 0);
                }
                group4.anchoredPosition = new Vector2(_pos, group4.anchoredPosition.y);
            }
        }

        // Completion is read from _pos as last computed in the loop, which belongs to the command
        // canvas's horizontal groups.
        if (_pos == 0) {
            // Once everything is in place, the auto button is reparented under the command
            // canvas's panel with worldPositionStays false, keeping its local layout.
            ui.GetUIChild<Transform>(eUIKind.Canvas_Battle_Command, "Group2/AutoButton").SetParent(ui.GetUI<Transform>(eUIKind.Canvas_Battle_Command).Find("panel"), false);
            
            // The player images move to their own canvas; after this, GetPlayerUIKind and
            // GetPlayerPath return their new locations.
            this.ChangePlayerCanvas();

            // Enters the start-of-turn checks; their false return lets the next state run in this
            // frame.
            return this.ToInputCommandAction(1);
        }

        return true;
    }

    /// <summary>
    /// 敵出現時のコメント
    /// </summary>
    /// <returns></returns>
    private bool EnemyAppearComment() {
        // Opens the comment window on RUN_INIT and, once the window reports ready, writes the
        // appearance comment; a tap, A or B then closes it and starts the player's turn checks.
        int _type = CheckTurnTimeWait();
        if (_type == WAIT_KIND_WAIT) {
            return true;
        }

        if(_type == WAIT_KIND_RUN_INIT) {
            ui.SetUIActive(eUIKind.Canvas_Battle_Comment, true);
            this.CommentMessage.text = string.Empty;
            this.CommentWindow.SetChangeData(true);
            return true;
        }

        if (!this.CommentWindow.IsEnded) {
            return true;
        }

        if (this.CommentWindow.IsInitCheckEnded) {
            this.CommentWindow.IsInitCheckEnded = false;
            // This is the fixed comment for the enemy's appearance.
            this.CommentMessage.text = "敵出現！！！";
        }

        if(SingletonMonoBehaviour<TouchManager>.Instance.GetTouch(TouchManager.eTouchState.Clicked) || hardKey.GetInputKey(eHardKeyKind.A, eHardKeyInput.Down) || hardKey.GetInputKey(eHardKeyKind.B, eHardKeyInput.Down)) {
            this.CommentMessage.text = string.Empty;
            this.CommentWindow.SetChangeData(false);

            return this.ToInputCommandAction(1);
        }
        return true;
    }

    #endregion.
    
    /// <summary>
    /// プレイヤーアクション操作へ向かう判定
    /// </summary>
    /// <param name="_turn"></param>
    /// <returns></returns>
    private bool ToInputCommandAction(int _turn) {
        // Runs the checks that open the player's turn as a chain of numbered steps: 1 or 11 is
        // event timing 0, 2 is unable to act, 3 is regeneration, and 4 is turn skip or command
        // input. Callers can enter mid-chain, for example at 4 when returning from a menu. Every
        // exit that changes state returns false.
        while (true) {
            switch (_turn) {
                case 1:
                case 11:
                    // A battle event at timing 0 is played three times through IsPlayAllEvent. If
                    // it set up a skill or talk, it takes over the turn; otherwise the same step
                    // is checked again.
                    if (IsCheckEvent(0, 0)) {
                        this.IsPlayAllEvent();
                        this.IsPlayAllEvent();
                        this.IsPlayAllEvent();
                        if (this.IsMoveBattleEvent(0)) {
                            return false;
                        }
                        continue;
                    }
                    _turn = 2;
                    continue;
                case 2:
                    //行動不能かどうか
                    if (this.IsCheckNotAction(0)) {
                        // When the player is unable to act, command input is skipped and the flow
                        // goes to the talk state with action 3.
                        this.SettingTalkData(0, 3, -1, -1, -1);
                        this.SetChangeTurnTimeWait(35, this.nextActionWait[NE_AC_WAIT_NOT_AC], false);
                        return false;
                    }
                    _turn = 3;
                    continue;
                case 3:
                    //リジェネかどうか
                    if (this.IsCheckRegen(0)) {
                        this.SettingTalkData(0, 4, -1, -1, -1);
                        this.SetChangeTurnTimeWait(35, this.nextActionWait[NE_AC_WAIT_REGEN], false);
                        return false;
                    }
                    _turn = 4;
                    continue;
                case 4:
                    //ターン終了確認
                    if (this.isEx[IS_TURN_SKIP]) {
                        this.isEx[IS_TURN_SKIP] = false;
                        return this.ToBadStateAction(7);
                    } else {
                        //プレイヤーのコマンド入力へ
                        this.SetChangeTurnTimeWait(5, this.nextActionWait[NE_AC_WAIT_IN_CMD], false);
                        // Requests that the command buttons slide back in; InputCommand waits for
                        // that move.
                        this.isEx[IS_TURN_END_CMD_MOVE] = true;
                        return false;
                    }
                default:
                    return true;
            }
        }
    }

    /// <summary>
    /// コマンドの入力待ち
    /// </summary>
    /// <returns></returns>
    private bool InputCommand() {
        // Waits for the command buttons to slide into place before the wait timer starts counting.
        if (!this.MoveCommandButtonPosition(false)) {
            return true;
        }
        // From here on, Update accepts the auto toggle.
        this.isEx[IS_CAN_INPUT_AUTO] = true;
        int _type = CheckTurnTimeWait();
        if (_type == WAIT_KIND_WAIT) {
            return true;
        }

        // Setup done once per command turn: reset the hit count, enable the buttons, discard any
        // button press made earlier and refresh the skill-ready effects.
        if (_type == WAIT_KIND_RUN_INIT) {
            //コマンド攻撃数カウント初期化
            this.exData[I_ATTACK_COUNT] = 0;

            //コマンドボタン切り替え
            this.SetInputButtonActive(true);

            //入力済みのボタンイベントを初期化
            ui.GetButtonEventUnique();

            EffectManager em = SingletonMonoBehaviour<EffectManager>.Instance;
            bool isUseSkill;
            for (int i = 0; i < this.dt.BattlePartyLength; ++i) {
                isUseSkill = false;
                // Skill-ready effects are kept in step per member: created once while the member
                // can use a skill and the player side is not silenced, destroyed otherwise.
                // isUseSkill, set by the check, also plays a one-off effect 130 at that member.
                if (!this.dt.IsCheckSilence(0) && this.dt.IsCheckPlayerUseSkill(i, ref isUseSkill)) {
                    if (this.exData[I_SKILL_READY_EFF_0 + i] == -1) {
                        this.exData[I_SKILL_READY_EFF_0 + i] = em.CreateEffectDataList(8, this.GetPlayerUIPosition(i), true, 0, 0, true, true);
                        em.PlayWaitingAnimetion(this.exData[I_SKILL_READY_EFF_0 + i]);
                    }
                } else {
                    if (this.exData[I_SKILL_READY_EFF_0 + i] != -1) {
                        em.RequestDestory(this.exData[I_SKILL_READY_EFF_0 + i]);
                        this.exData[I_SKILL_READY_EFF_0 + i] = -1;
                    }
                }
                if (isUseSkill) {
                    em.PlayWaitingAnimetion(em.CreateEffectDataList(130, this.GetPlayerUIPosition(i), false, 0, 0, true, true));
                }
            }
        }

        // The screen button is used unless a hard key below replaces it.
        UserUI.eButtonUniquType btnUni = ui.GetButtonEventUnique();

        // With hard keys enabled, L is hero, X is item, Y is escape, the stick moves focus left or
        // right and A presses the focused button. Otherwise only B maps to escape, with an input
        // delay.
        if (this.hardKey.IsCheckEnable()) {
            if (this.hardKey.GetInputKey(eHardKeyKind.L, eHardKeyInput.Down)) {
                btnUni = UserUI.eButtonUniquType.Battle_Hero;
            } else if (this.hardKey.GetInputKey(eHardKeyKind.X, eHardKeyInput.Down)) {
                btnUni = UserUI.eButtonUniquType.Battle_Item;
                Debug.Log("INPUT_X");
            } else if (this.hardKey.GetInputKey(eHardKeyKind.Y, eHardKeyInput.Down)) {
                btnUni = UserUI.eButtonUniquType.Battle_Escape;
            } else if (this.hardKey.GetInputAxis(eHardKeyKind.L_AxisR)) {
                this.hardKey.MoveGroup(-1, 0, true, true);
            } else if (this.hardKey.GetInputAxis(eHardKeyKind.L_AxisL)) {
                this.hardKey.MoveGroup(1, 0, true, true);
            } else if (this.hardKey.GetInputKey(eHardKeyKind.A, eHardKeyInput.Down)) {
                btnUni = this.hardKey.GetGroupButtonType();
            }
        } else {
            if (this.hardKey.GetInputKey(eHardKeyKind.B, eHardKeyInput.Down)) {
                btnUni = UserUI.eButtonUniquType.Battle_Escape;
                this.hardKey.SetInputKeyDelay();
            }
        }
        // Auto battle forces an attack every time this state runs.
        if (this.isEx[IS_AUTO_BATTLE]) {
            btnUni = UserUI.eButtonUniquType.Battle_Attack;
        }

        // Zero means no input. The raw button value is stored as the command kind; the talk and
        // effect code reads 9 as attack and 10 as guard.
        if ((int)btnUni != 0) {
            this.exData[I_INPUT_COMMAND_KIND] = (int)btnUni;
            switch (btnUni) {
                // Attack and guard disable the buttons and go straight to the attacker talk state
                // with action 5.
                case UserUI.eButtonUniquType.Battle_Attack:
                case UserUI.eButtonUniquType.Battle_Guard:
                    this.SetInputButtonActive(false);
                    this.SettingTalkData(0, 5, -1, -1, -1);
                    this.SetChangeTurnTimeWait(35, this.nextActionWait[NE_AC_WAIT_TALK_OF], false);
                    return false;
                case UserUI.eButtonUniquType.Battle_Auto:
                    break;
                case UserUI.eButtonUniquType.Battle_Item:
                    Debug.Log("SET_ITEM_WAIT");
                    this.SetChangeTurnTimeWait(23, this.nextActionWait[NE_AC_WAIT_IT_SET], false);
                    return false;
                case UserUI.eButtonUniquType.Battle_Escape:
                    // Escape is refused against a boss: a system message and the cancel sound
                    // play, and the state stays in command input.
                    if (this.dt.IsTableBoss) {
                        Evt.SetSystemMessage(false, LocaleTextNames.GetLocaleText(181), true, 0.3f, 0, -1);
                        SingletonMonoBehaviour<AudioManager>.Instance.PlaySe(SingletonMonoBehaviour<SeList>.Instance.CanselSe.GetName(), 0);
                        return true;
                    } else {
                        this.SetChangeTurnTimeWait(20, this.nextActionWait[NE_AC_WAIT_CE_ESC], false);
                        return false;
                    }
                case UserUI.eButtonUniquType.Battle_Hero:
                    // The hero option opens a consume dialog. If it is accepted, the next hit is
                    // made critical and IS_HERO_ON keeps the hero button disabled until
                    // PlayerTurnStart finds the pending critical cleared.
                    Evt.SetConsumeUI(false, 3, this.BattleHeroCount, 31, () => {
                        this.HRP_NextCritical();
                        this.isEx[IS_HERO_ON] = true;
                        ui.GetUIChild<Button>(UserUI.eUIKind.Canvas_Battle_Command, "Group4/Hero").interactable = false;
                    },
                    null
                    );
                    break;
                case UserUI.eButtonUniquType.Battle_Skill_1:
                case UserUI.eButtonUniquType.Battle_Skill_2:
                case UserUI.eButtonUniquType.Battle_Skill_3:
                case UserUI.eButtonUniquType.Battle_Skill_4:
                    // Skill buttons 1 to 4 select party member 0 to 3, both as the skill user and
                    // for the displayed list. The hard key group is saved so SelectSkill can
                    // restore focus.
                    switch (btnUni) {
                        case UserUI.eButtonUniquType.Battle_Skill_1:
                            this.exData[I_USE_SKILL_CHARA] = 0;
                            this.exData[I_SKILL_SEL_NUM_CHAR] = 0;
                            break;
                        case UserUI.eButtonUniquType.Battle_Skill_2:
                            this.exData[I_USE_SKILL_CHARA] = 1;
                            this.exData[I_SKILL_SEL_NUM_CHAR] = 1;
                            break;
                        case UserUI.eButtonUniquType.Battle_Skill_3:
                            this.exData[I_USE_SKILL_CHARA] = 2;
                            this.exData[I_SKILL_SEL_NUM_CHAR] = 2;
                            break;
                        case UserUI.eButtonUniquType.Battle_Skill_4:
                            this.exData[I_USE_SKILL_CHARA] = 3;
                            this.exData[I_SKILL_SEL_NUM_CHAR] = 3;
                            break;
                    }
                    this.hardKey.SetGroupSave(0);
                    this.SetChangeTurnTimeWait(27, this.nextActionWait[NE_AC_WAIT_SK_SET], false);
                    return false;
            }
        }

        return true;
    }

    /// <summary>
    /// コマンド入力後、行動を確定するタップを待つ
    /// </summary>
    /// <returns></returns>
    private bool CommandTapWait() {
        // Waits for the decide and cancel buttons to finish moving first.
        if(!this.RunChangeCommandButton(true)) {
            return true;
        }
        int _type = CheckTurnTimeWait();
        if (_type == WAIT_KIND_WAIT) {
            return true;
        }
        // Cancel destroys the tap-wait effects, queues the button swap back and returns to command
        // input.
        if (ui.GetButtonEventUnique() == eButtonUniquType.Battle_Command_Cansel) {
            for(int i = 0; i < this.TapWaitEffIndexList.Count; ++ i) {
                SingletonMonoBehaviour<EffectManager>.Instance.RequestDestory(this.TapWaitEffIndexList[i]);
            }
            this.SetChangeCommandButton();
            this.SetChangeTurnTimeWait(5, this.nextActionWait[NE_AC_WAIT_BACK_CMD_TAP], false);
            return false;
        }
        bool isSkipTouch = false;
        // A tap inside either rectangle counts, and in auto mode the check always passes. Together
        // the rectangles cover the screen except the area below 30% of the height that is also at
        // or right of 60% of the width, in TouchManager's coordinates.
        if (SingletonMonoBehaviour<TouchManager>.Instance.GetTouch(TouchManager.eTouchState.Clicked, new Rect(0, Screen.height * 0.3f, Screen.width, Screen.height)) || this.isEx[IS_AUTO_BATTLE]) {
            isSkipTouch = true;
        }
        if (!isSkipTouch && SingletonMonoBehaviour<TouchManager>.Instance.GetTouch(TouchManager.eTouchState.Clicked, new Rect(0, 0, Screen.width * 0.6f, Screen.height))) {
            isSkipTouch = true;
        }

        if (!isSkipTouch) {
            return true;
        }

        // Both button groups are queued to move, the tap-wait effects are removed and a
        // confirmation effect plays at the screen center. Command kinds 9 and 10 both use effect
        // 10.
        this.isEx[IS_CMD_CHANGE_AC] = true;
        this.isEx[IS_CMD_CHANGE_CN] = true;
        EffectManager em = SingletonMonoBehaviour<EffectManager>.Instance;
        for(int i = 0; i < this.TapWaitEffIndexList.Count; ++i) {
            em.RequestDestory(this.TapWaitEffIndexList[i]);
        }
        int effNo = -1;
        switch (this.exData[I_INPUT_COMMAND_KIND]) {
            case 9:
                effNo = 10;
                break;
            case 10:
                effNo = 10;
                break;
        }
        this.exData[I_CMD_TAP_END_EFF_VIEW_ID] = em.CreateEffectDataList(effNo, Camera.main.ScreenToWorldPoint(new Vector2(Screen.width / 2, Screen.height / 2)), false, 0, 0, true, true);
        this.SetChangeTurnTimeWait(34, this.nextActionWait[NE_AC_WAIT_CMD_TAP_END], false);
        em.PlayWaitingAnimetion(this.exData[I_CMD_TAP_END_EFF_VIEW_ID]);

        return false;
    }

    /// <summary>
    /// 行動確定のエフェクトが終了するのを待つ
    /// </summary>
    /// <returns></returns>
    private bool CommandTapWaitEnd() {
        if (!this.RunChangeCommandButton(false)) {
            return true;
        }
        int _type = CheckTurnTimeWait();
        if (_type == WAIT_KIND_WAIT) {
            return true;
        }
        // Goes on once the confirmation effect has stopped showing, starting the attacker talk
        // with action 5.
        if (this.exData[I_CMD_TAP_END_EFF_VIEW_ID] != -1 && !SingletonMonoBehaviour<EffectManager>.Instance.ViewList[this.exData[I_CMD_TAP_END_EFF_VIEW_ID]].IsView) {
            this.SettingTalkData(0, 5, -1, -1, -1);
            this.SetChangeTurnTimeWait(35, this.nextActionWait[NE_AC_WAIT_TALK_OF], false);
            return false;
        }
        return true;
    }

    #region.攻撃者の行動

    /// <summary>
    /// 攻撃側の会話と行動処理
    /// </summary>
    private bool OnTalkOffense(int _type) {
        // First slides the command buttons out, if a player action requested it.
        if (!this.MoveCommandButtonPosition(true)) {
            return true;
        }
        int _run = CheckTurnTimeWait();
        if (_run == WAIT_KIND_WAIT) {
            return true;
        }

        bool isSkipSet = false;
        //イベント中の場合
        if (this.isEx[IS_PREV_EV]) {
            if (!this.isEx[IS_EV_BT_SK] && !this.isEx[IS_EV_BT_AT_TALK]) {
                //攻撃側の会話演出をとばす
                this.SetChangeTurnTimeWait(37, this.nextActionWait[NE_AC_WAIT_TALK_DF], false);
                return false;
            } else if (this.isEx[IS_EV_BT_SK] && !this.isEx[IS_EV_BT_AT_TALK]) {
                isSkipSet = true;
            }
        }
        if (!isSkipSet) {
            // These actions have no attacker talk: unable to act, regeneration, bad state, failed
            // escape, and skills whose isSkill[id, 1] is false.
            switch (this.exData[I_TALK_PREV_ACTION]) {
                case 3:
                case 4:
                case 8:
                case 22:
                    isSkipSet = true;
                    break;
                case 29:
                    //技発動
                    if(!this.dt.isSkill[this.exData[I_USE_SKILL_ID], 1]) {
                        isSkipSet = true;
                    }
                    break;
            }
        }

        // Plain attacks from either side never show attacker talk.
        switch (this.exData[I_TALK_PREV_ACTION]) {
            case 5:
            case 10:
                int actionID = this.exData[I_TALK_PREV_ACTION] == 5 ? this.exData[I_INPUT_COMMAND_KIND] : this.exData[I_EN_ACTION_KIND];
                switch (actionID) {
                    case 9:
                        isSkipSet = true;
                        break;
                }
                break;
        }
        // Skipping the talk still runs the calculation and the effect now, then moves to the
        // effect state.
        if(isSkipSet) {
            TalkWaitingSetAction(_type);
            TalkWaitingSetEffect(_type);
            this.SetChangeTurnTimeWait(36, this.nextActionWait[NE_AC_WAIT_ON_EFF], false);
            return false;
        }

        // With talk, the action is calculated when the window opens, before TalkWindowShowInitProc
        // picks lines that read the results.
        if (_run == WAIT_KIND_RUN_INIT) {
            //会話ウィンドウを初期化
            this.InitTalkWindow();
            this.TalkWaitingSetAction(_type);
            return true;
        }

        if (!this.IsTalkWindowShow()) {
            return true;
        }

        if (this.TalkWindowShowInitProc(true, _type)) {
            // The effect is set up one frame after the line appears.
            StartCoroutine(Util.DelayMethodFrame(1, () => { TalkWaitingSetEffect(_type); }));
            return true;
        }

        if (this.ClickTalkWindowHide(true)) {
            bool isSkipWait = false;
            // After the line closes, event talk without a skill and a failed escape both go to the
            // defender talk.
            if (this.isEx[IS_PREV_EV] && !this.isEx[IS_EV_BT_SK]) {
                isSkipWait = true;
            }

            if (!isSkipWait) {
                switch (this.exData[I_TALK_PREV_ACTION]) {
                    case 22:
                        isSkipWait = true;
                        break;
                }
            }
            if(isSkipWait) {
                this.SetChangeTurnTimeWait(37, this.nextActionWait[NE_AC_WAIT_TALK_DF], false);
                return false;
            }

            switch (this.exData[I_TALK_PREV_ACTION]) {
                case 5:
                case 10:
                    int actionID = this.exData[I_TALK_PREV_ACTION] == 5 ? this.exData[I_INPUT_COMMAND_KIND] : this.exData[I_EN_ACTION_KIND];
                    // A guard has no effect phase. The player's guard goes to the player's
                    // end-of-turn checks, and the enemy's guard to the enemy's.
                    if (actionID == 10) {
                        //防御の場合は状態異常の確認へ
                        switch (this.exData[I_TALK_PREV_ACTION]) {
                            case 5:
                                return this.ToBadStateAction(7);
                            case 10:
                                return this.ToBadStateActionEnemy(7);
                        }
                    }
                    break;
            }
            this.SetChangeTurnTimeWait(36, this.nextActionWait[NE_AC_WAIT_ON_EFF], false);
            return false;
        }

        return true;
    }

    #endregion.

    /// <summary>
    /// 会話ウィンドウが消えた際に行う行動処理
    /// </summary>
    private bool OnBattleEffect(int _type) {
        // Waits for the talk window to finish closing before anything plays.
        if (!this.IsTalkWindowShow()) {
            return true;
        }

        int _run = CheckTurnTimeWait();
        if (_run == WAIT_KIND_WAIT) {
            return true;
        }

        bool _isInit = false;
        if (_run == WAIT_KIND_RUN_INIT) {
            // On the first run, all waiting effects start and the damage numbers are marked as not
            // yet revealed.
            SingletonMonoBehaviour<EffectManager>.Instance.PlayWaitingAllAnimetion();
            this.isEx[IS_DAMAGE_NUM_VIEW] = false;
            _isInit = true;
        }

        bool _run2 = true;
        // Runs the HP animation for the action. Guard and unable-to-act leave _run2 true, since
        // they have nothing to animate.
        switch (this.exData[I_TALK_PREV_ACTION]) {
            case 5:
            case 10:
                int actionID = this.exData[I_TALK_PREV_ACTION] == 5 ? this.exData[I_INPUT_COMMAND_KIND] : this.exData[I_EN_ACTION_KIND];
                switch (actionID) { 
                    case 9:
                        _run2 = this.RunDamage(this.dt.GetEnemyType(_type), _isInit);
                        break;
                }
                break;
            case 29:
            case 25:
                //技発動の際
                _run2 = this.RunSkillDamage(_type, _isInit);
                break;
            case 4:
                //リジェネの場合
                _run2 = this.RunRegen(_type, _isInit);
                break;
            case 8:
                //状態異常の場合
                _run2 = this.RunBadState(_type, _isInit);
                break;
        }

        if (!_run2) {
            return true;
        }

        // Waits for the effect to stop, then plays the waiting damage numbers through
        // ViewDamageNumber.
        if (this.exData[I_PLAY_EFF_VIEW_LIST] != -1) {
            if (SingletonMonoBehaviour<EffectManager>.Instance.ViewList[this.exData[I_PLAY_EFF_VIEW_LIST]].IsView) {
                return true;
            } else if (!this.isEx[IS_DAMAGE_NUM_VIEW] && this.exData[I_BT_NUM_VIEW_ID] != -1) {
                this.ViewDamageNumber();
            }
        }
        // Then waits for the last number to finish showing.
        if (this.exData[I_BT_NUM_VIEW_ID] != -1 && ui.GetUIChild<BattleNumberCreator>(UserUI.eUIKind.Canvas_Battle_Damage, "View").ViewList[this.exData[I_BT_NUM_VIEW_ID]].IsView) {
            return true;
        }

        // Status messages queued during the action are shown one by one in the comment window.
        // Each goes through opening, filling, and closing on a tap or skip timeout.
        if(this.OnEffWindList.Count > 0) {
            if(this.isEx[IS_ON_EFF_WIN_PREV]) {
                if (!this.CommentWindow.IsEnded) {
                    return true;
                }
                this.isEx[IS_ON_EFF_WIN_PREV] = false;
                this.isEx[IS_ON_EFF_WIN_AFTER] = true;

                ui.SetUIActive(eUIKind.Canvas_Battle_Comment, true);
                // The text is set and then emptied before the window opens; it is written again
                // once the window reports IsInitCheckEnded.
                this.CommentMessage.text = this.GetOnEffWinComment();
                this.CommentWindow.SetChangeData(true);

                this.CommentMessage.text = string.Empty;
            }
            if(this.isEx[IS_ON_EFF_WIN_AFTER]) {
                if (!this.CommentWindow.IsEnded) {
                    return true;
                }

                if (this.CommentWindow.IsInitCheckEnded) {
                    this.CommentWindow.IsInitCheckEnded = false;
                    this.CommentMessage.text = this.GetOnEffWinComment();

                    this.SetTalkSkipTime();

                    return true;
                }
            }

            //自動処理と選択の場合処理
            bool isSkip = this.IsCheckTalkSkip();

            if (SingletonMonoBehaviour<TouchManager>.Instance.GetTouch(TouchManager.eTouchState.Clicked) || hardKey.GetInputKey(eHardKeyKind.A, eHardKeyInput.Down) || hardKey.GetInputKey(eHardKeyKind.B, eHardKeyInput.Down) || isSkip) {
                this.isEx[IS_ON_EFF_WIN_AFTER] = false;
                this.CommentMessage.text = string.Empty;
                this.CommentWindow.SetChangeData(false);

                //表示済みのメッセージを削除し、残っていれば次のメッセージを表示
                this.OnEffWindList.RemoveAt(0);
                this.OnEffTargList.RemoveAt(0);
                if(this.OnEffWindList.Count > 0) {
                    this.isEx[IS_ON_EFF_WIN_PREV] = true;
                } else {
                    this.isEx[IS_STEAL] = false;
                    this.isEx[IS_BAD_STATE_DEAD] = false;
                }
            }
            // Returns true while any message remains, so win, loss and turn routing wait for the
            // last one.
            return true;
        }

        // Defeat is checked before victory, so when both sides fall the defeat screen comes first.
        if (this.isEx[IS_LOSE]) {
            this.SetLose();
            return false;
        } else if (this.isEx[IS_WIN]) {
            this.SetWin();
            return false;
        }

        // In an event without defender lines, the interrupted flow resumes here.
        if (this.isEx[IS_PREV_EV] && !this.isEx[IS_EV_BT_DF_TALK] && this.IsCheckPrevEvent()) {
            return false;
        }

        // Routes after the effect to the next check chain of the side that acted. Unable-to-act
        // resets its counts first. A bad state enters its chain at step 8, so it is not applied a
        // second time.
        switch (this.exData[I_TALK_PREV_ACTION]) {
            case 4:
                //リジェネの場合
                if(_type == 0) {
                    return this.ToInputCommandAction(4);
                } else {
                    return this.ToEnemyAction(4);
                }
            case 3:
                //行動不能の場合
                this.dt.ResetBattleCountData(_type);
                if (_type == 0) {
                    return this.ToBadStateAction(7);
                } else {
                    return this.ToBadStateActionEnemy(7);
                }
            case 8:
                //状態異常の場合
                if (_type == 0) {
                    return this.ToBadStateAction(8);
                } else {
                    return this.ToBadStateActionEnemy(8);
                }
            case 29:
                //技発動の場合
                if(!this.dt.isSkill[this.exData[I_USE_SKILL_ID],2]) {
                    if (_type == 0) {
                        return this.ToBadStateAction(7);
                    } else {
                        return this.ToBadStateActionEnemy(7);
                    }
                }
                switch (this.dt.CheckNotAction(this.dt.GetEnemyType(_type))) {
                    case 5:
                    case 6:
                        if (_type == 0) {
                            return this.ToBadStateAction(7);
                        } else {
                            return this.ToBadStateActionEnemy(7);
                        }
                }
                break;
            case 22:
                //逃走失敗
                return this.ToBadStateAction(7);
            case 25:
                //アイテム使用する際
                return this.ToBadStateAction(7);
        }

        // Plain attacks end here. Everything else, mainly skills and event talk, goes on to the
        // defender talk.
        switch (this.exData[I_TALK_PREV_ACTION]) {
            case 5:
                return this.ToBadStateAction(7);
            case 10:
                return this.ToBadStateActionEnemy(7);
        }
        //防御側の会話に移行
        this.SetChangeTurnTimeWait(37, this.nextActionWait[NE_AC_WAIT_TALK_DF], false);
        return false;
    }

    /// <summary>
    /// Marks the numbers as revealed and plays every waiting number animation.
    /// </summary>
    public void ViewDamageNumber() {
        this.isEx[IS_DAMAGE_NUM_VIEW] = true;
        ui.GetUIChild<BattleNumberCreator>(eUIKind.Canvas_Battle_Damage, "View").PlayWaitingAllAnimation();
    }

    #region.防御者の行動

    /// <summary>
    /// 防御側の会話処理
    /// </summary>
    private bool OnTalkDefense(int _type) {
        // In an event without defender lines, the interrupted flow resumes at once.
        if (this.isEx[IS_PREV_EV] && !this.isEx[IS_EV_BT_DF_TALK] && this.IsCheckPrevEvent()) {
            return false;
        }

        //入力待ちかどうか
        int _run = CheckTurnTimeWait();
        if (_run == WAIT_KIND_WAIT) {
            return true;
        }
        if (_run == WAIT_KIND_RUN_INIT) {
            //会話ウィンドウを初期化
            this.InitTalkWindow();
            return true;
        }

        if (!this.IsTalkWindowShow()) {
            return true;
        }

        // The line is spoken by the actor's opposing side.
        if (this.TalkWindowShowInitProc(false, this.dt.GetEnemyType(_type))) {
            return true;
        }

        if (this.ClickTalkWindowHide(false)) {
            //会話が終了したらイベントに戻る必要があるか確認する。
            if (this.isEx[IS_PREV_EV] && this.IsCheckPrevEvent()) {
                return false;
            }
            if (_type == 0) {
                return this.ToBadStateAction(7);
            } else {
                return this.ToBadStateActionEnemy(7);
            }
        }

        return true;
    }

    #endregion.

    /// <summary>
    /// 状態異常の行動処理へ向かう判定
    /// </summary>
    /// <param name="_turn"></param>
    /// <returns></returns>
    private bool ToBadStateAction(int _turn) {
        // Player end-of-turn chain: step 7 saves turn data and checks event timing 1, step 2
        // applies a bad state through the talk and effect states with action 8, and step 8 starts
        // the enemy turn.
        while (true) {
            switch (_turn) {
                case 7:
                    this.dt.InitBattleDataTurnSave();
                    if (IsCheckEvent(0, 1)) {
                        this.IsPlayAllEvent();
                        this.IsPlayAllEvent();
                        this.IsPlayAllEvent();
                        if (this.IsMoveBattleEvent(1)) {
                            return false;
                        }
                        continue;
                    }
                    _turn = 2;
                    continue;
                case 2:
                    if (this.IsCheckBadState(0)) {
                        this.SettingTalkData(0, 8, -1, -1, -1);
                        this.SetChangeTurnTimeWait(35, this.nextActionWait[NE_AC_WAIT_AB_ST], false);
                        return false;
                    }
                    _turn = 8;
                    continue;
                case 8:
                    //敵のターンへ
                    this.SetChangeTurnTimeWait(9, this.nextActionWait[NE_AC_WAIT_EN_START], false);
                    return false;
                default:
                    return true;
            }
        }
    }

    /// <summary>
    /// 敵の反撃コメントを表示
    /// </summary>
    /// <returns></returns>
    private bool EnemyAttackComment() {
        // Shows a comment between turns, with the same open, fill and close-on-tap-or-timeout
        // sequence as the other comment windows.
        if (!this.IsTalkWindowShow()) {
            return true;
        }
        int _type = CheckTurnTimeWait();
        if (_type == WAIT_KIND_WAIT) {
            return true;
        }

        if(_type == WAIT_KIND_RUN_INIT) {
            ui.SetUIActive(eUIKind.Canvas_Battle_Comment, true);
            this.CommentMessage.text = string.Empty;
            this.CommentWindow.SetChangeData(true);
            return true;
        }
        
        if (!this.CommentWindow.IsEnded) {
            return true;
        }

        if (this.CommentWindow.IsInitCheckEnded) {
            this.CommentWindow.IsInitCheckEnded = false;
            this.CommentMessage.text = "敵の反撃だ！！";
            this.SetTalkSkipTime();
        }

        bool isSkip = this.IsCheckTalkSkip();

        if (SingletonMonoBehaviour<TouchManager>.Instance.GetTouch(TouchManager.eTouchState.Clicked) || hardKey.GetInputKey(eHardKeyKind.A, eHardKeyInput.Down) || hardKey.GetInputKey(eHardKeyKind.B, eHardKeyInput.Down) || isSkip) {
            this.CommentMessage.text = string.Empty;
            this.CommentWindow.SetChangeData(false);

            this.SetChangeTurnTimeWait(9, this.nextActionWait[NE_AC_WAIT_EN_START], false);
            return false;
        }
        return true;
    }

    /// <summary>
    /// 敵のターンの開始
    /// </summary>
    /// <returns></returns>
    private bool EnemyTurnStart() {
        if (CheckTurnTimeWait() == WAIT_KIND_WAIT) {
            return true;
        }

        //敵のターン開始処理（状態更新・ターン経過・スキルクールタイム）
        this.dt.UpdateState(1);
        this.dt.btCount[0][6]++;
        this.dt.UpdateBattleSkillDataCT(0);
        this.dt.UpdateBattleSkillDataUseTurn(0);

        return this.ToEnemyAction(9);
    }

    /// <summary>
    /// 敵の行動判定を行う関数
    /// </summary>
    private bool ToEnemyAction(int _turn) {
        // Enemy chain: step 9 is unable to act, 3 is regeneration, 4 is event timing 2, and 2 is
        // turn skip or the enemy action. Entering at 4 lets the regeneration and event returns
        // skip the earlier checks.
        while (true) {
            switch (_turn) {
                case 9:
                    //行動不能かどうか
                    if (this.IsCheckNotAction(1)) {
                        this.SettingTalkData(1, 3, -1, -1, -1);
                        this.SetChangeTurnTimeWait(35, this.nextActionWait[NE_AC_WAIT_NOT_AC], false);
                        return false;
                    }
                    _turn = 3;
                    continue;
                case 3:
                    //リジェネかどうか
                    if (this.IsCheckRegen(1)) {
                        this.SettingTalkData(1, 4, -1, -1, -1);
                        this.SetChangeTurnTimeWait(35, this.nextActionWait[NE_AC_WAIT_REGEN], false);
                        return false;
                    }
                    _turn = 4;
                    continue;
                case 4:
                    if (IsCheckEvent(1, 2)) {
                        this.IsPlayAllEvent();
                        this.IsPlayAllEvent();
                        this.IsPlayAllEvent();
                        if (this.IsMoveBattleEvent(2)) {
                            return false;
                        }
                        continue;
                    }
                    _turn = 2;
                    continue;
                case 2:
                    //ターン終了確認
                    if (this.isEx[IS_TURN_SKIP]) {
                        this.isEx[IS_TURN_SKIP] = false;
                        return this.ToBadStateActionEnemy(7);
                    } else {
                        //敵の行動開始
                        this.SetChangeTurnTimeWait(10, this.nextActionWait[NE_AC_WAIT_EN_AC], false);
                        return false;
                    }
                default:
                    return true;
            }
        }
    }

    /// <summary>
    /// 敵のアクションの処理
    /// </summary>
    private bool EnemyAction() {
        int _type = CheckTurnTimeWait();
        if (_type == WAIT_KIND_WAIT) {
            return true;
        }

        //敵は行動パターンを取得して処理を行う
        int actionPattarn;
        // A debug setting other than -1 picks the pattern slot to read instead of the rotating
        // counter.
        if (SingletonMonoBehaviour<DebugController>.Instance.DebugSetEnemyAction == -1) {
            actionPattarn = this.dt.TableAction[this.exData[I_EN_AC_COUNT]];
        } else {
            actionPattarn = this.dt.TableAction[SingletonMonoBehaviour<DebugController>.Instance.DebugSetEnemyAction];
        }

        bool ckeck = false;
        // Random patterns are resolved first, each with even odds: 4 becomes attack or skill, 5
        // attack or guard, 6 guard or skill. Pattern 0 and unusable skills advance the slot
        // counter, wrapping after five slots, and loop with the next slot's pattern.
        do {
            ckeck = false;
            switch (actionPattarn) {
                case 5:
                    if (UnityEngine.Random.Range(0, 2) == 0) {
                        actionPattarn = 1;
                    } else {
                        actionPattarn = 2;
                    }
                    break;
                case 6:
                    if (UnityEngine.Random.Range(0, 2) == 0) {
                        actionPattarn = 2;
                    } else {
                        actionPattarn = 3;
                    }
                    break;
                case 4:
                    if (UnityEngine.Random.Range(0, 2) == 0) {
                        actionPattarn = 1;
                    } else {
                        actionPattarn = 3;
                    }
                    break;
            }

            switch (actionPattarn) {
                case 0:
                    //行動しないパターンは次のパターンへ
                    this.exData[I_EN_AC_COUNT] += 1;
                    if (this.exData[I_EN_AC_COUNT] >= 5) {
                        this.exData[I_EN_AC_COUNT] = 0;
                    }
                    actionPattarn = this.dt.TableAction[this.exData[I_EN_AC_COUNT]];
                    ckeck = true;
                    break;
                case 1:
                    this.exData[I_EN_ACTION_KIND] = 9;
                    break;
                case 2:
                    this.exData[I_EN_ACTION_KIND] = 10;
                    break;
                case 3:
                    this.exData[I_EN_ACTION_KIND] = 14;
                    // A skill needs an entry in this slot of btSK_EN, usability for the slot and
                    // no silence on the enemy side.
                    if (this.dt.btSK_EN[this.exData[I_EN_AC_COUNT], 0] == -1 || !this.dt.IsCheckEnemyUseSkill(this.exData[I_EN_AC_COUNT]) || this.dt.IsCheckSilence(1)) {
                        //スキルが使えない場合は次のパターンへ
                        this.exData[I_EN_AC_COUNT] += 1;
                        if (this.exData[I_EN_AC_COUNT] >= 5) {
                            this.exData[I_EN_AC_COUNT] = 0;
                        }
                        actionPattarn = this.dt.TableAction[this.exData[I_EN_AC_COUNT]];
                        ckeck = true;
                    }
                    break;
            }
        } while (ckeck);

        int effNo = -1;
        int charID = -1;
        int skillID = -1;

        if (this.exData[I_EN_ACTION_KIND] == 14) {
            // The skill user and the skill are taken from the current slot before the counter
            // moves on.
            charID = this.dt.TableUser[this.exData[I_EN_AC_COUNT]];
            skillID = this.dt.btSK_EN[this.exData[I_EN_AC_COUNT], 0];
        }

        // The counter advances once per action and wraps to 0 after slot 4. Example: acting from
        // slot 4 leaves the counter at 0.
        this.exData[I_EN_AC_COUNT]++;
        if (this.exData[I_EN_AC_COUNT] >= 5) {
            this.exData[I_EN_AC_COUNT] = 0;
        }

        // The enemy action becomes the talk action code: 10 for attack or guard, 29 for a skill.
        switch (this.exData[I_EN_ACTION_KIND]) {
            case 9:
            case 10:
                effNo = 10;
                break;
            case 14:
                effNo = 29;
                break;
        }

        this.SettingTalkData(1, effNo, charID, skillID, -1);
        this.SetChangeTurnTimeWait(35, this.nextActionWait[NE_AC_WAIT_TALK_OF], false);

        return false;
    }

    /// <summary>
    /// 敵の状態異常の行動処理へ向かう判定
    /// </summary>
    /// <param name="_turn"></param>
    /// <returns></returns>
    private bool ToBadStateActionEnemy(int _turn) {
        // Enemy end-of-turn chain: step 7 saves turn data and applies a bad state, and step 8
        // starts the player turn and slides the command buttons back.
        while (true) {
            switch (_turn) {
                case 7:
                    this.dt.InitBattleDataTurnSave();
                    if (this.IsCheckBadState(1)) {
                        this.SettingTalkData(1, 8, -1, -1, -1);
                        this.SetChangeTurnTimeWait(35, this.nextActionWait[NE_AC_WAIT_AB_ST], false);
                        return false;
                    }
                    _turn = 8;
                    continue;
                case 8:
                    //プレイヤーのターンへ
                    this.isEx[IS_TURN_END_CMD_MOVE] = true;
                    this.SetChangeTurnTimeWait(11, this.nextActionWait[NE_AC_WAIT_START], false);
                    return false;
                default:
                    return true;
            }
        }
    }

    /// <summary>
    /// HPが少ない場合に表示するゲージの処理
    /// </summary>
    /// <returns></returns>
    private IEnumerator TimeImageIE() {
        // Fills by 0.04 every 0.2 s, about 25 steps or roughly five seconds from empty, then hides
        // the gauge's parent.
        while (this.HpTimeImage.fillAmount < 1f) {
            this.HpTimeImage.fillAmount += 0.04f;
            yield return new WaitForSeconds(0.2f);
        }
        this.HpTimeImage.transform.parent.gameObject.SetActive(false);
    }

    /// <summary>
    /// プレイヤーのターンの開始
    /// </summary>
    /// <returns></returns>
    private bool PlayerTurnStart() {
        // This runs on every call, including the waiting frames before the turn starts, so at 20%
        // HP or less the warning gauge restarts from empty until the wait ends. Example: 40 of 200
        // HP is 0.2, which shows it.
        float nowHp = this.dt.btAB[0][0];
        float maxHp = this.dt.btAB[0][1];
        if (nowHp / maxHp <= 0.2f) {
            this.HpTimeImage.transform.parent.gameObject.SetActive(true);
            this.HpTimeImage.fillAmount = 0f;
            if (this.timeImageCoroutine != null) {
                StopCoroutine(this.timeImageCoroutine);
            }
            this.timeImageCoroutine = StartCoroutine(this.TimeImageIE());
        } else {
            this.HpTimeImage.transform.parent.gameObject.SetActive(false);
        }

        if (CheckTurnTimeWait() == WAIT_KIND_WAIT) {
            return true;
        }

        // The hero flag is dropped once no critical is pending.
        if (!this.dt.HRP_NextCritical) {
            this.isEx[IS_HERO_ON] = false;
        }

        //プレイヤーのターン開始処理（状態更新・ターン経過・スキルクールタイム）
        this.dt.UpdateState(0);
        // Mirrors EnemyTurnStart: the player's state updates while side 1's counter and cooldowns
        // advance.
        this.dt.btCount[1][6]++;
        this.dt.UpdateBattleSkillDataCT(1);
        this.dt.UpdateBattleSkillDataUseTurn(1);

        // Enters the chain at 11, which behaves like 1.
        return this.ToInputCommandAction(11);
    }

    #region.アイテム・スキル選択

    /// <summary>
    /// アイテムリストを表示
    /// </summary>
    /// <returns></returns>
    private bool SetItem() {
        int _type = CheckTurnTimeWait();
        if (_type == WAIT_KIND_WAIT) {
            return true;
        }
        if (_type == WAIT_KIND_RUN_INIT) {
            this.exData[I_ITEM_LIST_ID] = -1;
            // If OnItemList returns false, the player goes back to command input without using the
            // turn.
            if (!this.OnItemList(I_ITEM_LIST_ID, true)) {
                return this.ToInputCommandAction(4);
            }
            this.SetChangeTurnTimeWait(24, this.nextActionWait[NE_AC_WAIT_IT_CALC], false);
            return false;
        }
        return true;
    }

    /// <summary>
    /// アイテムの選択
    /// </summary>
    /// <returns></returns>
    private bool SelectItem() {
        int _type = CheckTurnTimeWait();
        if (_type == WAIT_KIND_WAIT) {
            return true;
        }
        // The state keeps waiting while SelectItemList reports true.
        if (this.SelectItemList(I_ITEM_LIST_ID, true)) {
            return true;
        }

        bool isYes = false;
        if (this.YesNoItemList(I_ITEM_LIST_ID, ref isYes)) {
            if (isYes) {
                // An item whose isItem[id, 1] is false is consumed by one.
                if (!this.dt.isItem[this.exData[I_ITEM_LIST_ID], 1]) {
                    this.dt.AddItem(this.exData[I_ITEM_LIST_ID], -1);
                }
                this.hardKey.SetGroup(eHardKeyButtonKind.Battle_Command, 0, false, true, true);
                this.SetInputButtonActive(false);
                // An item acts through the skill in column 7 of its item data; the item's list ID
                // is kept for the talk text.
                int skillID = this.dt.itemData[this.exData[I_ITEM_LIST_ID], 7];
                this.SettingTalkData(0, 25, -1, skillID, this.exData[I_ITEM_LIST_ID]);
                this.SetChangeTurnTimeWait(35, this.nextActionWait[NE_AC_WAIT_TALK_OF], false);
                return false;
            }
            return true;
        }

        if (this.BackItemList()) {
            this.hardKey.SetGroup(eHardKeyButtonKind.Battle_Command, 0, false, true, true);
            return this.ToInputCommandAction(4);
        }
        return true;
    }

    /// <summary>
    /// スキルリストを表示
    /// </summary>
    /// <returns></returns>
    private bool SetSkill() {
        int _type = CheckTurnTimeWait();
        if (_type == WAIT_KIND_WAIT) {
            return true;
        }
        if (_type == WAIT_KIND_RUN_INIT) {
            this.exData[I_SKILL_LIST_ID] = -1;
            // The skill list opens for the chosen member, and the silence state is passed in.
            if (!this.OnSkillList(I_SKILL_LIST_ID, true, this.exData[I_USE_SKILL_CHARA], this.exData[I_SKILL_SEL_NUM_CHAR], this.dt.IsCheckSilence(0))) {
                return this.ToInputCommandAction(4);
            }
            this.SetChangeTurnTimeWait(28, this.nextActionWait[NE_AC_WAIT_SK_CALC], false);
            return false;
        }
        return true;
    }

    /// <summary>
    /// スキルの選択
    /// </summary>
    /// <returns></returns>
    private bool SelectSkill() {
        int _type = CheckTurnTimeWait();
        if (_type == WAIT_KIND_WAIT) {
            return true;
        }
        switch (this.SelectSkillList(I_SKILL_LIST_ID, true, this.exData[I_USE_SKILL_CHARA], this.dt.IsCheckSilence(0))) {
            case UserUI.eButtonUniquType.Back:
                this.hardKey.ResotreGroupSave(0);
                return this.ToInputCommandAction(4);
            case UserUI.eButtonUniquType.Skill_Use:
                this.hardKey.ResotreGroupSave(0);
                this.SetInputButtonActive(false);
                // The list selection holds the skill ID, and the member slot is passed as the talk
                // character.
                int skillID = this.exData[I_SKILL_LIST_ID];
                this.SettingTalkData(0, 29, this.exData[I_USE_SKILL_CHARA], skillID, -1);
                this.SetChangeTurnTimeWait(35, this.nextActionWait[NE_AC_WAIT_TALK_OF], false);
                return false;
        }
        return true;
    }

    #endregion.

    #region.逃走

    /// <summary>
    /// Random.Range(0, 100) with ints yields 0 to 99, so values below 80 succeed: an 80% chance.
    /// </summary>
    private bool IsCheckEscape() {
        int rate = UnityEngine.Random.Range(0, 100);
        if (rate < ESCAPE_SUCCESS_RATE) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 逃走するかどうかを確認する
    /// </summary>
    /// <returns></returns>
    private bool CheckEscape() {
        int _type = CheckTurnTimeWait();
        if (_type == WAIT_KIND_WAIT) {
            return true;
        }

        // The window and its buttons open once; the hard key group is saved so either answer can
        // restore it.
        if (_type == WAIT_KIND_RUN_INIT) {
            ui.SetUIActive(eUIKind.Canvas_Battle_EscapeWindow, true);
            ui.SetUIActive(eUIKind.Canvas_Battle_EscapeButton, true);
            ui.GetUIChild<Text>(eUIKind.Canvas_Battle_EscapeWindow, ESCAPE_PATH).text = LocaleTextNames.GetLocaleText(178);
            this.hardKey.SetGroupSave(0);
            this.hardKey.SetGroup(eHardKeyButtonKind.Battle_Escape, 0, false, true, true);
        }

        bool isYesNo = false, isNotGroupCheck = false;
        // With hard keys, the stick moves focus, A answers with the focused button and B answers
        // no. Without hard keys, only B answers no.
        if (this.hardKey.IsCheckEnable()) {
            if (this.hardKey.GetInputAxis(eHardKeyKind.L_AxisR)) {
                this.hardKey.MoveGroup(-1, 0, false, true);
            } else if (this.hardKey.GetInputAxis(eHardKeyKind.L_AxisL)) {
                this.hardKey.MoveGroup(1, 0, false, true);
            } else if (this.hardKey.GetInputKey(eHardKeyKind.A, eHardKeyInput.Down)) {
                isNotGroupCheck = this.hardKey.GetGroupButtonYesNo(ref isYesNo);
            } else if (this.hardKey.GetInputKey(eHardKeyKind.B, eHardKeyInput.Down)) {
                isNotGroupCheck = true;
                isYesNo = false;
            }
        } else {
            if (this.hardKey.GetInputKey(eHardKeyKind.B, eHardKeyInput.Down)) {
                isNotGroupCheck = true;
                isYesNo = false;
                this.hardKey.SetInputKeyDelay();
            }
        }

        if (isNotGroupCheck || ui.IsButtonEventYesNo(ref isYesNo)) {
            this.hardKey.ResotreGroupSave(0);
            this.hardKey.SetInputKeyDelay();
            if (isYesNo) {
                // Escaping consumes the turn's counts and records 7 in btCount[0][10] before the
                // roll.
                this.dt.ResetBattleCountData(0);
                this.dt.btCount[0][10] = 7;

                bool isEscSuc = this.IsCheckEscape();

                ui.SetUIActive(eUIKind.Canvas_Battle_EscapeButton, false);

                if (isEscSuc) {
                    ui.GetUIChild<Text>(eUIKind.Canvas_Battle_EscapeWindow, ESCAPE_PATH).text = LocaleTextNames.GetLocaleText(182);
                    // Success waits the unscaled time (_isUseWait true), then waits for a tap in
                    // OnEscapeSuccess; failure goes to OnEscapeFailure.
                    this.SetChangeTurnTimeWait(21, this.nextActionWait[NE_AC_WAIT_ESC_SUC], true);
                } else {
                    ui.GetUIChild<Text>(eUIKind.Canvas_Battle_EscapeWindow, ESCAPE_PATH).text = LocaleTextNames.GetLocaleText(183);
                    this.SetChangeTurnTimeWait(22, this.nextActionWait[NE_AC_WAIT_ESC_FAI], false);
                }

                return false;
            } else {
                // Declining closes the window and returns to command input.
                ui.SetUIActive(eUIKind.Canvas_Battle_EscapeWindow, false);
                ui.SetUIActive(eUIKind.Canvas_Battle_EscapeButton, false);
                return this.ToInputCommandAction(4);
            }
        }
        return true;
    }

    /// <summary>
    /// 逃走成功の演出
    /// </summary>
    private bool OnEscapeSuccess() {
        int _type = CheckTurnTimeWait();
        if (_type == WAIT_KIND_WAIT) {
            return true;
        }

        if (_type == WAIT_KIND_RUN_INIT) {
            SingletonMonoBehaviour<AudioManager>.Instance.PlaySe(SingletonMonoBehaviour<SeList>.Instance.EscapeSe.GetName(), 0);
        }

        // A tap sets the field change flag, which IsCheckSceneChange picks up on the next Update.
        if (SingletonMonoBehaviour<TouchManager>.Instance.GetTouch(TouchManager.eTouchState.Clicked) || hardKey.GetInputKey(eHardKeyKind.A, eHardKeyInput.Down) || hardKey.GetInputKey(eHardKeyKind.B, eHardKeyInput.Down)) {
            this.isEx[IS_CHANGE_FIELD] = true;
        }

        return true;
    }

    /// <summary>
    /// 逃走失敗の演出
    /// </summary>
    private bool OnEscapeFailure() {
        if (CheckTurnTimeWait() == WAIT_KIND_WAIT) {
            return true;
        }

        // After the tap, the failure is played out as a player action with action code 22, and
        // status message 37 is queued for the player side.
        if (SingletonMonoBehaviour<TouchManager>.Instance.GetTouch(TouchManager.eTouchState.Clicked) || hardKey.GetInputKey(eHardKeyKind.A, eHardKeyInput.Down) || hardKey.GetInputKey(eHardKeyKind.B, eHardKeyInput.Down)) {
            ui.SetUIActive(eUIKind.Canvas_Battle_EscapeWindow, false);

            //コマンドボタン切り替え
            this.SetInputButtonActive(false);

            this.SettingTalkData(0, 22, -1, -1, -1);
            this.SetChangeTurnTimeWait(35, this.nextActionWait[NE_AC_WAIT_TALK_OF], false);
            this.AddOnEffWin(37, 0);
            return false;
        }

        return true;
    }

    #endregion.

    #region.イベント戦闘

    /// <summary>
    /// 遅延していたイベントを実行するか
    /// </summary>
    /// <returns>実行ならtrue・しなかったらfalse</returns>
    private bool IsCheckPrevEvent() {
        // Resumes an interrupted flow: the event flag and data are cleared, and state 31 is
        // written directly so OnPrevEvent runs this frame without a wait. The command buttons are
        // also flagged to move.
        if (!this.isEx[IS_PREV_EV]) {
            return false;
        }
        this.isEx[IS_PREV_EV] = false;

        this.exData[I_TURN_STATE] = 31;
        this.isEx[IS_TURN_END_CMD_MOVE] = true;
        this.BattleEventDataInit();
        return true;
    }

    /// <summary>
    /// 遅延していたイベントの後の処理に戻る
    /// </summary>
    /// <returns></returns>
    private bool OnPrevEvent() {
        // Resumes where the event interrupted, using the value IsMoveBattleEvent stored: 0 is the
        // player turn start, 1 the player's end of turn, 2 the enemy's event step. Any other value
        // leaves the state machine stopped.
        switch (this.exData[I_PREV_EV_TURN]) {
            case 0:
                return ToInputCommandAction(11);
            case 1:
                return ToBadStateAction(7);
            case 2:
                return ToEnemyAction(4);
        }
        return true;
    }

    #endregion.
    
    #region.勝利敗北

    /// <summary>
    /// 勝利処理の演出開始
    /// </summary>
    private void SetWin() {
        // Victory first fades the enemies out, then shows the result window.
        this.SetChangeTurnTimeWait(16, this.nextActionWait[NE_AC_WAIT_WIN_EN_HIDE], false);
    }

    /// <summary>
    /// 敵を非表示にする
    /// </summary>
    private bool OnWinEnemyHide() {
        int _type = CheckTurnTimeWait();
        if (_type == WAIT_KIND_WAIT) {
            return true;
        }
        if (_type == WAIT_KIND_RUN_INIT) {
            // The fade and the BGM stop are started once; the state then waits until alpha is at
            // most 0.0001.
            ui.SetUIFade(eUIKind.Canvas_Battle_EnemyParent, this.WinEnemyFadeOutTime, 0.0f);
            SingletonMonoBehaviour<AudioManager>.Instance.StopBgm();
        }
        if (ui.GetUIAlpha(eUIKind.Canvas_Battle_EnemyParent) > 0.0001f) {
            return true;
        }
        this.SetChangeTurnTimeWait(17, this.nextActionWait[NE_AC_WAIT_WIN_RS_UI], false);
        return false;
    }

    /// <summary>
    /// 勝利後の画面を表示
    /// </summary>
    private bool OnWinWindowShow() {
        int _type = CheckTurnTimeWait();
        if (_type == WAIT_KIND_WAIT) {
            return true;
        }

        ResultUIController m_resultCtrl = ui.GetUI<ResultUIController>(eUIKind.Canvas_Battle_Result);
        if (_type == WAIT_KIND_RUN_INIT) {
            // The result item texts are written into exStr slots 0 and 1 through ref, and are
            // reused if the hero bonus reinitializes the result.
            this.dt.GetResultItem(ref this.exStr[0], ref this.exStr[1]);
            m_resultCtrl.InitSetting(true, this.dt.GetResultGold(), this.dt.GetResultEXP(), this.exStr[0], this.exStr[1], false);
            Evt.SetFadeColor(Color.black);
            Evt.FadeIn(0);
            return true;
        }

        // Waits for the experience animation and then the tap wait; the hero button dialog pauses
        // both.
        if (!m_resultCtrl.ProcExpUI()) {
            return true;
        }

        bool isExpEnd = m_resultCtrl.ProcTapWait();
        if (m_resultCtrl.IsCheckHeroButtonWait()) {
            return true;
        }

        // The result hero option reinitializes the result, with the last argument true, after the
        // consume dialog is accepted.
        if(ui.GetButtonEventUnique() == eButtonUniquType.Result_Hero || hardKey.GetInputKey(eHardKeyKind.X, eHardKeyInput.Down)) {
            Evt.SetConsumeUI(false, 5, this.ResultHeroCount, 31, 
                () => {
                    m_resultCtrl.InitSetting(true, this.dt.GetResultGold(), this.dt.GetResultEXP(), this.exStr[0], this.exStr[1], true);
                },
                null
            );
            return true;
        }

        // IsEx acts as a one-call hold: when set, it is cleared instead of leaving, so the field
        // change happens on a later call.
        if (isExpEnd && !this.IsEx) {
            this.isEx[IS_CHANGE_FIELD] = true;
        } else {
            this.IsEx = false;
        }

        return true;
    }

    /// <summary>
    /// 敗北処理の演出開始
    /// </summary>
    private void SetLose() {
        this.SetChangeTurnTimeWait(18, this.nextActionWait[NE_AC_WAIT_LOSE_SHOW], false);
    }

    /// <summary>
    /// Callback for the SDK call made in OnLoseWindowShow; it re-enables the event system whatever
    /// the result.
    /// </summary>
    public void SDKCallBack (bool result) {
        if (!result) {
            Debug.LogError("video ad null");
        }
        UIManager.Instance.EventSystemEnable();
    }

    /// <summary>
    /// 敗北した際の画面表示
    /// </summary>
    private bool OnLoseWindowShow() {
        int _type = this.CheckTurnTimeWait();
        if (_type == WAIT_KIND_WAIT) {
            return true;
        }

        // One-time setup: shows the game-over canvas, registers SDKCallBack and makes the SDK
        // call, fades the canvas in, creates two defeat effects at the viewport center and starts
        // the first, hides the command buttons and clears IS_LOSE.
        if (_type == WAIT_KIND_RUN_INIT) {
            ui.SetUIActive(eUIKind.Canvas_Battle_GameOver, true);
            PlatformControl.Instance.sdkCallBack = new PlatformControl.ADSDKDelegate(SDKCallBack);
            PlatformControl.Instance.SDKCallBack(new object[1] { 4 });

            ui.SetUIAlpha(eUIKind.Canvas_Battle_GameOver, 0);
            ui.SetUIFade(eUIKind.Canvas_Battle_GameOver, this.LoseUIFadeInTime, 1);
            EffectManager em = SingletonMonoBehaviour<EffectManager>.Instance;
            UnityEngine.Vector2 pos = Camera.main.ViewportToWorldPoint(new Vector2(0.5f, 0.5f));
            this.exData[I_LOSE_EFF_0] = em.CreateEffectDataList(79, pos, false, 0, 0, true, false);
            this.exData[I_LOSE_EFF_1] = em.CreateEffectDataList(80, pos, true, 0, 0, true, true);
            em.PlayWaitingAnimetion(this.exData[I_LOSE_EFF_0]);
            this.exDataf[F_LOSE_EFF_WAIT_TIME] = 0;
            //コマンド入力ボタンを非表示に
            ui.SetUIActive(eUIKind.Canvas_Battle_Command, false);

            this.isEx[IS_LOSE] = false;
        }

        // Goes on once the enemy parent is fully opaque, read as alpha 0.9999 or above.
        if (ui.GetUIAlpha(eUIKind.Canvas_Battle_EnemyParent) < 0.9999f) {
            return true;
        }
        this.SetChangeTurnTimeWait(19, this.nextActionWait[NE_AC_WAIT_LOSE_IN], false);
        return false;
    }

    /// <summary>
    /// 敗北時の選択と確認画面の処理
    /// </summary>
    private bool OnLoseInput() {
        EffectManager em = SingletonMonoBehaviour<EffectManager>.Instance;
        // While the second defeat effect is not showing, a timer runs; past LoseEffectWaitTime,
        // the second effect starts and the first is destroyed. This runs before the wait check, on
        // every call of this state.
        if (!em.ViewList[this.exData[I_LOSE_EFF_1]].IsView) {
            this.exDataf[F_LOSE_EFF_WAIT_TIME] += Time.deltaTime;
            if(this.exDataf[F_LOSE_EFF_WAIT_TIME] > this.LoseEffectWaitTime) { 
                em.PlayWaitingAnimetion(this.exData[I_LOSE_EFF_1]);
                em.RequestDestory(this.exData[I_LOSE_EFF_0]);
            }
            
        }

        int _type = CheckTurnTimeWait();
        if (_type == WAIT_KIND_WAIT) {
            return true;
        }

        // First run: the buttons are shown with the confirmation panel hidden, and hard key focus
        // moves to the defeat buttons.
        if (_type == WAIT_KIND_RUN_INIT) {
            this.isEx[IS_LOSE_CHECK] = false;
            ui.SetUIActive(eUIKind.Canvas_Battle_GameOver_Button, true);
            ui.SetUIChildActive(eUIKind.Canvas_Battle_GameOver_Button, "Check", false);

            this.hardKey.SetGroup(eHardKeyButtonKind.Battle_Lose, 0, false, true, true);

            return true;
        }

        if (!this.isEx[IS_LOSE_CHECK]) {
            UserUI.eButtonUniquType buttonType = ui.GetButtonEventUnique();
            
            // The stick direction here is the opposite of the direction used for the confirmation
            // panel below.
            if(this.hardKey.IsCheckEnable()) {
                if (this.hardKey.GetInputAxis(eHardKeyKind.L_AxisR)) {
                    this.hardKey.MoveGroup(1, 0, false, true);
                } else if (this.hardKey.GetInputAxis(eHardKeyKind.L_AxisL)) {
                    this.hardKey.MoveGroup(-1, 0, false, true);
                } else if (this.hardKey.GetInputKey(eHardKeyKind.A, eHardKeyInput.Down)) {
                    buttonType = this.hardKey.GetGroupButtonType();
                }
            } else {
                if(this.hardKey.GetInputKey(eHardKeyKind.B, eHardKeyInput.Down)) {
                    buttonType = UserUI.eButtonUniquType.Battle_Lose_Back;
                }
            }
            switch (buttonType) {
                // Revival does not open the confirmation here; it registers SDKGameOverCallBack
                // and makes the SDK call, and the callback does the rest.
                case UserUI.eButtonUniquType.Battle_Revial:
                    PlatformControl.Instance.sdkCallBack = new PlatformControl.ADSDKDelegate(SDKGameOverCallBack);
                    PlatformControl.Instance.SDKCallBack(new object[1] { -8 });
                    break;
                case UserUI.eButtonUniquType.Battle_Retry:
                // Retry and back-to-title ask for confirmation first, storing which button was
                // pressed.
                case UserUI.eButtonUniquType.Battle_Lose_Back:
                    this.isEx[IS_LOSE_CHECK] = true;
                    this.exData[I_LOSE_CHECK_KIND] = (int)buttonType;
                    SetLoseCheckWindow(buttonType);
                    return true;
            }

        } else {
            bool isYes = false;
            bool isCheckThisFrame = false;
            
            if (this.hardKey.IsCheckEnable()) {
                if (this.hardKey.GetInputAxis(eHardKeyKind.L_AxisR)) {
                    this.hardKey.MoveGroup(-1, 0, false, true);
                } else if (this.hardKey.GetInputAxis(eHardKeyKind.L_AxisL)) {
                    this.hardKey.MoveGroup(1, 0, false, true);
                } else if (this.hardKey.GetInputKey(eHardKeyKind.A, eHardKeyInput.Down)) {
                    isCheckThisFrame = this.hardKey.GetGroupButtonYesNo(ref isYes);
                } else if (this.hardKey.GetInputKey(eHardKeyKind.B, eHardKeyInput.Down)) {
                    isCheckThisFrame = true;
                    isYes = false;
                }
            } else {
                if (this.hardKey.GetInputKey(eHardKeyKind.B, eHardKeyInput.Down)) {
                    isCheckThisFrame = true;
                    isYes = false;
                }
            }

            if (isCheckThisFrame || ui.IsButtonEventYesNo(ref isYes)) {
                if (isYes) {
                    // Once confirmed, retry reloads the battle after BattlePrevData, and back goes
                    // to the title; IsCheckSceneChange picks both up on the next Update.
                    switch ((eButtonUniquType)this.exData[I_LOSE_CHECK_KIND]) {
                        case eButtonUniquType.Battle_Revial:
                            return false;
                        case eButtonUniquType.Battle_Retry:
                            this.isEx[IS_RELOAD_SCENE] = true;
                            this.dt.BattlePrevData();
                            return true;
                        case eButtonUniquType.Battle_Lose_Back:
                            this.isEx[IS_CHANGE_TITLE] = true;
                            return true;
                    }
                } else {
                    // When declined, the panel closes and the saved hard key group is restored.
                    this.isEx[IS_LOSE_CHECK] = false;
                    ui.SetUIChildActive(eUIKind.Canvas_Battle_GameOver_Button, "Check", false);
                    this.hardKey.ResotreGroupSave(0);
                    return true;
                }
            }
        }

        return true;
    }

    /// <summary>
    /// 動画SDKの再生が完了・もしくはキャンセルしたときにコールバック
    /// </summary>
    /// <param name="result">true : 動画が再生された、false : 動画が再生されていない</param>
    public void SDKGameOverCallBack (bool result) {
        // On success, the defeat screen is cleared and the battle resumes at the player turn with
        // restored HP, auto battle off and command focus reset.
        if (result) {
            this.isEx[IS_LOSE_CHECK] = true;
            this.exData[I_LOSE_CHECK_KIND] = 41;
            SetLoseCheckWindow(eButtonUniquType.Battle_Revial);
            ui.SetUIActive(eUIKind.Canvas_Battle_GameOver, false);
            ui.SetUIActive(eUIKind.Canvas_Battle_GameOver_Button, false);

            if (SingletonMonoBehaviour<EffectManager>.Instance.ViewList[this.exData[I_LOSE_EFF_0]].IsView) {
                SingletonMonoBehaviour<EffectManager>.Instance.RequestDestory(this.exData[I_LOSE_EFF_0]);
            }
            if (SingletonMonoBehaviour<EffectManager>.Instance.ViewList[this.exData[I_LOSE_EFF_1]].IsView) {
                SingletonMonoBehaviour<EffectManager>.Instance.RequestDestory(this.exData[I_LOSE_EFF_1]);
            }

            // The data is reset first, then the player HP panel is redrawn from it.
            this.dt.RevivalDataReset();

            this.SetPlayerHPImage();

            //プレイヤーのターンから再開
            this.isEx[IS_TURN_END_CMD_MOVE] = true;
            this.SetChangeTurnTimeWait(11, this.nextActionWait[NE_AC_WAIT_START], false);

            SingletonMonoBehaviour<AudioManager>.Instance.PlaySe(SingletonMonoBehaviour<SeList>.Instance.RecovarySe.GetName(), 0);

            //コマンド入力ボタンを表示に
            ui.SetUIActive(eUIKind.Canvas_Battle_Command, true);
            //オート入力を無しに
            this.SetAutoButton(false);

            this.hardKey.InitGroup();
            this.hardKey.SetGroup(eHardKeyButtonKind.Battle_Command, 0, false, true, true);

            // If the enemy also fell, the victory sequence replaces the player turn that was just
            // set.
            if (this.isEx[IS_WIN]) {
                //相打ちで勝利していた場合は勝利演出を行う。
                this.SetWin();
            }
        } else {
            Debug.LogError("video ad null");
        }
        // The event system is re-enabled on both outcomes.
        UIManager.Instance.EventSystemEnable();
    }

    /// <summary>
    /// Fills the confirmation panel's message, yes and no labels from three consecutive locale IDs
    /// per choice, then saves the current hard key group and moves focus to the panel.
    /// </summary>
    private void SetLoseCheckWindow (UserUI.eButtonUniquType _e) {
        int num0 = -1;
        int num1 = -1;
        int num2 = -1;
        switch (_e) {
            case UserUI.eButtonUniquType.Battle_Revial:
                num0 = 226;
                num1 = 227;
                num2 = 228;
                break;
            case UserUI.eButtonUniquType.Battle_Retry:
                num0 = 223;
                num1 = 224;
                num2 = 225;
                break;
            case UserUI.eButtonUniquType.Battle_Lose_Back:
                num0 = 220;
                num1 = 221;
                num2 = 222;
                break;
        }
        ui.SetUIChildActive(eUIKind.Canvas_Battle_GameOver_Button, "Check", true);
        ui.GetUIChild<Text>(eUIKind.Canvas_Battle_GameOver_Button, "Check/Window/Message").text = LocaleTextNames.GetLocaleText(num0);
        ui.GetUIChild<Text>(eUIKind.Canvas_Battle_GameOver_Button, "Check/Window/Yes/Text").text = LocaleTextNames.GetLocaleText(num1);
        ui.GetUIChild<Text>(eUIKind.Canvas_Battle_GameOver_Button, "Check/Window/No/Text").text = LocaleTextNames.GetLocaleText(num2);
        this.hardKey.SetGroupSave(0);
        this.hardKey.SetGroup(eHardKeyButtonKind.Battle_LoseCheck, 0, false, true, true);
    }
    #endregion.

    #endregion.

    #region.ＨＰゲージの処理

    /// <summary>
    /// HPを設定する
    /// </summary>
    /// <param name="_type"></param>
    public void SetHPImage(int _type) {
        // The front bar width is the full width times the HP rate. Example: a full width of 300 at
        // rate 0.25 gives 75.
        float HPRate = this.dt.GetHPRate(_type);
        Vector2 size = this.GetHPImage(_type).rectTransform.sizeDelta;
        size.x = this.GetHPImageSize(_type).x * HPRate;
        this.GetHPImage(_type).rectTransform.sizeDelta = size;
    }

    /// <summary>
    /// HPを設定する
    /// </summary>
    /// <param name="_type"></param>
    /// <param name="_value"></param>
    public void SetHPImage(int _type, int _value) {
        // Does the same for a given HP value instead of the current one; UpdateHitPointUI uses it
        // to grow the bar while healing.
        float HPRate = this.dt.GetHPRate(_type, _value);
        Vector2 size = this.GetHPImage(_type).rectTransform.sizeDelta;
        size.x = this.GetHPImageSize(_type).x * HPRate;
        this.GetHPImage(_type).rectTransform.sizeDelta = size;
    }

    /// <summary>
    /// HPがダメージ処理でHPが減ったのを表示する
    /// </summary>
    /// <param name="_type"></param>
    /// <param name="_value"></param>
    private void SetHPDamageImage(int _type, float _value = 0) {
        Vector2 size = this.GetHPDamageImage(_type).rectTransform.sizeDelta;
        // A positive width below HPGaugeMinWidth is raised to it, so small losses stay visible,
        // while 0 stays 0. Example with a minimum of 3: 1.2 becomes 3.
        if (_value > 0 && _value < this.HPGaugeMinWidth) {
            _value = this.HPGaugeMinWidth;
        }
        size.x = _value;
        this.GetHPDamageImage(_type).rectTransform.sizeDelta = size;
    }

    /// <summary>
    /// Side 0 maps to the player and every other value to the enemy; the two getters below use the
    /// same rule.
    /// </summary>
    private Image GetHPImage(int _type) {
        if (_type == 0) {
            return this.PlayerHpImage;
        } else {
            return this.EnemyHpImage;
        }
    }

    private Image GetHPDamageImage(int _type) {
        if (_type == 0) {
            return this.PlayerHpDamageImage;
        } else {
            return this.EnemyHpDamageImage;
        }
    }
    
    private Vector2 GetHPImageSize(int _type) {
        if (_type == 0) {
            return this.PlayerHpImageSize;
        } else {
            return this.EnemyHpImageSize;
        }
    }
    #endregion.

    #region.UIの表示移動処理

    #region.パーティを独立したキャンバスへ移行

    /// <summary>
    /// プレイヤーをプレイヤーのキャンバスから独立したキャンバスへ移動。
    /// </summary>
    private void ChangePlayerCanvas() {
        // Runs once per battle. The flag it sets also switches GetPlayerUIKind and GetPlayerPath
        // to the new canvas.
        if (this.isEx[IS_CHANGE_PLAYER_PARENT]) { 
            return;
        }
        this.isEx[IS_CHANGE_PLAYER_PARENT] = true;
        Transform _target = ui.GetUI<Transform>(eUIKind.CanvasBattlePlayer_Front);

        for (int i = 0; i < 4; ++i) {
            // worldPositionStays false keeps each image's local layout under the new parent.
            ui.GetUIChild<Transform>(eUIKind.Canvas_Battle_Player, "Group1/Player" + (i + 1)).SetParent(_target, false);
        }
    }
    
    private eUIKind GetPlayerUIKind() {
        if (this.isEx[IS_CHANGE_PLAYER_PARENT]) {
            return eUIKind.CanvasBattlePlayer_Front;
        }
        return eUIKind.Canvas_Battle_Player;
    }

    private string GetPlayerPath (int _index) {
        if (this.isEx[IS_CHANGE_PLAYER_PARENT]) {
            return "Player" + (_index + 1);
        }
        return "Group1/Player" + (_index + 1);
    }

    #endregion.

    /// <summary>
    /// ボタンがタップ出来るかどうかの判定
    /// </summary>
    private void SetInputButtonActive (bool _isActive) {
        ui.GetUIChild<Button>(eUIKind.Canvas_Battle_Command, "Group1/AttackButton").interactable = _isActive;
        ui.GetUIChild<Button>(eUIKind.Canvas_Battle_Command, "Group1/GuardButton").interactable = _isActive;
        ui.GetUIChild<Button>(eUIKind.Canvas_Battle_Command, "Group2/ItemButton").interactable = _isActive;
        ui.GetUIChild<Button>(eUIKind.Canvas_Battle_Command, "Group2/EscapeButton").interactable = _isActive;
        // The hero button stays disabled while the hero effect is on, whatever _isActive is.
        if (!this.isEx[IS_HERO_ON]) {
            ui.GetUIChild<Button>(eUIKind.Canvas_Battle_Command, "Group4/Hero").interactable = _isActive;
        }

        // The party images are buttons too and follow the same state.
        for (int i = 0; i < 4; ++i) {
            ui.GetUIChild<Button>(this.GetPlayerUIKind(), this.GetPlayerPath(i)).interactable = _isActive;
        }
    }

    #region.UIの位置情報を取る

    /// <summary>
    /// プレイヤーのゲージUIの位置を取得
    /// </summary>
    /// <param name="_anchorY">Anchor位置が違う場合に余分に加算される位置を設定</param>
    /// <returns></returns>
    private Vector2 GetPlayerGaugePosition(float _anchorY) {
        // Converts the gauge's anchored position to screen pixels for a 1334×750 reference layout,
        // treating x as an offset from the center and y as measured from the bottom edge. Example:
        // on a 1334×750 screen, x 0 maps to 667 and y stays as it is.
        RectTransform baseGauge = ui.GetUIChild<RectTransform>(eUIKind.Canvas_Battle_PlayerState, "Group1/BarBack");
        Vector2 pos = baseGauge.anchoredPosition;
        // _anchorY adds that fraction of the gauge height; 1.0 adds one full height.
        pos.y += baseGauge.sizeDelta.y * _anchorY;

        //横=1334
        float px, py;
        px = 1334.0f / 2 + pos.x;
        py = pos.y;
        float pxNow, pyNow;

        pxNow = px / 1334.0f;
        pyNow = py / 750.0f;

        pos.x = Screen.width * pxNow;
        pos.y = Screen.height * pyNow;
        return pos;
    }

    /// <summary>
    /// Gets the gauge's screen point through the state canvas's camera, converts it to viewport
    /// space with the main camera and expresses its offset from the screen center in 1334×750
    /// units. Example: viewport (0.75, 0.25) gives (333.5, -187.5).
    /// </summary>
    private Vector2 GetPlayetGaugePosition_Center(float _anchorY) {
        RectTransform baseGauge = ui.GetUIChild<RectTransform>(eUIKind.Canvas_Battle_PlayerState, "Group1/BarBack");
        Vector2 pos = baseGauge.anchoredPosition;
        Vector2 worldPos = RectTransformUtility.WorldToScreenPoint(ui.GetUI<Canvas>(UserUI.eUIKind.Canvas_Battle_PlayerState).worldCamera, baseGauge.position);
        Vector2 scrPos = Camera.main.ScreenToViewportPoint(worldPos);
        float temp1 = scrPos.x - 0.5f;
        float temp2 = scrPos.y - 0.5f;
        pos.x = 1334 * temp1;
        pos.y = 750 * temp2;
        return pos;
    }
    
    private Vector2 GetPlayerUIPosition(int _index) {
        // Returns a party slot's world point through Util.ConvertRectToWorldPoint, using the
        // canvas the players currently sit on.
        return Util.ConvertRectToWorldPoint(ui.GetUI<Canvas>(this.GetPlayerUIKind()), this.GetRectPlayer(_index));
    }
    #endregion.

    /// <summary>
    /// ＨＰの表示数値を減少・回復確認後アクションを次に移すために更新する
    /// </summary>
    /// <param name="_type"></param>
    /// <param name="_isInit"></param>
    /// <param name="_isDamage"></param>
    /// <param name="_PREV_HP"></param>
    /// <param name="_TOTAL_DAMAGE"></param>
    /// <param name="_DAMAGE_TIME"></param>
    /// <returns></returns>
    private bool UpdateHitPointUI(int _type, bool _isInit, bool _isDamage, int _PREV_HP = I_PREV_HP, int _TOTAL_DAMAGE = I_TOTAL_DAMAGE, int _DAMAGE_TIME = F_DAMAGE_TIME) {
        // Setup runs once per animation: debug overrides, a hit flash, the HP change itself, and
        // the starting values for the bar animation.
        if (_isInit) {
            if (_isDamage) {
                if (_type == 0) {
                    // The debug overrides apply only to damage. Forced death sets 99999999 and
                    // invincibility sets 0; invincibility wins when both are set, because it is
                    // applied second.
                    if (this.debug.IsDebugPlayerDeath) {
                        this.exData[_TOTAL_DAMAGE] = 99999999;
                    }

                    if (this.debug.IsDebugPlayerInvincible) {
                        this.exData[_TOTAL_DAMAGE] = 0;
                    }
                } else {
                    if (this.debug.IsDebugEnemyDeath) {
                        this.exData[_TOTAL_DAMAGE] = 99999999;
                    }

                    if (this.debug.IsDebugEnemyInvincible) {
                        this.exData[_TOTAL_DAMAGE] = 0;
                    }
                }
            }

            if (_isDamage) {
                FlashImageSet(_type);
            }

            //前のHPを記憶
            this.exData[_PREV_HP] = this.dt.btAB[_type][0];

            //ＨＰ処理を実行
            this.dt.UpdateHitPoint(_type, this.exData[_TOTAL_DAMAGE], _isDamage);

            //ＨＰ更新後のダメージ量を記憶
            this.exData[_TOTAL_DAMAGE] = Mathf.Abs(this.exData[_PREV_HP] - this.dt.btAB[_type][0]);
            // With no change, progress starts at 1, so the animation completes within this same
            // call.
            if (this.exData[_TOTAL_DAMAGE] == 0) {
                this.exDataf[_DAMAGE_TIME] = 1.0f;
            } else {
                if (_isDamage) {
                    // For damage, the front bar jumps to the new HP at once and the damage bar is
                    // set to the lost width; the code below shrinks the damage bar over time.
                    this.exDataf[F_PREV_HP_IMAGE_W] = this.GetHPImage(_type).rectTransform.sizeDelta.x;
                    this.SetHPImage(_type);
                    this.SetHPDamageImage(_type, this.GetHPImageSize(_type).x * this.dt.GetHPDamageRate(_type, this.exData[_TOTAL_DAMAGE]));
                }
                this.exDataf[_DAMAGE_TIME] = 0.0f;
            }
        }
        bool ckClear = false;
        // Progress grows by deltaTime / DamageTime and is clamped to 1. Example: 60 HP lost over
        // 1.5 s; at 0.75 s progress is 0.5, the number shows 30 lost and the damage bar is at half
        // width.
        if (this.exDataf[_DAMAGE_TIME] < 1.0f) {
            this.exDataf[_DAMAGE_TIME] += UnityEngine.Time.deltaTime / DamageTime;
            float time = UnityEngine.Mathf.Clamp(this.exDataf[_DAMAGE_TIME], 0.0f, 1.0f);
            int value = (int)(this.exData[_TOTAL_DAMAGE] * time);
            // At least one point moves on the first frame, so the number visibly starts changing.
            if (value == 0) {
                value = 1;
            }
            int width;
            if (_isDamage) {
                // Damage counts the number down from the old HP, not below 0. Healing counts it up
                // and grows the front bar, capped at the maximum in btAB[side][1].
                width = this.exData[_PREV_HP] - value;
                if (width < 0) {
                    width = 0;
                }
                this.SetHPDamageImage(_type, this.GetHPImageSize(_type).x * this.dt.GetHPDamageRate(_type, this.exData[_TOTAL_DAMAGE]) * (1 - time));
            } else {
                width = this.exData[_PREV_HP] + value;
                if (width > this.dt.btAB[_type][1]) {
                    width = this.dt.btAB[_type][1];
                }
                this.SetHPImage(_type, width);
            }
            this.CreateHPNumber(_type, false, width);
        } else {
            // Progress reached 1 on an earlier call, so completion comes one call after the last
            // animated frame.
            ckClear = true;
        }
        if (ckClear) {
            // Final state: the number shows the real HP, and either the damage bar closes or the
            // front bar is set exactly.
            int width = this.dt.btAB[_type][0];
            this.CreateHPNumber(_type, false, width);
            if (_isDamage) {
                this.SetHPDamageImage(_type, 0);
            } else {
                this.SetHPImage(_type);
            }
            return true;
        }
        return false;
    }

    #endregion.

    #region.数字を表示するフォントの処理

    /// <summary>
    /// スプライトを返す
    /// </summary>
    /// <param name="_num">数字に含まれる一つの数字</param>
    /// <param name="_kind">通常か回復かなどの変更</param>
    /// <returns></returns>
    public Sprite GetNumberSprite(int _num, int _kind) {
        // Kind 0 is normal, 1 heal, 2 critical, 3 element and 4 miss; any other kind returns null.
        // _num must be a valid index into the chosen set.
        switch (_kind) {
            case 0:
                return this.NormalNumSprite[_num];
            case 1:
                return this.HealNumSprite[_num];
            case 2:
                return this.CriticalNumSprite[_num];
            case 3:
                return this.ElementNumSprite[_num];
            case 4:
                return this.MissNumSprite[_num];
        }
        return null;
    }

    #endregion.

    #region.コマンドボタンの移動

    /// <summary>
    /// コマンドボタン切り替えのキュー
    /// </summary>
    private void SetChangeCommandButton () {
        // Both flags are queued together; RunChangeCommandButton then moves the two groups until
        // each reaches its end.
        this.isEx[IS_CMD_CHANGE_AC] = true;
        this.isEx[IS_CMD_CHANGE_CN] = true;
    }
    /// <summary>
    /// コマンドボタンの位置を変更
    /// </summary>
    /// <returns>変更が済んでいればTrue</returns>
    private bool RunChangeCommandButton(bool _isAction) {
        // Returns true only when nothing is queued. A call that finishes the last move still
        // returns false, so callers go on one call later.
        if(!this.isEx[IS_CMD_CHANGE_AC] && !this.isEx[IS_CMD_CHANGE_CN]) {
            return true;
        }
        this.ChangeCommandButtonPosition(0, _isAction);
        this.ChangeCommandButtonPosition(1, _isAction);

        return false;
    }

    /// <summary>
    /// 始めの状態、終了する状態で使用するコマンドボタンの切り替え処理
    /// </summary>
    /// <param name="_index">切り替えるボタンのグループ</param>
    /// <param name="_isAction">行動するか、しないか</param>
    /// <returns></returns>
    private bool ChangeCommandButtonPosition(int _index, bool _isAction) {
        // Index 0 is Group1 (attack and guard) and index 1 is Group3 (decide and cancel). With
        // _isAction, Group1 is lowered and Group3 raised; otherwise the reverse.
        float pos = 0;
        int isReversal = 1;
        string path = string.Empty;

        switch (_index) {
            //行動開始
            case 0:
                if (!this.isEx[IS_CMD_CHANGE_AC]) {
                    return true;
                }
                //攻撃・防御を下げるパス
                path = "Group1";
                if (_isAction) {
                    //ウインドウを下げる方向に
                    isReversal = -1;
                }
                break;
            //タップ待ち
            case 1:
                if (!this.isEx[IS_CMD_CHANGE_CN]) {
                    return true;
                }
                //決定・キャンセルを下げるパス
                path = "Group3";
                if (!_isAction) {
                    //ウインドウを下げる方向に
                    isReversal = -1;
                }
                break;
        }
        RectTransform rect = ui.GetUIChild<RectTransform>(eUIKind.Canvas_Battle_Command, path);
        float targetSize = 0, moveSize = 0, targetMaxSize = 0;
        // Raising moves toward y 0 and is already done at or above 0. Lowering moves to y -300 and
        // is already done at or below it.
        if(isReversal == 1) {
            if (rect.anchoredPosition.y < 0) { 
                targetSize = rect.anchoredPosition.y;
                moveSize = 0;
                targetMaxSize = 0;
            } else {
                return true;
            }
        } else if(isReversal == -1) {
            if (rect.anchoredPosition.y > -300) {
                targetSize = -300;
                moveSize = rect.anchoredPosition.y;
                targetMaxSize = -300;
            } else {
                return true;
            }
        }
        // Moves CommandChangeSpeed per call with no deltaTime factor, so the speed is per frame.
        // Example: a speed of 40 takes 8 calls from 0 to -300 (-40 up to -280, then clamped to
        // -300).
        pos = Mathf.Clamp((rect.anchoredPosition.y + (this.CommandChangeSpeed * isReversal)), targetSize, moveSize);
        rect.anchoredPosition = new Vector2(rect.anchoredPosition.x, pos);
        // Within 0.1 of the end, the queued flag clears.
        if (Mathf.Abs(targetMaxSize - pos) < 0.1f) {
            switch (_index) {
                case 0:
                    this.isEx[IS_CMD_CHANGE_AC] = false;
                    break;
                case 1:
                    this.isEx[IS_CMD_CHANGE_CN] = false;
                    break;
            }
            return true;
        }

        return false;
    }

    /// <summary>
    /// 敵のUIポジションを取得
    /// </summary>
    /// <param name="m_index"></param>
    /// <param name="_anchorY"></param>
    /// <returns></returns>
    private Vector2 GetEnemyUIntPosition (int m_index, float _anchorY) {
        // Adds the enemy canvas position to the child named by the index, then maps from a
        // 1334×750 space centered on the screen to pixels. Example: (0, 0) maps to the screen
        // center, and (333.5, 0) on a 1334-wide screen maps to x 1000.5.
        RectTransform canvasEnemy = ui.GetUI<RectTransform>(UserUI.eUIKind.Canvas_Battle_Enemy);
        Vector2 pos = canvasEnemy.anchoredPosition;
        RectTransform target = (RectTransform)canvasEnemy.transform.Find(m_index.ToString());
        pos += target.anchoredPosition;
        pos.y += target.sizeDelta.y * _anchorY;

        //横=1334
        float px, py;
        px = 1334.0f / 2 + pos.x;
        py = 750.0f / 2 + pos.y;
        float pxNow, pyNow;

        pxNow = px / 1334.0f;
        pyNow = py / 750.0f;

        pos.x = Screen.width * pxNow;
        pos.y = Screen.height * pyNow;
        return pos;
    }

    /// <summary>
    /// 行動開始・終了時のコマンドボタン表示を移動処理
    /// </summary>
    /// <returns></returns>
    private bool MoveCommandButtonPosition(bool _isAction) {
        // Does nothing unless a move was requested. Otherwise it slides Group1 vertically and
        // Groups 2 and 4 horizontally: toward 0 for showing, and to -300, 300 and -300 for hiding.
        if (!this.isEx[IS_TURN_END_CMD_MOVE]) {
            return true;
        }

        RectTransform group;
        UserUI.eUIKind kind = eUIKind.Canvas_Battle_EnemyState;
        float _pos = 0;
        float _target = 0;
        // WindowInSpeed includes deltaTime, unlike the CommandChangeSpeed used by
        // ChangeCommandButtonPosition.
        float _speed = this.WindowInSpeed;

        for (int i = 0; i < 3; ++i) {
            switch (i) {
                case 0:
                    kind = eUIKind.Canvas_Battle_Command;
                    if (!_isAction) {
                        _target = 0;
                    } else {
                        _target = -300;
                    }
                    break;
                case 1:
                    kind = eUIKind.Canvas_Battle_Command;
                    if (!_isAction) {
                        _target = 0;
                    } else {
                        _target = 300;
                    }
                    break;
                case 2:
                    kind = eUIKind.Canvas_Battle_Command;
                    if (!_isAction) {
                        _target = 0;
                    } else {
                        _target = -300;
                    }
                    break;
            }
            if (i == 0) {
                group = ui.GetUIChild<RectTransform>(kind, "Group1");
                if (group.anchoredPosition.y > _target) {
                    _pos = Mathf.Clamp(group.anchoredPosition.y - _speed, _target, group.anchoredPosition.y);
                } else if (group.anchoredPosition.y < _target) {
                    _pos = Mathf.Clamp(group.anchoredPosition.y + _speed, group.anchoredPosition.y, _target);
                }
                group.anchoredPosition = new Vector2(group.anchoredPosition.x, _pos);
            } else if (i == 1) {
                group = ui.GetUIChild<RectTransform>(kind, "Group2");
                if (group.anchoredPosition.x > _target) {
                    _pos = Mathf.Clamp(group.anchoredPosition.x - _speed, _target, group.anchoredPosition.x);
                } else if (group.anchoredPosition.x < _target) {
                    _pos = Mathf.Clamp(group.anchoredPosition.x + _speed, group.anchoredPosition.x, _target);
                }
                group.anchoredPosition = new Vector2(_pos, group.anchoredPosition.y);
            } else if (i == 2) {
                group = ui.GetUIChild<RectTransform>(kind, "Group4");
                if (group.anchoredPosition.x > _target) {
                    _pos = Mathf.Clamp(group.anchoredPosition.x - _speed, _target, group.anchoredPosition.x);
                } else if (group.anchoredPosition.x < _target) {
                    _pos = Mathf.Clamp(group.anchoredPosition.x + _speed, group.anchoredPosition.x, _target);
                }
                group.anchoredPosition = new Vector2(_pos, group.anchoredPosition.y);
            }
        }
        // Completion is judged from the last group handled, Group4; when it arrives, the request
        // flag clears.
        if (_pos == _target) {
            this.isEx[IS_TURN_END_CMD_MOVE] = false;
            return true;
        }
        return false;
    }

    /// <summary>
    /// オートボタンをおしたときの動作
    /// </summary>
    /// <param name="_isActive"></param>
    private void SetAutoButton (bool _isActive) {
        // The auto flag drives InputCommand, CommandTapWait and the talk skip timer. The label
        // uses locale 170 when auto is on and 169 when it is off.
        this.isEx[IS_AUTO_BATTLE] = _isActive;
        if (this.isEx[IS_AUTO_BATTLE]) {
            this.AutoButtonText.text = LocaleTextNames.GetLocaleText(170);
        } else {
            this.AutoButtonText.text = LocaleTextNames.GetLocaleText(169);
        }
    }

    /// <summary>
    /// 攻撃が外れた場合にミス表示を行う
    /// </summary>
    /// <param name="_type"></param>
    public void SetMissShow(int _type) {
        // Kept until TalkWaitingSetEffect runs, which shows the miss marker only if no other
        // number was created and clears the flag at that point.
        this.isEx[IS_SKILL_MISS] = true;
        this.exData[I_SKILL_MISS_SIDE] = _type;
    }

    #endregion.

    #region.フラッシュ処理

    private void FlashImageInit() {
        // The resting tint is grey 0.5 with full alpha; FlashImageEnd returns the images to it.
        this.FlashImageSetColor(0.5f);
        this.FlashColor.a = 1f;

        // Counts the occupied party slots, then takes that many images from the first slot
        // positions, in order.
        int ac = 0;
        for (int i = 0; i < 4; ++i) {
            if (this.dt.dataParty[i] == -1) {
                continue;
            }
            ac++;
        }

        this.FlashImagePlayer = new UnityEngine.UI.Image[ac];
        for (int i = 0; i < ac; ++i) {
            this.FlashImagePlayer[i] = ui.GetUIChild<UnityEngine.UI.Image>(this.GetPlayerUIKind(), this.GetPlayerPath(i));
        }
        Transform bg = ui.GetUI<Transform>(UserUI.eUIKind.Canvas_Battle_Enemy);
        this.FlashImageEnemy = new UnityEngine.UI.Image[this.dt.TableEnemyID.Length];
        ac = 0;
        // Fills in canvas child order. The array is sized to TableEnemyID.Length, matching the
        // number of children SetEnemyImage created.
        foreach (Transform child in bg) {
            this.FlashImageEnemy[ac] = child.gameObject.GetComponent<UnityEngine.UI.Image>();
            ac++;
        }
    }

    /// <summary>
    /// Starts a flash on side _kind (0 for the player images, 1 for the enemy images); starting
    /// again while one runs resets its progress.
    /// </summary>
    private void FlashImageSet(int _kind) {
        this.isEx[IS_FLASH_IMAGE_PROC] = true;
        this.exData[I_FLASH_IMAGE_KIND] = _kind;
        this.exDataf[F_FLASH_IMAGE_TIME] = 0;
        FlashImageSetColor(0.5f);
    }

    private void FlashImageSetColor(float _val) {
        this.FlashColor.r = _val;
        this.FlashColor.g = _val;
        this.FlashColor.b = _val;
    }
    /// <summary>
    /// 画像を光らせる
    /// </summary>
    private void FlashImageProc() {
        if (!this.isEx[IS_FLASH_IMAGE_PROC]) {
            return;
        }
        // Ends once progress passes 0.5, so only the first half of FlashCurve is played. Example:
        // a FlashTime of 0.5 advances progress by 2 per second and ends after about 0.25 s.
        if (this.exDataf[F_FLASH_IMAGE_TIME] > 0.5f) {
            FlashImageEnd();
            return;
        }
        this.exDataf[F_FLASH_IMAGE_TIME] += Time.deltaTime / this.FlashTime;
        float time = Mathf.Clamp(this.exDataf[F_FLASH_IMAGE_TIME], 0, 1);
        // The curve value sets red, green and blue alike, and alpha stays 1.
        this.FlashImageSetColor(this.FlashCurve.Evaluate(time));
        FlashImageProcColor();
    }

    /// <summary>
    /// Applies the current color to every image of the flashing side.
    /// </summary>
    private void FlashImageProcColor() {
        switch (this.exData[I_FLASH_IMAGE_KIND]) {
            case 0:
                for (int i = this.FlashImagePlayer.Length, count = 0; count < i; ++count) {
                    this.FlashImagePlayer[count].color = this.FlashColor;
                }
                break;
            case 1:
                for (int i = this.FlashImageEnemy.Length, count = 0; count < i; ++count) {
                    this.FlashImageEnemy[count].color = this.FlashColor;
                }
                break;
        }
    }

    /// <summary>
    /// Restores the resting tint on the side that flashed.
    /// </summary>
    private void FlashImageEnd() {
        if (!this.isEx[IS_FLASH_IMAGE_PROC]) {
            return;
        }
        this.isEx[IS_FLASH_IMAGE_PROC] = false;
        FlashImageSetColor(0.5f);
        FlashImageProcColor();
    }

    #endregion.

    #region.状態異常アイコン

    /// <summary>
    /// Each side's status icons live under its own HP bar.
    /// </summary>
    private StateIconCreator GetStateIconCreator(int _type) {
        if(_type == 0) {
            return ui.GetUIChild<StateIconCreator>(eUIKind.Canvas_Battle_PlayerState, "Group1/BarBack/StateArea");
        } else {
            return ui.GetUIChild<StateIconCreator>(eUIKind.Canvas_Battle_EnemyState, "Group1/BarBack/StateArea");
        }
    }
    
    /// <summary>
    /// 状態異常アイコンの作成
    /// </summary>
    /// <param name="_type"></param>
    /// <param name="_kind"></param>
    /// <param name="_turn"></param>
    public void AddStateIcon(int _type, int _kind, int _turn) {
        // Kinds 17 and 18 get neither an icon nor a message.
        if (!this.IsCheckStateIcon(_kind)) {
            return;
        }
        this.GetStateIconCreator(_type).AddState(this, _kind, _turn);
        // Message code: kinds below 19 map to kind + 2; kinds from 19 up map to 21 + (kind - 19),
        // plus 5 when the turn count is negative. Examples: kind 19 with 3 turns gives 21, with -1
        // turns gives 26; kind 5 gives 7.
        if (_kind < 19) {
            this.AddOnEffWin(_kind + 2, _type);
        } else {
            this.AddOnEffWin(21 + (_kind - 19) + (_turn < 0 ? 5 : 0), _type);
        }
    }
    /// <summary>
    /// 状態異常アイコンの更新
    /// </summary>
    /// <param name="_type"></param>
    /// <param name="_kind"></param>
    /// <param name="_turn"></param>
    public void OverrideStateIcon(int _type, int _kind, int _turn) {
        if (!this.IsCheckStateIcon(_kind)) {
            return;
        }
        // Uses the same message rule as AddStateIcon, after updating the existing icon.
        this.GetStateIconCreator(_type).OverrideState(this, _kind, _turn);
        if (_kind < 19) {
            this.AddOnEffWin(_kind + 2, _type);
        } else {
            this.AddOnEffWin(21 + (_kind - 19) + (_turn < 0 ? 5 : 0), _type);
        }
    }
    /// <summary>
    /// 状態異常アイコンの削除
    /// </summary>
    /// <param name="_type"></param>
    /// <param name="_kind"></param>
    public void RemoveStateIcon(int _type, int _kind) {
        if (!this.IsCheckStateIcon(_kind)) {
            return;
        }
        // Removing an icon queues no message.
        this.GetStateIconCreator(_type).RemoveState(this, _kind);
    }
    /// <summary>
    /// 状態異常アイコンのターンの更新
    /// </summary>
    /// <param name="_type"></param>
    public void UpdateStateIcon(int _type) {
        this.GetStateIconCreator(_type).UpdateState(this);
    }

    /// <summary>
    /// Returns false only for kinds 17 and 18.
    /// </summary>
    private bool IsCheckStateIcon(int _kind) {
        if (17 <= _kind && _kind < 19) {
            return false;
        }
        return true;
    }

    #endregion.

    #region.イベント戦闘のデータ
    /// <summary>
    /// Resets everything an event can request: the forced skill, both talk flags and all six talk
    /// queues.
    /// </summary>
    public void BattleEventDataInit () {
        this.isEx[IS_EV_BT_SK] = false;
        this.exData[I_EV_BT_SK_TYPE] = -1;
        this.exData[I_EV_BT_SK_CHAR_ID] = -1;
        this.exData[I_EV_BT_SK_ID] = -1;
        this.isEx[IS_EV_BT_AT_TALK] = false;
        this.isEx[IS_EV_BT_DF_TALK] = false;

        this.EvTalkTextAT.Clear();
        this.EvTalkTextDF.Clear();
        this.EvTalkTypeAT.Clear();
        this.EvTalkTypeDF.Clear();
        this.EvTalkIdAT.Clear();
        this.EvTalkIdDF.Clear();
    }

    /// <summary>
    /// Recorded for IsMoveBattleEvent, which turns it into a skill action with this side, character
    /// and skill.
    /// </summary>
    public void BattleEventDataSetSkill(int _type, int _charID, int _skID) {
        this.isEx[IS_EV_BT_SK] = true;
        this.exData[I_EV_BT_SK_TYPE] = _type;
        this.exData[I_EV_BT_SK_CHAR_ID] = _charID;
        this.exData[I_EV_BT_SK_ID] = _skID;
    }

    /// <summary>
    /// Parallel queues for event talk, one set for the attacker and one for the defender. Entries
    /// are appended together and consumed from index 0 together in TalkWindowShowInitProc.
    /// </summary>
    private List<string> EvTalkTextAT = new List<string>();
    private List<string> EvTalkTextDF = new List<string>();
    private List<int> EvTalkTypeAT = new List<int>();
    private List<int> EvTalkTypeDF = new List<int>();
    private List<int> EvTalkIdAT = new List<int>();
    private List<int> EvTalkIdDF = new List<int>();

    /// <summary>
    /// Queues an attacker line with its speaker type (0 party, otherwise enemy), character ID and
    /// text, and marks attacker talk as present.
    /// </summary>
    public void BattleEventDataSetATTalk(int _type, int _id, string _text) {
        this.isEx[IS_EV_BT_AT_TALK] = true;
        this.EvTalkTextAT.Add(_text);
        this.EvTalkTypeAT.Add(_type);
        this.EvTalkIdAT.Add(_id);
    }

    public void BattleEventDataSetDFTalk(int _type, int _id, string _text) {
        this.isEx[IS_EV_BT_DF_TALK] = true;
        this.EvTalkTextDF.Add(_text);
        this.EvTalkTypeDF.Add(_type);
        this.EvTalkIdDF.Add(_id);
    }

    /// <summary>
    /// 指定したタイミングで発生するイベントがあるかどうか
    /// </summary>
    /// <param name="_type"></param>
    /// <param name="_timing"></param>
    /// <returns></returns>
    private bool IsCheckEvent(int _type, int _timing) {
        // Only the timing goes to the battle event manager: 0 is the player turn start, 1 the
        // player's end of turn, and 2 the enemy turn.
        return SingletonMonoBehaviour<BattleEventerManager>.Instance.CheckEventer(_timing);
    }

    /// <summary>
    /// 可能なイベント戦闘かどうかのチェック
    /// </summary>
    /// <param name="_turn"></param>
    /// <returns></returns>
    private bool IsMoveBattleEvent(int _turn) {
        // If nothing was requested, the event data is cleared and the normal flow continues.
        if (!this.isEx[IS_EV_BT_SK] && !this.isEx[IS_EV_BT_AT_TALK] && !this.isEx[IS_EV_BT_DF_TALK]) {
            this.BattleEventDataInit();
            return false;
        }
        // Marks an event as in progress and remembers where to resume (0, 1 or 2) for OnPrevEvent.
        this.isEx[IS_PREV_EV] = true;
        this.exData[I_PREV_EV_TURN] = _turn;

        //コマンドボタン切り替え
        this.SetInputButtonActive(false);

        //会話・準備に関する処理
        if (this.isEx[IS_EV_BT_SK]) {
            // A forced skill runs as action 29. Otherwise the talk-only action 39 runs with side
            // -1, which SettingTalkData resolves through SetTalkID's enemy branch.
            SettingTalkData(this.exData[I_EV_BT_SK_TYPE], 29, this.exData[I_EV_BT_SK_CHAR_ID], this.exData[I_EV_BT_SK_ID], -1);
        } else {
            SettingTalkData(-1, 39, -1, -1, -1);
        }

        this.isEx[IS_TURN_END_CMD_MOVE] = true;
        this.SetChangeTurnTimeWait(35, this.nextActionWait[NE_AC_WAIT_TALK_OF], false);
        return true;
    }

    /// <summary>
    /// イベント戦闘で行動を行わせないようにする処理
    /// </summary>
    public void SetTurnSkip() {
        // The flag is consumed by the turn-skip step of whichever chain runs next, player or
        // enemy.
        this.isEx[IS_TURN_SKIP] = true;
    }

    /// <summary>
    /// アイテムを盗んだ結果を設定する
    /// </summary>
    /// <param name="_isSuccess"></param>
    /// <param name="_id"></param>
    /// <param name="_count"></param>
    public void SetSteal(bool _isSuccess, int _id, int _count) {
        // Queues message 0 on success or 1 on failure for side 0; code 0's text uses the stored ID
        // and count.
        this.isEx[IS_STEAL] = true;
        this.exData[I_STEAL_ID] = _id;
        this.exData[I_STEAL_COUNT] = _count;
        this.AddOnEffWin(_isSuccess ? 0 : 1, 0);
    }
    #endregion.

    #region.ヒーロー

    /// <summary>
    /// Read back at PlayerTurnStart: while it is still true, IS_HERO_ON stays set.
    /// </summary>
    public void HRP_NextCritical () {
        this.dt.HRP_NextCritical = true;
    }

    public void HRP_SkillCTReset () {
    }

    /// <summary>
    /// Sets the player's buff slot 0 to 3 turns with icon kind 19. A negative value is first reset
    /// to 0 and its icon removed, so a fresh icon is added; an existing positive buff has its icon
    /// overridden. Examples: 1 becomes 3 through an override, and -2 is removed and then added at
    /// 3.
    /// </summary>
    public void HRP_AddBuff () {
        int pot = 3;

        if(this.dt.btBF[0][0] < 0) {
            this.dt.btBF[0][0] = 0;
            this.RemoveStateIcon(0, 19);
        }
        if (this.dt.btBF[0][0] == 0) {
            AddStateIcon(0, 19, pot);
        } else {
            OverrideStateIcon(0, 19, pot);
        }
        this.dt.btBF[0][0] = pot;
    }

    #endregion.

    #region.戦闘用デバッグ処理

    /// <summary>
    /// This frame counter throttles the debug display.
    /// </summary>
    private int ___debugCount = 0;
    /// <summary>
    /// Refreshes the debug text every 30 calls with each side's raw stats and calculated values.
    /// </summary>
    private void DebugStateView () {
        this.___debugCount++;
        if(this.___debugCount < 30) {
            return;
        }
        this.___debugCount = 0;
        ui.SetUIActive(eUIKind.Canvas_BattleDebug, true);
        string target, path;
        for (int i = 0; i < 2; ++i) {
            if (i == 0) {
                target = "【味方】\n";
                path = "Player/Text";
            } else {
                target = "【敵】\n";
                path = "Enemy/Text";
            }
            target += "HP：" + this.dt.btAB[i][0] + " / " + this.dt.btAB[i][1];
            target += "     AT：" + this.dt.btAB[i][2];
            target += "     DF：" + this.dt.btAB[i][3];
            target += "     ｸﾘ：" + this.dt.btAB[i][4];
            target += "     ｺﾝﾎﾞ：" + this.dt.btAB[i][5];
            target += "     回避：" + this.dt.btAB[i][6];
            target += "     成長：" + this.dt.btAB[i][8];
            target += "\n";
            target += "攻撃力計算値：" + this.dt.GetCalcAttack(2, i, 0, false, false);
            target += "     防御力計算値：" + this.dt.GetCalcDefense(i);
            target += "\n";
            target += "ｸﾘ計算値：" + this.dt.GetCalcCritical(i, 0);
            target += "     ｺﾝﾎﾞ計算値：" + this.dt.GetCalcCombo(i, 0);
            target += "     回避計算値：" + this.dt.GetCalcAvoid(i);
            ui.GetUIChild<Text>(eUIKind.Canvas_BattleDebug, path).text = target;
        }
    }

    #endregion.

    #region.会話画面のプロパティ

    /// <summary>
    /// Caches for the talk window parts, filled on first access by the properties below.
    /// </summary>
    private Text ___btTalkNameText;
    private Text ___btTalkText;
    private Image ___btTalkIconImage;
    private ShowScaleChangeUI ___btTalkWindow;
    private RectTransform ___btTalkRect;

    /// <summary>
    /// 会話文の名前のテキスト
    /// </summary>
    private Text BTTalkNameText {
        get {
            if (this.___btTalkNameText == null) {
                this.___btTalkNameText = ui.GetUIChild<Text>(UserUI.eUIKind.Canvas_Battle_Talk, "Window/Name");
            }
            return this.___btTalkNameText;
        }
    }
    /// <summary>
    /// 会話文のテキスト
    /// </summary>
    private Text BTTalkText {
        get {
            if (this.___btTalkText == null) {
                this.___btTalkText = ui.GetUIChild<Text>(UserUI.eUIKind.Canvas_Battle_Talk, "Window/Text");
            }
            return this.___btTalkText;
        }
    }
    /// <summary>
    /// 会話文のアイコン
    /// </summary>
    private Image BTTalkIconImage {
        get {
            if (this.___btTalkIconImage == null) {
                this.___btTalkIconImage = ui.GetUIChild<Image>(UserUI.eUIKind.Canvas_Battle_Talk, "Window/Icon");
            }
            return this.___btTalkIconImage;
        }
    }

    /// <summary>
    /// 会話ウィンドウ
    /// </summary>
    private ShowScaleChangeUI BTTalkWindow {
        // The same object as BTTalkRect, read through its ShowScaleChangeUI component.
        get {
            if (this.___btTalkWindow == null) {
                this.___btTalkWindow = ui.GetUIChild<ShowScaleChangeUI>(UserUI.eUIKind.Canvas_Battle_Talk, "Window/WindowMain");
            }
            return this.___btTalkWindow;
        }
    }
    /// <summary>
    /// 会話ウィンドウ
    /// </summary>
    private RectTransform BTTalkRect {
        get {
            if (this.___btTalkRect == null) {
                this.___btTalkRect = ui.GetUIChild<RectTransform>(UserUI.eUIKind.Canvas_Battle_Talk, "Window/WindowMain");
            }
            return this.___btTalkRect;
        }
    }
    #endregion.

    #region.戦闘中に表示するコメント

    /// <summary>
    /// Caches for the comment window, which shows the enemy comments and the status messages.
    /// </summary>
    private Text ___commentMessage;
    private ShowScaleChangeUI ___commentWindow;

    private Text CommentMessage {
        get {
            if (this.___commentMessage == null) {
                this.___commentMessage = ui.GetUIChild<Text>(UserUI.eUIKind.Canvas_Battle_Comment, "Window/Message");
            }
            return this.___commentMessage;
        }
    }
    private ShowScaleChangeUI CommentWindow {
        get {
            if (this.___commentWindow == null) {
                this.___commentWindow = ui.GetUIChild<ShowScaleChangeUI>(UserUI.eUIKind.Canvas_Battle_Comment, "Window");
            }
            return this.___commentWindow;
        }
    }

    #endregion.

    #region.ＨＰバーの数字の変更

    /// <summary>
    /// Number controllers for current and maximum HP on both panels, resolved lazily.
    /// </summary>
    private GaugeNumberCreator ___playerNowHpCtrl;
    private GaugeNumberCreator ___playerMaxHpCtrl;
    private GaugeNumberCreator ___enemyNowHpCtrl;
    private GaugeNumberCreator ___enemyMaxHpCtrl;

    private GaugeNumberCreator PlayerNowHpCtrl {
        get {
            if (this.___playerNowHpCtrl == null) {
                this.___playerNowHpCtrl = ui.GetUIChild<GaugeNumberCreator>(eUIKind.Canvas_Battle_PlayerState, HP_TEXT_NAME);
            }
            return this.___playerNowHpCtrl;
        }
    }
    private GaugeNumberCreator PlayerMaxHpCtrl {
        get {
            if (this.___playerMaxHpCtrl == null) {
                this.___playerMaxHpCtrl = ui.GetUIChild<GaugeNumberCreator>(eUIKind.Canvas_Battle_PlayerState, "Group1/HitPointNumberMax");
            }
            return this.___playerMaxHpCtrl;
        }
    }
    private GaugeNumberCreator EnemyNowHpCtrl {
        get {
            if (this.___enemyNowHpCtrl == null) {
                this.___enemyNowHpCtrl = ui.GetUIChild<GaugeNumberCreator>(eUIKind.Canvas_Battle_EnemyState, HP_TEXT_NAME);
            }
            return this.___enemyNowHpCtrl;
        }
    }
    private GaugeNumberCreator EnemyMaxHpCtrl {
        get {
            if (this.___enemyMaxHpCtrl == null) {
                this.___enemyMaxHpCtrl = ui.GetUIChild<GaugeNumberCreator>(eUIKind.Canvas_Battle_EnemyState, "Group1/HitPointNumberMax");
            }
            return this.___enemyMaxHpCtrl;
        }
    }

    /// <summary>
    /// ハードキー
    /// </summary>
    private HardKeyManager hardKey { get { if (this.___hardKey == null) { this.___hardKey = SingletonMonoBehaviour<HardKeyManager>.Instance; } return this.___hardKey; } }

    /// <summary>
    /// ハードキー
    /// </summary>
    private HardKeyManager ___hardKey;

    /// <summary>
    /// Sends a number to one of four controllers by side and by current or maximum; each controller
    /// is handed this scene.
    /// </summary>
    public void CreateHPNumber(int _type, bool _isMax, int _number) {
        if (_isMax) {
            if (_type == 0) {
                this.PlayerMaxHpCtrl.SetNumber(this, _number);
            } else {
                this.EnemyMaxHpCtrl.SetNumber(this, _number);
            }
        } else {
            if (_type == 0) {
                this.PlayerNowHpCtrl.SetNumber(this, _number);
            } else {
                this.EnemyNowHpCtrl.SetNumber(this, _number);
            }
        }
    }
    #endregion.
}

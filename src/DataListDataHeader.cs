namespace DataListDataHeader
{
    /// <summary>
    /// データリスト用のヘッダID
    /// </summary>
    public class DLDH
    {
        #region スキル 
        /// <summary>
        /// スキルID
        /// </summary>
        public const int SK_ID = 0;
        /// <summary>
        /// エフェクトID①
        /// </summary>
        public const int SK_EF_0 = 1;
        /// <summary>
        /// エフェクトID②
        /// </summary>
        public const int SK_EF_1 = 2;
        /// <summary>
        /// エフェクトID③
        /// </summary>
        public const int SK_EF_2 = 3;
        /// <summary>
        /// エフェクトID④
        /// </summary>
        public const int SK_EF_3 = 4;
        /// <summary>
        /// エフェクトID⑤
        /// </summary>
        public const int SK_EF_4 = 5;
        /// <summary>
        /// エフェクト番号
        /// </summary>
        public const int SK_EFF = 6;
        /// <summary>
        /// エフェクト対象
        /// </summary>
        public const int SK_EFF_TA = 7;
        /// <summary>
        /// スキルフラグ
        /// </summary>
        public const int SK_FLG = 8;
        /// <summary>
        /// 画像種別
        /// </summary>
        public const int SK_IMG_KIND = 9;
        /// <summary>
        /// 画像番号
        /// </summary>
        public const int SK_IMG_NUM = 10;
        /// <summary>
        /// ヘッダ用(数値型)
        /// </summary>
        public const int SK_MAX_LENGTH = 11;

        /// <summary>
        /// 名前
        /// </summary>
        public const int SK_STR_NAME = 0;
        /// <summary>
        /// 説明文
        /// </summary>
        public const int SK_STR_TEXT = 1;
        /// <summary>
        /// ログ用の文
        /// </summary>
        public const int SK_STR_LOG = 2;
        /// <summary>
        /// 会話
        /// </summary>
        public const int SK_STR_TALK = 3;
        /// <summary>
        /// ヘッダ用(文字列型)
        /// </summary>
        public const int SK_STR_MAX_LENGTH = 4;

        /// <summary>
        /// AV対象
        /// </summary>
        public const int SK_IS_AV = 0;
        /// <summary>
        /// 攻撃対象時バトル会話
        /// </summary>
        public const int SK_IS_AT_TALK = 1;
        /// <summary>
        /// 防御対象時バトル会話
        /// </summary>
        public const int SK_IS_DF_TALK = 2;
        /// <summary>
        /// ヘッダ用(特殊)
        /// </summary>
        public const int SK_IS_MAX_LENGTH = 3;

        /// <summary>
        /// エフェクト最大数
        /// </summary>
        public const int SK_EF_COUNT = 5;

        /// <summary>
        /// エフェクトID
        /// </summary>
        public const int SK_EF_ID = 0;
        /// <summary>
        /// エフェクト対象
        /// </summary>
        public const int SK_EF_TA = 1;
        /// <summary>
        /// カウント(攻撃時)
        /// </summary>
        public const int SK_EF_CA = 2;
        /// <summary>
        /// カウント(攻撃時)(初回行動時)
        /// </summary>
        public const int SK_EF_CA_ST = 3;
        /// <summary>
        /// ダメージ
        /// </summary>
        public const int SK_EF_DA = 4;
        /// <summary>
        /// 属性効果
        /// </summary>
        public const int SK_EF_EL = 5;
        /// <summary>
        /// 属性効果ダメージ
        /// </summary>
        public const int SK_EF_EL_DA = 6;
        /// <summary>
        /// クリティカル
        /// </summary>
        public const int SK_EF_CR = 7;
        /// <summary>
        /// ステータス変化
        /// </summary>
        public const int SK_EF_ST = 8;
        /// <summary>
        /// ステータス変化(割合)
        /// </summary>
        public const int SK_EF_ST_RA = 9;
        /// <summary>
        /// ステータス変化(特殊条件)
        /// </summary>
        public const int SK_EF_RS = 10;

        /// <summary>
        /// ステータス変化(特殊条件)(変数)
        /// </summary>
        public const int SK_EF_RS_VA = 11;
        /// <summary>
        /// ブレイク
        /// </summary>
        public const int SK_EF_BF = 12;
        /// <summary>
        /// 特殊状態解除
        /// </summary>
        public const int SK_EF_RE = 13;
        /// <summary>
        /// SP増減
        /// </summary>
        public const int SK_EF_SP = 14;
        /// <summary>
        /// 特殊ダメージ
        /// </summary>
        public const int SK_EF_SE_DA = 15;
        /// <summary>
        /// ヘッダ用
        /// </summary>
        public const int SK_EF_MAX_LENGTH = 16;

        /// <summary>
        /// スキルID
        /// </summary>
        public const int SK_FLG_ID = 0;
        /// <summary>
        /// 攻撃対象
        /// </summary>
        public const int SK_FLG_A_TA = 1;
        /// <summary>
        /// 条件Aのタイプ
        /// </summary>
        public const int SK_FLG_A_TYPE = 2;
        /// <summary>
        /// 条件A用の数値
        /// </summary>
        public const int SK_FLG_A_NUM = 3;
        /// <summary>
        /// 条件Bのタイプ
        /// </summary>
        public const int SK_FLG_B_TYPE = 4;
        /// <summary>
        /// 条件B用の数値
        /// </summary>
        public const int SK_FLG_B_VA = 5;
        /// <summary>
        /// 実行確率
        /// </summary>
        public const int SK_FLG_C_TYPE = 6;
        /// <summary>
        /// 使用回数
        /// </summary>
        public const int SK_FLG_LIMIT = 7;
        /// <summary>
        /// 使用回数(回数指定)
        /// </summary>
        public const int SK_FLG_LIMIT_VA = 8;
        /// <summary>
        /// ヘッダ用
        /// </summary>
        public const int SK_FLG_MAX_LENGTH = 9;

        /// <summary>
        /// 条件
        /// </summary>
        public const int SK_FLG_STR_TEXT = 0;
        /// <summary>
        /// ヘッダ用(文字列型)
        /// </summary>
        public const int SK_FLG_STR_MAX_LENGTH = 1;
        #endregion


        #region アイテム 
        /// <summary>
        /// アイテムID
        /// </summary>
        public const int IT_ID = 0;
        /// <summary>
        /// アイテム種別
        /// </summary>
        public const int IT_KIND = 1;
        /// <summary>
        /// ソートID
        /// </summary>
        public const int IT_SORT_ID = 2;
        /// <summary>
        /// 購入種別
        /// </summary>
        public const int IT_BUY_KIND = 3;
        /// <summary>
        /// 購入価格
        /// </summary>
        public const int IT_BUY_PRICE = 4;
        /// <summary>
        /// 売却価格
        /// </summary>
        public const int IT_SELL_PRICE = 5;
        /// <summary>
        /// 使用回数
        /// </summary>
        public const int IT_USE_LEN = 6;
        /// <summary>
        /// スキルID
        /// </summary>
        public const int IT_SK = 7;
        /// <summary>
        /// 装備ID
        /// </summary>
        public const int IT_WE = 8;
        /// <summary>
        /// 画像種別
        /// </summary>
        public const int IT_IMG_KIND = 9;
        /// <summary>
        /// 画像番号
        /// </summary>
        public const int IT_IMG_NUM = 10;
        /// <summary>
        /// ヘッダ用(数値型)
        /// </summary>
        public const int IT_MAX_LENGTH = 11;

        /// <summary>
        /// 名前
        /// </summary>
        public const int IT_STR_NAME = 0;
        /// <summary>
        /// 説明文
        /// </summary>
        public const int IT_STR_TEXT = 1;
        /// <summary>
        /// イベント
        /// </summary>
        public const int IT_STR_EVENT = 2;
        /// <summary>
        /// 会話
        /// </summary>
        public const int IT_STR_TALK = 3;
        /// <summary>
        /// ヘッダ用(文字列型)
        /// </summary>
        public const int IT_STR_MAX_LENGTH = 4;

        /// <summary>
        /// 売却可能か
        /// </summary>
        public const int IT_IS_SELL = 0;
        /// <summary>
        /// フィールド使用可能(INF)
        /// </summary>
        public const int IT_IS_USE_INF = 1;
        /// <summary>
        /// バトル使用可能(BT)
        /// </summary>
        public const int IT_IS_USE_BT = 2;
        /// <summary>
        /// 戦闘終了時使用可能
        /// </summary>
        public const int IT_IS_USE_FI = 3;
        /// <summary>
        /// ヘッダ用(特殊)
        /// </summary>
        public const int IT_IS_MAX_LENGTH = 4;
        #endregion


        #region 装備 
        /// <summary>
        /// 装備ID
        /// </summary>
        public const int WE_ID = 0;
        /// <summary>
        /// 使用ステータス①
        /// </summary>
        public const int WE_ST_0 = 1;
        /// <summary>
        /// 使用ステータス①の増減値
        /// </summary>
        public const int WE_ST_VA_0 = 2;
        /// <summary>
        /// 使用ステータス②
        /// </summary>
        public const int WE_ST_1 = 3;
        /// <summary>
        /// 使用ステータス②の増減値
        /// </summary>
        public const int WE_ST_VA_1 = 4;
        /// <summary>
        /// 使用時のエフェクト
        /// </summary>
        public const int WE_AT_EFF = 5;
        /// <summary>
        /// 使用時のエフェクトの対象者
        /// </summary>
        public const int WE_AT_EFF_TA = 6;
        /// <summary>
        /// 装備可能フラグ
        /// </summary>
        public const int WE_EQ_FLG = 7;
        /// <summary>
        /// ヘッダ用
        /// </summary>
        public const int WE_MAX_LENGTH = 8;
        #endregion


        #region キャラクター 
        /// <summary>
        /// キャラクターID
        /// </summary>
        public const int CH_ID = 0;
        /// <summary>
        /// 初期属性値
        /// </summary>
        public const int CH_EL = 1;
        /// <summary>
        /// 設定ID
        /// </summary>
        public const int CH_ST = 2;
        /// <summary>
        /// アニメーションID
        /// </summary>
        public const int CH_ANIM_ID = 3;
        /// <summary>
        /// 初期レベル
        /// </summary>
        public const int CH_INIT_LV = 4;
        /// <summary>
        /// 初期ATbonus
        /// </summary>
        public const int CH_INIT_AT = 5;
        /// <summary>
        /// 初期DFbonus
        /// </summary>
        public const int CH_INIT_DF = 6;
        /// <summary>
        /// ヘッダ用
        /// </summary>
        public const int CH_MAX_LENGTH = 7;

        /// <summary>
        /// スキルID
        /// </summary>
        public const int CH_SK_ID = 0;
        /// <summary>
        /// レベル
        /// </summary>
        public const int CH_SK_LV = 1;
        /// <summary>
        /// ヘッダ用
        /// </summary>
        public const int CH_SK_MAX_LENGTH = 2;
        /// <summary>
        /// 保持スキル数
        /// </summary>
        public const int CH_SK_COUNT = 10;

        /// <summary>
        /// 名前
        /// </summary>
        public const int CH_STR_NAME = 0;
        /// <summary>
        /// イベント名前
        /// </summary>
        public const int CH_STR_EV = 1;
        /// <summary>
        /// アニメーション名前
        /// </summary>
        public const int CH_STR_ANIM = 2;
        /// <summary>
        /// ヘッダ用(文字列型)
        /// </summary>
        public const int CH_STR_MAX_LENGTH = 3;
        #endregion


        #region エフェクト 
        /// <summary>
        /// エフェクトID
        /// </summary>
        public const int EFF_ID = 0;
        /// <summary>
        /// アクションID
        /// </summary>
        public const int EFF_AC_ID = 1;
        /// <summary>
        /// スピード
        /// </summary>
        public const int EFF_SPPED = 2;
        /// <summary>
        /// スケール
        /// </summary>
        public const int EFF_SCALE = 3;
        /// <summary>
        /// スケールマップ
        /// </summary>
        public const int EFF_SCALE_MAP = 4;
        /// <summary>
        /// 表示レイヤー
        /// </summary>
        public const int EFF_VIEW_LAYER = 5;
        /// <summary>
        /// 表示レベル
        /// </summary>
        public const int EFF_VIEW_LEVEL = 6;
        /// <summary>
        /// ヘッダ用
        /// </summary>
        public const int EFF_MAX_LENGTH = 7;

        /// <summary>
        /// プレハブ名
        /// </summary>
        public const int EFF_STR_PREFAB = 0;
        /// <summary>
        /// ヘッダ用(文字列型)
        /// </summary>
        public const int EFF_STR_MAX_LENGTH = 1;
        #endregion


        #region 敵 
        /// <summary>
        /// 敵ID
        /// </summary>
        public const int EN_ID = 0;
        /// <summary>
        /// HP
        /// </summary>
        public const int EN_HP = 1;
        /// <summary>
        /// 攻撃力
        /// </summary>
        public const int EN_AT = 2;
        /// <summary>
        /// 防御力
        /// </summary>
        public const int EN_DF = 3;
        /// <summary>
        /// クリティカル率
        /// </summary>
        public const int EN_CR = 4;
        /// <summary>
        /// 回避率
        /// </summary>
        public const int EN_CO = 5;
        /// <summary>
        /// AV率
        /// </summary>
        public const int EN_AV = 6;
        /// <summary>
        /// グループID
        /// </summary>
        public const int EN_GR = 7;
        /// <summary>
        /// 耐性(打撃)
        /// </summary>
        public const int EN_RS_PO = 8;
        /// <summary>
        /// 耐性(斬撃)
        /// </summary>
        public const int EN_RS_BU = 9;
        /// <summary>
        /// 耐性(突き)
        /// </summary>
        public const int EN_RS_VE = 10;
        /// <summary>
        /// 耐性(鎌撃)
        /// </summary>
        public const int EN_RS_SLI = 11;
        /// <summary>
        /// 耐性(炎)
        /// </summary>
        public const int EN_RS_PA = 12;
        /// <summary>
        /// 耐性(氷)
        /// </summary>
        public const int EN_RS_SLE = 13;
        /// <summary>
        /// 耐性(電)
        /// </summary>
        public const int EN_RS_FR = 14;
        /// <summary>
        /// 耐性(風)
        /// </summary>
        public const int EN_RS_SI = 15;
        /// <summary>
        /// 耐性(光)
        /// </summary>
        public const int EN_RS_WE = 16;
        /// <summary>
        /// 耐性(闇)
        /// </summary>
        public const int EN_RS_CU = 17;
        /// <summary>
        /// ゴールド
        /// </summary>
        public const int EN_GOLD = 18;
        /// <summary>
        /// 経験値
        /// </summary>
        public const int EN_EXP = 19;
        /// <summary>
        /// ドロップID
        /// </summary>
        public const int EN_DROP_ID = 20;
        /// <summary>
        /// ドロップ数
        /// </summary>
        public const int EN_DROP_NUM = 21;
        /// <summary>
        /// ドロップ率
        /// </summary>
        public const int EN_DROP_RATE = 22;
        /// <summary>
        /// スキル①
        /// </summary>
        public const int EN_SK_0 = 23;
        /// <summary>
        /// スキル②
        /// </summary>
        public const int EN_SK_1 = 24;
        /// <summary>
        /// スキル③
        /// </summary>
        public const int EN_SK_2 = 25;
        /// <summary>
        /// スキル④
        /// </summary>
        public const int EN_SK_3 = 26;
        /// <summary>
        /// スキル⑤
        /// </summary>
        public const int EN_SK_4 = 27;
        /// <summary>
        /// 移動範囲
        /// </summary>
        public const int EN_MOVE = 28;
        /// <summary>
        /// 画像番号
        /// </summary>
        public const int EN_IMG = 29;
        /// <summary>
        /// 影のYポジションBonus
        /// </summary>
        public const int EN_SH_Y_POS = 30;
        /// <summary>
        /// 影のYスケールBonus
        /// </summary>
        public const int EN_SH_Y_SCA = 31;
        /// <summary>
        /// 攻撃エフェクトID
        /// </summary>
        public const int EN_AT_EFF = 32;
        /// <summary>
        /// ヘッダ用
        /// </summary>
        public const int EN_MAX_COUNT = 33;

        /// <summary>
        /// 名前
        /// </summary>
        public const int EN_STR_NAME = 0;
        /// <summary>
        /// 会話
        /// </summary>
        public const int EN_STR_TALK = 1;
        /// <summary>
        /// ヘッダ用
        /// </summary>
        public const int EN_STR_MAX_COUNT = 2;
        #endregion


        #region マップ 
        /// <summary>
        /// マップID
        /// </summary>
        public const int MAP_ID = 0;
        /// <summary>
        /// プレイヤーのXポジション
        /// </summary>
        public const int MAP_PLAYER_X = 1;
        /// <summary>
        /// プレイヤーのYポジション
        /// </summary>
        public const int MAP_PLAYER_Y = 2;
        /// <summary>
        /// プレイヤーの向き
        /// </summary>
        public const int MAP_PLAYER_DIR = 3;
        /// <summary>
        /// ヘッダ用
        /// </summary>
        public const int MAP_MAX_LENGTH = 4;

        /// <summary>
        /// マップデータの名前
        /// </summary>
        public const int MAP_STR_DATA = 0;
        /// <summary>
        /// キャラクターの名前
        /// </summary>
        public const int MAP_STR_CHAR = 1;
        /// <summary>
        /// イベントファイルの名前
        /// </summary>
        public const int MAP_STR_EVENT = 2;
        /// <summary>
        /// スタートイベントファイルの名前
        /// </summary>
        public const int MAP_STR_START_EVENT = 3;
        /// <summary>
        /// ヘッダ用(文字列型)
        /// </summary>
        public const int MAP_STR_MAX_LENGTH = 4;
        #endregion


        #region マップアイコン 
        /// <summary>
        /// マップアイコンID
        /// </summary>
        public const int MAP_ICON_ID = 0;
        /// <summary>
        /// マップアイコンの配置フラグ
        /// </summary>
        public const int MAP_ICON_FLG = 1;
        /// <summary>
        /// マップアイコンのXポジション
        /// </summary>
        public const int MAP_ICON_X = 2;
        /// <summary>
        /// マップアイコンのYポジション
        /// </summary>
        public const int MAP_ICON_Y = 3;
        /// <summary>
        /// ヘッダ用(数値型)
        /// </summary>
        public const int MAP_ICON_MAX_LENGTH = 4;
        #endregion


        #region キャラクター会話 
        /// <summary>
        /// バトル会話ID
        /// </summary>
        public const int CH_B_ID = 0;
        /// <summary>
        /// 比較フラグ
        /// </summary>
        public const int CH_B_CMP_FLG = 1;
        /// <summary>
        /// ヘッダ用
        /// </summary>
        public const int CH_B_MAX_LENGTH = 2;

        /// <summary>
        /// テキスト
        /// </summary>
        public const int CH_B_STR_TEXT = 0;
        /// <summary>
        /// ヘッダ用(文字列型)
        /// </summary>
        public const int CH_B_STR_MAX_LENGTH = 1;


        /// <summary>
        /// フィールド会話ID
        /// </summary>
        public const int CH_S_ID = 0;
        /// <summary>
        /// バトル会話ID
        /// </summary>
        public const int CH_S_B_ID = 1;
        /// <summary>
        /// 繰り返しフラグ
        /// </summary>
        public const int CH_S_RE_FLG = 2;
        /// <summary>
        /// 比較フラグ
        /// </summary>
        public const int CH_S_CMP_FLG = 3;
        /// <summary>
        /// マップID
        /// </summary>
        public const int CH_S_MAP_ID = 4;
        /// <summary>
        /// Xポジション
        /// </summary>
        public const int CH_S_X = 5;
        /// <summary>
        /// Yポジション
        /// </summary>
        public const int CH_S_Y = 6;
        /// <summary>
        /// ヘッダ用
        /// </summary>
        public const int CH_S_MAX_LENGTH = 7;

        /// <summary>
        /// テキスト
        /// </summary>
        public const int CH_S_STR_TEXT = 0;
        /// <summary>
        /// ヘッダ用(文字列型)
        /// </summary>
        public const int CH_S_STR_MAX_LENGTH = 1;
        #endregion


        #region EN_GR(グループ) 
        /// <summary>
        /// Gr_ID
        /// </summary>
        public const int GR_ID = 0;
        /// <summary>
        /// HP (bonus_percent)
        /// </summary>
        public const int GR_HP_A = 1;
        /// <summary>
        /// HP (bonus_valn)
        /// </summary>
        public const int GR_HP_B = 2;
        /// <summary>
        /// 攻撃力 (bonus_percent)
        /// </summary>
        public const int GR_AT_A = 3;
        /// <summary>
        /// 攻撃力 (bonus_valn)
        /// </summary>
        public const int GR_AT_B = 4;
        /// <summary>
        /// 防御力 (bonus_percent)
        /// </summary>
        public const int GR_DF_A = 5;
        /// <summary>
        /// 防御力 (bonus_valn)
        /// </summary>
        public const int GR_DF_B = 6;
        /// <summary>
        /// ヘッダ用
        /// </summary>
        public const int GR_MAX_LENGTH = 7;
        #endregion
    }
}

//--------------------------------------------------
/// @brief テーブル設定共通ヘッダ
///  SaveDataManager.cs
//--------------------------------------------------

namespace SaveDataHeader
{
	public class SDH
	{
		//========================================
		/// データ保存用定義
		//========================================

		//----------------------------------------
		/// ファイル定義
		//----------------------------------------
		public const int FILE_KIND_COMMON = 0;
		public const int FILE_KIND_ORIGINAL = 1;
		public const string FILE_NAME_COMMON = "SD_COMMON_";
		public const string FILE_NAME_ORIGINAL = "SD_ORIGINAL_";

		//----------------------------------------
		/// サイズ定義
		//----------------------------------------
		//  bin用
		public const int SIZE_INT = 4;
		public const int SIZE_SHORT = 2;
		public const int SIZE_BYTE = 1;

		//----------------------------------------
		/// 保存情報定義
		//----------------------------------------
		//  共通
		public const int SD_KIND_SYS = 0;		//	システム管理情報
		public const int SD_KIND_LOCALE = 1;	//	言語設定情報
		public const int SD_KIND_COMMON_ALL = 2;

		//	共通 - システム管理情報
		public const int SD_SYS_INIT_PLAY = 0;	//	初回起動(一回でも起動したら、フラグ切替 0 → 1)

		public const int SD_SYS_BGM_VOL = 1;	//	BGM の音量
		public const int SD_SYS_BGM_MUTE = 2;	//	BGM の再生
		public const int SD_SYS_SE_VOL = 3;		//	SE の音量
		public const int SD_SYS_SE_MUTE = 4;	//	SE の再生

		public const int SD_SYS_PAD_FIXED = 5;	//	バーチャルパッド固定表示 or タッチ領域内表示
		public const int SD_SYS_PAD_ALPHA = 6;	//	バーチャルパッドの透明度
		public const int SD_SYS_MAP_ALPHA = 7;	//	マップ・オブジェクトの透明度
		public const int SD_SYS_PAD_SIZE  = 8;	//	バーチャルパッドの大きさ

		public const int SD_SYS_FPS_LOW = 9;	//	FPSを30に抑えるかどうか
		public const int SD_SYS_DIR_TIME = 10;	//	会話時連続会話の待機時間

		public const int SD_SYS_TALK_TIME = 11;	//	文字送り速度

		public const int SD_SYS_FCM = 12;

		public const int SD_SYS_ADS_DEL = 13;

		public const int SD_SYS_GAME_CLEAR = 14;

		public const int SD_SYS_DATA_SIZE = 15;

		//	共通 - 言語設定情報
		public const int SD_LOCALE = 0;			//	言語設定
		public const int SD_LOCALE_DATA_SIZE = 1;

		//	オリジナル
		public const int ORIGINAL_DATA_COUNT = 1;	//	オリジナルデータの個数
		public const int SD_KIND_USER = 0;			//	ユーザ情報
		public const int SD_KIND_FLAG = 1;			//	フラグ情報
		public const int SD_KIND_PARTY = 2;			//	パーティ情報
		public const int SD_KIND_CHAR = 3;			//	char情報
		public const int SD_KIND_ITEM = 4;			//	アイテム情報
		public const int SD_KIND_NAME = 5;			//	キャラ名情報
		public const int SD_KIND_TREASURE = 6;		//	宝箱情報
		public const int SD_KIND_FIELD_ITEM = 7;	//	フィールドアイテム情報
		public const int SD_KIND_GATE = 8;			//	ツボ情報
		public const int SD_KIND_HRP = 9;			//	HRP情報
		public const int SD_KIND_GAME_CLEAR = 10;	//	ゲームクリア
		public const int SD_KIND_ORIGINAL_ALL = 11;	//	オリジナルの数

		//	オリジナル - ユーザ情報
		public const int SD_USER_INIT_PLAY = 0;		//	初回プレイ
		public const int SD_USER_PLAY_TIME = 1;		//	プレイ時間(秒)
		public const int SD_USER_GOLD	 = 2;		//	プレイヤー現在所持金
		public const int SD_USER_HP	     = 3;		//	HP回復時の現在HPの保持用
		public const int SD_USER_SELECT_ITEM = 4;	//	アイテム使用時に選択中のアイテムのIDを保持
		public const int SD_USER_MAP_ID  = 5;		//	マップ読み込み用のID保持
		public const int SD_USER_MAP_X   = 6;		//	ワールド座標X座標
		public const int SD_USER_MAP_Y   = 7;		//	ワールド座標Y座標
		public const int SD_USER_WEATHER = 8;		//	マップの天気フラグ
		public const int SD_USER_CHAPTER   = 9;		//	現在のチャプター位置
		public const int SD_USER_CHAPTER_S = 10;	//	現在のチャプターの進行度

		public const int SD_USER_DATA_SIZE = 11;	//	ユーザ情報のサイズ

		//	オリジナルー フラグ情報
		public const int SD_FLAG_DATA_SIZE = 20;

		//	オリジナル - パーティ情報
		public const int SD_PARTY_MAIN_PLAYER = 0;
		public const int SD_PARTY_DATA_SIZE = 4;

		//	オリジナル - char情報
		public const int SD_CHAR_ARRAY_LENGTH = 10;
		public const int SD_CHAR_LEVEL = 0;		//	プレイヤーのレベル
		public const int SD_CHAR_EXP = 1;		// 次のレベルまで_数値
		public const int SD_CHAR_EQUIP_AT = 2;	//	装備攻撃力
		public const int SD_CHAR_EQUIP_DF = 3;	//	装備防御力
		public const int SD_CHAR_EQUIP_INIT_AT = 4;
		public const int SD_CHAR_EQUIP_INIT_DF = 5;
		public const int SD_CHAR_DATA_SIZE = 6;

		public const int SD_CHAR_LEVEL_MAX = 99;	//	レベルMAX

		//	オリジナル - アイテム情報
		public const int SD_ITEM_DATA_SIZE = 255;	//	きっちりアイテムの数を数えていないので、アイテム追加したいなら数を変更する

		//  オリジナル - キャラ名情報
		public const int SD_NAME_DATA_SIZE = 1;

		//	オリジナル - 宝箱情報
		public const int SD_TREASURE_DATA_SIZE = 20;

		//	オリジナル - フィールドアイテム情報
		public const int SD_FIELD_ITEM_DATA_SIZE = 20;

		//	オリジナル - ツボ情報
		public const int SD_GATE_DATA_SIZE = 20;

		//	オリジナル - HRP
		public const int SD_HRP = 0;
		public const int SD_HRP_DATA_SIZE = 1;

		//	オリジナル - ゲームクリア
		public const int SD_GAME_CLEAR = 0;
		public const int SD_GAME_CLEAR_DATA_SIZE = 1;
	}
}

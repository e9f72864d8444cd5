//--------------------------------------------------
/// @brief テーブル設定共通ヘッダ
///  OriginalTexture.cs
//--------------------------------------------------

namespace OriginalTextureHedaer
{
	/// <summary>
	/// Kind ids 0..6 select the switch cases in OriginalTexture. The counts size its arrays and
	/// bound its loops, the file names come back from GetBinDataName, and the sizes give the slice
	/// width and height.
	/// </summary>
	public class OTH
	{
		//========================================
		/// 画像登録用定義
		//========================================
		//--------------------------------------------------
		/// 画像種別
		//--------------------------------------------------
		public const int IMG_KIND_ITEM = 0;
		/// <summary>
		/// Kind ids must stay distinct, since they are case labels in switches; a repeated value
		/// would not compile.
		/// </summary>
		public const int IMG_KIND_ENEMY = 1;
		public const int IMG_KIND_BT_BG = 2;

		public const int IMG_KIND_ST_ICON = 3;
		public const int IMG_KIND_SK_ICON = 4;
		public const int IMG_KIND_EMO_ICON = 5;

		public const int IMG_KIND_MAP_ICON = 6;

		//--------------------------------------------------
		/// 使用画像数
		//--------------------------------------------------
		public const int IMG_COUNT_ITEM = 1;
		/// <summary>
		/// IMG_COUNT_ITEM is the number of item rows and IMG_COUNT_ITEM_0 the slot count of row 0;
		/// the SK_ICON pair works the same way.
		/// </summary>
		public const int IMG_COUNT_ITEM_0 = 26;

		/// <summary>
		/// Each flat count is both the array length and the loop bound, so changing it here resizes
		/// both together.
		/// </summary>
		public const int IMG_COUNT_ENEMY = 292;

		public const int IMG_COUNT_BT_BG = 11;
		public const int IMG_COUNT_ST_ICON = 27;

		public const int IMG_COUNT_SK_ICON = 1;
		public const int IMG_COUNT_SK_ICON_0 = 13;

		public const int IMG_COUNT_EMO_ICON = 3;
		public const int IMG_COUNT_MAP_ICON = 6;

		//--------------------------------------------------
		/// 使用画像名称
		//--------------------------------------------------
		public const string IMG_FILE_NAME_ITEM 		= "img_item";
		/// <summary>
		/// Returned as-is by GetBinDataName for the matching kind.
		/// </summary>
		public const string IMG_FILE_NAME_ENEMY 	= "img_enemy";
		public const string IMG_FILE_NAME_BT_BG 	= "img_battle_bg";
		public const string IMG_FILE_NAME_ST_ICON 	= "img_state_icon";
		public const string IMG_FILE_NAME_SK_ICON 	= "img_skill_icon";
		public const string IMG_FILE_NAME_EMO_ICON 	= "img_emo_icon";
		public const string IMG_FILE_NAME_MAP_ICON 	= "img_map_icon";

		//--------------------------------------------------
		/// 使用画像サイズ
		//--------------------------------------------------
		public const int IMG_SIZE_W_ITEM 	= 64;
		/// <summary>
		/// Width and height go to the slicing calls; the per-index kinds have no size entry.
		/// </summary>
		public const int IMG_SIZE_H_ITEM 	= 64;

		public const int IMG_SIZE_W_ST_ICON = 48;
		public const int IMG_SIZE_H_ST_ICON = 48;

		public const int IMG_SIZE_W_SK_ICON = 64;
		public const int IMG_SIZE_H_SK_ICON = 64;

		//--------------------------------------------------
		/// テクスチャ表示用定義
		//--------------------------------------------------
		public const int ST_ICON_BUF_START	= 17;

		/// <summary>
		/// Both start values lie inside the 27 state-icon slots.
		/// </summary>
		public const int ST_ICON_DBUF_START	= 22;

		public const int MAP_ICON_GUIDE		= 0;
		public const int MAP_ICON_OTHER		= 1;

		/// <summary>
		/// These three back OriginalTexture.ICON. Every map-icon index must stay below
		/// IMG_COUNT_MAP_ICON (6).
		/// </summary>
		public const int MAP_ICON_GATE		= 3;

		public const int MAP_ICON_TREASURE		= 4;
		public const int MAP_ICON_TREASURE_H	= 5;
	}
}

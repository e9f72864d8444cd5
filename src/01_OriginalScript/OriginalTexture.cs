/*
 * Builds and releases sprite arrays, one array per image kind given by the OTH constants 0..6. For
 * a kind, CreateTextureArray first allocates an empty array sized from OTH. CreateTexture then
 * fills it through the HpLib_GSystem singleton, either one sprite per index or by slicing a sheet
 * into fixed-size pieces, and the list overload fills only chosen enemy or battle-background
 * slots. GetBinDataName gives the file name for a kind, and DeleteTexture drops the array. Every
 * method switches on the same kind id, so a new kind needs a case in each of them.
 */
using System.Collections.Generic;
using UserLibrary;
using OriginalTextureHedaer;

public class OriginalTexture : TextureManager<OriginalTexture>
{
	public const string OBJECT_NAME = "TextureManager";
	// MapIconSprite の添字
	public enum ICON
	{
		/// <summary>
		/// Values are the OTH map-icon indices 3, 4 and 5, so each one is a valid slot in the
		/// six-entry MapIconSprite array; index 2 has no member here.
		/// </summary>
		Gate_Close = OTH.MAP_ICON_GATE,
		Treasure_Close = OTH.MAP_ICON_TREASURE,
		Treasure_Fire = OTH.MAP_ICON_TREASURE_H
	}

	[System.NonSerialized]
	public UnityEngine.Sprite[] PartySprite = new UnityEngine.Sprite[ 4 ];

	/// <summary>
	/// Jagged array: the outer index is a sheet row and the inner index is a 64x64 slice. Only row
	/// 0 exists (IMG_COUNT_ITEM is 1), with 26 slots. NonSerialized, like the other arrays here, so
	/// Unity keeps none of them with the scene.
	/// </summary>
	[System.NonSerialized]
	public UnityEngine.Sprite[][] ItemSprite;

	[System.NonSerialized]
	public UnityEngine.Sprite[] EnemySprite;

	[System.NonSerialized]
	public UnityEngine.Sprite[] BattleBgSprite;

	/// <summary>
	/// Flat array of 27 slots, filled by slicing at 48x48 rather than one sprite per index.
	/// </summary>
	[System.NonSerialized]
	public UnityEngine.Sprite[] StIconSprite;

	/// <summary>
	/// Same layout as ItemSprite: one row holding 13 slices of 64x64.
	/// </summary>
	[System.NonSerialized]
	public UnityEngine.Sprite[][] SkIconSprite;

	[System.NonSerialized]
	public UnityEngine.Sprite[] EmoIconSprite;

	/// <summary>
	/// Six slots, indexed by ICON or the OTH.MAP_ICON_* values.
	/// </summary>
	[System.NonSerialized]
	public UnityEngine.Sprite[] MapIconSprite;


	///----------------------------------------------
	///	@brief	画像配列生成
	///----------------------------------------------
	protected override void CreateTextureArray( int _imgKind )
	{
		// Replaces the array for the given kind with a new empty one, so any sprites loaded
		// earlier for that kind are no longer reachable through this field. Kinds outside 0..6
		// change nothing.
		switch( _imgKind )
		{
		case OTH.IMG_KIND_ITEM:
			ItemSprite = null;
			ItemSprite = new UnityEngine.Sprite[ OTH.IMG_COUNT_ITEM ][];
			// Only row 0 gets storage, and with a row count of 1 that is every row CreateTexture
			// reads.
			ItemSprite[ 0 ] = new UnityEngine.Sprite[ OTH.IMG_COUNT_ITEM_0 ];
			break;

		case OTH.IMG_KIND_ENEMY:
			EnemySprite = null;
			EnemySprite = new UnityEngine.Sprite[ OTH.IMG_COUNT_ENEMY ];
			break;

		case OTH.IMG_KIND_BT_BG:
			BattleBgSprite = null;
			BattleBgSprite = new UnityEngine.Sprite[ OTH.IMG_COUNT_BT_BG ];
			break;

		case OTH.IMG_KIND_ST_ICON:
			StIconSprite = null;
			StIconSprite = new UnityEngine.Sprite[ OTH.IMG_COUNT_ST_ICON ];
			break;

		case OTH.IMG_KIND_SK_ICON:
			SkIconSprite = null;
			SkIconSprite = new UnityEngine.Sprite[ OTH.IMG_COUNT_SK_ICON ][];
			SkIconSprite[ 0 ] = new UnityEngine.Sprite[ OTH.IMG_COUNT_SK_ICON_0 ];
			break;

		case OTH.IMG_KIND_EMO_ICON:
			EmoIconSprite = null;
			EmoIconSprite = new UnityEngine.Sprite[ OTH.IMG_COUNT_EMO_ICON ];
			break;

		case OTH.IMG_KIND_MAP_ICON:
			MapIconSprite = null;
			MapIconSprite = new UnityEngine.Sprite[ OTH.IMG_COUNT_MAP_ICON ];
			break;

		}//switch( _imgKind )
	}


	///----------------------------------------------
	///	@brief	画像バイナリデータ名取得
	///----------------------------------------------
	protected override string GetBinDataName( int _imgKind )
	{
		// Maps a kind to its OTH file name; for example IMG_KIND_ENEMY (1) gives img_enemy. A kind
		// outside 0..6 falls through to string.Empty.
		switch( _imgKind )
		{
		case OTH.IMG_KIND_ITEM: 		return OTH.IMG_FILE_NAME_ITEM;
		case OTH.IMG_KIND_ENEMY: 		return OTH.IMG_FILE_NAME_ENEMY;
		case OTH.IMG_KIND_BT_BG: 		return OTH.IMG_FILE_NAME_BT_BG;
		case OTH.IMG_KIND_ST_ICON: 		return OTH.IMG_FILE_NAME_ST_ICON;
		case OTH.IMG_KIND_SK_ICON: 		return OTH.IMG_FILE_NAME_SK_ICON;
		case OTH.IMG_KIND_EMO_ICON: 	return OTH.IMG_FILE_NAME_EMO_ICON;
		case OTH.IMG_KIND_MAP_ICON: 	return OTH.IMG_FILE_NAME_MAP_ICON;
		}

		return string.Empty;
	}


	///----------------------------------------------
	///	@brief	画像テクスチャ生成
	///----------------------------------------------
	protected override void CreateTexture( int _imgKind )
	{
		// Writes into the array that CreateTextureArray made for the same kind. If that step was
		// skipped, the array is null and the first store throws NullReferenceException.
		HpLib_GSystem m_hpLibGameSys = SingletonMonoBehaviour<HpLib_GSystem>.Instance;

		switch( _imgKind )
		{
		case OTH.IMG_KIND_ITEM:
			for( int i = 0; i < OTH.IMG_COUNT_ITEM; ++i )
			{
				// Item and skill icons are sliced from a sheet at 64x64 into row i; with one row,
				// the loop runs once.
				m_hpLibGameSys.CreateResSpriteSlice( 0, 0, ItemSprite[ i ], 0, OTH.IMG_SIZE_W_ITEM, OTH.IMG_SIZE_H_ITEM );
			}
			break;

		case OTH.IMG_KIND_ENEMY:
			for( int i = 0; i < OTH.IMG_COUNT_ENEMY; ++i )
			{
				// Enemy, battle-background, emotion and map kinds take one CreateResSprite result
				// per index; for enemies that is 292 calls.
				EnemySprite[ i ] = m_hpLibGameSys.CreateResSprite( 0, i );
			}
			break;

		case OTH.IMG_KIND_BT_BG:
			for( int i = 0; i < OTH.IMG_COUNT_BT_BG; ++i )
			{
				BattleBgSprite[ i ] = m_hpLibGameSys.CreateResSprite( 0, i );
			}
			break;

		case OTH.IMG_KIND_ST_ICON:
		{
				// State icons are sliced at 48x48 straight into the flat array in a single call,
				// with no loop.
				m_hpLibGameSys.CreateResSpriteSlice( 0, 0, StIconSprite, 0, OTH.IMG_SIZE_W_ST_ICON, OTH.IMG_SIZE_H_ST_ICON );
			}
			break;

		case OTH.IMG_KIND_SK_ICON:
			for( int i = 0; i < OTH.IMG_COUNT_SK_ICON; ++i )
			{
				m_hpLibGameSys.CreateResSpriteSlice( 0, 0, SkIconSprite[ i ], 0, OTH.IMG_SIZE_W_SK_ICON, OTH.IMG_SIZE_H_SK_ICON );
			}
			break;

		case OTH.IMG_KIND_EMO_ICON:
			for( int i = 0; i < OTH.IMG_COUNT_EMO_ICON; ++i )
			{
				EmoIconSprite[ i ] = m_hpLibGameSys.CreateResSprite( 0, i );
			}
			break;

		case OTH.IMG_KIND_MAP_ICON:
			for( int i = 0; i < OTH.IMG_COUNT_MAP_ICON; ++i )
			{
				MapIconSprite[ i ] = m_hpLibGameSys.CreateResSprite( 0, i );
			}
			break;

		}//switch( _imgKind )
	}


	///----------------------------------------------
	///	@brief	画像テクスチャ生成(リスト指定)
	///----------------------------------------------
	protected override void CreateTexture( int _imgKind, List<int> _idList )
	{
		// Loads only the listed ids and leaves every other slot as it was. Only the enemy and
		// battle-background kinds are handled; any other kind does nothing. A null list throws
		// here. Each id must fit the array, for example 0..291 for enemies, or the store throws
		// IndexOutOfRangeException. A duplicate id reloads the same slot.
		HpLib_GSystem m_hpLibGameSys = SingletonMonoBehaviour<HpLib_GSystem>.Instance;

		int m_count = _idList.Count;

		switch( _imgKind )
		{

		case OTH.IMG_KIND_ENEMY:
			for( int i = 0; i < m_count; ++i )
			{
				EnemySprite[ _idList[ i ] ] = m_hpLibGameSys.CreateResSprite( 0, _idList[ i ] );
			}
			break;

		case OTH.IMG_KIND_BT_BG:
			for( int i = 0; i < m_count; ++i )
			{
				BattleBgSprite[ _idList[ i ] ] = m_hpLibGameSys.CreateResSprite( 0, _idList[ i ] );
			}
			break;

		}//switch( _imgKind )
	}


	///----------------------------------------------
	///	@brief	画像テクスチャ削除
	///	@param[in]	_imgKind	画像種別定義
	///----------------------------------------------
	protected override void DeleteTexture( int _imgKind )
	{
		// Only the array reference is dropped, and no sprite is destroyed here. CreateTextureArray
		// must run again before CreateTexture can be used for that kind.
		switch( _imgKind )
		{
		case OTH.IMG_KIND_ITEM:
			ItemSprite = null;
			break;

		case OTH.IMG_KIND_ENEMY:
			EnemySprite = null;
			break;

		case OTH.IMG_KIND_BT_BG:
			BattleBgSprite = null;
			break;

		case OTH.IMG_KIND_ST_ICON:
			StIconSprite = null;
			break;

		case OTH.IMG_KIND_SK_ICON:
			SkIconSprite = null;
			break;

		case OTH.IMG_KIND_EMO_ICON:
			EmoIconSprite = null;
			break;

		case OTH.IMG_KIND_MAP_ICON:
			MapIconSprite = null;
			break;

		}//switch( _imgKind )
	}


	///----------------------------------------------
	///	@brief	Start
	///----------------------------------------------
	private void Start()
	{
	}
}

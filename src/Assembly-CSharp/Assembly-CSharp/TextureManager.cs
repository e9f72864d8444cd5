using UnityEngine;
using UserLibrary;
using System.Collections.Generic;


public abstract class TextureManager<T> : SingletonMonoBehaviour<T> where T : SingletonMonoBehaviour<T>
{
	/// <summary>
	/// 画像リソースデータの管理番号（現在使用不可）.
	/// </summary>
	public const int IMG_RES_DATA_NUMBER = 0;

	/// <summary>
	/// 画像Kind別ArrayList番号
	/// </summary>
	/// <param name="imgKind"></param>
	protected abstract void CreateTextureArray( int _imgKind );
	/// <summary>
	/// バイナリデータ名
	/// </summary>
	/// <param name="imgKind"></param>
	protected abstract string GetBinDataName( int _imgKind );

	/// <summary>
	/// 画像リソースからテクスチャ生成
	/// </summary>
	protected abstract void CreateTexture( int _imgKind );

	/// <summary>
	/// 指定した番号のみ画像リソースからテクスチャ生成
	/// </summary>
	/// <param name="_idList"></param>
	protected abstract void CreateTexture( int _imgKind, List<int> _idList );

	/// <summary>
	/// 画像を削除
	/// </summary>
	/// <param name="_imgKind"></param>
	protected abstract void DeleteTexture( int _imgKind );

	private void
	Awake(
		)
	{
		// アタッチされているか確認して、残ってたら実行
		CheckInstance();
	}

	/// <summary>
	/// リソース画像データ生成
	/// </summary>
	/// <param name="_imgKind"></param>
	public void
	LoadResourceImageData(
		int _imgKind
		)
	{
		// CreateTexture reads the data loaded into slot IMG_RES_DATA_NUMBER. It must therefore run
		// after LoadResourceData and before ResFree, which releases that data.
		HpLib_GSystem l_GSystem = HpLib_GSystem.Instance;

		// アレイリスト作成
		CreateTextureArray( _imgKind );

		// バイナリデータの読み込み
		l_GSystem.LoadResourceData( IMG_RES_DATA_NUMBER, GetBinDataName( _imgKind ) );

		// テクスチャ生成
		CreateTexture( _imgKind );

		// バイナリデータの解放
		l_GSystem.ResFree( IMG_RES_DATA_NUMBER );
	}

	/// <summary>
	/// 指定したリソース画像データのみ生成
	/// </summary>
	/// <param name="_imgKind"></param>
	public void
	LoadResourceImageData(
		int _imgKind,
		List<int> _idList
		)
	{
		// This uses the same slot as the other overload, so the binary data is freed before this
		// method returns.
		HpLib_GSystem l_GSystem = HpLib_GSystem.Instance;

		// アレイリスト作成
		CreateTextureArray( _imgKind );

		// バイナリデータの読み込み
		l_GSystem.LoadResourceData( IMG_RES_DATA_NUMBER, GetBinDataName( _imgKind ) );

		// テクスチャ生成
		CreateTexture( _imgKind, _idList );

		// バイナリデータの解放
		l_GSystem.ResFree( IMG_RES_DATA_NUMBER );
	}

	/// <summary>
	/// 指定したリソース画像データを削除
	/// </summary>
	/// <param name="_imgKind"></param>
	public void
	DeleteImageData(
		int _imgKind
		)
	{
		// Only the textures are deleted here. The binary data was already freed at the end of
		// loading.
		DeleteTexture( _imgKind );
	}
}

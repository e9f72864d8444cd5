/*
 * Keeps the current display language in one singleton field. Awake sets the field to the device
 * language. InitSetting replaces it with the saved setting when one can be read. LoadResourceData
 * sets a new language, writes it into OriginalGameData.dataLocale and saves the common file. It
 * then pushes the language to every LocaleUIInterface component in the scene before running the
 * caller's follow-up action.
 */
using System;
using UnityEngine;
using SaveDataHeader;

//****************************************************
//言語を管理するクラス
//	言語設定は OriginalGameData.dataLocale に入れて共通セーブデータ(SD_KIND_LOCALE)に保存する
//	テキストは LocaleTextNames が言語IDごとに持っている
//****************************************************

public class LocaleManager : SingletonMonoBehaviour<LocaleManager>
{
	//---------------------------------------------------
	//メンバ変数
	//---------------------------------------------------
	[NonSerialized]
	public eLocaleLanguage	m_now_language;		//!< 現在の言語ID


	void Awake()
	{
		// A duplicate instance, for which CheckInstance returns false, leaves m_now_language
		// unset.
		if( !CheckInstance() )
		{
			return;
		}

		// 言語設定を読み込むまでは端末の言語
		m_now_language = GetDeviceLocale_Static();
	}

	//---------------------------------------------------
	//保存されている言語設定を読み込む
	//	保存されていない場合は端末の言語
	//---------------------------------------------------
	public void InitSetting()
	{
		OriginalGameData gameData = SingletonMonoBehaviour<OriginalGameData>.Instance;

		// Called with a false first argument, this call tries to read the locale record; only a
		// true result means dataLocale holds a stored language.
		if( gameData.SaveGameData( false, SDH.FILE_KIND_COMMON, SDH.SD_KIND_LOCALE ) )
		{
			m_now_language = (eLocaleLanguage)gameData.dataLocale[ SDH.SD_LOCALE ];
		}
		else
		{
			m_now_language = GetDeviceLocale_Static();
		}
	}

	//---------------------------------------------------
	//言語の切り替え
	//	言語設定を保存して、シーン内のテキストを切り替える
	//@param	言語ID(eLocaleLanguage)
	//@param	切り替え後の処理
	//---------------------------------------------------
	public void LoadResourceData( int _language, Action _endAction )
	{
		// The field is set before saving and updating, so components that read m_now_language
		// during the update get the new value.
		m_now_language = (eLocaleLanguage)_language;

		OriginalGameData gameData = SingletonMonoBehaviour<OriginalGameData>.Instance;
		gameData.dataLocale[ SDH.SD_LOCALE ] = _language;
		gameData.SaveGameData( true, SDH.FILE_KIND_COMMON, SDH.SD_KIND_LOCALE );

		NowSceneAllUpdate( m_now_language );

		// The follow-up runs only after every component has been switched.
		_endAction();
	}

	//---------------------------------------------------
	//シーン内のすべての LocaleUIInterface を指定の言語にする
	//	非表示のUIも、次に表示された時のために切り替える
	//@param	言語ID
	//---------------------------------------------------
	public static void NowSceneAllUpdate( eLocaleLanguage _e )
	{
		// Passing true makes FindObjectsOfType include inactive objects, which is how hidden UI
		// also gets the new text.
		foreach( MonoBehaviour obj in FindObjectsOfType<MonoBehaviour>( true ) )
		{
			LocaleUIInterface ui = obj as LocaleUIInterface;
			if( ui != null )
			{
				ui.UpdateLocale( _e );
			}
		}
	}

	//---------------------------------------------------
	//端末の言語から言語IDを決める
	//	日本語・中国語(簡体/繁体)以外は英語
	//---------------------------------------------------
	public static eLocaleLanguage GetDeviceLocale_Static()
	{
		switch( Application.systemLanguage )
		{
		// Traditional Chinese maps to TW, while both generic and Simplified Chinese map to CN.
		case SystemLanguage.Japanese:
			return eLocaleLanguage.JP;
		case SystemLanguage.ChineseTraditional:
			return eLocaleLanguage.TW;
		case SystemLanguage.Chinese:
		case SystemLanguage.ChineseSimplified:
			return eLocaleLanguage.CN;
		default:
			return eLocaleLanguage.EN;
		}
	}
}

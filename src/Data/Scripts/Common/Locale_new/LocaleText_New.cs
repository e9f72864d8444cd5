/*
 * A UI Text whose Awake replaces the displayed string with the localized entry for m_textID. It
 * uses the current locale when a LocaleManager instance exists, and Japanese otherwise. An ID of
 * -1 leaves the Inspector-authored text as it is.
 */
using UnityEngine;
using UnityEngine.UI;

//****************************************************
//テキストを制御するクラス
//****************************************************

public class LocaleText_New : Text
				, LocaleUIInterface
{
	//---------------------------------------------------
	//メンバ変数(InspectorでのみSetする)
	//---------------------------------------------------
	[SerializeField]
	public int			m_textID = -1;		//!< テキストテーブルID
	
	[SerializeField]
	public int			m_fontSizeID = -1;	//!< フォントサイズテーブルID
	
	
	protected override void Awake()
	{
		base.Awake();

		// ロケールマネージャが存在しない場合は日本語を使う
		if( SingletonMonoBehaviour<LocaleManager>.Instance != null )
		{
			UpdateLocale();
		}
		else
		{
			UpdateLocale( eLocaleLanguage.JP );
		}
	}

	//---------------------------------------------------
	//言語IDが変更された時の処理
	//@param	言語ID
	//---------------------------------------------------
	public void UpdateLocale()
	{
		if( m_textID != -1 )
		{
			text = LocaleTextNames.GetLocaleText(m_textID);
		}
	}
	/// <summary>
	/// Same lookup with an explicit language; Awake uses it when no locale manager exists to supply
	/// the current one.
	/// </summary>
	public void UpdateLocale( eLocaleLanguage _e )
	{
		if( m_textID != -1 )
		{
			text = LocaleTextNames.GetLocaleText(m_textID, _e);
		}
	}
}

/*
 * Moves its RectTransform to a position set in the Inspector for each language, picked by
 * LocaleManager's current language.
 */
using UnityEngine;

//****************************************************
//言語ごとに配置を切り替えるクラス
//	文章の長さが言語で変わるUI（ヘルプなど）の位置を合わせる
//****************************************************

[RequireComponent( typeof( RectTransform ) )]
public class LocaleRectTransform : MonoBehaviour
{
	//---------------------------------------------------
	//メンバ変数(InspectorでのみSetする)
	//---------------------------------------------------
	[SerializeField]
	public Vector2[]	m_anchoredPosition;		//!< 言語ID(eLocaleLanguage)順の配置


	//---------------------------------------------------
	//現在の言語の配置にする
	//---------------------------------------------------
	public void ChangeLocale()
	{
		// The language enum value is the array index, so the array needs one entry for each
		// language, JP through CN; EN, for example, reads index 1.
		GetComponent<RectTransform>().anchoredPosition = m_anchoredPosition[ (int)SingletonMonoBehaviour<LocaleManager>.Instance.m_now_language ];
	}
}

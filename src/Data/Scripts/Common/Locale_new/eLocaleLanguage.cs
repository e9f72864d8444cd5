//****************************************************
//言語ID
//	MenuScene の言語選択はボタンの選択番号をそのまま (eLocaleLanguage) にするので
//	JP, EN, TW, CN の順（LocaleTextNames.LAN_JPN_ID～LAN_CN_ID と同じ並び）
//****************************************************
public enum eLocaleLanguage
{
	JP,
	EN,
	TW,
	CN,
	JA = JP,	//!< JP の別名（TitleScene の Facebook 分岐が参照する）
}

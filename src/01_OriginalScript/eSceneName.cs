///	シーン名（ToString() が Scenes/ 以下のシーンファイル名になる）
public enum eSceneName
{
	InitScene,
	TitleScene,
	FieldScene,
	BattleScene,
	MenuScene,
}

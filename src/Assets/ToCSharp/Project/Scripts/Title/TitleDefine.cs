namespace TitleSceneHedaer
{
	//	TitleScene の exData[I_TURN_STATE]（値は TSH.TURN_* と同じ）
	public enum ETitleTurnState
	{
		Top				= TSH.TURN_TOP,
		NewGameCheck	= TSH.TURN_NEW_GAME_CHECK,
		NameInput		= TSH.TURN_NAME_INPUT,
		NameCheck		= TSH.TURN_NAME_CHECK,
		NewGamePlus		= TSH.TURN_NEW_GAME_PLUS,
		ExitCheck		= TSH.TURN_EXIT_CHECK,
		Facebook		= TSH.TURN_FACE_BOOK,
		Permission		= TSH.TURN_PERMISSION,
	}

	//	Title_Main グループで最初に選択するボタンの HardKeyGroupIndex（TSH.HK_TOP_*）
	public enum ETitleHKMainGroup
	{
		Top		= TSH.HK_TOP_NEW_GAME_PLUS,	//	一番上のボタン（NewGamePlus 確認から戻った時）
		New		= TSH.HK_TOP_CONTINUE,		//	タイトル表示直後など
		NewGame	= TSH.HK_TOP_NEW_GAME,		//	NewGame 確認から戻った時
	}
}

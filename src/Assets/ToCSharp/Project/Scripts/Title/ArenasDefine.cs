using SaveDataHeader;

namespace Arenas
{
	//	OriginalGameData.dataName の添字（SDH.SD_NAME_DATA_SIZE = 1）
	public enum eUserDataNumber
	{
		None	= 0,
	}

	//	セーブファイルの番号（SDH.FILE_KIND_*）
	public enum eSaveDataKind
	{
		Play	= SDH.FILE_KIND_ORIGINAL,
	}

	//	LoadingManager.SetAction に渡す処理数
	//	TitleScene.ChangeFieldScene は NowProcCount を 3 回進める
	public enum eLoadProcKind
	{
		ChangeScene	= 3,
	}

	//	主人公のキャラID（charStr / charData の 0 番）
	public enum eMainChara
	{
		First	= 0,
	}

	//	OriginalGameData.charStr の列（0 : 名前, 1 : 会話イベント名, 2 : アニメーション名）
	public enum eCharaName
	{
		NickName	= 0,
	}
}

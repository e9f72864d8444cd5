namespace AUDIO
{
	//	BGM 名（ToString() が Resources/Audio/BGM 以下のリソース名になる）
	//	データ側の未設定値 -1（TableBGM など）は none になり、AudioManager は "none" を再生しない
	public enum eBgmName
	{
		none = -1,
	}

	//	SE 名（ToString() が Resources/Audio/SE 以下のリソース名になる）
	//	データ側の未設定値 -1（SeID, TableSE など）は none になり、AudioManager は "none" を再生しない
	public enum eSeName
	{
		none = -1,
	}
}

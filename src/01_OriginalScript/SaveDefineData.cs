///	OriginalGameData.ProcAutoSave の引数の定義
public static class SaveDefineData
{
	///	_tim : IsAutoSaveTiming の番号（4 はイベントからのセーブで、イベント中スキップ時も実行される）
	public enum eSaveData
	{
		SaveEvent	= 4,
	}

	///	_kind : ファイル 1 の保存種類（11 = SDH.SD_KIND_ORIGINAL_ALL、全データを保存）
	public enum eSaveEvent
	{
		SaveCall	= SaveDataHeader.SDH.SD_KIND_ORIGINAL_ALL,
	}
}

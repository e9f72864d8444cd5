namespace AUDIO
{
	//	BGM 名（ToString() が Resources/Audio/BGM 以下のリソース名になる）
	//	データ側の未設定値 -1（TableBGM など）は none になり、AudioManager は "none" を再生しない
	//	名前に "bgm" を含む曲はループし（AudioManager.PlayBgm）、"jingle" を含む曲はフィールドに戻った時に再開しない（FieldScene）
	//	番号はデータ（イベントの BGM 番号、エンカウントテーブルの TableBGM）が使う値
	public enum eBgmName
	{
		none = -1,
		bgm_title = 0,		// タイトル（BgmList.titleBgm）
		bgm_field = 1,		// フィールド・村（マップのイベントが鳴らす）
		bgm_battle = 2,		// 戦闘（エンカウントテーブルの TableBGM）
		jingle_result = 3,	// 戦闘リザルト（BgmList.resultJingle）
	}

	//	SE 名（ToString() が Resources/Audio/SE 以下のリソース名になる）
	//	データ側の未設定値 -1（SeID, TableSE など）は none になり、AudioManager は "none" を再生しない
	//	番号はデータ（イベントの SE 番号、ゲート・宝箱・アイテムの SeID、TableSE、エフェクトのユーザーデータ）が使う値
	public enum eSeName
	{
		none = -1,
		se_decide = 0,			// ボタン決定（SeList.buttonDefault）
		se_cancel = 1,			// キャンセル（SeList.canselSe）
		se_cursor = 2,			// ハードキーのカーソル移動（SeList.cursorSe）
		se_talk_start = 3,		// 会話の開始（SeList.talkStart）
		se_talk = 4,			// 会話中（SeList.talkNow）
		se_bump = 5,			// マップとの衝突（SeList.playerMapCollision）
		se_encount = 6,			// エンカウント（SeList.encountSe、TableSE）
		se_damage = 7,			// ダメージ（SeList.damageSe）
		se_window_limit = 8,	// ウィンドウの拡大縮小の限界（SeList.windowScaleLimit）
		se_camera = 9,			// シャッター（SeList.cameraSe）
		se_escape = 10,			// 逃走（SeList.escapeSe）
		se_shop = 11,			// 売買（SeList.shopSe）
		se_levelup = 12,		// レベルアップ（SeList.levelUpSe）
		se_recovery = 13,		// 回復（SeList.recovarySe、回復スキルのエフェクト）
		se_get = 14,			// 入手（SeList.getSe、宝箱・アイテム）
		se_door = 15,			// ゲートの開閉（GateController の SeID）
		se_slash = 16,			// 斬撃（武器・攻撃スキルのエフェクト）
		se_bite = 17,			// 噛みつき（敵の攻撃のエフェクト）
		se_system = 36,			// システムメッセージ（FieldScene がガイドを出せない時に番号で鳴らす）
	}
}

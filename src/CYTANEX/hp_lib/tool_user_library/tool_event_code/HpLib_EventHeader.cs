namespace UserLibraryEvent
{
    // イベントコマンドヘッダー //
    public class HpLib_EventHeader
    {
        // イベント情報フィールド長さ //
        public const int EF_LENGTH = 20;

        // トップ行イベントヘッダー格納位置定義 //
        public const int T_EVENT_ID = 0;		// イベントIDが格納されている位置 //
        public const int T_NEXT_ID = 1;			// コール時の次のイベントIDを格納しておく位置 //
        public const int T_PREV_ID = 2;			// 次の次のイベントIDを格納しておく位置 //
        public const int T_PLAYING_EV_COUNT = 3;		// 現在のイベント再生カウンター //
        public const int T_PREV_EV_COUNT = 4;		// 前のイベント再生カウンター //
        public const int T_LENGTH = 5;			// ヘッダー長さ //


        // イベントデータ（AdventureEvent）：先頭にラベル表（ラベル数(1) ラベル位置(2)×ラベル数）、続いてコマンドが並ぶ //
        // コマンド：番号(2)＋〔オペランド〕　数値はビッグエンディアン //
        //   (1)(2)(4)：その byte 数の整数　str：長さ(2)＋Shift-JIS（長さ0は null）　bool：1byte //
        //   f2：2byte の値の 1/100（GetReadEventFloatShort(2)）　BGM・SE番号は AUDIO.eBgmName/eSeName の値 //
        // ここにない番号は GameOriEvent（GEvent）で処理する //
        // イベント情報定義 //
        public const int EV_NULL = 0;								// NULLイベント定義 //	〔なし〕
        public const int EV_FINISH = 1;								// イベント終了定義 //	〔なし〕
        public const int EV_JUMP = 2;								// ジャンプ定義 //	〔ラベル番号(1)〕
        public const int EV_CALL_BLOCK = 3;							// サブブロックコール定義 //	〔ラベル番号(1)　EV_BACK_BLOCK で次のコマンドへ戻る〕
        public const int EV_BACK_BLOCK = 4;							// サブブロックリターン定義 //	〔なし〕
        public const int EV_CHECK_NUMBER = 5;						// 整数値チェック定義 //	〔フラグ番号(2) ラベル番号(1)　フラグが立っていればジャンプ〕
        public const int EV_START_EVENT = 6;						// イベント開始定義 //	〔パック名(str) イベント名(str)　終わるまで待つ〕
        public const int EV_CHANGE_EVENT = 7;						// イベント切り替え定義 //	〔パック名(str) イベント名(str)　このイベントを差し替える〕
        public const int EV_START_SUB_EVENT = 8;					// サブイベント開始定義 //	〔パック名(str) イベント名(str)　並行して実行〕
        public const int EV_WAIT = 9;								// 入力待ち状態へ移行 //	〔なし　タップかAキーまで待つ〕
        public const int EV_WAIT_TIME = 10;							// 時間経過待ち状態へ移行 //	〔秒(f2)〕
        public const int EV_EF_ON = 11;								// 効果ON //	〔フラグ番号(2)〕
        public const int EV_EF_OFF = 12;							// 効果OFF //	〔フラグ番号(2)〕
        public const int EV_TALK = 13;								// 会話モード開始 //	〔タイトル(str) 本文(str)　最後のページを送るまで待つ〕
        public const int EV_NON_INPUT_ON = 14;						// 入力キー無効化 //	〔なし〕
        public const int EV_NON_INPUT_OFF = 15;						// 入力キー有効化 //	〔なし〕

        public const int EV_BASE_EVENT_LENGTH = EV_NON_INPUT_OFF + 1;	// 基本イベント長さ //


        // イベント定義 //

        // ＢＧＭ系定義 //
        public const int EV_BGM_RANGE_S = 100;						// ＢＧＭ系定義開始 //
        public const int EV_BGM_RANGE_E = 200;						// ＢＧＭ系定義終了 //

        public const int EV_PLAY_BGM = EV_BGM_RANGE_S + 0;			// ＢＧＭ演奏定義 //	〔BGM番号(2)〕
        public const int EV_PLAY_BGM_FADE = EV_BGM_RANGE_S + 1;		// フェード付きＢＧＭ演奏定義 //	〔BGM番号(2) フェードイン速度(f2) フェードアウト速度(f2)〕
        public const int EV_VOLUME_BGM = EV_BGM_RANGE_S + 2;		// ＢＧＭの音量設定定義 //	〔音量(f2)〕
        public const int EV_MUTE_ON_BGM = EV_BGM_RANGE_S + 3;		// ＢＧＭ消音定義 //	〔なし〕
        public const int EV_MUTE_OFF_BGM = EV_BGM_RANGE_S + 4;		// ＢＧＭ消音解除定義 //	〔なし〕
        public const int EV_STOP_BGM = EV_BGM_RANGE_S + 5;			// ＢＧＭ停止定義 //	〔なし〕
        public const int EV_STOP_BGM_FADE = EV_BGM_RANGE_S + 6;		// フェード付きＢＧＭ停止定義 //	〔フェードアウト速度(f2)〕
        public const int EV_LOAD_BGM = EV_BGM_RANGE_S + 7;			// ＢＧＭのシステムへの一時ロード定義 //	〔BGM番号(2)〕
        public const int EV_LOAD_BGM_MULTI = EV_BGM_RANGE_S + 8;	// ＢＧＭのマルチプルロード定義 //	〔個数(2) BGM番号(2)×個数 リセット(bool)〕
        public const int EV_SET_LOAD_BGM_COUNT = EV_BGM_RANGE_S + 9;// マルチプルロードＢＧＭの個数を設定定義 //	〔個数(2)〕
        public const int EV_DELETE_BGM = EV_BGM_RANGE_S + 10;		// ＢＧＭの削除 //	〔個数(2)〕
        public const int EV_ALL_DELETE_BGM = EV_BGM_RANGE_S + 11;	// ＢＧＭの全削除 //	〔なし〕
													
		// SE系定義 //
        public const int EV_SE_RANGE_S = 200;						// SE系定義開始 //
        public const int EV_SE_RANGE_E = 300;						// SE系定義終了 //

        public const int EV_PLAY_SE = EV_SE_RANGE_S + 0;			// SE演奏定義 //	〔SE番号(2)〕
        public const int EV_PLAU_SE_DELAY = EV_SE_RANGE_S + 1;		// 遅延付きSE演奏定義 //	〔SE番号(2) 遅延秒(f2)〕
        public const int EV_VOLUME_SE = EV_SE_RANGE_S + 2;			// SEの音量設定定義 //	〔音量(f2)〕
        public const int EV_MUTE_ON_SE = EV_SE_RANGE_S + 3;			// SE消音定義 //	〔なし〕
        public const int EV_MUTE_OFF_SE = EV_SE_RANGE_S + 4;		// SE消音解除定義 //	〔なし〕
        public const int EV_LOAD_SE = EV_SE_RANGE_S + 5;			// SEをシステムへ一時ロード定義 //	〔SE番号(2)〕
        public const int EV_LOAD_SE_MULTI = EV_SE_RANGE_S + 6;		// SEのマルチプルロード定義 //	〔個数(2) SE番号(2)×個数 リセット(bool)〕
        public const int EV_SE_LOAD_SE_COUNT = EV_SE_RANGE_S + 7;	// マルチプルロードSEの個数を設定定義 //	〔個数(2)〕
        public const int EV_DELETE_SE = EV_SE_RANGE_S + 8;			// SEの削除 //	〔個数(2)〕
        public const int EV_ALL_DELETE_SE = EV_SE_RANGE_S + 9;		// SEの全削除 //	〔なし〕



        // システムメッセージ変雪系定義 //
        public const int EV_SYS_MES_RANGE_S = 300;					// システム変雪系定義開始 //
        public const int EV_SYS_MES_RANGE_E = 350;					// システム変雪系定義終了 //

        public const int EV_SYS_MES_SET = EV_SYS_MES_RANGE_S + 0;	// システムメッセージ設定定義 //	〔本文(str)〕
        public const int EV_SYS_MES_WAIT = EV_SYS_MES_RANGE_S + 1;	// システムメッセージ設定＋待機定義	〔本文(str)　閉じるまで待つ〕
        public const int EV_SYS_MES_SET_OPTION = EV_SYS_MES_RANGE_S + 2;	// システムメッセージのオプション設定定義 //	〔フェード秒(f2) 自動で閉じる秒(2 0はタップのみ) SE番号(2 -1はなし)〕


        // フェード系定義 //
        public const int EV_FAD_RANGE_S = 350;						// フェード系定義開始 //
        public const int EV_FAD_RANGE_E = 400;						// フェード系定義終了 //

        public const int EV_FAD_IN = EV_FAD_RANGE_S + 0;			// フェードイン定義 //	〔秒(f2)　終わるまで待つ〕
        public const int EV_FAD_OUT = EV_FAD_RANGE_S + 1;			// フェードアウト定義 //	〔秒(f2)　終わるまで待つ〕
        public const int EV_FAD_SET_COLOR = EV_FAD_RANGE_S + 2;		// フェードの色指定定義 //	〔R(1) G(1) B(1)〕
        public const int EV_FAD_SET_MASK = EV_FAD_RANGE_S + 3;		// フェードマスク指定定義 //	〔スプライト名(str 空はなし)〕
        public const int EV_FAD_SET_ALPHA = EV_FAD_RANGE_S + 4;		// フェードアルファ値指定定義 //	〔アルファ(f2)〕


        // カメラ系定義 //
        public const int EV_CAM_RANGE_S = 400;						// カメラ系定義開始 //
        public const int EV_CAM_RANGE_E = 500;						// カメラ系定義終了 //

        public const int EV_CAM_SET_ZOOM = EV_CAM_RANGE_S + 0;		// カメラズーム率設定 //	〔ズーム値(f2)〕
        public const int EV_CAM_ZOOM_FAD = EV_CAM_RANGE_S + 1;		// カメラズームフェード //	〔ズーム値(f2) 秒(f2)〕
        public const int EV_CAM_ROTATION = EV_CAM_RANGE_S + 2;		// カメラ回転 //	〔回転数(2) 秒(f2)〕
        public const int EV_CAM_SET_TRAKING = EV_CAM_RANGE_S + 3;	// 追跡カメラの追跡対象設定	〔オブジェクト名(str)〕
		public const int EV_CAM_TRAKING_ON = EV_CAM_RANGE_S + 4;	// 追跡カメラのオン	〔なし〕
		public const int EV_CAM_TRAKING_OFF = EV_CAM_RANGE_S + 5;	// 追跡カメラのオフ	〔なし〕
		public const int EV_CAM_TRAKING_LATE = EV_CAM_RANGE_S + 6;	// 追跡カメラの動作速度変更	〔追尾の遅れ(f2)〕


        // 選択肢系定義 //
        public const int EV_SEL_RANGE_S = 500;						// 選択肢系定義開始 //
        public const int EV_SEL_RANGE_E = 550;						// 選択肢系定義終了 //

        public const int EV_SELECT = EV_SEL_RANGE_S + 0;			// 選択肢定義 //	〔選択肢数(2) 選択肢(str)×選択肢数 初期選択(2) 初期選択に決まる秒(f2 0は選ぶまで) ジャンプ先ラベル番号(1)×選択肢数　選ぶまで待つ〕


        // テロップ変雪系定義 //
        public const int EV_TELOP_RANGE_S = 900;					// テロップ変雪系定義開始 //
        public const int EV_TELOP_RANGE_E = 950;					// テロップ変雪系定義終了 //

        public const int EV_TELOP_SET = EV_TELOP_RANGE_S + 0;		// テロップ設定定義 //	〔本文(str)〕
        public const int EV_TELOP_WAIT = EV_TELOP_RANGE_S + 1;		// テロップ設定＋待機定義	〔本文(str)　閉じるまで待つ〕
        public const int EV_TELOP_SET_OPTION = EV_TELOP_RANGE_S + 2;		// テロップのオプション設定定義 //	〔左(2) 上(2) 右(2) 下(2)（画面の%） アルファ(2 %) R(1) G(1) B(1) 自動で閉じる秒(2 0はタップのみ)〕


        // 画面フラッシュ系定義 //
        public const int EV_FLASH_RANGE_S = 950;					// 画面フラッシュ系定義開始 //
        public const int EV_FLASH_RANGE_E = 1000;					// 画面フラッシュ系定義終了 //

        public const int EV_FLASH = EV_FLASH_RANGE_S + 0;			// 画面フラッシュ定義 //	〔開始色RGBA(1×4) 終了色RGBA(1×4) 秒(f2) 終了後に閉じる(bool)〕

    }
}

/*
 * Shows a loading overlay while caller-supplied coroutine steps run. It fades a canvas group in,
 * drives a progress bar and percentage label from the floats those steps yield, then fades the
 * overlay out. Callers call InitAction, queue steps with SetAction and optionally AddAction, then
 * call LoadStart, which picks the localized label and starts LoadProc and LoadTextProc as
 * coroutines. LoadProc runs each queued delegate's enumerator to its end, one yielded value per
 * frame. LoadProc clears IsSetTextProc when it finishes, which ends the dot animation in
 * LoadTextProc, unless IsAfterHideCansel keeps the overlay up for the next load.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System;

//=============================================================================
//
// ロード全般を担当するマネージャー
//
//=============================================================================
public class LoadingManager : SingletonMonoBehaviour<LoadingManager> {
	// テキストの点の最大カウント
	private const int TEXT_COUTN_MAX = 2;

	//SerializeField
	//-----------------------------
	[SerializeField]
	[Tooltip("開発用に待機時間関係を全てスキップする判定です。\n本番の時は必ずチェックをはずしてください。")]
	private bool isDebugSkip;							//（デバッグ用）待ち時間のスキップ

	[Header("----- ui -----")]
	[SerializeField]
	private GameObject UICtrl;							// キャンバスの親
	[SerializeField]
	private CanvasGroup UIGroup;						// ローディングUI
	[SerializeField]
	[Tooltip("フェードインにかかる時間を設定してください。")][Range(0.1f, 5)]//スライダーの最大値、最小値を決めます。
	private float fadeInTime = 0.3f;					// フェードインにかかる時間
	[SerializeField]
	[Tooltip("フェードアウトにかかる時間を設定してください。")][Range(0.1f, 5)]
	private float fadeOutTime = 0.3f;					// フェードアウトにかかる時間
	[SerializeField]
	private Text LoadText;								// テキスト
	[SerializeField]
	private float LoadTextAnimetionTime = 0.25f;		// テキスト変わる時間
	[SerializeField]
	private bool isLoadBarView = true;					// 読み込みのバーを見せるか
	[SerializeField]
	private GameObject BarBackRect;						// バー背景
	[SerializeField]
	private RectTransform BarFrontImage;				// バー前景
	[SerializeField]
	private RectTransform BarMaskRect;					// バーマスクのサイズ
	[SerializeField]
	private Text LoadBarText;							// バーの横に付くテキスト

	// 読み込んだ処理を保存
	System.Func<IEnumerator<float>> action;				// 読み込みに行う処理

	//------------------------------------------------------------
	/// <summary>
	/// フェードインの時間
	/// </summary>
	public float FadeInTime{
		get{
			// With the debug skip on, this returns zero, so the fade-in loop in LoadProc ends at
			// once and alpha goes straight to 1.
			if( IsDebugSkip )	return 0.0f;
			return fadeInTime;
		}
		set{ fadeInTime = value; }
	}
	//------------------------------------------------------------
	/// <summary>
	/// フェードアウトの時間
	/// </summary>
	public float FadeOutTime{
		get{
			if( IsDebugSkip )	return 0.0f;
			return fadeOutTime;
		}
		set{ fadeOutTime = value; }
	}
	//------------------------------------------------------------
	/// <summary>
	/// デバッグのスキップ判定
	/// </summary>
	public bool IsDebugSkip{
		get{ return isDebugSkip; }
		set{ isDebugSkip = value; }
	}
	//------------------------------------------------------------
	/// <summary>
	/// バーを表示するか判定
	/// </summary>
	public bool IsLoadBarView{
		get{ return isLoadBarView; }
		set{ isLoadBarView = value; }
	}
	//------------------------------------------------------------
	/// <summary>
	/// 読み込み中ならTRUE
	/// </summary>
	public bool IsNowLoading { get; set; }
	//------------------------------------------------------------
	/// <summary>
	/// ロード終了後に、ロードUIを隠さないならTRUE
	/// </summary>
	public bool IsAfterHideCansel { get; set; }
	//------------------------------------------------------------
	/// <summary>
	/// ロードUIを隠さない判定
	/// </summary>
	private bool IsHideCansel { get; set; }
	//------------------------------------------------------------
	/// <summary>
	/// テキストの時間経過を判定する
	/// </summary>
	private bool IsSetTextProc { get; set; }
	//------------------------------------------------------------
	/// <summary>
	/// Init時のみに適応されるデフォルトテキスト
	/// </summary>
	private string SetDefText { get; set; }
	//------------------------------------------------------------
	/// <summary>
	/// テキストの時間経過をカウント
	/// </summary>
	private int SetTextCount { get; set; }
	//------------------------------------------------------------
	/// <summary>
	/// イニシアライズを行ってから、処理を開始するまでに必要だ
	/// 
	/// 引数なしはバーはみえず、
	/// </summary>
	/// <param name="_isLoadBarView"></param>
	public void InitAction( bool _isLoadBarView, bool _isAfterHideCansel = false ){
		// Clears the queued steps and the progress count; call this first, because AddAction
		// appends to whatever is still queued.
		action = null;
		NowProcCount = 0;
		IsLoadBarView = _isLoadBarView;
		IsAfterHideCansel = _isAfterHideCansel ;
	}
	//------------------------------------------------------------
	/// <summary>
	/// 1回目のアクション追加
	/// </summary>
	/// <param name="_action"></param>
	/// <param name="_count">全ての処理数</param>
	public void SetAction( Func<IEnumerator<float>> _action, int _count = 1 )
	{
		// Replaces any queued delegates with this one; _count is the total step count that
		// LoadProc divides progress by.
		action = _action;
		ProcCount = _count;
	}
	//------------------------------------------------------------
	/// <summary>
	/// 追加するアクションのセット
	/// </summary>
	/// <param name="_action"></param>
	/// <param name="_count">全ての処理数</param>
	public void AddAction( Func<IEnumerator<float>> _action, int _count )
	{
		// Appends to the multicast delegate, so this step runs after the earlier ones; ProcCount
		// is overwritten on each call, so the last _count given wins.
		action += _action;
		ProcCount = _count;
	}
	//------------------------------------------------------------
	/// <summary>
	/// 定義する処理
	/// </summary>
	public int ProcCount{ get; set; }
	//------------------------------------------------------------
	/// <summary>
	/// 現在の処理
	/// </summary>
	public int NowProcCount{ get; set; }
	//------------------------------------------------------------
	/// <summary>
	/// 初期化の処理
	/// </summary>
	void Awake() {
		CheckInstance();

		//最初は動かさない
		IsNowLoading = false;
		IsAfterHideCansel = false;
		IsHideCansel = false;

		//テキストを初期化
		SetDefText = string.Empty;
		// SetDefText and SetTextCount are shared with LoadTextProc, which rebuilds the label from
		// them.
		SetTextCount = 0;
		IsSetTextProc = false;

		// スライダーの初期値
		SetLoadBarText(0);

		///最初は缶を隠しておきましょう(｀・ω・´)
		UICtrl.SetActive(false);
	}
	//------------------------------------------------------------
	/// <summary>
	/// バー横のテキスト
	/// </summary>
	/// <param name="_val"></param>
	private void SetLoadBarText( int _val )
	{
		// For example, 37 gives "37 %".
		LoadBarText.text = _val + " %";
	}
	//------------------------------------------------------------
	/// <summary>
	/// ロード処理を実行
	/// </summary>
	/// <returns></returns>
	IEnumerator LoadProc()
	{
		//ロード判定を取る
		IsNowLoading = true;
			
		UIManager m_ui = SingletonMonoBehaviour<UIManager>.Instance;

		//ロードのUIを動かす
		UICtrl.SetActive(true);

		//最初にアルファを0で初期化
		if( !IsHideCansel ){
			// The reset happens only when the previous load hid the overlay; if it was kept up,
			// alpha and bar stay as they were, so nothing flashes.
			UIGroup.alpha = 0.0f;

			//バーも初期化
			BarFrontImage.sizeDelta = GetBarSize( 0.0f );
		}

		//バーの背景を表示
		BarBackRect.SetActive( IsLoadBarView );

		//バー横テキスト
		if(IsLoadBarView) SetLoadBarText(0);

		// ロード開始!
		//ロード開始のUIを表示 フェードインを開始
		//------------------------------------------------------------
		if( !IsHideCansel ){
			// realtimeSinceStartup ignores Time.timeScale. With FadeInTime 0.3 and 0.1 s elapsed,
			// 0.2 s remain, so alpha = 1 - 0.2/0.3 ≈ 0.33.
			var m_fadeInTime = Time.realtimeSinceStartup + FadeInTime;
			while( Time.realtimeSinceStartup < m_fadeInTime ){
				UIGroup.alpha = 1.0f - ( (m_fadeInTime - Time.realtimeSinceStartup )/ FadeInTime );
				yield return null;
			}
			UIGroup.alpha = 1.0f;
		}
			
        /// ロード開始!!
		if(action != null) {
            //アクションの待機
			while( !UICtrl.activeInHierarchy )
			{
				// Steps start only once UICtrl is really active in the hierarchy, checked once per
				// frame.
				UICtrl.SetActive( true );
				yield return null;
			}
				
            //バー背景の待機
			while( IsLoadBarView )
			{
				if( BarBackRect.activeInHierarchy )
				{
					break;
				}
				BarBackRect.SetActive( IsLoadBarView );
				yield return null;
			}

			//設定された処理から、戻り値取得を開始
			foreach( Func<IEnumerator<float>> m_action in action.GetInvocationList() )
			{
				// Invoking the multicast delegate directly would call every method but keep only
				// the last enumerator, so each one is invoked on its own, in the order added.
				var m_result = m_action.Invoke();
				// Each yielded float is the progress within the current step, with negatives
				// raised to 0. With NowProcCount 1, a yielded 0.5 and ProcCount 4, the bar rate is
				// 1.5/4 = 0.375.
				while( m_result.MoveNext() )
				{
					//１処理毎の戻り値
					var m_time = m_result.Current;
					//エラーチェック
					if(m_time < 0)	m_time = 0;

					//バーの１処理追加
					if( IsLoadBarView )	BarFrontImage.sizeDelta = GetBarSize( ( NowProcCount + m_time ) / ProcCount );

					// Waits one frame per yielded value, so a step spreads its work across frames.
					yield return null;
				}
			}

		}//アクション定義処理の終了判定
			
		// 終わり
		//------------------------------------------------------------
		//バーを１０割にしておく
		if(IsLoadBarView) BarFrontImage.sizeDelta = GetBarSize( 1.0f );

		// When this copies true, the fade-out is skipped and IsSetTextProc stays true. The next
		// LoadProc then skips its alpha reset and fade-in, and the dot animation keeps running.
		IsHideCansel = IsAfterHideCansel;
		//ロード終了のUIを表示 フェードアウトを開始
		if( !IsHideCansel ){
			var m_fadeOutTime = Time.realtimeSinceStartup + FadeOutTime;
			while( Time.realtimeSinceStartup <= m_fadeOutTime ){
				// Alpha falls linearly from 1 toward 0 over FadeOutTime.
				UIGroup.alpha = ( m_fadeOutTime - Time.realtimeSinceStartup) / FadeOutTime;
				yield return null;
			}
			UIGroup.alpha = 0.0f;

			//カン消す
			UICtrl.SetActive(false);
		}

		//ロード終了!
		IsNowLoading = false;

		//テキスト処理を終了
		if( !IsHideCansel )	IsSetTextProc = false;

		yield break;
	}//Load
	//----------------------------------------------------
	/// <summary>
	/// バーのサイズを返す
	/// </summary>
	/// <param name="_rate"></param>
	/// <returns></returns>
	private Vector2 GetBarSize(float _rate)
	{
		//デバッグのプロセス
		Debug.Log( "LOAD_PROC : " + NowProcCount + " MAX_PROC : " + ProcCount + " RATE : " + _rate );
		// The rate has a floor of 1%, so the bar is never zero width; values above 1 are capped.
		if( _rate < 0.01f )
		{
			_rate = 0.01f;
		}
		else if( _rate > 1.0f )
		{
			_rate = 1.0f;
		}
		// Only the width is scaled, and the height is kept. With a mask width of 400 and rate
		// 0.375, the bar becomes 150 wide.
		var m_size = BarMaskRect.sizeDelta;
		m_size.x *= _rate;
		// Also updates the percentage label; the cast truncates, so 37.5 shows "37 %".
		SetLoadBarText( Mathf.Clamp( (int)(_rate * 100 ), 0, 100 ) );

		return m_size;
	}//GetBarSize
	//----------------------------------------------------
	/// <summary>
	///テキストアニメーション処理
	/// </summary>
	/// <returns></returns>
	IEnumerator LoadTextProc()
	{
		// The flag is checked only after each wait, so the loop may run one more tick after
		// LoadProc clears it.
		while( IsSetTextProc )
		{
			yield return new WaitForSecondsRealtime( LoadTextAnimetionTime );
				
			//テキスト点滅
			SetTextCount++;
			// The count cycles 0, 1, 2 and back to 0.
			if( SetTextCount > TEXT_COUTN_MAX )SetTextCount = 0;
			LoadText.text = SetDefText;
			// Appends count + 1 copies of the point text, so the label shows one, two, then three
			// points before starting over.
			for(int i=0;i<(SetTextCount + 1);i++)
			{
				LoadText.text += g_load_point_text;
			}
		}//while

		yield break;
	}//LoadTextProc
	//----------------------------------------------------
	string g_load_point_text = ".";
	/// <summary>
	/// The "now/max" suffix is left off only when both arguments are -1.
	/// </summary>
	public void LoadStart( int _now = -1, int _max = -1 )
	{
		// 言語取得
		eLocaleLanguage now_language = eLocaleLanguage.EN;
		// Falls back to the device locale when no LocaleManager instance exists.
		if( SingletonMonoBehaviour<LocaleManager>.Instance != null ){
			now_language = SingletonMonoBehaviour<LocaleManager>.Instance.m_now_language;
		}else{
			now_language = LocaleManager.GetDeviceLocale_Static();
		}

		// 一度生成して終わる用の正解語句
		string load_text = LocaleTextNames.GetLocaleText(60, now_language);
		// The point string is localized too, and LoadTextProc appends it.
		g_load_point_text = LocaleTextNames.GetLocaleText(340, now_language);

		//同じ言葉じゃ寂しいので数字を挿入する
		if( _now == -1 && _max == -1 ){
			SetDefText = load_text;
		}else{
			// For example, _now 2 and _max 5 append "2/5" to the label.
			SetDefText = load_text + _now + "/" + _max;
		}

		// Starts with one point, matching count 0 in LoadTextProc.
		LoadText.text =  SetDefText + g_load_point_text;
		SetTextCount = 0;

		//テキストの開始
		IsSetTextProc = true;
		//ロード開始
		StartCoroutine( LoadProc() );


		// StartCoroutine runs LoadProc up to its first yield before returning, so this reads
		// IsHideCansel as that code left it. When the overlay is kept, the earlier LoadTextProc is
		// still running, so a second one is not started.
		if( !IsHideCansel )
		{
			StartCoroutine( LoadTextProc() );
		}
	}//LoadStart
}

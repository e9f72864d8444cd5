/*
 * Applies the frame-rate, vsync and time-scale settings to Unity, and counts frames per real-time
 * second to show an FPS readout. Awake pushes the serialized settings into
 * QualitySettings.vSyncCount, Application.targetFrameRate and Time.timeScale, then opens a
 * one-second counting window. Update adds to Duration every frame and, while measuring is enabled,
 * counts frames and closes the window once real time passes NextTime. ChangeTargetFrameRate and
 * ChangeTimeScale store a value and then reapply it, through the same methods the inspector
 * context menus call.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 時刻取得用
/// </summary>
[DisallowMultipleComponent]
public class FPSManager : SingletonMonoBehaviour<FPSManager>
{
    /// <summary>
    /// Only picks between writing the count and clearing the text; frames are still counted while
    /// this is false.
    /// </summary>
    [SerializeField]
    public bool IsFpsShow;

    #region 変数
    /// <summary>
    ///計算した FPS を描画するゲームオブジェクトです。
    /// </summary>
    [SerializeField]
    private Text FpsText;

    /// <summary>
    /// FPSの計測を行うかどうかの判定です。
    /// </summary>
    public bool IsEnable {
        get { return isEnable; }
        set { isEnable = value; }
    }

    [SerializeField, Tooltip("FPSの計測を行うかどうかの判定です。")]
    private bool isEnable = true;

    /// <summary>
    /// FrameRateの同期設定を格納します。
    /// </summary>
    public eSyncType FrameRateSyncType {
        get { return frameRateSyncType; }
        set { frameRateSyncType = value; }
    }
    
    [SerializeField]
    [ContextMenuItem("Update", "UpdateFrameRateSyncCount")]
    [Tooltip("FrameRateの同期設定を選択してください。\nNonSync：設定したFPS値を使用\nSync：ディスプレイの更新に合わせる（60FPS？）\nHalfSync：ディスプレイの更新の半分の値を使用（30FPS？）\nプレイ中に値を変更した場合は、\n右クリックから Update を選択してください。")]
    private eSyncType frameRateSyncType = eSyncType.Sync;

    /// <summary>
    /// フレームレート同期が許可されているかどうか。
    /// </summary>
    public enum eSyncType
    {
        /// <summary>フレームレートを変更します。</summary>
        NonSync = 0,
        /// <summary>フレームレートが同期されています。</summary>
        Sync = 1,
        /// <summary>フレームレートを半分の割合にします。</summary>
        HalfSync = 2,
        /// <summary>NonSync の別名（OriginalGameData.UpdateFpsLow() が使います）。</summary>
        EXEC = NonSync,
        /// <summary>Sync の別名（OriginalGameData.UpdateFpsLow() が使います）。</summary>
        SYNC1_EXEC = Sync,
        /// <summary>HalfSync の別名（OriginalGameData.UpdateFpsLow() が使います）。</summary>
        SYNC2_EXEC = HalfSync,
    }

    /// <summary>
    /// QualitySettingsクラスのVSyncCountに値を割り当て直す。
    /// </summary>
    public void UpdateFrameRateSyncCount()
    {
        // The enum's numbers are passed straight to vSyncCount, so NonSync gives 0, Sync gives 1
        // and HalfSync gives 2. The alias members share these numbers, and renumbering the enum
        // changes the vsync setting.
        QualitySettings.vSyncCount = (int)FrameRateSyncType;
    }


    /// <summary>
    /// 目標のフレームレートを返します。
    /// </summary>
    public int TargetFrameRate {
        get { return targetFrameRate; }
        set { targetFrameRate = value; }
    }

    [SerializeField, Range(1, 240)]
    [ContextMenuItem("Update", "UpdateTargetFrameRate")]
    [Tooltip("FPSの目標値を設定してください。\nFrameRateSyncType が NonSync 以外の時は使用されません。\nプレイ中に値を変更した場合は、\n右クリックから Update を選択してください。")]
    private int targetFrameRate = 30;


    /// <summary>
    /// Application クラスの fpsTarget を再代入する。
    /// </summary>
    private void UpdateTargetFrameRate()
    {
        // NonSync以外のタイプで使用自体が無効
        if (FrameRateSyncType != eSyncType.NonSync)
        {
            // While vsync is on, the stored target is kept but not applied. Switching to NonSync
            // through UpdateFrameRateSyncCount does not apply it either; this method has to run
            // again.
            return;
        }

        Application.targetFrameRate = TargetFrameRate;
    }


    /// <summary>
    /// ゲームの進行スピードを返します。
    /// </summary>
    public float GameSpeed {
        get { return gameSpeed; }
        private set { gameSpeed = value; }
    }

    // 値範囲を0にすると、一時停止ウィンドウをNonEditableにしない限り、何もプログラムをいじれない状態になる
    [SerializeField, Range(0, 1)]
    [ContextMenuItem("Update", "UpdateTimeScale")]
    [Tooltip("ゲームスピードを設定してください。\n1.0が等速で、値を下げるとゲームがスローになっていきます。\nプレイ中に値を変更した場合は、\n右クリックから Update を選択してください。")]
	private float gameSpeed = 1.0f;


    /// <summary>
    /// Application クラスの timeScale を再代入する。
    /// </summary>
    private void UpdateTimeScale()
    {
        Time.timeScale = GameSpeed;
    }


    // 内部変数
    /// <summary>
    /// フレームレートの計算用に経過フレーム数を数える変数です。
    /// </summary>
    private int FrameCount { get; set; }

    /// <summary>
    /// 次のフレームレートを計算するための時刻を保持する変数です。
    /// 次の時刻まで来たら、計算してカウントを戻します。
    /// </summary>
    private float NextTime { get; set; }

	/// <summary>
	/// アプリケーション開始からの経過時間を返すように処理を改修する。<br />
	/// Time.realtimeSinceStartup に類似しているが、リセットが起こらない。
	/// </summary>
	public float Duration { get; set; }
    #endregion


    #region メソッド
    /// <summary>
    /// 起動時に動く関数です。
    /// </summary>
    private void Awake()
    {
        CheckInstance();

        // The sync count is set first, so the NonSync check in the next call already matches what
        // QualitySettings uses.
        UpdateFrameRateSyncCount();
        UpdateTargetFrameRate();

        UpdateTimeScale();

        FrameCount = 0;
        // 1[s] の時刻を加算したものが次に計算する時刻
        NextTime = Time.realtimeSinceStartup + 1.0f;
		// Duration counts scaled game time from here on, not time since the application started.
		Duration = 0.0f;
    }


    /// <summary>
    /// 毎フレームごとに動く関数です。
    /// </summary>
    private void Update()
    {
		// Time.deltaTime is scaled by Time.timeScale, so with GameSpeed 0.5 Duration grows by half
		// a second per real second. This line runs before the IsEnable check, so it keeps counting
		// while measuring is off.
		Duration += Time.deltaTime;
        // While disabled, FrameCount and NextTime stay as they are. If measuring was off for
        // several seconds, NextTime is already behind, and each later frame moves it forward by
        // only one second until it catches up.
        if (!IsEnable)
        {
            return;
        }

        // 変数 FrameCount にフレーム数を加算。
        ++FrameCount;

        // === FPSの計算 === //
        // 現在の時刻が NextTime を越えたら (最低 1[s] 時間が経つ毎に)
        if (Time.realtimeSinceStartup >= NextTime)
        {
            // Text にデバッグ情報を表示
            if (IsFpsShow)
            {
                // FrameCount holds the frames since the last reset, which covers about one real
                // second; for example, 30 frames gives "FPS : 30".
                FpsText.text = "FPS : " + FrameCount;
            }
            else
            {
                FpsText.text = string.Empty;
            }

            //とりあえず初期化
            FrameCount = 0;

            //条件式でも使ったので、+= 1[s] をして、次の時刻を現在に更新。
            NextTime += 1.0f;
        }
    }


    /// <summary>
    /// フレームレートの調整
    /// </summary>
    public void ChangeTargetFrameRate(int _value)
    {
        TargetFrameRate = _value;
        UpdateTargetFrameRate();
    }


    /// <summary>
    /// ゲームスピード調整
    /// </summary>
    public void ChangeTimeScale(float _value)
    {
        // The value is not clamped here; the 0 to 1 range applies only in the inspector. A value
        // of 0 pauses scaled time and stops Duration.
        GameSpeed = _value;
        UpdateTimeScale();
    }
    #endregion
}

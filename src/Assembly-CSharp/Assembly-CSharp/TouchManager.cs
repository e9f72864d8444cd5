/*
 * Tracks up to TOUCH_MAX_LENGTH pointers (currently one), each a touch or the left mouse button,
 * and exposes their state as bit flags plus press, current and previous positions and times.
 * Update reads the touch count, clamped to TOUCH_MAX_LENGTH, or uses 1 for the mouse. TouchControl
 * then runs the began, hold and ended checks in that order for each pointer, followed by the index
 * repacking step. Each check sets or clears its own flags every frame, so Began, Ended and Clicked
 * each last a single Update. Callers query through the GetTouch overloads, which test a flag
 * against a screen Rect, and through the position, distance and angle helpers.
 */
using UnityEngine;

/// <summary>
/// TouchManagerクラス.
/// </summary>
[DisallowMultipleComponent]
public class TouchManager : SingletonMonoBehaviour<TouchManager>
{
    // 端末
    private int platformType;

    /// <summary>Androidフラグ</summary>
    public const int PLATFORM_TYPE_ANDROID = 1 << 0;
    /// <summary>iOSフラグ</summary>
    public const int PLATFORM_TYPE_IOS = 1 << 1;
    /// <summary>その他フラグ</summary>
    public const int PLATFORM_TYPE_OTHER = 1 << 2;
    /// <summary>タッチ操作を許可する端末フラグ</summary>
    public const int PLATFORM_INPUT_TOUCH_ENABLE = PLATFORM_TYPE_ANDROID | PLATFORM_TYPE_IOS;

    /// <summary>タッチ可能最大数<br>
    /// 0でタッチ操作を無効化</summary>
    public const int TOUCH_MAX_LENGTH = 1;


    #region Public Mumber
    /// <summary>TouchManager有効フラグ<br>
    /// このフラグがfalseだと、タッチ操作を行わない</summary>
    [SerializeField]
    [Tooltip("チェックをはずすと、このマネージャーでのタッチ管理を行いません。")]
    private bool isEnable = true;

    /// <summary>
    /// Serialized so the click limits can be tuned per component in the Inspector; Range only
    /// limits the Inspector slider, here 0.01 to 5 seconds.
    /// </summary>
    [Header("ClickSettings")]
    [Space]
    // Clickの判定
    [SerializeField]
    [Tooltip("クリック判定を行う時間（s）を設定します。")]
    [Range(0.01f, 5.0f)]
    private float clickTimer = 0.15f;
    /// <summary>
    /// Compared with the straight-line distance between the press position and the release
    /// position, in the screen pixels that Input.mousePosition and Touch.position report.
    /// </summary>
    [SerializeField]
    [Tooltip("クリック判定を行う距離（pixel）を設定します。")]
    [Range(50.0f, 500.0f)]
    private float clickLength = 50.0f;

    /// <summary>タッチ状態</summary>
    [System.FlagsAttribute]
    public enum eTouchState : int
    {
        /// <summary>タッチしていない</summary>
        None = 0,
        /// <summary>タッチ開始</summary>
        Began = 1 << 0,
        /// <summary>移動中</summary>
        Moved = 1 << 1,
        /// <summary>移動していない</summary>
        Stationary = 1 << 2,
        /// <summary>タッチ終了</summary>
        Ended = 1 << 3,
        /// <summary>タップ</summary>
        Clicked = 1 << 4,
        /// <summary>タッチキャンセル</summary>
        Canceld = 1 << 5,
        /// <summary>Move + Stationarij</summary>
        Hold = 1 << 6,
    }

    #endregion /* Public Member */

    /// <summary>
    /// TouchManagerの有効化/無効化を行います.
    /// このフラグをfalseにしてもUpdate()が走るため、TouchScript側に介入しない場合は有効にしてください.
    /// </summary>
    public bool IsEnable
    {
        get { return isEnable; }
        set
        {
            isEnable = value;
            // Clearing every flag on each change stops GetTouch from reporting a state left over
            // from before the toggle; while disabled, Update returns early, so the flags stay
            // cleared and GetTouch returns false.
            ResetTouchState();
        }
    }

    /// <summary>
    /// クリック時間有効範囲
    /// </summary>
    public float ClickTimer
    {
        get { return clickTimer; }
        private set { clickTimer = value; }
    }

    /// <summary>
    /// クリック距離有効範囲
    /// </summary>
    public float ClickLength
    {
        get { return clickLength; }
        private set { clickLength = value; }
    }

    #region Private Member

    // タッチデバイス
    private int[] touchState = new int[TOUCH_MAX_LENGTH];
    // タッチ開始時の座標
    private Vector2[] initTouchPosition = new Vector2[TOUCH_MAX_LENGTH];
    // タッチ更新時の座標
    private Vector2[] newTouchPosition = new Vector2[TOUCH_MAX_LENGTH];
    // タッチ前フレームの座標
    private Vector2[] prevTouchPosition = new Vector2[TOUCH_MAX_LENGTH];
    // タッチ開始時のタイマー
    private float[] initTouchTimer = new float[TOUCH_MAX_LENGTH];
    // タッチ更新時のタイマー
    private float[] newTouchTimer = new float[TOUCH_MAX_LENGTH];
    // タッチ前フレームのタイマー
    private float[] prevTouchTimer = new float[TOUCH_MAX_LENGTH];


    // 情報の再構築用
    private int[] touchIndex = new int[TOUCH_MAX_LENGTH];
    /// <summary>
    /// Sized one below TOUCH_MAX_LENGTH, so TOUCH_MAX_LENGTH must be at least 1 for this array to
    /// be created; at the current value of 1 it is empty.
    /// </summary>
    private int[] touchDeleteIndex = new int[TOUCH_MAX_LENGTH - 1];

    /// <summary>
    /// 端末情報を取得するプロパティ
    /// </summary>
    public int PlatformType
    {
        get { return platformType; }
        // Assignments OR into the stored bits rather than replacing them, so a bit once set stays
        // set and assigning 0 changes nothing.
        private set { platformType |= value; }
    }

    /// <summary>
    /// タッチ操作判定用メソッド
    /// タッチ操作を許可する端末かを返します
    /// </summary>
    bool CheckInputTouchEnable()
    {
        // True when either the Android or the iOS bit is set: a stored 1 gives 1 & 3 = 1, so touch
        // input is used, while a stored 4 gives 0 and the mouse is used.
        return ((PlatformType & PLATFORM_INPUT_TOUCH_ENABLE) > 0);
    }

    /// <summary>
    /// タッチ状態を操作するメソッド
    /// </summary>
    /// <param name="_index"> ユーザーインデックス指定 </param>
    /// <param name="_value"> 操作するタッチ状態 </param>
    public void OnTouchState(int _index, eTouchState _value)
    {
        // i.e. 指の本数とは関係ない
        if (_value == eTouchState.None) { Debug.Log("Error : TOUCH_STATE_NONEはResetTouchStateメソッドで設定してください"); return; }
        // OR adds one flag without touching the others, so several states can hold at once, for
        // example Began and Stationary on a mouse-press frame.
        touchState[_index] |= (int)_value;
    }
    /// <summary>
    /// タッチ状態を操作するメソッド
    /// </summary>
    /// <param name="_index"> ユーザーインデックス指定 </param>
    /// <param name="_value"> 操作するタッチ状態 </param>
    public void OffTouchState(int _index, eTouchState _value)
    {
        // i.e. 指の本数とは関係ない
        if (_value == eTouchState.None) { Debug.Log("Error : TOUCH_STATE_NONEはResetTouchStateメソッドで設定してください"); return; }
        // AND with the complement clears just that bit; clearing a bit that is already clear is
        // harmless, which the check methods rely on by clearing their flags every frame.
        touchState[_index] &= ~(int)_value;
    }
    /// <summary>
    /// タッチ状態を取得するメソッド
    /// </summary>
    /// <param name="_index"> ユーザーインデックス指定 </param>
    public int GetTouchState(int _index)
    {
        // Returns the raw eTouchState bits as an int; test a single state with (GetTouchState(i) &
        // (int)state) > 0, as GetTouch does.
        return touchState[_index];
    }

    /// <summary>
    /// 全てのタッチ状態を解除するメソッド
    /// </summary>
    public void ResetTouchState()
    {
        for (int i = 0; i < TOUCH_MAX_LENGTH; ++i)
        {
            ResetTouchState(i);
        }
    }
    /// <summary>
    /// 指定したインデックスのタッチ状態を全解除するメソッド
    /// </summary>
    /// <param name="_index"> ユーザーインデックス指定 </param>
    public void ResetTouchState(int _index)
    {
        touchState[_index] = (int)eTouchState.None;
    }

    /// <summary>
    /// タッチ開始時の座標及びデータ数を指定して上書きするメソッド
    /// </summary>
    /// <param name="_index"> ユーザーインデックス指定 </param>
    /// <param name="_value"> 上書きする初期座標 </param>
    public void SetInitTouchPosition(int _index, Vector2 _value)
    {
        initTouchPosition[_index] = _value;
    }
    /// <summary>
    /// タッチ開始時の座標及びデータ数を指定して取得するメソッド
    /// </summary>
    /// <param name="_index"> ユーザーインデックス指定 </param>
    public Vector2 GetInitTouchPosition(int _index)
    {
        return initTouchPosition[_index];
    }

    /// <summary>
    /// タッチ座標を指定して上書きするメソッド
    /// </summary>
    /// <param name="_index"> ユーザーインデックス指定 </param>
    /// <param name="_value"> 上書きするタッチ座標 </param>
    public void SetNewTouchPosition(int _index, Vector2 _value)
    {
        newTouchPosition[_index] = _value;
    }
    /// <summary>
    /// タッチ座標を取得するメソッド
    /// </summary>
    /// <param name="_index"> ユーザーインデックス指定 </param>
    public Vector2 GetNewTouchPosition(int _index)
    {
        return newTouchPosition[_index];
    }

    /// <summary>
    /// タッチ前フレームの座標を指定して上書きするメソッド
    /// </summary>
    /// <param name="_index"> ユーザーインデックス指定 </param>
    /// <param name="_value"> 上書きするタッチ過去座標 </param>
    public void SetPrevTouchPosition(int _index, Vector2 _value)
    {
        prevTouchPosition[_index] = _value;
    }
    /// <summary>
    /// タッチ前フレームの座標を取得するメソッド
    /// </summary>
    /// <param name="_index"> ユーザーインデックス指定 </param>
    public Vector2 GetPrevTouchPosition(int _index)
    {
        return prevTouchPosition[_index];
    }
    /// <summary>
    /// 現在のタッチ座標を取得するメソッド
    /// </summary>
    /// <param name="_index"> ユーザーインデックス指定 </param>
    public Vector2 GetNowTouchPosition(int _index)
    {
        if (CheckInputTouchEnable())
        {
            // Input.GetTouch needs an index below Input.touchCount, which Update's clamp
            // guarantees for indices below NowTouchCount in the same frame.
            return Input.GetTouch(_index).position;
        }
        else
        {
            // The Vector3 mouse position converts to Vector2 by dropping z; the index is ignored
            // on this path.
            return Input.mousePosition;
        }
    }

    /// <summary>
    /// タッチ開始時間を指定して上書きするメソッド
    /// </summary>
    /// <param name="_index"> ユーザーインデックス指定 </param>
    /// <param name="_value"> 上書きするタイマー </param>
    public void SetInitTouchTimer(int _index, float _value)
    {
        initTouchTimer[_index] = _value;
    }
    /// <summary>
    /// タッチ開始時間を取得するメソッド
    /// </summary>
    /// <param name="_index"> ユーザーインデックス指定 </param>
    public float GetInitTouchTimer(int _index)
    {
        return initTouchTimer[_index];
    }

    /// <summary>
    /// タッチ時間を指定して上書きするメソッド
    /// </summary>
    /// <param name="_index"> ユーザーインデックス指定 </param>
    /// <param name="_value"> 上書きするタイマー </param>
    public void SetNewTouchTimer(int _index, float _value)
    {
        newTouchTimer[_index] = _value;
    }
    /// <summary>
    /// タッチ時間を取得するメソッド
    /// </summary>
    /// <param name="_index"> ユーザーインデックス指定 </param>
    public float GetNewTouchTimer(int _index)
    {
        return newTouchTimer[_index];
    }

    /// <summary>
    /// タッチ前フレームの時間を指定して上書きするメソッド
    /// </summary>
    /// <param name="_index"> ユーザーインデックス指定 </param>
    /// <param name="_value"> 上書きするタイマー </param>
    public void SetPrevTouchTimer(int _index, float _value)
    {
        prevTouchTimer[_index] = _value;
    }
    /// <summary>
    /// タッチ前フレームの時間を取得するメソッド
    /// </summary>
    /// <param name="_index"> ユーザーインデックス指定 </param>
    public float GetPrevTouchTimer(int _index)
    {
        return prevTouchTimer[_index];
    }

    /// <summary>
    /// タッチ情報のインデックスを指定して上書きするメソッド
    /// </summary>
    /// <param name="_index"> ユーザーインデックス指定 </param>
    /// <param name="_value"> 上書きするデータインデックス </param>
    public void SetTouchIndex(int _index, int _value)
    {
        touchIndex[_index] = _value;
    }
    /// <summary>
    /// タッチ情報のインデックスを取得するメソッド
    /// </summary>
    /// <param name="_index"> ユーザーインデックス指定 </param>
    public int GetTouchIndex(int _index)
    {
        return touchIndex[_index];
    }

    /// <summary>
    /// 消去インデックスを格納するメソッド
    /// </summary>
    /// <param name="_value"> 格納する消去インデックス </param>
    public void SetTouchDeleteIndex(int _value)
    {
        for (int i = 0; i < touchDeleteIndex.Length; ++i)
        {
            if (touchDeleteIndex[i] == -1) continue;
            touchDeleteIndex[i] = _value;
            break;
        }
    }
    /// <summary>
    /// 格納されている消去インデックスを取得するメソッド
    /// </summary>
    public int GetTouchDeleteIndex(int _index)
    {
        // Returns -1, the same value that marks a free slot, when the array is empty, which is its
        // length while TOUCH_MAX_LENGTH is 1.
        if (touchDeleteIndex.Length == 0) return -1;
        else return touchDeleteIndex[_index];
    }
    /// <summary>
    /// 格納されている消去インデックスを全て消去するメソッド
    /// </summary>
    public void ResetTouchDeleteIndex()
    {
        for (int i = 0; i < touchDeleteIndex.Length; ++i)
        {
            // -1 marks a free slot and is the end marker that TouchIndexDeletePack stops at.
            touchDeleteIndex[i] = -1;
        }
    }

    /// <summary>
    /// 現在のタッチ数を取得するプロパティ
    /// </summary>
    int NowTouchCount { get; set; }

    #endregion /* Private Member */

    #region MonoBehaviour Callbacks
    /// <summary>
    /// Runs CheckInstance before any field setup, then fixes the platform bits and starts every
    /// per-pointer slot at known values through Init.
    /// </summary>
    void Awake()
    {
        // アタッチされているか確認して、残ってたら実行
        CheckInstance();

        PlatformType = 0;
        // Because the setter ORs, the line before leaves the bits as they were (0 on a fresh
        // component), and this line adds 1, PLATFORM_TYPE_ANDROID. CheckInputTouchEnable therefore
        // returns true, and Update reads Input.touchCount and Input.GetTouch rather than the
        // mouse, whatever the device.
        PlatformType = 1;        // プロセス時に入れます

        // 変数初期化
        Init();
    }

    /// <summary>
    /// 変数初期化メソッド
    /// Awake()時に走る
    /// </summary>
    void Init()
    {
        // Every slot up to TOUCH_MAX_LENGTH starts with flags None and zero positions and times,
        // not just the slots below NowTouchCount.
        ResetTouchState();
        NowTouchCount = 0;
        for (int i = 0; i < TOUCH_MAX_LENGTH; ++i)
        {
            SetInitTouchPosition(i, Vector2.zero);
            SetNewTouchPosition(i, Vector2.zero);
            SetPrevTouchPosition(i, Vector2.zero);
            SetInitTouchTimer(i, 0);
            SetNewTouchTimer(i, 0);
            SetPrevTouchTimer(i, 0);
        }
        // Fills the delete list with -1 so TouchIndexDeletePack treats it as empty.
        ResetTouchDeleteIndex();
    }

    /// <summary>
    /// アップデートメソッド
    /// </summary>
    void Update()
    {
        // 有効化確認
        if (!IsEnable) return;

        // 端末に応じてタッチ数を変更
        if (CheckInputTouchEnable())
        {
            NowTouchCount = Input.touchCount;
            // With two fingers down and TOUCH_MAX_LENGTH of 1, only touch 0 is processed, which
            // keeps every index inside the single-slot arrays.
            if (NowTouchCount > TOUCH_MAX_LENGTH) NowTouchCount = TOUCH_MAX_LENGTH;
            // タッチ操作を行っていない時は、初期化を行って早期リターン
            if (NowTouchCount == 0)
            {
                // With no finger down the check methods have no touch to read, so all flags are
                // cleared here; this is what removes Ended and Clicked in the frame after a finger
                // lifts.
                ResetTouchState();
                return;
            }
        }
        else
        {
            // マウスは常に１
            NowTouchCount = 1;
        }

        // タッチ管理プロセス
        TouchControl();
    }

    /// <summary>
    /// タッチ情報管理メソッド
    /// </summary>
    void TouchControl()
    {
        // Read once so all three checks use the same input source this frame. Began runs first
        // because it sets the index map and press data that the hold and end checks then read.
        bool isTouchEnable = CheckInputTouchEnable();

        // タッチ数に応じてループ
        for (int i = 0; i < NowTouchCount; ++i)
        {
            // タッチ開始
            TouchCheckBegan(isTouchEnable, i);

            // タッチ情報が格納してあるインデックスを取得
            int tmpData = GetTouchIndex(i);

            // タッチ中
            TouchCheckHold(isTouchEnable, i, tmpData);

            // タッチ終了
            TouchCheckEnded(isTouchEnable, i, tmpData);
        }

        // タッチ情報のインデックスを再構築
        TouchIndexDeletePack();
    }

    /// <summary>
    /// タッチ情報開始管理メソッド
    /// </summary>
    void TouchCheckBegan(bool _touchEnable, int _index)
    {
        bool isBegin = false;
        // デバイス毎に処理を分ける
        if (_touchEnable)
        {
            if (Input.GetTouch(_index).phase == TouchPhase.Began)
            {
                isBegin = true;
            }
        }
        else
        {
            if (Input.GetMouseButtonDown(0))
            {
                isBegin = true;
            }
        }

        if (isBegin)
        {
            // Began is stored under the pointer index, while the hold and end checks use the
            // mapped data index; the two match because a press maps index i to itself.
            OnTouchState(_index, eTouchState.Began);

            //時間初期化
            SetInitTouchTimer(_index, Time.realtimeSinceStartup);
            // Press time and current time are both set to now, and on the next lines both
            // positions are set to the live point, so elapsed time and distance start at zero.
            SetNewTouchTimer(_index, Time.realtimeSinceStartup);
            //座標初期化
            SetInitTouchPosition(_index, GetNowTouchPosition(_index));
            SetNewTouchPosition(_index, GetNowTouchPosition(_index));

            // 情報のインデックスを再構築
            SetTouchIndex(_index, _index);
        }
        else
        {
            // Cleared on any frame without a new press, so Began lasts a single Update.
            OffTouchState(_index, eTouchState.Began);
        }
    }

    /// <summary>
    /// タッチ情報ホールド、ドラッグ、ムーブ管理メソッド
    /// </summary>
    void TouchCheckHold(bool _touchEnable, int _index, int _dataIndex)
    {
        bool isHolding = false;
        // デバイス毎に処理を分ける
        if (_touchEnable)
        {
            // The Began, Ended and Canceled phases fall to the else branch, which clears Moved and
            // Stationary.
            if (Input.GetTouch(_index).phase == TouchPhase.Stationary ||
                Input.GetTouch(_index).phase == TouchPhase.Moved)
            {
                isHolding = true;
            }
        }
        else
        {
            // GetMouseButton is also true on the press frame, so for the mouse the hold path runs
            // in the same Update as Began.
            if (Input.GetMouseButton(0))
            {
                isHolding = true;
            }
        }

        if (isHolding)
        {
            // 何もしていないならStationaryをセット（切り替え時のみ）
            bool isMoving = true;
            if (_touchEnable)
            {
                if (Input.GetTouch(_index).phase == TouchPhase.Stationary) isMoving = false;
            }
            else
            {
                // Compares against the position stored at the last move or at the press. On the
                // press frame that was just set to the live mouse position, so the distance is 0
                // and Stationary is set alongside Began.
                if (Vector2.Distance(Input.mousePosition, GetNewTouchPosition(_dataIndex)) < 0.00001f) isMoving = false;
            }
            if (!isMoving)
            {
                OnTouchState(_dataIndex, eTouchState.Stationary);
                OffTouchState(_dataIndex, eTouchState.Moved);
            }
            else
            {
                //前場所更新
                SetPrevTouchPosition(_dataIndex, GetNewTouchPosition(_dataIndex));
                // The previous position and time are copied from the last stored sample before it
                // is overwritten, so new minus prev gives the step and duration of this move. They
                // change only on moving frames.
                SetPrevTouchTimer(_dataIndex, GetNewTouchTimer(_dataIndex));

                OnTouchState(_dataIndex, eTouchState.Moved);
                OffTouchState(_dataIndex, eTouchState.Stationary);

                //新場所更新
                SetNewTouchTimer(_dataIndex, Time.realtimeSinceStartup);
                // Reads the live position by pointer index but stores it under the data index.
                SetNewTouchPosition(_dataIndex, GetNowTouchPosition(_index));

            }
        }
        else
        {
            OffTouchState(_dataIndex, eTouchState.Moved);
            OffTouchState(_dataIndex, eTouchState.Stationary);
        }
    }

    /// <summary>
    /// タッチ情報終了管理メソッド
    /// </summary>
    void TouchCheckEnded(bool _touchEnable, int _index, int _dataIndex)
    {
        bool isEnd = false;
        bool isCancel = false;
        // デバイス毎に処理を分ける
        if (_touchEnable)
        {
            // Ended and Canceled are separate phases; a cancel also sets isEnd, so Ended is
            // flagged, but isCancel blocks Clicked.
            if (Input.GetTouch(_index).phase == TouchPhase.Ended)
            {
                isEnd = true;
            }
            if (Input.GetTouch(_index).phase == TouchPhase.Canceled)
            {
                isEnd = true;
                isCancel = true;
            }
        }
        else
        {
            // GetMouseButtonUp is true only in the release frame, when GetMouseButton is already
            // false, so the hold check has just cleared Moved and Stationary.
            if (Input.GetMouseButtonUp(0))
            {
                isEnd = true;
            }
        }

        if (isEnd)
        {
            OnTouchState(_dataIndex, eTouchState.Ended);

            // Elapsed time runs from the press, not from the last move, and distance from the
            // press position to the live release point; both limits are inclusive. With the
            // defaults, a release 0.10 s and 30 px away sets Clicked, while one at 0.20 s or 60 px
            // does not.
            if (ClickTimer >= (Time.realtimeSinceStartup - GetInitTouchTimer(_dataIndex)) &&
                ClickLength >= Vector2.Distance(GetNowTouchPosition(_index), GetInitTouchPosition(_dataIndex)) &&
                !isCancel)
            {
                OnTouchState(_dataIndex, eTouchState.Clicked);
            }

            // Only a pointer other than the last one counted this frame is queued; with
            // NowTouchCount of 1 the only index is 0, the last, so nothing is queued.
            if (_index != (NowTouchCount - 1))
            {
                // 末尾以外のときは情報を詰める必要がある
                // 削除情報に格納
                SetTouchDeleteIndex(_index);
            }
        }
        else
        {
            OffTouchState(_dataIndex, eTouchState.Ended);
            // Cleared on the next frame that is not a release, so Ended and Clicked each last a
            // single Update.
            OffTouchState(_dataIndex, eTouchState.Clicked);
        }
    }

    /// <summary>
    /// タッチ情報のインデックス再構築メソッド
    /// </summary>
    void TouchIndexDeletePack()
    {
        // GetTouchDeleteIndex(0) is -1 when the array is empty, so while TOUCH_MAX_LENGTH is 1
        // this method returns here every frame.
        if (GetTouchDeleteIndex(0) == -1) return;
        // インデックスの詰める処理
        int n = 0;
        for (int i = 0; ; ++i)
        {
            int tmpDeleteIndex = GetTouchDeleteIndex(i);
            // 処理終了の合図
            if (tmpDeleteIndex == -1) break;
            // 詰めたインデックスを参照
            tmpDeleteIndex -= n;

            // 消すデータにより参照キー変更
            for (int j = tmpDeleteIndex; j < 0; ++j)
            {
                SetTouchIndex(j, GetTouchIndex(j + 1));
            }

            // キー省略の為のデータを加算
            ++n;
        }

        // 削除情報のリセット
        ResetTouchDeleteIndex();
    }

    /// <summary>
    /// タッチ指定の対象インデックスを取得するプロパティ
    /// </summary>
    /// <value>The index of the touch target.</value>
    public int TouchTargetIndex { get; private set; }

    /// <summary>
    /// デフォルト画面全体のGetTouchメソッド
    /// </summary>
    /// <param name="_value">取得したいタッチ状態</param>
    /// <returns>true→タッチOK / false→タッチNG</returns>
    public bool GetTouch(eTouchState _value)
    {
        // The rect starts at (-512, -512) and measures Screen.width + 512 by Screen.height + 512,
        // so it spans x from -512 up to Screen.width and y from -512 up to Screen.height. On a
        // 1920×1080 screen that is [-512, 1920) by [-512, 1080), which includes every on-screen
        // point.
        return GetTouch(_value, new Rect(
            -512f, -512f,
            Screen.width + 512, Screen.height + 512
        ));
    }

    /// <summary>
    /// 指定1箇所のGetTouchメソッド
    /// </summary>
    /// <param name="_value">取得したいタッチ状態</param>
    /// <param name="_rect">取得箇所</param>
    /// <returns>true→タッチOK / false→タッチNG</returns>
    public bool GetTouch(eTouchState _value, Rect _rect)
    {
        // Checks pointers in order and stops at the first match, storing its loop index in
        // TouchTargetIndex; with no match, TouchTargetIndex keeps its previous value.
        for (int i = 0; i < NowTouchCount; ++i)
        {
            if (GetTouch(_value, _rect, i))
            {
                TouchTargetIndex = i;
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// 指定情報に基づいた指定1箇所のGetTouchメソッド
    /// </summary>
    /// <param name="_value">取得したいタッチ状態</param>
    /// <param name="_rect">取得箇所</param>
    /// <param name="_index">取得対象情報インデックス</param>
    /// <returns>true→タッチOK / false→タッチNG</returns>
    public bool GetTouch(eTouchState _value, Rect _rect, int _index)
    {
        // Maps the pointer index to the slot that holds its data.
        int tmpData = GetTouchIndex(_index);

        // タッチ条件がHoldならば、移動中と静止中の有無チェック
        if (_value == eTouchState.Hold)
        {
            // The check methods never store Hold, so it is answered by recursing for Moved or
            // Stationary, each with its own rect test.
            return
                GetTouch(eTouchState.Moved, _rect, _index) ||
                GetTouch(eTouchState.Stationary, _rect, _index);
        }
        // いずれでもない場合のみチェック
        if ((GetTouchState(tmpData) & (int)_value) > 0)
        {
            // Several flags can be set at once; the state asked for decides which stored position
            // is tested.
            switch (_value)
            {
                case eTouchState.Began:
                    // Tested against the press position, so a match means the press started inside
                    // the rect.
                    return _rect.Contains(GetInitTouchPosition(tmpData));

                case eTouchState.Canceld:
                // Canceld and None return false even when their bit is set; for None the bit test
                // above already fails, since x & 0 is 0.
                case eTouchState.None:
                    break;

                default:
                    // Moved, Stationary, Ended and Clicked test the latest stored position. For
                    // Ended and Clicked that is the last move or press position, not the release
                    // point.
                    return _rect.Contains(GetNewTouchPosition(tmpData));
            }
        }

        return false;
    }

    /// <summary>
    /// タッチ指定情報に基づいた座標取得メソッド
    /// </summary>
    /// <param name="_index">取得対象情報インデックス</param>
    public Vector2 GetPositon(int _index)
    {
        return GetNewTouchPosition(GetTouchIndex(_index));
    }

    /// <summary>
    /// タッチ開始指定情報に基づいた座標取得メソッド
    /// </summary>
    /// <param name="_index">取得対象情報インデックス</param>
    public Vector2 GetPositonInit(int _index)
    {
        return GetInitTouchPosition(GetTouchIndex(_index));
    }

    /// <summary>
    /// タッチ開始例外座標動的変更メソッド
    /// </summary>
    /// <param name="_index">取得対象情報インデックス</param>
    public void SetPositionInitException(int _index, Vector2 _vec)
    {
        // Writes data slot _index directly, without the GetTouchIndex mapping that the getters
        // apply; the two agree while each pointer maps to itself, and the next press overwrites
        // the value.
        SetInitTouchPosition(_index, _vec);
    }

    /// <summary>
    /// タッチ開始と終了のベクトル角度を取得するメソッド
    /// </summary>
    /// <param name="_index">取得対象情報インデックス</param>
    public float GetAngleStart(int _index)
    {
        // Passes Util.AngleSignVector2 the reference direction Vector2.up and the vector from the
        // press position to the latest stored position.
        return Util.AngleSignVector2(
            Vector2.up,
            GetNewTouchPosition(GetTouchIndex(_index)) - GetInitTouchPosition(GetTouchIndex(_index))
        );
    }

    /// <summary>
    /// タッチ開始と終了の距離を取得するメソッド
    /// </summary>
    /// <param name="_index">取得対象情報インデックス</param>
    public float GetDistanceInit(int _index)
    {
        // Stays at its last value after release until the next press sets both positions to the
        // same point, which gives 0.
        return Vector2.Distance(
            GetNewTouchPosition(GetTouchIndex(_index)),
            GetInitTouchPosition(GetTouchIndex(_index))
        );
    }
    #endregion /* MonoBehaviour Callbacks */
}

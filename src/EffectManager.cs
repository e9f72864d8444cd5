/*
 * Pools and drives SpriteStudio effect instances through one component. Start binds pre-placed
 * child objects to the serialized slot list, and only after that does CreateEffect accept
 * requests. CreateEffect reuses the first slot whose IsView is false or instantiates a new parent,
 * spawns the effect prefab under it, leaves it stopped in standby and returns the slot index.
 * Callers pass that index to PlayWaitingAnimetion, PauseOn/PauseOff or RequestDestory.
 * SpriteStudio calls back into PlayEnd, which frees the slot, and into GetUserData, which turns
 * animation events into a sound, damage display, screen shake, flash or event-wait release.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// スプライトスタジオのエフェクトの管理
/// </summary>
public class EffectManager : SingletonMonoBehaviour<EffectManager>
{
    #region クラス
    /// <summary>
    /// One pooled slot: a parent object that hosts one effect instance, plus the flags that
    /// CreateEffect, the play/pause methods and the SpriteStudio callbacks read and write to track
    /// its state.
    /// </summary>
    [System.Serializable]
    public class EffectViewClass
    {
        #region コンストラクタ
        /// <summary>
        /// Only _obj is passed by CreateEffect when it grows the pool, so new slots start not in
        /// view, not waiting and with zero delay; IsEventWait starts true and IsPause false.
        /// </summary>
        public EffectViewClass(GameObject _obj, bool _isView = false, bool _isWait = false, float _delay = 0.0f, bool _isBattle = true)
        {
            ViewObject = _obj;
            IsView     = _isView;
            IsWaiting  = _isWait;
            DelayTime  = _delay;
            IsBattle   = _isBattle;
            IsEventWait = true;
            IsPause    = false;
        }
        #endregion

        #region メンバ変数と関数と処理
        /// <summary>
        /// スプライトスタジオの親オブジェクト
        /// </summary>
        public GameObject ViewObject {
            get { return viewObject; }
            set { viewObject = value; }
        }

        /// <summary>
        /// Parent object whose transform carries the effect's scale and position; the effect prefab
        /// itself is parented under it.
        /// </summary>
        [SerializeField]
        private GameObject viewObject;


        /// <summary>
        /// 描画状態
        /// </summary>
        public bool IsView {
            get { return isView; }
            set { isView = value; }
        }

        /// <summary>
        /// True while the slot is occupied; CreateEffect picks only slots where this is false, and
        /// only PlayEnd sets it back to false.
        /// </summary>
        [SerializeField]
        private bool isView;


        /// <summary>
        /// エフェクトスタンバイ状態
        /// </summary>
        public bool IsWaiting {
            get { return isWaiting; }
            set { isWaiting = value; }
        }

        /// <summary>
        /// True from CreateEffect until the effect is started by one of the play methods or
        /// cancelled by RequestDestory; PauseOn and PauseOff skip slots in this state.
        /// </summary>
        [SerializeField]
        private bool isWaiting;


        /// <summary>
        /// エフェクトディレイタイム
        /// </summary>
        public float DelayTime {
            get { return delayTime; }
            set { delayTime = value; }
        }

        /// <summary>
        /// Seconds to wait before a standby effect is shown, built in CreateEffect from the delay
        /// and combo counts.
        /// </summary>
        [SerializeField]
        private float delayTime;


        /// <summary>
        /// エフェクトと同時に稼働するイベントを緊急終了させるための判定
        /// </summary>
        public bool IsPause;


        /// <summary>
        /// バトルシーンで生成されているかどうか
        /// </summary>
        [SerializeField]
        public bool IsBattle = true;


        /// <summary>
        /// 表示イベントにて、エフェクトの終了を待つかどうかの判定
        /// </summary>
        public bool IsEventWait = true;
        #endregion
    }
    #endregion


    #region メンバ変数
    /// <summary>
    /// プレハブのベースパス
    /// </summary>
    private const string EFF_PREFAB_PATH = "Effects/";
    /// <summary>
    /// 描画オブジェクトのベースパス
    /// </summary>
    private const string VIEW_OBJECT_PATH = "View_";
    /// <summary>
    /// SE再生
    /// </summary>
    private const int USER_DATA_KIND_SE = 0;
    /// <summary>
    /// バトル演出：ダメージ表示
    /// </summary>
    private const int USER_DATA_KIND_DAMAGE = 1;
    /// <summary>
    /// バトル演出：画面震え
    /// </summary>
    private const int USER_DATA_KIND_SHAKE = 2;
    /// <summary>
    /// 迫力演出：画面点滅
    /// </summary>
    private const int USER_DATA_KIND_FLASH = 3;
    /// <summary>
    /// 表示イベント用：イベントエフェクトの終了検知
    /// </summary>
    private const int USER_DATA_KIND_EVENT_WAIT = 4;

    /// <summary>
    /// スプライトスタジオの親オブジェクトのリストです。
    /// </summary>
    public List<EffectViewClass> ViewList {
        get { return viewList; }
        set { viewList = value; }
    }

    /// <summary>
    /// Pool of effect slots; an index returned by CreateEffect stays valid for this list until
    /// DataClear empties it.
    /// </summary>
    [SerializeField]
    private List<EffectViewClass> viewList = new List<EffectViewClass>();


    /// <summary>
    /// スプライトスタジオの親オブジェクトのプレハブ。
    /// </summary>
    public GameObject EffectView {
        get { return effectView; }
        set { effectView = value; }
    }

    /// <summary>
    /// Prefab instantiated as a new slot parent whenever no free slot exists.
    /// </summary>
    [SerializeField]
    private GameObject effectView;


    /// <summary>
    /// 同時攻撃エフェクトのディレイタイム
    /// </summary>
    public float MutiPlayDelayTime{
        get { return mutilPlayDelayTime; }
        set { mutilPlayDelayTime = value; }
    }

    /// <summary>
    /// Seconds added per unit of _delayCount in CreateEffect.
    /// </summary>
    [Header("----- Multi -----")]
    [SerializeField]
    private float mutilPlayDelayTime = 0.12f;
    
    
    /// <summary>
    /// ヒットエフェクトのディレイタイム
    /// </summary>
    public float ComboDelayTime
    {
        get { return comboDelayTime; }
        set { comboDelayTime = value; }
    }

    /// <summary>
    /// Seconds added per unit of _comboCount in CreateEffect.
    /// </summary>
    [Header("----- Combo -----")]
    [SerializeField]
    private float comboDelayTime = 0.23f;

    
    /// <summary>
    /// ヒット時のランダム影響の最小値
    /// </summary>
    public float ComboRndPosMin
    {
        get { return comboRndPosMin; }
        set { comboRndPosMin = value; }
    }

    /// <summary>
    /// Lower bound of the random offset added to x and y when _comboCount is above zero.
    /// </summary>
    [SerializeField]
    private float comboRndPosMin = -1.0f;


    /// <summary>
    /// ヒット時のランダム影響の最大値
    /// </summary>
    public float ComboRndPosMax
    {
        get { return comboRndPosMax; }
        set { comboRndPosMax = value; }
    }

    /// <summary>
    /// Upper bound of that random offset; Random.Range on floats can return either bound.
    /// </summary>
    [SerializeField]
    private float comboRndPosMax = 1.0f;


    /// <summary>
    /// エフェクトの奥行き
    /// </summary>
    [Header("----- View Layer -----")]
    [SerializeField]
    private float BattlePositionZ;
    /// <summary>
    /// フィールドシーンのエフェクト奥行き
    /// </summary>
    [SerializeField]
    private float FieldPositionZ = -0.5f;
    /// <summary>
    /// 各レイヤーごとの加算値
    /// </summary>
    [SerializeField]
    private float[] ViewLayerList;


    /// <summary>
    /// 描画オブジェクトのリストが準備できているかどうか
    /// </summary>
    private bool IsListCreate { get; set; }

    /// <summary>
    /// エフェクトのシェイクタイム
    /// </summary>
    [Header("----- User Data -----")]
    [SerializeField]
    private float EffectShakeTime = 0.5f;

    /// <summary>
    /// エフェクトの点滅
    /// </summary>
    [SerializeField]
    private float EffectFlashTime = 0.5f;
    #endregion


    #region メンバ関数
    /// <summary>
    /// 起動
    /// </summary>
    private void Awake()
    {
        // IsListCreate stays false until Start has bound the slot objects, so CreateEffect called
        // before then returns -1.
        CheckInstance();
        IsListCreate = false;
    }


    /// <summary>
    /// 開始
    /// </summary>
    private void Start()
    {
        if (!IsListCreate)
        {
            // Slots serialized without an object are bound to the child named "View_" plus their
            // list index, for example index 2 to "View_2".
            int _len = ViewList.Count;
            for (int i = 0;  i < _len; i++)
            {
                if (ViewList[i].ViewObject == null)
                {
                    ViewList[i].ViewObject = transform.Find(VIEW_OBJECT_PATH + i.ToString()).gameObject;
                }
            }

            IsListCreate = true;
        }
    }


    /// <summary>
    /// 全ての描画オブジェクトを破棄してリストを空にする
    /// </summary>
    public void DataClear()
    {
        // Destroys every slot parent together with its effect children and empties the list;
        // IsListCreate stays true, so the next CreateEffect instantiates fresh slots from
        // EffectView.
        if (IsListCreate)
        {
            int _len = ViewList.Count;
            for (int i = _len - 1; i >= 0; i--)
            {
                Destroy(ViewList[i].ViewObject);
            }

            ViewList.Clear();
        }
    }
    
    
    #region エフェクトの設定
    /// <summary>
    /// エフェクトのデータを作る
    /// </summary>
    /// <remarks>dataHeader.csの値を参照してください</remarks>
    /// <param name="_id">データのインデックス</param>
    /// <param name="_pos">座標</param>
    /// <param name="_isLoop">ループ再生かどうか</param>
    /// <param name="_delayCount">発射ディレイタイムのカウント</param>
    /// <param name="_comboCount">ヒットディレイタイムのカウント</param>
    /// <param name="_isBattle">バトルシーンで処理されているかどうか</param>
    /// <param name="_isLost">シーン遷移時に消滅する挙動かどうか</param>
    public int CreateEffectDataList(int _id, Vector2 _pos, bool _isLoop, int _delayCount, int _comboCount, bool _isBattle = true, bool _isLost = true)
    {
        // Looks up row _id of the shared effect tables and forwards it to CreateEffect, so the
        // return value is likewise the slot index or -1.
        OriginalGameData _og = SingletonMonoBehaviour<OriginalGameData>.Instance;
        // Column 0 of effStr is the prefab name; effData columns 1 and 2 become action ID and
        // speed. Scale divides column 3 by 1000 in battle (1500 gives 1.5) but column 4 by 10000
        // in the field (15000 gives 1.5). Column 5 is the view layer and column 6 times 0.0001 is
        // the extra Z.
        return CreateEffect(_og.effStr[_id, 0], _og.effData[_id, 1], _og.effData[_id, 2], _isBattle ? (_og.effData[_id, 3] / 1000.0f) : (_og.effData[_id, 4] / 10000.0f), _pos, _isLoop, _delayCount, _comboCount, _isBattle, _isLost, _og.effData[_id, 5], _og.effData[_id, 6] * 0.0001f);
    }


    /// <summary>
    /// エフェクトを生成する
    /// </summary>
    /// <param name="_prefab">プレハブ名</param>
    /// <param name="_actionID">アクションID</param>
    /// <param name="_speed">カットの再生速度</param>
    /// <param name="_scale">スケール</param>
    /// <param name="_pos">座標</param>
    /// <param name="_isLoop">ループ再生かどうか</param>
    /// <param name="_delayCount">発射ディレイタイムのカウント</param>
    /// <param name="_comboCount">ヒットディレイタイムのカウント</param>
    /// <param name="_isBattle">バトルシーンで処理されているかどうか</param>
    /// <param name="_isLost">シーン遷移時に消滅する挙動かどうか</param>
    /// <param name="_viewLayer">レベル</param>
    /// <param name="_addZ">追加の座標Zポジション</param>
    public int CreateEffect(string _prefab, int _actionID, int _speed, float _scale, Vector2 _pos, bool _isLoop, int _delayCount, int _comboCount, bool _isBattle = true, bool _isLost = true, int _viewLayer = 0, float _addZ = 0.0f)
    {
        // Returns -1 without creating anything until Start has prepared the slot list.
        if (IsListCreate)
        {
            //*----- ビューの割り当て -----*//

            // リストにて、IsView が false のところに割り当てる
            int _index = -1;

            int _len = ViewList.Count;
            for (int i = 0; i < _len; i++)
            {
                if (!ViewList[i].IsView)
                {
                    _index = i;
                    break;
                }
            }

            // リストの中に使用可能なエフェクトがなければ、新規に作成
            if (_index == -1)
            {
                // 新しいエフェクトの親を生成
                GameObject _eff = Instantiate(EffectView);
                // Passing false keeps the prefab's local transform, so the new slot sits relative
                // to this manager like the pre-placed ones do.
                _eff.transform.SetParent(this.transform, false);

                // リストに新しく加える
                ViewList.Add(new EffectViewClass(_eff));

                _index = ViewList.Count - 1;
            }


            //*----- エフェクトを割り当てて初期値設定 -----*//

            // このスクリプトのビューステータスを描画オブジェクトに挿入
            ViewList[_index].IsView = true;


            // 描画開始（プレハブからオブジェクトを生成して親オブジェクトに子として挿入）
            GameObject _effView = (GameObject)Instantiate(Resources.Load(EFF_PREFAB_PATH + _prefab));
            // The effect goes under the slot parent, so the scale and position set below on the
            // parent apply to it.
            _effView.transform.SetParent(ViewList[_index].ViewObject.transform, false);

            // SpriteStudioのバーツの取得を行う
            Script_SpriteStudio_Root _effRoot = _effView.GetComponent<Script_SpriteStudio_Root>();

            // 受信関数からリストを参照できるようにインデックスを持たせる
            _effRoot.ListIndex = _index;

            // 再生開始前に描画を切っておく
            _effRoot.FlagHideForce = true;

            // 初期状態ではアニメーションを停止させておく
            _effRoot.FlagAnimationStopInitial = true;

            // エフェクトのアニメーションを予め指定して描画を切る（アニメーションごとにエフェクトのプレハブが存在している）
            _effRoot.IndexAnimation = _actionID;

            // ピンポン再生を切る
            _effRoot.FlagPingpong = false;

            // エフェクトの再生スピードを調整
            _effRoot.RateSpeedInitial = _speed / 100.0f;
            // Speed is a percentage: 150 gives a rate of 1.5. In battle, an enabled debug speed
            // then multiplies it, so a debug speed of 2 turns that into 3.
            if (_isBattle && SingletonMonoBehaviour<DebugController>.Instance.IsDebugBattleSpeedEffect)
            {
                _effRoot.RateSpeedInitial *= SingletonMonoBehaviour<DebugController>.Instance.DebugBattleSpeed;
            }

            // ループモードに設定で初期演出を合わせる
            _effRoot.TimesPlay = _isLoop ? 0 : 1;

            // エフェクトの大きさを調整
            ViewList[_index].ViewObject.transform.localScale = new Vector3(_scale, _scale, ViewList[_index].ViewObject.transform.localScale.z);

            // バトルシーンの消去イベントを持たせる（シーン変更で消滅する：バトルフィールド用のエフェクト管理）
            if (_isLost)
            {
                // Only effects that end on their own with PlayEnd attached ever free their slot;
                // with _isLost false the slot stays marked in view until RequestDestory attaches
                // PlayEnd.
                _effRoot.FunctionPlayEnd = PlayEnd;
            }
            else
            {
                _effRoot.FunctionPlayEnd = null;
            }

            // 演出イベント時の受信関数を挿入
            _effRoot.FunctionUserData = GetUserData;

            // ヒット数に応じて、座標にランダムポジションを加算
            if (_comboCount > 0)
            {
                // Combo hits get scattered: with the default bounds each axis moves by a random
                // amount from -1 to 1.
                _pos.x += Random.Range(ComboRndPosMin, ComboRndPosMax);
                _pos.y += Random.Range(ComboRndPosMin, ComboRndPosMax);
            }

            // フィールドシーンのレベル設定
            float _baseZ = _isBattle ? BattlePositionZ : FieldPositionZ;
            if (!_isBattle)
            {
                // Only field effects add a per-layer depth from ViewLayerList, indexed by
                // _viewLayer; battle effects ignore the layer.
                _baseZ += ViewLayerList[_viewLayer];
            }

            // エフェクトの座標をセット
            ViewList[_index].ViewObject.transform.localPosition = new Vector3(_pos.x, _pos.y, _baseZ + _addZ);

            // ディレイ情報を作成
            ViewList[_index].DelayTime = _delayCount * MutiPlayDelayTime;
            // Default delay is _delayCount times 0.12 plus _comboCount times 0.23, so counts 2 and
            // 1 give 0.24 + 0.23 = 0.47 seconds.
            ViewList[_index].DelayTime += _comboCount * ComboDelayTime;
            ViewList[_index].IsBattle = _isBattle;


            // アニメーションの初回指定（発射しないでスタンバイ）
            _effRoot.AnimationPlay(-1, -1, -1, 0.0f);
            // Playing then stopping at once sets up the animation state without running it; the
            // effect stays hidden until a play method clears FlagHideForce.
            _effRoot.AnimationStop();

            // スタンバイ状態に
            ViewList[_index].IsWaiting = true;
            ViewList[_index].IsEventWait = true;

            ViewList[_index].IsPause = false;

            // Callers keep this index to start, pause or end this particular effect later.
            return _index;
        }
        else
        {
            return -1;
        }
    }


    /// <summary>
    /// 追加されているエフェクトの内、
    /// スタンバイ状態が true であるものを再生させる。
    /// </summary>
    public void PlayWaitingAnimetion(int _index)
    {
        // IsWaiting is cleared before any delay starts, so a second call for the same index does
        // nothing even while the delay is still pending.
        if (ViewList[_index].IsWaiting)
        {
            ViewList[_index].IsWaiting = false;
            Script_SpriteStudio_Root m_eff = ViewList[_index].ViewObject.GetComponentInChildren<Script_SpriteStudio_Root>();
            if (ViewList[_index].DelayTime > 0.0f)
            {
                // The coroutine runs on this manager and captures m_eff, which shows and plays the
                // effect once DelayTime seconds have passed.
                StartCoroutine(Util.DelayMethodTime(ViewList[_index].DelayTime, () =>
                {
                    m_eff.FlagHideForce = false;
                    m_eff.AnimationPlay();
                }));
            }
            else
            {
                m_eff.FlagHideForce = false;
                m_eff.AnimationPlay();
            }
        }
    }


    /// <summary>
    /// 全てのエフェクトで実行。<br/>
    /// 追加されているエフェクトの内、
    /// スタンバイ状態が true であるものを再生させる。
    /// </summary>
    public void PlayWaitingAllAnimetion()
    {
        if (IsListCreate)
        {
            int _len = ViewList.Count;
            for (int i = 0; i < _len; i++)
            {
                // 一時停止判定を取らない。一時停止中でも諦めずに開始するエフェクトの存在に対応するため。（ステータスアップ：イシリバ）
                if (ViewList[i].IsWaiting)
                {
                    ViewList[i].IsWaiting = false;
                    Script_SpriteStudio_Root m_eff = ViewList[i].ViewObject.GetComponentInChildren<Script_SpriteStudio_Root>();
                    if (ViewList[i].DelayTime > 0.0f)
                    {

                        // Each waiting slot gets its own coroutine, so effects created with
                        // different delay counts start staggered by their own DelayTime.
                        StartCoroutine(Util.DelayMethodTime(ViewList[i].DelayTime, () =>
                        {
                            m_eff.FlagHideForce = false;
                            m_eff.AnimationPlay();
                        }));
                    }
                    else
                    {
                        m_eff.FlagHideForce = false;
                        m_eff.AnimationPlay();
                    }
                }
            }
        }
    }
    #endregion


    #region エフェクトの一時停止
    /// <summary>
    /// 全てのエフェクトの一時停止を開始する
    /// </summary>
    public void PauseOn()
    {
        if (IsListCreate)
        {
            int len = ViewList.Count;
            for (int i = 0; i < len; i++)
            {
                // Applies the per-slot rules to every slot, so waiting, already paused or unused
                // slots are left unchanged.
                PauseOn(i);
            }
        }
    }


    /// <summary>
    /// エフェクトの一時停止を開始します。
    /// </summary>
    public void PauseOn(int _index)
    {
        // スタンバイ状態のエフェクトを一時停止にした場合は素通り
        // 一時停止状態のオブジェクトにもう一度かけた場合も素通り
        // 未生成のエフェクトも
        if (ViewList[_index].IsWaiting || ViewList[_index].IsPause || !ViewList[_index].IsView)
        {
            // Slots still waiting for their first play are skipped, so a later play method still
            // starts them normally.
            return;
        }

        // 一時停止中の判定を True にしておく
        ViewList[_index].IsPause = true;

        // エフェクトをリクエスト待機状態にして強制的に描画を停止させる
        // バトルシーン内でエフェクトの再生が終わっていなくても情報を削除出来るようにする処理
        Script_SpriteStudio_Root m_eff = ViewList[_index].ViewObject.GetComponentInChildren<Script_SpriteStudio_Root>();
        m_eff.FlagHideForce = true;
        // Hiding and stopping keeps the effect object alive, so PauseOff can resume it without
        // recreating it.
        m_eff.AnimationStop();
    }
    #endregion


    #region 再開
    /// <summary>
    /// 一時停止中のエフェクトの再開を開始する
    /// </summary>
    public void PauseOff()
    {
        if (IsListCreate)
        {
            int len = ViewList.Count;
            for (int i = 0; i < len; i++)
            {
                // Only slots that PauseOn actually paused are resumed; others are left unchanged.
                PauseOff(i);
            }
        }
    }


    /// <summary>
    /// 一時停止中のエフェクトの再開を開始させる。
    /// </summary>
    public void PauseOff(int _index)
    {
        // 一時停止中のエフェクトが対象ならば
        if (!ViewList[_index].IsWaiting && ViewList[_index].IsPause && ViewList[_index].IsView)
        {
            // 一時停止中のフラグを折る
            ViewList[_index].IsPause = false;

            Script_SpriteStudio_Root m_eff = ViewList[_index].ViewObject.GetComponentInChildren<Script_SpriteStudio_Root>();
            m_eff.FlagHideForce = false;
            // Resumes by calling AnimationPlay with no arguments, the same call the play methods
            // use.
            m_eff.AnimationPlay();
        }
    }
    #endregion


    #region エフェクトの終了を要求する
    /// <summary>
    /// エフェクトの再生を強制的に終了させる。
    /// </summary>
    /// <param name="_index">生成しているエフェクトのインデックス。</param>
    public void RequestDestory(int _index)
    {
        // 要素数を上回っていれば処理しない
        if (ViewList.Count - 1 < _index)
        {
            // An index past the end is ignored; the slot list is never touched in that case.
            return;
        }

        // 再生待機状態、またはビューである場合は処理
        if (ViewList[_index].IsView || ViewList[_index].IsWaiting)
        {
            // エフェクトのRoot取得
            Script_SpriteStudio_Root m_eff = ViewList[_index].ViewObject.GetComponentInChildren<Script_SpriteStudio_Root>();

            // もしまだ再生していない状態 (ストップしてリクエスト待ち状態になっている(WaitingがTrueになっているが再生しないことが確定している))ならば処理
            ViewList[_index].IsWaiting = false;

            // エフェクトをリクエスト待機状態にして強制的に描画を停止させる
            // バトルシーン内でエフェクトの再生が終わっていなくても情報を削除出来るようにする処理
            m_eff.StatusIsRequestPlayEnd = true;
            // Clearing IsWaiting first keeps a later PlayWaitingAllAnimetion from showing this
            // effect again, and the end request plus forced hiding removes it from view at once.
            m_eff.FlagHideForce = true;

            if (m_eff.FunctionPlayEnd == null)
            {
                // Effects created with _isLost false have no end handler; attaching PlayEnd here
                // lets this forced end still free the slot for reuse.
                m_eff.FunctionPlayEnd = PlayEnd;
            }
        }
    }
    #endregion


    #region スプライトスタジオイベント受信
    /// <summary>
    /// エフェクト再生終了検知
    /// </summary>
    /// <param name="InstanceRoot">エフェクトのスクリプト</param>
    /// <param name="ObjectControl">エフェクトのオブジェクト</param>
    private bool PlayEnd(Script_SpriteStudio_Root InstanceRoot, GameObject ObjectControl)
    {
        // エフェクトの再生が終わったので使用不可の状態にしておく
        ViewList[InstanceRoot.ListIndex].IsView = false;

        // 表示イベント上のエフェクトの再生終了イベントの待機をfalseに
        ViewList[InstanceRoot.ListIndex].IsEventWait = false;

        // シーン移動によって再度のMove、もしくはnullでのPlayEndは不必要
        // バトルシーンにてここにくる
        return false;
    }


    /// <summary>
    /// エフェクト中のイベント情報受信
    /// </summary>
    /// <param name="InstanceRoot">エフェクトのスクリプト</param>
    /// <param name="PartsName">バーツの名前</param>
    /// <param name="PartsID">バーツのインデックス</param>
    /// <param name="AnimationNo">アニメーションのインデックス</param>
    /// <param name="FrameNoDecode">再生位置(FPS加算式)</param>
    /// <param name="FrameNoKeyData">再生位置(指定フレーム)</param>
    /// <param name="Data">イベント定義情報</param>
    /// <param name="FlagWayBack">折返し(PINGPONG)再生中かどうか(折返し中=true)</param>
    private void GetUserData(Script_SpriteStudio_Root InstanceRoot, string PartsName, int PartsID, int AnimationNo, int FrameNoDecode, int FrameNoKeyData, Library_SpriteStudio.Data.AttributeUserData Data, bool FlagWayBack)
    {
        // バトルシーンで生成されたかどうか
        bool _isBattle = ViewList[InstanceRoot.ListIndex].IsBattle;


        // イベントの種類
        int _kind = 0;

        // TXT
        if (Data.IsText)
        {
            // The event kind comes from the text payload; an event with no text keeps kind 0,
            // which is the sound case.
            _kind = System.Convert.ToInt32(Data.Text);
        }


        // ユーザー設定のパラメータ①
        int _param1 = 0;

        // INT
        if (Data.IsNumber)
        {
            // The numeric payload is truncated to an int and means a sound ID, a shake argument or
            // a packed color depending on the kind.
            _param1 = (int)Data.Number;
        }


        // 処理の分岐
        switch (_kind)
        {
            // イベント：SE再生
            case USER_DATA_KIND_SE:
                {
                    // 音を鳴らす
                    SingletonMonoBehaviour<AudioManager>.Instance.PlaySe(((AUDIO.eSeName)_param1).GetName(), 0.0f);
                }
                // _param1 is cast to the sound enum, and its name is what gets played.
                break;

            // イベント：ダメージ表示
            case USER_DATA_KIND_DAMAGE:
                // バトルシーンだけ
                if (_isBattle)
                {
                    // ダメージの数値を表示
                    SingletonMonoBehaviour<SceneManager>.Instance.GetScene<BattleScene>(UserScene.eSceneKind.Battle).ViewDamageNumber();
                }
                // Damage numbers are shown only for effects created in the battle scene, judged by
                // the slot's IsBattle flag.
                break;

            // イベント：画面を振るわせる
            case USER_DATA_KIND_SHAKE:
                // バトルシーンだけ
                if (_isBattle)
                {
                    UIManager _ui = SingletonMonoBehaviour<UIManager>.Instance;

                    RectTransform m_bgRect = _ui.GetUIChild<RectTransform>(
                                                                            UserUI.eUIKind.Canvas_Battle_BackGround,
                                                                            "BackImage");
                    RectTransform m_enemyRect = _ui.GetUIChild<RectTransform>(
                                                                            UserUI.eUIKind.Canvas_Battle_EnemyParent,
                                                                            "EnemyImage");
                    RectTransform m_enemyShadow = _ui.GetUIChild<RectTransform>(
                                                                            UserUI.eUIKind.Canvas_Battle_EnemyParent,
                                                                            "EnemyShadow");
                    // The background, enemy image and enemy shadow are shaken together. Their
                    // current positions go in as starting points, and one setter per rect writes
                    // each new position back, with _param1 and EffectShakeTime passed along.
                    StartCoroutine(Util.MultiShakeProc(_param1, EffectShakeTime,
                                                new Vector2[] { m_bgRect.anchoredPosition, m_enemyRect.anchoredPosition, m_enemyShadow.anchoredPosition },
                                                new System.Action<float, float>[] {
                                                            (float _x, float _y) => { m_bgRect.anchoredPosition = new Vector2(_x, _y); },
                                                            (float _x, float _y) => { m_enemyRect.anchoredPosition = new Vector2(_x, _y); },
                                                            (float _x, float _y) => { m_enemyShadow.anchoredPosition = new Vector2(_x, _y); }
                                                }));
                }
                break;

            // イベント：画面を光らせる
            case USER_DATA_KIND_FLASH:
                {
                    UserLibrary.GEvent _gevent = SingletonMonoBehaviour<UserLibrary.GEvent>.Instance;
                    // The packed value is split into three 8-bit channels, so 0x00FF00 yields (0,
                    // 255, 0). The flash runs from that color toward a default Color over
                    // EffectFlashTime.
                    _gevent.FlashSet(new Color((_param1 & 0xFF0000) >> 16,
                                               (_param1 & 0x00FF00) >> 8,
                                               (_param1 & 0x0000FF))
                                        ,
                                        new Color(), EffectFlashTime, true);
                }
                break;

            // イベント：表示イベント上のエフェクトの再生終了イベントの待機
            case USER_DATA_KIND_EVENT_WAIT:
                // Lets a display event stop waiting at this keyed frame, before the effect's
                // PlayEnd; kinds with no matching case are ignored.
                ViewList[InstanceRoot.ListIndex].IsEventWait = false;
                break;
        }
    }
    #endregion
    #endregion
}

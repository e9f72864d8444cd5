/*
 * Runs the field scene of a tile-map RPG on Unity: each Update first checks whether processing may
 * run at all. It then starts any pending scene change, mirrors event play onto the menu button,
 * and dispatches on exData[I_TURN_STATE] to the field, item list, shop, big map or review handler.
 * Map changes flow through SetMapChange, StartMapChange, LoadMapChange and LoadingMapData, which
 * clear the old NPC, event and encounter objects, load the AutoTileMap, place the party, run the
 * map's setup events and finish in SceneChangeAfterProc and SetMapChangeAfter. Battle, menu and
 * title changes go through IsCheckSceneChange and ChangeScene, while HoldDataAllPrev rebuilds the
 * field from objects held by SceneChangeDataHold. All per-scene state lives in the inherited
 * exData, exDataf and isEx arrays, addressed by the I_, F_ and IS_ constants; several methods
 * index them with raw numbers instead, so moving a slot means changing both.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using CreativeSpore.RpgMapEditor;
using UserLibrary;

/// <summary>
/// フィールドシーンのクラス
/// </summary>
[DisallowMultipleComponent]
public class FieldScene : BaseScene
{
    //============================================
    // exData[INT]のパラメータリスト
    //============================================
    private const int EX_INT_LEN = 19;              // 配列の長さ（ ※これを変更したらInit()の処理が終わる位置の番号も変更してくだされ ）
    /// <summary>
    /// Each length passed to InitEx must be one more than the highest index constant of its group:
    /// I_TIMER_FLASH_SIGN is 18 so EX_INT_LEN is 19, F_MENU_BUTTON_FAD is 3 so this is 4, and
    /// IS_REVIEW_TITLE_BACK is 21 so EX_IS_LEN is 22.
    /// </summary>
    private const int EX_FLOAT_LEN = 4;
    private const int EX_IS_LEN = 22;

    /// <summary>
    /// No string slots are used, so InitEx is asked for zero of them.
    /// </summary>
    private const int EX_STR_LEN = 0;
    /// <summary>
    /// Current quantity in the shop confirmation window; ShopProcCheck wraps it between
    /// I_SHOP_CH_MIN and I_SHOP_CH_MAX.
    /// </summary>
    private const int I_SHOP_CH_COUNT = 0;          // 購入時の選択数の初期値
    /// <summary>
    /// Filled by CalcShopGold with quantity times unit price; on a confirmed trade ShopProcCheck
    /// subtracts it from or adds it to UserGold.
    /// </summary>
    private const int I_SHOP_CH_GOLD = 1;           // 確認画面時表示用金額（※添え字1の位置にはコールバック戻り値用（initシーンにて対応済み）が入るので注意！）
    /// <summary>
    /// Item ID of the entry being confirmed; set when the same list entry is chosen twice in
    /// ShopProcSelect.
    /// </summary>
    private const int I_SHOP_CH_ID = 2;             // 購入時の選択アイテムのID
    private const int I_SHOP_CH_MIN = 3;            // 購入時の選択最低数
    private const int I_SHOP_CH_MAX = 4;            // 購入時の選択最大数
    /// <summary>
    /// Bit mask built by SetShopKind and handed to ShopListContent.ShopKind each time OnShop opens
    /// a shop.
    /// </summary>
    private const int I_SHOP_KIND = 5;              // 販売アイテムの使用用途
    /// <summary>
    /// The four map-change slots hold -1 when no target is set; SetMapChange fills them,
    /// LoadMapChange reads the map ID and LoadingMapData reads X, Y and direction on a non-initial
    /// load.
    /// </summary>
    private const int I_CHANGE_MAP_ID = 7;          // マップIDを変更するときの次のマップのID
    private const int I_CHANGE_MAP_X = 8;           // マップIDを変更するときの次のマップのx位置
    private const int I_CHANGE_MAP_Y = 9;           // マップIDを変更するときの次のマップのy位置
    private const int I_CHANGE_MAP_DIR = 10;        // マップIDを変更するときの次のマップの向く方向
    /// <summary>
    /// Holds an eTurnState value that selects which Turn handler Update runs; Init starts it at
    /// I_FIELD.
    /// </summary>
    private const int I_TURN_STATE = 11;            // ステート番号
    /// <summary>
    /// Holds an eSceneTransition value; IsCheckSceneChange and ChangeScene access this slot as
    /// exData[12].
    /// </summary>
    private const int I_CHANGE_SCENE_KIND = 12;     // 切り替えるシーンの種類
    /// <summary>
    /// Main chapter index, 0-based; SetChapter stores it and displays it plus one. -1 until the
    /// first SetChapter call.
    /// </summary>
    private const int I_CHAPTER_B_ID = 13;          // メインのチャプター番号
    /// <summary>
    /// Current sub-chapter row in chSData, or -1 when there is none; IsCheckUseGuide and
    /// CreateGuide read the next target tile from that row.
    /// </summary>
    private const int I_CHAPTER_S_ID = 14;          // サブのチャプター番号
    /// <summary>
    /// Tile where the guide route was last checked; ProcGuidePosition does no work until the
    /// player's tile differs from it.
    /// </summary>
    private const int I_PREV_GUIDE_X = 15;          // 前回案内生成位置x
    private const int I_PREV_GUIDE_Y = 16;          // 前回案内生成位置y
    /// <summary>
    /// Selected entry shared by the item list and the shop list; -1 means nothing is selected.
    /// </summary>
    private const int I_ITEM_LIST_ID = 17;          // アイテム一覧画面で選択しているアイテムのID
    /// <summary>
    /// 1 while the timer flash brightens and -1 while it darkens back, as driven by TimerProc.
    /// </summary>
    private const int I_TIMER_FLASH_SIGN = 18;      // タイマーのフラッシュ符号

    //============================================
    // exDataf[FLOAT]のパラメータリスト
    //============================================
    private const int F_MAP_CHANGE_AFTER_WAIT = 0;  // マップ切り替え後のPAD無効化の時刻
    /// <summary>
    /// Deadline of the current guide color cycle; ProcGuideEffect moves it forward by
    /// GuideEffectTime whenever it passes, and CreateGuide accesses it as exDataf[1].
    /// </summary>
    private const int F_GUIDE_EFF_TIME = 1;         // 案内効果の時刻
    /// <summary>
    /// End of the current timer flash half, measured in Time.realtimeSinceStartup rather than
    /// Time.time.
    /// </summary>
    private const int F_TIMER_FLASH_TIME = 2;       // タイマーのフラッシュ演出時刻
    /// <summary>
    /// End time of the menu button fade; a negative value marks the fade as finished.
    /// </summary>
    private const int F_MENU_BUTTON_FAD = 3;        // メニューボタンフェード演出時刻

    //============================================
    // isEx[BOOL]のパラメータリスト
    //============================================
    private const int IS_SHOP = 0;                  // ショップ中フラグ
    /// <summary>
    /// true when OnShop received 0 (buy mode), false for sell mode; it picks prices, limits, checks
    /// and texts throughout the shop code.
    /// </summary>
    private const int IS_SHOP_BUY = 1;              // ショップで購入時ture:売却時false
    private const int IS_SHOP_CHECK = 2;            // ショップで購入確認中フラグ
    /// <summary>
    /// Battle request; SetEncount writes it and IsCheckSceneChange reads it as isEx[3], giving it
    /// the highest priority.
    /// </summary>
    private const int IS_ENCOUNT = 3;               // 戦闘前フラグ 
    /// <summary>
    /// Menu request raised by the menu button; IsCheckSceneChange clears it instead of acting when
    /// IsCheckCanselProc is true.
    /// </summary>
    private const int IS_MENU = 4;                  // メニュー画面へ移動するフラグ
    /// <summary>
    /// Set once a scene change has started so IsCheckSceneChange returns true at once on later
    /// calls; accessed there as isEx[5].
    /// </summary>
    private const int IS_LOADING = 5;               // ロード中フラグ
    /// <summary>
    /// Set by LoadMapChange and LoadingMapData and cleared in SetMapChangeAfter; while set,
    /// IsCheckUpdateProc stops both Update and FixedUpdate.
    /// </summary>
    private const int IS_MAP_LOADING = 6;           // マップ読み込み中フラグ
    /// <summary>
    /// With F_MAP_CHANGE_AFTER_WAIT this blocks input for mapChangeAfterWait seconds after a map
    /// change; IsCheckMapChangeAfter uses it as isEx[7].
    /// </summary>
    private const int IS_MAP_CHANGE_AFTER = 7;      // マップ切り替え後、PADに触れられないフラグ
    /// <summary>
    /// Set when the item list opens from TurnField; the event branch of Update closes the list and
    /// resets the turn state if an event starts meanwhile.
    /// </summary>
    private const int IS_ITEM_LIST = 8;             // アイテム一覧中フラグ
    /// <summary>
    /// Set through SetPadZero; TurnField then zeroes the touch pad vector, and hardware axis input
    /// assigned afterwards replaces it.
    /// </summary>
    private const int IS_PAD_ZERO = 9;              // PADを強制で無力化するフラグ（※主にイベント制御）
    /// <summary>
    /// Set while the big map is open; ChapterUpdate rebuilds the big map when this is set (checked
    /// there as isEx[10]).
    /// </summary>
    private const int IS_BIG_MAP = 10;              // 大マップ画面中フラグ
    /// <summary>
    /// IS_GUIDE_CREATE marks a built route and IS_ASTAR_RUN a route being built; both block
    /// RunCreateGuide and are reset by DeleteGuide. CreateGuide and ProcGuide use them as isEx[11]
    /// and isEx[12].
    /// </summary>
    private const int IS_GUIDE_CREATE = 11;         // 案内生成終了フラグ
    private const int IS_ASTAR_RUN = 12;            // A*計算中フラグ
    /// <summary>
    /// The player's guide toggle; TurnField flips it, and route-building failures or arrival switch
    /// it off (as isEx[13] in ShowGuideNotCreate).
    /// </summary>
    private const int IS_GUIDE = 13;                // 案内使用中フラグ
    /// <summary>
    /// Set while the map's move-end event started by SetMapChangeAfter is still playing; Update
    /// keeps replaying events and skips everything else until IsCheckStartEvent clears it.
    /// </summary>
    private const int IS_NOW_START_EV = 14;         // 移動開始イベント継続フラグ
    /// <summary>
    /// When set, the next Update's IsCheckSceneChange starts the change to the title scene; it is
    /// read there as isEx[15].
    /// </summary>
    public  const int IS_TITLE = 15;                // タイトルシーン移動フラグ
    /// <summary>
    /// Set by SetMapChangeAfter; TurnField then holds the player still until a touch begins or ends
    /// with a fixed pad, or for one frame otherwise.
    /// </summary>
    private const int IS_PAD_WAIT = 16;             // PADに触れっぱなしで連動しない対応用
    /// <summary>
    /// Gates ReviewProc; ReviewOn and ReviewOff set and clear it as isEx[17].
    /// </summary>
    private const int IS_REVIEW = 17;               // アンケート経由で移動時にアンケート画面を表示させるフラグ
    /// <summary>
    /// Result of PremiumHRPRecProc from the previous TimerProc call, used to apply the disabled
    /// timer look when updating stops.
    /// </summary>
    private const int IS_HRP_PROC_PREV = 18;        // HRP処理途中状態
    /// <summary>
    /// true while a timer flash is running; TimerProc clears it when the darkening half ends.
    /// </summary>
    private const int IS_TIMER_FLASH = 19;          // タイマーの演出中フラグ
    /// <summary>
    /// Shows the semi-transparent return-to-title window opened by the B key in TurnField;
    /// HideTitleBackUI clears it.
    /// </summary>
    private const int IS_TITLE_BACK_UI = 20;        // 防犯用タイトル戻る
    /// <summary>
    /// Second step of the review flow: the check window shown after the player declines the review.
    /// </summary>
    private const int IS_REVIEW_TITLE_BACK = 21;    // 防犯用タイトル戻る2段目

    /// <summary>
    /// Assigned to IsoSpriteController.AddZ for NPCs whose record asks for back-most drawing in
    /// LoadingCharaData.
    /// </summary>
    private const float UNDER_Z = 0.6f;             // 最背面描画時のZ補正値

    //============================================
    // シーンエディタで設定する
    //============================================
    [Header("----- Map Data -----")]
    [SerializeField]
    private AutoTileMap mapData;

    [Header("----- Main Player -----")]
    [SerializeField]
    private Transform mainPlayer;

    [Header("----- Sub Player -----")]
    [SerializeField]
    private Transform subPlayerParent;
    [SerializeField]
    private GameObject subPlayerPrefab;

    [Header("----- NPC -----")]
    [SerializeField]
    private Transform npcParent;
    [SerializeField]
    private GameObject npcPrefab;
    [SerializeField]
    private GameObject treasurePrefab;
    [SerializeField]
    private GameObject fieldItemPrefab;
    [SerializeField]
    private GameObject gatePrefab;

    [Header("----- Eventer -----")]
    [SerializeField]
    private Transform eventerParent;
    [SerializeField]
    private GameObject eventerPrefab;

    [Header("----- Encount -----")]
    [SerializeField]
    private Transform encParent;
    [SerializeField]
    private GameObject encountTabPre;
    [SerializeField]
    private GameObject encountDataPre;
    /// <summary>
    /// Settings for EncountEffectFadeProc: the image fades in to EncFlashColor over EncFlashInTime,
    /// back out over EncFlashOutTime, waits EncFlashWaitTime, then a bar of EncFadeColor grows to
    /// full height over EncFadeTime.
    /// </summary>
    [SerializeField]
    private Color EncFlashColor = new Color(1, 1, 1, 0.5f); // フラッシュの光色
    [SerializeField]
    private float EncFlashInTime = 0.05f;                   // フラッシュの光追加時間
    [SerializeField]
    private float EncFlashOutTime = 0.05f;                  // フラッシュの光消滅時間
    [SerializeField]
    private float EncFlashWaitTime = 0.01f;                 // フラッシュの光終了n秒後の暗転開始猶予時間
    [SerializeField]
    private Image EncEffectImage;                           // 獲得したエンカウントの種類に応じたエフェクト用イメージ
    [SerializeField]
    private Color EncFadeColor = new Color(0, 0, 0, 1);     // 暗転の暗さ
    [SerializeField]
    private float EncFadeTime = 0.9f;                       // 暗転終了までの時間

    [Header("----- Guide -----")]
    [SerializeField]
    private Transform guideParent;
    [SerializeField]
    private GameObject guidePregab;                         // 案内用のプレハブ
    /// <summary>
    /// Length of one brightness cycle of the guide arrows; GuideEffectCurve is sampled from 0 to 1
    /// across this span.
    /// </summary>
    [SerializeField]
    private float GuideEffectTime = 1.0f;                   // n秒で色が一周する
    [SerializeField]
    private AnimationCurve GuideEffectCurve = new AnimationCurve();

    [Header("----- Emotion -----")]
    [SerializeField]
    private GameObject emotionPrefab;

    [Header("----- Pad ------")]
    [SerializeField]
    [Tooltip("パッドを制御しているオブジェクトをアタッチしてください。\n※PadControllerクラスが設定されている必要があります。")]
    private PadController padCtrl;
    [SerializeField]
    private Sprite[] PadChangeSprite;                       // パッドチェンジボタンの画像
    /// <summary>
    /// Gray level of the pad-change button while the pad floats; ChangePad uses 0.5 when the pad is
    /// fixed.
    /// </summary>
    [SerializeField]
    private float NonFixedPadLight = 0.8f;                  // パッドチェンジボタン画像の不固定時の明るさ

    [Header("----- Big Map -----")]
    [SerializeField]
    private float DefaultMaxSizeW = 1088.5f;                // 大マップ画像の最大表示サイズ（横幅）
    [SerializeField]
    private float DefaultMaxSizeH = 557.1f;                 // 大マップ画像の最大表示サイズ（縦幅）

    [Header("----- Timer -----")]
    [SerializeField]
    private Color TimerDefaultColor = new Color(0.5f, 0.5f, 0.5f, 1.0f);    // タイマーの通常色
    [SerializeField]
    private Color TimerFlashMaxColor = new Color(0.62f, 0.62f, 0.62f, 1.0f);// タイマーのフラッシュ最大濃度
    [SerializeField]
    private Color TimerDisableColor = new Color(0.3f, 0.3f, 0.3f, 1.0f);    // タイマーの機能失効時のカラー
    /// <summary>
    /// Seconds for each half of the timer flash; the brighten and darken halves both last this
    /// long.
    /// </summary>
    [SerializeField]
    private float TimerFlashSpeed = 0.65f;                                  // fで一度点滅する

    /// <summary>
    /// Seconds that IsCheckMapChangeAfter keeps input blocked after SetMapChangeAfter arms the
    /// block.
    /// </summary>
    [SerializeField]
    private float mapChangeAfterWait = 0.5f;                // マップ切り替え後のタッチ不可秒数
    [Header("----- Other ------")]
    [SerializeField]
    private GameObject AdsItemButton;                       // 広告ボタン
    [SerializeField]
    private Sprite ItemSpriteNonSelect;                     // アイテム未選択時表示スプライト
    /// <summary>
    /// Padding added around the scaled big map image to size both the frame and the TopFrame, in
    /// width and height.
    /// </summary>
    [SerializeField]
    private float MapWindowSize = 20.0f;                    // 大マップ表示ウィンドウとマップ画像のサイズ差
    /// <summary>
    /// MenuButtonSetState fades the disabled-color alpha between 1 and MenuButtonFadeMin over this
    /// many seconds when event play starts or stops.
    /// </summary>
    [SerializeField]
    private float MenuButtonFadeSpeed = 1.0f;               // メニューボタンのフェード演出時間（イベント連動ボタン有効不能時に点滅を開始）
    [SerializeField]
    private float MenuButtonFadeMin = 0.5f;                 // メニューボタンのフェード演出最小値（=暗くなる最大の値）
    [SerializeField]
    private float iOSReviewButtonTime = 2.0f;               // iOSレビュー画面を出現させるボタン秒数

    //============================================
    // 内部データ
    //============================================
    public static FieldScene Instance;

    /// <summary>
    /// One flag per tile in row-major order (index = x + y * MapTileWidth), true where the tile is
    /// passable or overlay; CreateMapWalkData rebuilds it and CreateGuide passes it to AStar.
    /// </summary>
    private bool[] IsMapWalk;                               // マップの歩行可能データ
    /// <summary>
    /// A fresh AStar is created for every route in CreateGuide.
    /// </summary>
    private AStar AstarCtrl;                                // 案内用の経路探索
    /// <summary>
    /// Arrow renderers kept parallel to GuidePosList: index i of both lists refers to the same
    /// tile, and index 0 holds null.
    /// </summary>
    private List<SpriteRenderer> GuideList = new List<SpriteRenderer>();
    private List<AStar.sPoint> GuidePosList = new List<AStar.sPoint>();
    /// <summary>
    /// Icons spawned by SetBigMap; it destroys and clears them on every run so icons do not pile
    /// up.
    /// </summary>
    private List<Transform> BigMapIconList = new List<Transform>();


    //============================================
    // プロパティ
    //============================================
    public AutoTileMap MapData { get { return mapData; } private set { mapData = value; } }
    public Transform MainPlayer { get { return mainPlayer; } private set { mainPlayer = value; } }
    public Transform SubPlayerParent { get { return subPlayerParent; } private set { subPlayerParent = value; } }
    public GameObject SubPlayerPrefab { get { return subPlayerPrefab; } private set { subPlayerPrefab = value; } }
    public Transform NpcParent { get { return npcParent; } private set { npcParent = value; } }
    public GameObject NpcPrefab { get { return npcPrefab; } private set { npcPrefab = value; } }
    public GameObject TreasurePrefab { get { return treasurePrefab; } private set { treasurePrefab = value; } }
    public GameObject FieldItemPrefab { get { return fieldItemPrefab; } private set { fieldItemPrefab = value; } }
    public GameObject GatePrefab { get { return gatePrefab; } private set { gatePrefab = value; } }
    public Transform EventerParent { get { return eventerParent; } private set { eventerParent = value; } }
    public GameObject EventerPrefab { get { return eventerPrefab; } private set { eventerPrefab = value; } }
    public Transform EncParent { get { return encParent; } private set { encParent = value; } }
    public GameObject EncountTabPre { get { return encountTabPre; } private set { encountTabPre = value; } }
    public GameObject EncountDataPre { get { return encountDataPre; } private set { encountDataPre = value; } }
    public Transform GuideParent { get { return guideParent; } private set { guideParent = value; } }
    public GameObject GuidePregab { get { return guidePregab; } private set { guidePregab = value; } }
    public GameObject EmotionPrefab { get { return emotionPrefab; } private set { emotionPrefab = value; } }
    public PadController PadCtrl { get { return padCtrl; } private set { padCtrl = value; } }
    /// <summary>
    /// The one inspector-backed property with a public setter; changing it alters the block armed
    /// by the next SetMapChangeAfter.
    /// </summary>
    public float MapChangeAfterWait { get { return mapChangeAfterWait; } set { mapChangeAfterWait = value; } }

    /// <summary>
    /// Lazily resolved singleton; the null check runs on every access, and because Unity reports
    /// destroyed objects as null, a destroyed UIManager is looked up again.
    /// </summary>
    private UIManager ui
    {
        get
        {
            if (___ui == null)
            {
                ___ui = SingletonMonoBehaviour<UIManager>.Instance;
            }
            return ___ui;
        }
    }
    private UIManager ___ui;

    private OriginalGameData dt
    {
        get
        {
            if (___dt == null)
            {
                ___dt = SingletonMonoBehaviour<OriginalGameData>.Instance;
            }
            return ___dt;
        }
    }
    private OriginalGameData ___dt;

    /// <summary>
    /// World-space text used for the '★ + 1' popup in TimerProc; SceneChangeAfterProc hides it
    /// during full setup.
    /// </summary>
    public WorldSpaceUI GetItemText
    {
        get
        {
            if (___getItemText == null)
            {
                ___getItemText = ui.GetUIChild<WorldSpaceUI>(UserUI.eUIKind.Canvas_WorldSpace, "GetItem");
            }
            return ___getItemText;
        }
    }
    private WorldSpaceUI ___getItemText;


    //============================================
    // 初期化
    //============================================
    void Awake()
    {
        // The order matters: the base is initialized and InitEx allocates the ex arrays before
        // Init writes defaults into them.
        base.Init();
        InitEx(EX_INT_LEN, EX_FLOAT_LEN, EX_STR_LEN, EX_IS_LEN);
        Init();
    }

    /// <summary>
    /// Clears every ex slot, then sets -1 sentinels: -1 map-change slots mean no target, -1 chapter
    /// IDs make IsCehckUpdateChapter report a change, and a negative menu fade time means no fade
    /// is running.
    /// </summary>
    private void Init()
    {
        // データ配列リセット
        for (int i = 0; i < EX_INT_LEN; i++)
        {
            exData[i] = 0;
        }
        for (int i = 0; i < EX_FLOAT_LEN; i++)
        {
            exDataf[i] = 0;
        }
        for (int i = 0; i < EX_IS_LEN; i++)
        {
            isEx[i] = false;
        }

        // デフォルト値設定
        exData[I_TURN_STATE] = (int)eTurnState.I_FIELD;
        exData[I_CHANGE_MAP_ID] = -1;
        exData[I_CHANGE_MAP_X] = -1;
        exData[I_CHANGE_MAP_Y] = -1;
        exData[I_CHANGE_MAP_DIR] = -1;
        exData[I_CHANGE_SCENE_KIND] = -1;
        exData[I_CHAPTER_B_ID] = -1;
        exData[I_CHAPTER_S_ID] = -1;
        exDataf[F_MAP_CHANGE_AFTER_WAIT] = -1;
        exDataf[F_MENU_BUTTON_FAD] = -1;
    }

    /// <summary>
    /// Read-only access to the inspector ads button; Start hides it.
    /// </summary>
    public GameObject AdsFieldButton
    {
        get
        {
            return AdsItemButton;
        }
    }


    //============================================
    // 開始処理
    //============================================
    private void Start()
    {
        // Instance keeps the first FieldScene that starts, and a later one does not replace it.
        // UIManager.FieldCount is raised on the first start only, and the ads button is hidden in
        // both branches.
        base.Start();

        if (Instance == null)
        {
            Instance = this;
        }

        if (UIManager.FieldCount == 0)
        {
            UIManager.FieldCount++;
            AdsItemButton.SetActive(false);
        }
        else
        {
            AdsItemButton.SetActive(false);
        }
    }


    //============================================
    // 更新処理
    //============================================
    /// <summary>
    /// UpdateとFixedUpdate共通の処理を行うべきかどうかを行う。
    /// </summary>
    /// <param name="_isFixed">FixedUpdateかどうか</param>
    /// <returns>falseの場合は共通処理の仲を実行しない</returns>
    private bool IsCheckUpdateProc(bool _isFixed)
    {
        // Gate shared by Update and FixedUpdate. It returns false during a scene change, a map
        // load, debug handling or screen capture; the fixed path also stops while a shop is open,
        // during the post-map-change block or during a fade. The Update path is not stopped by
        // those last two, but its buttons are reset each frame while they last.
        if (IsSceneChange() ||                      // 自分自身が切り替わるときは作動しない
            isEx[IS_MAP_LOADING])                   // マップ切り替え処理中は作動しない
        {
            return false;
        }

        if (SingletonMonoBehaviour<DebugController>.Instance.IsCheckDebugProc())
        {
            return false;
        }

        var CapMgr = SingletonMonoBehaviour<CaptureManager>.Instance;
        bool m_isCapture = CapMgr.IsCheckCapture();

        if (_isFixed)
        {
            if (isEx[IS_SHOP])                  // ショップ中は作動しない
            {
                return false;
            }
            // Passing true only reads the block flag, so the block is ended solely by Update's
            // later call with false.
            if (IsCheckMapChangeAfter(true) || FadeCtrl.IsCheckNowFade(false))  // マップ切り替え後かフェード中は作動しない
            {
                return false;
            }
        }
        else
        {
            if (!m_isCapture)
            {
                // Called with true here too, so this read never ends the block; it only resets
                // pending button input.
                if (IsCheckMapChangeAfter(true) ||          // マップ切り替え後は作動しない
                    FadeCtrl.IsCheckNowFade(true))          // フェード中に作動しない
                {
                    ui.InitButton();
                }
            }
        }

        // While capturing, capture is advanced and, on the Update path, the main player's move
        // direction is zeroed so it stops walking.
        if (m_isCapture)
        {
            CapMgr.ProcCapture();
            if (!_isFixed)
            {
                CharacterManager.Instance.SetMainPlayerMoveDirection(Vector2.zero);
            }
            return false;
        }

        return true;
    }

    /// <summary>
    /// Play time and the HRP timer advance before the gate, so they keep running during loads,
    /// shops, captures and scene changes.
    /// </summary>
    private void Update()
    {
        dt.UpdatePlayTime();                                        // プレイタイマーを加算する
        TimerProc(false);                                           // タイマー演出処理
        if (!IsCheckUpdateProc(false))                              // 処理を行うかのフラグチェック
        {
            return;
        }

        var CMgr = CharacterManager.Instance;

        // 自分自身が切り替わるときの処理
        if (IsCheckSceneChange())
        {
            // エンカウント
            if (isEx[IS_ENCOUNT])
            {
                // A pending battle hides every event bubble icon while the transition runs; any
                // pending or started scene change ends the frame here.
                CMgr.AllHideEventIcon();                            // 全ての吹き出しイベントのアイコンを隠す
            }
            return;
        }

        var CapMgr = SingletonMonoBehaviour<CaptureManager>.Instance;
        CapMgr.ProcCapture();

        UpdateBefore();                                             // 実処理の前に行う処理

        // マップ切り替え時のイベントシーン移動時以外のPAD有効化タイミングチェック
        if (isEx[IS_NOW_START_EV] && IsCheckStartEvent()) { IsPlayAllEvent(); return; }

        // While the move-end event from SetMapChangeAfter is playing, the line above replays
        // events and ends the frame; IsCheckStartEvent clears the flag when the event stops.
        bool isAllEventNow = IsPlayAllEventNowPlaying();
        bool isEvent = IsEventPlaying();

        // Event play switches three things together: encounters off, autosave skipped, and the
        // menu and ads buttons faded to disabled through MenuButtonSetState.
        if (isEvent)
        {
            CMgr.IsNonEncount = true;
            dt.IsAutoSaveNowEventSkip = true;
            MenuButtonSetState(false);
        }
        else
        {
            CMgr.IsNonEncount = false;
            dt.IsAutoSaveNowEventSkip = false;
            MenuButtonSetState(true);
        }

        // This call with false is the one that clears IS_MAP_CHANGE_AFTER once mapChangeAfterWait
        // has passed; it still returns true on that frame, so input resumes on the following
        // frame.
        if (IsCheckMapChangeAfter(false) ||                         // マップ切り替え後は作動しない
            FadeCtrl.IsCheckNowFade(false))                         // フェード中に作動しない
        {
            return;
        }

        // マップ切り替え開始とPAD有効化タイミングチェック
        OnSceneChangeAfter();                                       // マップが切り替わった場合の処理

        // While a whole-event sequence or a telop message runs, the pad is put in event mode and
        // characters get event updates. Any open guide, big map, item list or title-back window is
        // closed and the turn state is set back to field, so control returns to the plain field
        // afterwards.
        if (isAllEventNow || SingletonMonoBehaviour<GMessage>.Instance.IsActive)    // テロップ中
        {
            PadCtrl.EventSetting();
            CMgr.DoUpdateEventNow();                                // メッセージ表示中
            if (isEx[IS_GUIDE])
            {
                isEx[IS_GUIDE] = false;
                DeleteGuide();
            }
            if (isEx[IS_BIG_MAP])  // 大マップ
            {
                exData[I_TURN_STATE] = (int)eTurnState.I_FIELD;
                isEx[IS_BIG_MAP] = false;
                ui.SetUIActive(UserUI.eUIKind.Canvas_BigMap, false);
                ReleaseBigMap();
            }
            if (isEx[IS_ITEM_LIST])   // アイテム一覧
            {
                exData[I_TURN_STATE] = (int)eTurnState.I_FIELD;
                isEx[IS_ITEM_LIST] = false;
                OffItemList();
            }
            if (isEx[IS_TITLE_BACK_UI])    // 防犯用タイトル戻る
            {
                HideTitleBackUI();
            }
            // System messages and telops also stop the main player's walk.
            if (Evt.IsSysMes || Evt.IsTelop)
            {
                CMgr.SetMainPlayerMoveDirection(Vector2.zero);
            }

            return;
        }

        CMgr.DoUpdate();

        // While the hardware key manager is waiting on a group setup, no turn handler runs this
        // frame.
        if (hardKey.IsGroupSetWaiting())
        {
            return;
        }

        // A handler returning false would make the loop dispatch again on the state it may have
        // just changed, within the same frame; every handler here returns true, so exactly one
        // runs per frame. A state with no case reaches the break directly.
        while (true)
        {
            // フィールドと切り替える処理
            switch (exData[I_TURN_STATE])
            {
                case (int)eTurnState.I_FIELD:
                    if (!TurnField(isEvent)) { continue; }
                    break;

                case (int)eTurnState.I_ITEM_LIST:
                    if (!TurnItemList()) { continue; }
                    break;

                case (int)eTurnState.I_SHOP:
                    if (!TurnShop()) { continue; }
                    break;

                case (int)eTurnState.I_BIG_MAP:
                    if (!TurnBigMap()) { continue; }
                    break;

                case (int)eTurnState.I_REVIEW:
                    if (!TurnReview()) { continue; }
                    break;
            }
            break;
        }

        UpdateAfter();
    }

    /// <summary>
    /// Character physics updates only run when the fixed-path gate allows them.
    /// </summary>
    private void FixedUpdate()
    {
        if (!IsCheckUpdateProc(true))                               // 処理を行うかのフラグチェック
        {
            return;
        }

        CharacterManager.Instance.DoFixedUpdate();
    }

    /// <summary>
    /// 防犯用タイトルに戻る半透明ウィンドウが作動中か、ほかの処理も作動中か。
    /// </summary>
    /// <returns>falseのときは防犯用タイトルに戻る半透明ウィンドウを作動させてよい。</returns>
    public bool IsCheckCanselProc()
    {
        // true while the post-map-change block, a fade or an event is active. The title-back
        // window does not open then, an open one is closed, and IsCheckSceneChange drops a pending
        // menu request.
        return (IsCheckMapChangeAfter(true) ||      // マップ切り替え後はキャンセル作動しない
                FadeCtrl.IsCheckNowFade(true) ||    // フェード中はキャンセル作動しない
                IsEventPlaying());                  // イベント実行中はキャンセル作動しない
    }

    /// <summary>
    /// Clears the flag and hides the canvas together so the two never disagree.
    /// </summary>
    private void HideTitleBackUI()
    {
        isEx[IS_TITLE_BACK_UI] = false;
        ui.SetUIActive(UserUI.eUIKind.Canvas_Field_TitleBack, false);
    }
    /// <summary>
    /// Field-state handler; every path returns true. UI button events are read first, and hardware
    /// keys X, Start, Y and L override them with the item, menu, guide and big map actions. Menu,
    /// pad change, big map, guide and ads return at once; the item button returns only if the list
    /// opened. Otherwise title-back handling, the post-map-change pad wait, movement and the
    /// confirm action follow in that order.
    /// </summary>
    private bool TurnField(bool _isEventPlaying)
    {
        if (_isEventPlaying)
        {
            ui.InitButton();
        }

        // A touch consumed by capture ends the handler for this frame.
        if (SingletonMonoBehaviour<CaptureManager>.Instance.IsCaptureTouch())
        {
            return true;
        }

        UserUI.eButtonUniquType m_btEventType = ui.GetButtonEventUnique();

        // キーボタンクリック
        if (hardKey.IsCheckEnable())
        {
            if (hardKey.GetInputKey(eHardKeyKind.X, eHardKeyInput.Down))
            {
                m_btEventType = UserUI.eButtonUniquType.Filed_Item;
            }
            else if (hardKey.GetInputKey(eHardKeyKind.Start, eHardKeyInput.Down))
            {
                m_btEventType = UserUI.eButtonUniquType.Filed_Menu;
            }
            else if (hardKey.GetInputKey(eHardKeyKind.Y, eHardKeyInput.Down))
            {
                m_btEventType = UserUI.eButtonUniquType.Field_Guide;
            }
            else if (hardKey.GetInputKey(eHardKeyKind.L, eHardKeyInput.Down))
            {
                m_btEventType = UserUI.eButtonUniquType.Filed_Minimap_Chapter;
            }
        }

        switch (m_btEventType)
        {
            // アイテムボタンクリック
            case UserUI.eButtonUniquType.Filed_Item:
                CharacterManager.Instance.SetCharacterMoveStopParty();
                CharacterManager.Instance.SetMainPlayerMoveDirection(Vector2.zero);
                // -1 clears the selection before OnItemList fills the list; if the list does not
                // open, the switch breaks and normal field handling continues.
                exData[I_ITEM_LIST_ID] = -1;
                if (OnItemList(I_ITEM_LIST_ID, false))
                {
                    exData[I_TURN_STATE] = (int)eTurnState.I_ITEM_LIST;
                    isEx[IS_ITEM_LIST] = true;
                    ui.SetUIActive(UserUI.eUIKind.Canvas_Field, false);
                    ui.SetUIActive(UserUI.eUIKind.Canvas_Pad, false);
                    return true;
                }
                break;

            // メニューボタンクリック
            case UserUI.eButtonUniquType.Filed_Menu:
                // Only raises IS_MENU; the actual change to the menu scene happens in the next
                // Update's IsCheckSceneChange, which may still drop it.
                CharacterManager.Instance.SetCharacterMoveStopParty();
                isEx[IS_MENU] = true;
                return true;

            // PADチェンジボタンクリック
            case UserUI.eButtonUniquType.Filed_PadChange:
                // Toggles the fixed-pad setting and saves system data at once.
                ChangePad(!dt.SysPadFixed);
                dt.ProcAutoSaveSystem();
                return true;

            // 大マップボタンクリック
            case UserUI.eButtonUniquType.Filed_Minimap_Chapter:
                CharacterManager.Instance.SetCharacterMoveStopParty();
                CharacterManager.Instance.SetMainPlayerMoveDirection(Vector2.zero);
                exData[I_TURN_STATE] = (int)eTurnState.I_BIG_MAP;
                isEx[IS_BIG_MAP] = true;
                ui.SetUIActive(UserUI.eUIKind.Canvas_BigMap, true);
                // false fills the big map's chapter widgets, as opposed to the field's compact set
                // filled with true.
                SetChapter(false);
                SetBigMap();
                return true;

            // 案内ボタンクリック
            case UserUI.eButtonUniquType.Field_Guide:
                CharacterManager.Instance.SetCharacterMoveStopParty();
                // XOR flips the guide: one press builds a route, the next removes it.
                isEx[IS_GUIDE] ^= true;
                if (isEx[IS_GUIDE])
                {
                    RunCreateGuide(true);
                }
                else
                {
                    DeleteGuide();
                }
                return true;

            // 広告視聴ボタンクリック
            case UserUI.eButtonUniquType.Field_Ads:
                CharacterManager.Instance.SetCharacterMoveStopParty();
                CharacterManager.Instance.SetMainPlayerMoveDirection(Vector2.zero);
                Evt.SetConsumeUI(false, 6, 0, 31);
                return true;

            default:
                break;
        }

        // The title-back window is handled while hardware keys are not enabled; B opens it when
        // nothing blocks cancel, and inside the window B counts as No.
        if (!hardKey.IsCheckEnable())
        {
            if (!isEx[IS_TITLE_BACK_UI])    // 防犯用半透明ウィンドウタイトルに戻る
            {
                if (!IsCheckCanselProc() &&                                 // キャンセルを無効にする条件
                    hardKey.GetInputKey(eHardKeyKind.B, eHardKeyInput.Down))
                {
                    hardKey.SetInputKeyDelay();
                    ui.SetUIActive(UserUI.eUIKind.Canvas_Field_TitleBack, true);
                    isEx[IS_TITLE_BACK_UI] = true;
                    return true;
                }
            }
            else        // 防犯用半透明ウィンドウタイトルに戻る
            {
                // If a block starts while the window is open, it is hidden, but the Yes/No input
                // is still read on this frame.
                if (IsCheckCanselProc())
                {
                    HideTitleBackUI();
                }

                bool tmp = false;
                bool backYesNo = false;
                if (hardKey.GetInputKey(eHardKeyKind.B, eHardKeyInput.Down))
                {
                    backYesNo = true;
                    tmp = false;
                    hardKey.SetInputKeyDelay();
                }
                // tmp receives the Yes/No choice and B forces No. Yes sets IS_TITLE, which the
                // next Update turns into a title scene change; No closes the window.
                if (backYesNo || ui.IsButtonEventYesNo(ref tmp))
                {
                    if (tmp)
                    {
                        isEx[IS_TITLE] = true;
                    }
                    else
                    {
                        HideTitleBackUI();
                    }
                }
                // While the window is handled, field movement is skipped.
                return true;
            }
        }

        // マップチェンジ後のステップはここから下の処理は行わない
        if (isEx[IS_PAD_WAIT])
        {
            // After a map change the player is held still. With a fixed pad and touch input, the
            // wait ends on the first touch that begins (movement resumes this frame) or ends
            // (movement resumes next frame); otherwise it lasts exactly one frame.
            PadCtrl.MapChangeWaitSetting();
            CharacterManager.Instance.CtrlMain.StopMove();
            CharacterManager.Instance.SetMainPlayerMoveDirection(Vector2.zero);
            if (PadCtrl.PadOption.IsFixed && !hardKey.IsCheckEnable())
            {
                if (SingletonMonoBehaviour<TouchManager>.Instance.GetTouch(TouchManager.eTouchState.Began))
                {
                    isEx[IS_PAD_WAIT] = false;
                }
                else
                {
                    if (SingletonMonoBehaviour<TouchManager>.Instance.GetTouch(TouchManager.eTouchState.Ended))
                    {
                        isEx[IS_PAD_WAIT] = false;
                    }
                    return true;
                }
            }
            else
            {
                isEx[IS_PAD_WAIT] = false;
                return true;
            }
        }

        // パッド操作による移動フラグ設定
        PadCtrl.Run(this);

        Vector2 m_vec;
        m_vec = new Vector2();
        // GetActionMoveFlag writes the pad direction into m_vec.
        PadCtrl.GetActionMoveFlag(ref m_vec, false);
        if (isEx[IS_PAD_ZERO])
        {
            m_vec = Vector2.zero;
        }

        // Hardware axes replace the pad vector; only the larger component is kept and then
        // normalized, so movement is four-way. For example (0.6, -0.8) becomes (0, -0.8) and then
        // (0, -1); a zero vector stays zero under Normalize.
        if (hardKey.IsCheckEnable())
        {
            hardKey.CreateAxisVector();
            m_vec = hardKey.GetAxisVector();
            if (Mathf.Abs(m_vec.x) >= Mathf.Abs(m_vec.y))
            {
                m_vec.y = 0;
            }
            else
            {
                m_vec.x = 0;
            }
            m_vec.Normalize();
        }

        CharacterManager.Instance.SetMainPlayerMoveDirection(m_vec);    // メインプレイヤー移動フラグ設定先

        // The confirm action comes from the pad itself when it floats, from the FrontCheck button
        // when it is fixed, and from the A key in either mode.
        bool tmpIsActionConfirm = false;
        // 通常
        if (!PadCtrl.PadOption.IsFixed)
        {
            tmpIsActionConfirm = PadCtrl.GetActionConfirmFlag();
        }
        // パッド固定
        else if (m_btEventType == UserUI.eButtonUniquType.Filed_FrontCheck)
        {
            tmpIsActionConfirm = true;
        }

        if (hardKey.GetInputKey(eHardKeyKind.A, eHardKeyInput.Down))
        {
            tmpIsActionConfirm = true;
        }

        // アクション確定ボタンフラグ設定
        CharacterManager.Instance.SetMainPlayerActionConfirm(tmpIsActionConfirm);

        // Guide arrows are trimmed and recolored only while the guide is switched on.
        if (isEx[IS_GUIDE])
        {
            ProcGuide();
        }

        return true;
    }
    /// <summary>
    /// Choosing an item both closes the list and refreshes the field item button; that or a back
    /// action returns to the field state and shows the field and pad canvases again.
    /// </summary>
    private bool TurnItemList()
    {
        bool isBack = false;
        if (SelectItemList(I_ITEM_LIST_ID, false))
        {
            isBack = true;
            OffItemList();
            SetItemButton();
        }
        if (BackItemList() || isBack)
        {
            exData[I_TURN_STATE] = (int)eTurnState.I_FIELD;
            isEx[IS_ITEM_LIST] = false;
            ui.SetUIActive(UserUI.eUIKind.Canvas_Field, true);
            ui.SetUIActive(UserUI.eUIKind.Canvas_Pad, true);
        }
        return true;
    }
    private bool TurnShop()
    {
        ShopProc();
        return true;
    }
    /// <summary>
    /// Only a back action, from the button or the B key, is handled; it closes the big map and
    /// drops its sprite through ReleaseBigMap.
    /// </summary>
    private bool TurnBigMap()
    {
        UserUI.eButtonUniquType btEventType;
        btEventType = ui.GetButtonEventUnique();
        if (hardKey.GetInputKey(eHardKeyKind.B, eHardKeyInput.Down))
        {
            btEventType = UserUI.eButtonUniquType.Back;
        }

        switch (btEventType)
        {
            case UserUI.eButtonUniquType.Back:
                exData[I_TURN_STATE] = (int)eTurnState.I_FIELD;
                isEx[IS_BIG_MAP] = false;
                ui.SetUIActive(UserUI.eUIKind.Canvas_BigMap, false);
                ReleaseBigMap();
                break;
        }
        return true;
    }
    /// <summary>
    /// ReviewProc itself returns early unless IS_REVIEW is set.
    /// </summary>
    private bool TurnReview()
    {
        ReviewProc();
        return true;
    }

    /// <summary>
    /// シーンチェンジ開始処理
    /// </summary>
    /// <returns>切り替えに成功したかどうか</returns>
    private bool IsCheckSceneChange()
    {
        // 二重で発火しないようにする
        if (isEx[5])
        {
            // Returns true when a scene change is pending or started, which ends Update early.
            // isEx[5] is IS_LOADING, so once a change starts later calls return true at once.
            // Requests are checked by priority: battle (isEx[3], IS_ENCOUNT), then menu, then
            // title (isEx[15], IS_TITLE); exData[12] is I_CHANGE_SCENE_KIND.
            return true;
        }

        // 切り替えが決定している場合は切り替え中処理を走らせる
        bool tmpChangeFlag = false;
        if (isEx[3])                        // 戦闘開始移動の場合
        {
            tmpChangeFlag = true;
            exData[12] = (int)eSceneTransition.BATTLE;    // 切り替え先`戦闘画面
        }
        else if (isEx[IS_MENU])             // メニュー移動の場合
        {
            // A menu request raised during a block, fade or event is dropped rather than deferred.
            if (IsCheckCanselProc())        // キャンセルチェック
            {
                isEx[IS_MENU] = false;
                return false;
            }
            tmpChangeFlag = true;
            exData[12] = (int)eSceneTransition.MENU;      // 切り替え先メニュー画面
        }
        else if (isEx[15])                  // タイトルに戻る場合
        {
            tmpChangeFlag = true;
            exData[12] = (int)eSceneTransition.TITLE;     // 切り替え先タイトル画面
        }

        // あてはまらない場合は処理を行わない
        if (!tmpChangeFlag)
        {
            return false;
        }

        // A non-negative wait delays the loading start; only the battle case sets one, covering
        // the encounter effect.
        float m_eventWait = -1;
        bool m_isViewLoadBar = false;

        // From here on later calls return true at once, so this transition is set up a single
        // time.
        isEx[5] = true;     // シーンが作動中

        // 切り替えデータを保持する
        SceneChangeDataHold hold = SingletonMonoBehaviour<SceneChangeDataHold>.Instance;
        // The field BGM name is stored before any case stops the BGM, so HoldDataAllPrev can
        // resume it later.
        hold.SaveFieldBgm = SingletonMonoBehaviour<AudioManager>.Instance.NowBgmName;
        // UI event input stays off for the whole transition.
        ui.EventSystemDisable();
        switch (exData[12])
        {
            // エンカウントフラグ
            case (int)eSceneTransition.BATTLE:
                SingletonMonoBehaviour<AudioManager>.Instance.StopBgm();
                SingletonMonoBehaviour<AudioManager>.Instance.PlaySe(eSeNameExtension.GetName((AUDIO.eSeName)dt.TableSE));
                // Battle and menu hold the tile map data so HoldDataAllPrev can restore it; the
                // title case does not hold it.
                hold.MapPrevData = MapData.MapData;
                m_eventWait = 1.0f;     // エフェクトが再生される時間分
                EncountEffectProc();
                break;

            // メニュー画面遷移フラグ
            case (int)eSceneTransition.MENU:
                m_isViewLoadBar = true;
                hold.MapPrevData = MapData.MapData;
                dt.MainPlayerPositionSave();
                break;

            // 防犯用タイトルに戻るフラグ
            case (int)eSceneTransition.TITLE:
                SingletonMonoBehaviour<AudioManager>.Instance.StopBgm();
                break;
        }

        // Both branches queue ChangeScene with LoadingManager and start loading; the battle branch
        // does it after the effect delay.
        if (m_eventWait < 0)
        {
            LoadingManager loadMgr = SingletonMonoBehaviour<LoadingManager>.Instance;
            loadMgr.InitAction(m_isViewLoadBar);
            loadMgr.SetAction(ChangeScene, 1);
            loadMgr.LoadStart();
        }
        else
        {
            StartCoroutine(Util.DelayMethodTime(m_eventWait, delegate ()
            {
                LoadingManager loadMgr = SingletonMonoBehaviour<LoadingManager>.Instance;
                loadMgr.InitAction(m_isViewLoadBar);
                loadMgr.SetAction(ChangeScene, 1);
                loadMgr.LoadStart();
            }));
        }

        return true;
    }

    /// <summary>
    /// Loading coroutine queued by IsCheckSceneChange. It captures party sprites and the map
    /// position, hands the field object roots to SceneChangeDataHold, loads the target scene
    /// asynchronously, waits until that scene registers with SceneManager, then prepares it.
    /// IsNowSceneChange stays true across the whole sequence and is cleared at the end.
    /// </summary>
    private IEnumerator<float> ChangeScene()
    {
        hardKey.InitGroup();
        SingletonMonoBehaviour<SceneChangeManager>.Instance.IsNowSceneChange = true;
        // The kind is read once, so later writes to the slot do not affect this change.
        int m_kind = exData[12];

        // 操作していたプレイヤーのスプライトを述座標にあわせてセットする
        SetPartySprite();

        // バトル時に開くパーティキャラ数を取得
        dt.SetBattlePartyLength();

        // インスペクタから設定したmainの位置を常時更新する
        dt.SetUserMapPosition(MainPlayer.localPosition);

        CharacterManager.Instance.AllHideEventIcon();   // 全ての吹き出しアイコンを隠す
        // The main player's Field link is cleared before its root is handed over for holding.
        MainPlayer.gameObject.GetComponent<MainPlayerController>().Field = null;
        SceneChangeDataHold m_hold = SingletonMonoBehaviour<SceneChangeDataHold>.Instance;
        m_hold.DataHold(MainPlayer);
        m_hold.DataHold(SubPlayerParent);
        m_hold.DataHold(NpcParent);
        m_hold.DataHold(EventerParent);
        m_hold.DataHold(EncParent);
        // BattleScene is the fallback if the stored kind matches no case.
        eSceneName m_sceneName = eSceneName.BattleScene;
        switch (m_kind)
        {
            // エンカウントフラグ
            case (int)eSceneTransition.BATTLE:
                m_sceneName = eSceneName.BattleScene;
                break;

            // メニュー画面遷移フラグ
            case (int)eSceneTransition.MENU:
                m_sceneName = eSceneName.MenuScene;
                break;

            // 防犯用タイトルに戻るフラグ
            case (int)eSceneTransition.TITLE:
                m_sceneName = eSceneName.TitleScene;
                break;
        }

        // 以下処理なしで切り替え処理を走らせる
        IEnumerator<float> m_scene = SingletonMonoBehaviour<SceneChangeManager>.Instance.ChangeSceneAsync_2(m_sceneName);
        while (m_scene.MoveNext()) yield return m_scene.Current;

        // Marks one loading stage as done.
        SingletonMonoBehaviour<LoadingManager>.Instance.NowProcCount++;

        // 今回のシーンベースになるプレハブスクリプトが発火するのを待つ
        while (!IsCheckSceneChangeEnd(m_kind))
        {
            // Yields -1 each frame until the target scene object is found.
            yield return -1;
        }

        // 遷移先のシーン初期化処理
        switch (m_kind)
        {
            // エンカウントフラグ
            case (int)eSceneTransition.BATTLE:
                SingletonMonoBehaviour<EffectManager>.Instance.DataClear();
                {
                    BattleScene scn = SingletonMonoBehaviour<SceneManager>.Instance.GetScene<BattleScene>(UserScene.eSceneKind.Battle);
                    SingletonMonoBehaviour<OriginalTexture>.Instance.LoadResourceImageData(3);
                    SingletonMonoBehaviour<AudioManager>.Instance.LoadBgm(eBgmNameExtension.GetName((AUDIO.eBgmName)dt.TableBGM));
                    scn.EffectBeforeLoad();
                }
                break;

            // メニュー画面遷移フラグ
            case (int)eSceneTransition.MENU:
                SingletonMonoBehaviour<EffectManager>.Instance.PauseOn();
                {
                    MenuScene scn = SingletonMonoBehaviour<SceneManager>.Instance.GetScene<MenuScene>(UserScene.eSceneKind.Menu);
                    scn.UIInitSetting();
                    scn.SetAnimationList(CharacterManager.Instance.CtrlMain.GetComponent<DirectionalAnimation>());
                    if (CharacterManager.Instance.CtrlSub != null)
                    {
                        int m_subLen = CharacterManager.Instance.CtrlSub.Count;
                        for (int i = 0; i < m_subLen; i++)
                        {
                            scn.SetAnimationList(CharacterManager.Instance.CtrlSub[i].GetComponent<DirectionalAnimation>());
                        }
                    }
                }

                SingletonMonoBehaviour<CaptureManager>.Instance.SetActive(false);
                break;

            // 防犯用タイトルに戻るフラグ
            case (int)eSceneTransition.TITLE:
                SingletonMonoBehaviour<EffectManager>.Instance.DataClear();
                {
                    TitleScene scn = SingletonMonoBehaviour<SceneManager>.Instance.GetScene<TitleScene>(UserScene.eSceneKind.Title);
                    SingletonMonoBehaviour<SceneChangeDataHold>.Instance.AllDataClear();
                    scn.LoadAfterInitSetting(true);
                }
                SingletonMonoBehaviour<CaptureManager>.Instance.SetActive(false);
                dt.SaveGameData(false, 1, 11);
                break;
        }

        // Character registrations are cleared only after the target scene has been prepared.
        CharacterManager.Instance.DataClear();
        SingletonMonoBehaviour<SceneChangeManager>.Instance.IsNowSceneChange = false;
    }

    /// <summary>
    /// true once SceneManager returns the scene object for the given kind; an unknown kind returns
    /// false, which keeps ChangeScene waiting.
    /// </summary>
    private bool IsCheckSceneChangeEnd(int _kind)
    {
        switch (_kind)
        {
            // エンカウントフラグ
            case (int)eSceneTransition.BATTLE:
                return SingletonMonoBehaviour<SceneManager>.Instance.GetScene<BattleScene>(UserScene.eSceneKind.Battle) != null;

            // メニュー画面遷移フラグ
            case (int)eSceneTransition.MENU:
                return SingletonMonoBehaviour<SceneManager>.Instance.GetScene<MenuScene>(UserScene.eSceneKind.Menu) != null;

            // 防犯用タイトルに戻るフラグ
            case (int)eSceneTransition.TITLE:
                return SingletonMonoBehaviour<SceneManager>.Instance.GetScene<TitleScene>(UserScene.eSceneKind.Title) != null;
        }
        return false;
    }

    /// <summary>
    /// 操作していたキャラの描画されているスプライトを取得し、パーティクロスメニューの表示に使用する
    /// </summary>
    public void SetPartySprite()
    {
        // Fills OriginalTexture.PartySprite: slot 0 comes from the main player, and slots 1 to 3
        // from the sub player whose CharaNumber equals dt.dataParty at that slot, each using the
        // current down-facing frame 1. Slots with -1 in the party data, or with no matching sub
        // player, stay null.
        OriginalTexture ot = SingletonMonoBehaviour<OriginalTexture>.Instance;
        ot.PartySprite[0] = MainPlayer.gameObject.GetComponent<DirectionalAnimation>().GetCurrentSprite(eAnimDir.Down, 1);
        for (int i = 1; i < 4; i++)
        {
            ot.PartySprite[i] = null;
        }
        for (int i = 1; i < 4; i++)
        {
            if (dt.dataParty[i] == -1)
            {
                ot.PartySprite[i] = null;
                continue;
            }

            // サブキャラのループ処理
            foreach (Transform n in SubPlayerParent)
            {
                var ctrl = n.gameObject.GetComponent<SubPlayerController>();
                if (dt.dataParty[i] == ctrl.CharaNumber)
                {
                    ot.PartySprite[i] = n.gameObject.GetComponent<DirectionalAnimation>().GetCurrentSprite(eAnimDir.Down, 1);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// _scene is the eSceneTransition kind being returned from. Each held root is moved back under
    /// its parent with ChangeChildParent and every child is registered with CharacterManager again;
    /// the held data is cleared once all roots are restored.
    /// </summary>
    public void HoldDataAllPrev(int _scene)
    {
        // フィールドで生成されているものたちを取得する。
        var hold = SingletonMonoBehaviour<SceneChangeDataHold>.Instance;
        var CMgr = CharacterManager.Instance;

        // マップ
        MapData.MapData = hold.MapPrevData;

        // メインプレイヤー
        Transform m_t = hold.GetChild(MainPlayer);
        // The map position is taken from the held transform first, then the player is snapped to
        // the center of tile (UseMapX, UseMapY).
        dt.SetUserMapPosition(m_t.localPosition);
        MainPlayer.localPosition = GetMapNumberPosition(dt.UseMapX, dt.UseMapY, m_t.localPosition.z);
        DirectionalAnimation m_trg = MainPlayer.gameObject.GetComponent<DirectionalAnimation>();
        DirectionalAnimation m_src = m_t.gameObject.GetComponent<DirectionalAnimation>();
        // Animation state is copied from the held player so facing and frame carry over.
        m_trg.AnimDirection = m_src.AnimDirection;
        m_trg.DirectionalAnimController = m_src.DirectionalAnimController;
        m_trg.AnimIndex = m_src.AnimIndex;
        MainPlayer.gameObject.GetComponent<BaseCharacterController>().ChangePositionAfter();
        CMgr.EntryMainPlayer(MainPlayer.gameObject.GetComponent<MainPlayerController>());
        Camera.main.gameObject.GetComponent<MoveCamera>().ResetCamera(MainPlayer.localPosition);

        // サブキャラ
        hold.ChangeChildParent<SubPlayerController>(SubPlayerParent);
        foreach (Transform n in SubPlayerParent.transform)
        {
            var m_ctrl = n.gameObject.GetComponent<SubPlayerController>();
            if (m_ctrl == null)
            {
                continue;
            }
            m_ctrl.ChangePositionAfter();
            CMgr.EntrySubPlayer(m_ctrl);

            // サブキャラ位置補正
            int m_pX = (int)(n.transform.localPosition.x / 0.24f);
            int m_pY = (int)(n.transform.localPosition.y * -1 / 0.24f);
            // Sub players are snapped to tile centers: a position of (0.9, -0.5) gives tile (3, 2)
            // because 3.75 and 2.08 truncate, and GetMapNumberPosition returns (0.84, -0.60).
            n.transform.localPosition = GetMapNumberPosition(m_pX, m_pY, n.transform.localPosition.z);
        }
        // NPC
        hold.ChangeChildParent<NonPlayerController>(NpcParent);
        foreach (Transform n in NpcParent.transform)
        {
            var m_ctrl = n.gameObject.GetComponent<NonPlayerController>();
            if (m_ctrl == null)
            {
                continue;
            }
            CMgr.EntryNonPlayer(m_ctrl);
            // Field items get their sparkle effect again, except when returning from the menu.
            if (_scene != (int)eSceneTransition.MENU)
            {
                if (m_ctrl.IsCheckCollisionItem())
                {
                    n.gameObject.GetComponent<FieldItemController>().ShowEffect();        // アイテムをキラーン☆と表示させる
                }
            }

            // イベントクラスが付いている場合
            var m_trgEvt = n.gameObject.GetComponent<FiledEventer>();
            // NPCs that also carry an eventer are registered as eventers too.
            if (m_trgEvt == null)
            {
                continue;
            }
            CMgr.EntryEventer(m_trgEvt);
        }
        // イベントプレハブ
        hold.ChangeChildParent<FiledEventer>(EventerParent);
        foreach (Transform n in EventerParent.transform)
        {
            var m_ctrl = n.gameObject.GetComponent<FiledEventer>();
            if (m_ctrl == null)
            {
                continue;
            }
            CMgr.EntryEventer(m_ctrl);
        }
        // エンカウントプレハブ
        hold.ChangeChildParent<EncountData>(EncParent);
        foreach (Transform n in EncParent.transform)
        {
            var m_ctrl = n.GetComponent<EncountData>();
            if (m_ctrl == null)
            {
                continue;
            }
            CMgr.EntryEncountData(m_ctrl);
        }

        // Encounter tables are moved back under EncParent after the encounter data entries.
        hold.ChangeChildParent<EncountTable>(EncParent);
        // 保持データをクリアする
        hold.AllDataClear();

        // false runs the full setup, including pad, weather, capture and timer.
        SceneChangeAfterProc(false);

        switch (_scene)
        {
            case (int)eSceneTransition.BATTLE:
                dt.ProcAutoSave(1, 1, 11);
                break;
            case (int)eSceneTransition.MENU:
                SingletonMonoBehaviour<EffectManager>.Instance.PauseOff();
                break;
        }

        // The field BGM is resumed unless the stored name contains 'jingle'.
        if (hold.SaveFieldBgm.IndexOf("jingle") < 0)
        {
            SingletonMonoBehaviour<AudioManager>.Instance.PlayBgm(hold.SaveFieldBgm);
        }
    }

    /// <summary>
    /// Shared setup once the map or scene is in place. _isMap true stops after the chapter, walk
    /// grid, item button and minimap; false also resets the pad, weather, capture, popup text and
    /// timer. LoadingMapData passes the opposite of _isInit, so a first load gets full setup and a
    /// map change the short one.
    /// </summary>
    private void SceneChangeAfterProc(bool _isMap)
    {
        SetChapter(true);
        // Must run after MapData holds the new map, because it samples collisions from it; it also
        // removes any guide route.
        CreateMapWalkData();   // フィールドが替わったら表示の生成し直し
        SetItemButton();    // アイテムボタン
        ui.InitButton();
        SetMiniMap();       // ミニマップ
        CharacterManager.Instance.IsMinimapUpdate = true;
        if (_isMap)
        {
            return;
        }
        InitPad();          // PADシステム
        SetWeather();       // 天気エフェクト
        SingletonMonoBehaviour<CaptureManager>.Instance.SetActive(true);
        GetItemText.gameObject.SetActive(false);
        TimerSet();
    }

    /// <summary>
    /// Marks the game cleared and new-game-plus, saves, and opens the review window; the title
    /// change itself starts once ReviewOff sets IS_TITLE.
    /// </summary>
    public void SceneChangeTitle()
    {
        dt.NewGamePlus = true; // クリア後タイトル戻りはニューゲーム＋
        dt.SysGameClear = true; // クリア後タイトルに戻る
        dt.IsEventAutoSaveSkip = false;   // タイトル戻り移動の時は継続のオートセーブが発動する
        dt.SaveGameData(true, 1, 9); // 指定ランキングデータ
        dt.SaveGameData(true, 1, 10); // ゲームランク
        dt.SaveGameData(true, 0, 0);
        dt.SaveGameData(false, 1, 11);
        Evt.IsPlayerStopEvent = false;
        ReviewOn();
    }

    /// <summary>
    /// 戦闘開始時のフラッシュ処理を実行する。
    /// </summary>
    private void EncountEffectProc()
    {
        // The coroutine runs alongside the one-second wait set in IsCheckSceneChange.
        StartCoroutine(EncountEffectFadeProc());
    }

    /// <summary>
    /// Each phase is timed by a Time.time deadline. With the defaults, at 0.025 s into the 0.05 s
    /// flash-in the rate is 0.5 and alpha 0.5 × 0.5 = 0.25; the flash-out mirrors it. After
    /// EncFlashWaitTime the bar grows from height 0 to full over EncFadeTime, and the height is
    /// restored at the end for the next use.
    /// </summary>
    private IEnumerator EncountEffectFadeProc()
    {
        Util.CalcScreenAspect();
        float m_width = EncEffectImage.rectTransform.sizeDelta.x;
        // The height is derived from the aspect values computed just above, while the width keeps
        // the image's current width.
        float m_height = ((1334.0f / Util.AspectX) * Util.AspectY);
        Color m_flashColor = EncFlashColor;

        m_flashColor.a = 0;
        EncEffectImage.color = m_flashColor;
        EncEffectImage.rectTransform.sizeDelta = new Vector2(m_width, m_height);
        EncEffectImage.gameObject.SetActive(true);

        // フラッシュの光が増える処理
        float m_setTime = EncFlashInTime;
        float m_endTime = Time.time + m_setTime;
        float m_rate;
        while (m_endTime > Time.time)
        {
            m_rate = 1.0f - (m_endTime - Time.time) / m_setTime;
            m_flashColor.a = EncFlashColor.a * m_rate;
            EncEffectImage.color = m_flashColor;
            yield return null;
        }

        // フラッシュの光が減る処理
        EncEffectImage.color = EncFlashColor;
        m_setTime = EncFlashOutTime;
        m_endTime = Time.time + m_setTime;
        while (m_endTime > Time.time)
        {
            m_rate = (m_endTime - Time.time) / m_setTime;
            m_flashColor.a = EncFlashColor.a * m_rate;
            EncEffectImage.color = m_flashColor;
            yield return null;
        }

        // 暗転が開く処理
        EncEffectImage.rectTransform.sizeDelta = new Vector2(m_width, 0.0f);
        // Switching to the fade color with zero height starts the wipe from an empty bar.
        EncEffectImage.color = EncFadeColor;
        m_setTime = EncFlashWaitTime;
        m_endTime = Time.time + m_setTime;
        while (m_endTime > Time.time)
        {
            yield return null;
        }

        m_setTime = EncFadeTime;
        m_endTime = Time.time + m_setTime;
        while (m_endTime > Time.time)
        {
            m_rate = 1.0f - (m_endTime - Time.time) / EncFadeTime;
            EncEffectImage.rectTransform.sizeDelta = new Vector2(m_width, m_height * m_rate);
            yield return null;
        }

        // size戻しておく
        EncEffectImage.rectTransform.sizeDelta = new Vector2(m_width, m_height);
    }

    /// <summary>
    /// Stores the target map, tile and direction for LoadMapChange and LoadingMapData, then lets
    /// CharacterManager react before loading starts.
    /// </summary>
    public void SetMapChange(int _mapID, int _x, int _y, int _dir)
    {
        exData[I_CHANGE_MAP_ID] = _mapID;
        exData[I_CHANGE_MAP_X] = _x;
        exData[I_CHANGE_MAP_Y] = _y;
        exData[I_CHANGE_MAP_DIR] = _dir;

        CharacterManager.Instance.MapChange();
        StartMapChange();
    }

    /// <summary>
    /// マップロード、プレイヤー表示・操作可能タイミングをmapStr[4:移動完了時 -1で即時実行]完了後から有効化
    /// </summary>
    public void StartMapChange()
    {
        // Queues LoadMapChange as a loading action and starts it.
        LoadingManager loadMgr = SingletonMonoBehaviour<LoadingManager>.Instance;
        loadMgr.InitAction(true, false);
        loadMgr.SetAction(LoadMapChange, 3);
        loadMgr.LoadStart();
    }

    /// <summary>
    /// true while the current map's move-end event is playing under 'ev_map_s'; once it stops,
    /// IS_NOW_START_EV (isEx[14]) is cleared and false is returned.
    /// </summary>
    public bool IsCheckStartEvent()
    {
        string m_evName = dt.mapStr[dt.UserMapID, (int)MAP_KIND.MOVE_END];
        if (!Evt.IsPlayingEventer("ev_map_s", m_evName))
        {
            isEx[14] = false;
            return false;
        }

        return true;
    }

    /// <summary>
    /// マップが切り替わった後の処理
    /// </summary>
    public void SetMapChangeAfter()
    {
        // Runs at the end of LoadingMapData. An empty or '-1' move-end name means no event.
        // Afterwards the pad wait (isEx[16]) is set, the map-loading flag (isEx[6]) cleared, and
        // the input block (isEx[7]) armed to end mapChangeAfterWait seconds from now in
        // exDataf[0].
        string m_evName = dt.mapStr[dt.UserMapID, (int)MAP_KIND.MOVE_END];

        isEx[14] = false;
        // マップ移動完了時のイベントを行う 無しまたは-1で処理を行わない
        if (!string.IsNullOrEmpty(m_evName) && !m_evName.Equals("-1"))
        {
            isEx[14] = true;
            SetEventer("ev_map_s", m_evName);
            IsPlayAllEvent();
        }

        isEx[16] = true;
        PadCtrl.EventSetting();
        isEx[6] = false;
        isEx[7] = true;
        exDataf[0] = Time.time + MapChangeAfterWait;
    }

    /// <summary>
    /// マップ切り替え後、mapChangeAfterWait秒を過ぎるまでtureを返す
    /// </summary>
    /// <param name="_isFixed">FixedUpdateで実行するかどうか</param>
    /// <returns>切り替え不可の場合はtrue</returns>
    public bool IsCheckMapChangeAfter(bool _isFixed)
    {
        // Returns false only when the block flag is off. While it is on every call returns true,
        // and an Update call (false) after the deadline clears the flag, so the block ends from
        // the next call. Example: armed at 10.0 with 0.5 s, calls at 10.3 and 10.6 both return
        // true, the second clears the flag, and a call at 10.62 returns false.
        if (!isEx[7])
        {
            return false;
        }

        if (!_isFixed)
        {
            // Update calls also keep the pad in event mode for as long as the block lasts.
            PadCtrl.EventSetting();
        }

        if (exDataf[0] > Time.time)
        {
            return true;
        }

        if (!_isFixed)
        {
            isEx[7] = false;
        }
        return true;
    }

    /// <summary>
    /// マップが切り替わる時のロード処理
    /// </summary>
    public IEnumerator<float> LoadMapChange()
    {
        // ロード中フラグの設定
        isEx[6] = true;

        // マップ切替では以下は非表示のままのためここで削除しておく
        int m_count = NpcParent.childCount;
        // NPCs, eventers and encounter objects are destroyed in turn. Unity removes destroyed
        // objects only at the end of the frame, so each stage yields until its parent reports no
        // children before counting one finished stage.
        if (m_count > 0)
        {
            foreach (Transform n in NpcParent.transform)
            {
                Destroy(n.gameObject);
            }
            while (true)
            {
                if (NpcParent.childCount > 0)
                {
                    yield return -1;
                }
                else
                {
                    break;
                }
            }
        }
        SingletonMonoBehaviour<LoadingManager>.Instance.NowProcCount++;

        m_count = EventerParent.childCount;
        if (m_count > 0)
        {
            foreach (Transform n in EventerParent.transform)
            {
                Destroy(n.gameObject);
            }
            while (true)
            {
                if (EventerParent.childCount > 0)
                {
                    yield return -1;
                }
                else
                {
                    break;
                }
            }
        }
        SingletonMonoBehaviour<LoadingManager>.Instance.NowProcCount++;

        m_count = EncParent.childCount;
        if (m_count > 0)
        {
            foreach (Transform n in EncParent.transform)
            {
                Destroy(n.gameObject);
            }

            while (true)
            {
                if (EncParent.childCount > 0)
                {
                    yield return -1;
                }
                else
                {
                    break;
                }
            }
        }
        SingletonMonoBehaviour<LoadingManager>.Instance.NowProcCount++;

        // The map ID stored by SetMapChange is loaded as a map change (_isInit false).
        IEnumerator<float> m_loadMap = LoadingMapData((int)exData[I_CHANGE_MAP_ID], false);
        while (m_loadMap.MoveNext())
        {
            yield return m_loadMap.Current;
        }
        SingletonMonoBehaviour<LoadingManager>.Instance.NowProcCount++;
    }

    /// <summary>
    /// マップの読み込み処理
    /// </summary>
    /// <param name="_mapID">マップ番号</param>
    /// <param name="_isInit">初期化時trueまたは同画面マップ切り替え時にtrue</param>
    /// <returns>ローディングバー更新</returns>
    public IEnumerator<float> LoadingMapData(int _mapID, bool _isInit)
    {
        // Yields to the loading manager between steps. Event input is disabled for map changes; on
        // the initial load it is left as it is.
        bool isOnce = true;

        if (!_isInit)
        {
            ui.EventSystemDisable();
        }

        // キャラクターの状態をリセット
        var m_c = CharacterManager.Instance;
        AllDeleteEventer();

        SingletonMonoBehaviour<EffectManager>.Instance.DataClear();

        float m_val = -1;

        // マップIDが-1の場合はエラーであるため、1を設定する
        if (_mapID == -1)
        {
            // A map ID of -1 falls back to map 1.
            _mapID = 1;
        }
        dt.UserMapID = _mapID;

        // ロード中フラグの設定
        isEx[6] = true;

        // 切り替えデータを保持する
        SingletonMonoBehaviour<SceneChangeDataHold>.Instance.MapID = _mapID;

        // リソースよりマップデータを取得する
        AutoTileMapData m_mapData = Resources.Load<AutoTileMapData>("MapData/" + dt.mapStr[_mapID, 0]);
        // The tile map asset is loaded from Resources by the name in column 0 of mapStr.
        MapData.MapData = m_mapData;

        yield return m_val;

        // 初期化時とマップチェンジ時で切り替える
        int _x;
        int _y;
        int _dir;
        // An initial load takes the saved position, falling back per axis to the map's start tile
        // when the saved value is -1, and faces the map's start direction; a map change uses the
        // slots filled by SetMapChange.
        if (_isInit)
        {
            _x = dt.UseMapX;
            if (_x == -1)
            {
                _x = dt.mapData[_mapID, (int)MAP_KIND.START_X];
            }
            _y = dt.UseMapY;
            if (_y == -1)
            {
                _y = dt.mapData[_mapID, (int)MAP_KIND.START_Y];
            }
            _dir = dt.mapData[_mapID, (int)MAP_KIND.START_DIR];

            // メインキャラ変更
            var m_dirAnim = MainPlayer.gameObject.GetComponent<DirectionalAnimation>();
            // The main player's animation is reloaded from character 0's data, on the initial load
            // only.
            m_dirAnim.DirectionalAnimController = Resources.Load<DirectionalAnimationController>("CharaAnime/" + dt.charStr[0, 2]);
            m_dirAnim.AnimIndex = dt.charData[0, 3];
        }
        else
        {
            _x = (int)exData[I_CHANGE_MAP_X];
            _y = (int)exData[I_CHANGE_MAP_Y];
            _dir = (int)exData[I_CHANGE_MAP_DIR];
        }

        // 設定されているUSER_MAP位置を記憶しておく
        dt.UseMapX = _x;
        dt.UseMapY = _y;

        // 設定されている座標をもとにプレイヤーの非操作キャラ位置を調整する
        MainPlayer.localPosition = GetMapNumberPosition(_x, _y, MainPlayer.localPosition.z);
        MainPlayer.gameObject.GetComponent<BaseCharacterController>().ChangePositionAfter();
        MainPlayer.gameObject.GetComponent<DirectionalAnimation>().AnimDirection = ConverteAnimDir(_dir);
        Camera.main.gameObject.GetComponent<MoveCamera>().ResetCamera(MainPlayer.localPosition);

        // サブプレイヤーの編成をアニメーションにセットする
        if (_isInit)
        {
            // Sub player objects are created on the initial load only, one per party slot from
            // index 1 with a non-negative character number. PartyNumber counts members created so
            // far, so party data [0, 5, -1, 7] gives characters 5 and 7 with PartyNumber 0 and 1.
            int m_len = dt.dataParty.Length;
            int m_count = 0;
            int m_chaNum;
            for (int n = 1; n < m_len; n++)
            {
                m_chaNum = dt.dataParty[n];
                if (m_chaNum < 0)
                {
                    continue;
                }

                var m_subObj = Instantiate(SubPlayerPrefab) as GameObject;
                m_subObj.transform.SetParent(SubPlayerParent, false);

                var m_subCtrl = m_subObj.GetComponent<SubPlayerController>();
                m_subCtrl.PartyNumber = m_count;
                m_subCtrl.CharaNumber = m_chaNum;

                // パーティキャラをロードする
                var m_subAnim = m_subObj.GetComponent<DirectionalAnimation>();
                m_subAnim.DirectionalAnimController = Resources.Load<DirectionalAnimationController>("CharaAnime/" + dt.charStr[m_chaNum, 2]);
                m_subAnim.AnimIndex = dt.charData[m_chaNum, 3];

                // キャラクターのリストにキャラ情報を保持しておく
                m_subCtrl.CharaDataListID = m_chaNum;
                m_count++;
            }
        }

        // サブプレイヤーキャラの設定
        foreach (Transform n in SubPlayerParent)
        {
            // マップを生成した直後だと、positionは(0,0,0)で更新されていない。
            n.localPosition = MainPlayer.localPosition;
            // Every sub player, new or existing, starts on the main player's position, hidden,
            // facing the arrival direction.
            var m_ctrl = n.GetComponent<SubPlayerController>();
            m_ctrl.ChangePositionAfter();
            m_ctrl.OnHide();
            n.gameObject.GetComponent<DirectionalAnimation>().AnimDirection = ConverteAnimDir(_dir);
        }

        // 入りイベント取得
        if (!string.IsNullOrEmpty(dt.mapStr[_mapID, 1]) && !dt.mapStr[_mapID, 1].Equals("-1"))
        {
            // Map entry events from mapStr columns 1 and 2 run under 'ev_map_c' and 'ev_map_e'
            // when present; an empty name or '-1' skips them.
            SetEventer("ev_map_c", dt.mapStr[_mapID, 1]);
            IsPlayAllEvent();
            yield return m_val;
        }

        // 入りイベント取得
        if (!string.IsNullOrEmpty(dt.mapStr[_mapID, 2]) && !dt.mapStr[_mapID, 2].Equals("-1"))
        {
            SetEventer("ev_map_e", dt.mapStr[_mapID, 2]);
            IsPlayAllEvent();
            yield return m_val;
        }

        // エンカウント設定
        SetEventer("ev_data", "ENCOUNT_LIST_DATA");
        // Fixed setup events follow in this order: encounter list, encounter table, treasures,
        // field items and gates. The treasure, item and gate loaders compare record map numbers
        // with dt.UserMapID, which was set earlier in this method.
        IsPlayAllEvent();
        yield return -1;

        // エンカウントテーブル
        SetEventer("ev_data", "ENCOUNT_TABLE_DATA");
        IsPlayAllEvent();
        yield return -1;

        // 宝箱設定
        SetEventer("ev_map_t", "SET_TREASURE_00");
        IsPlayAllEvent();
        yield return -1;

        // アイテム配置設定
        SetEventer("ev_map_i", "SET_FIELD_ITEM_00");
        IsPlayAllEvent();
        yield return -1;

        // ゲート
        SetEventer("ev_map_g", "SET_GATE_00");
        IsPlayAllEvent();
        yield return -1;

        // 画像のロード
        LoadImage();

        // isOnce is true, so this passes the opposite of _isInit: full setup on the first load,
        // the short map-only setup on a map change.
        SceneChangeAfterProc(_isInit ^ isOnce);

        // マップが切り替わった
        SetMapChangeAfter();

        // A map change autosaves; the first load does not.
        if (!_isInit)
        {
            dt.ProcAutoSave(0, 1, 11);
        }

        // Event input turned off at the start of a map change is turned back on through a
        // coroutine.
        if(!_isInit && !ui.IsEventSystemEnable())
        {
            StartCoroutine(ui.EventSystemLoadAfterEnable());
        }
    }

    /// <summary>
    /// 設置するサブキャラの情報をロードする
    /// </summary>
    /// <param name="_evt">データを参照するイベントクラス</param>
    public void LoadingCharaData(GEvent _evt)
    {
        // Reads NPC records from the event stream, each value read with ReadEvent(2) and cast to
        // short, or as a bool or string. The loop stops at a character number of -1. The reads
        // must keep this exact order and count, or every later field in the stream shifts.
        int m_num = (short)_evt.ReadEvent(2);       // 配置キャラ数
        while (true)
        {
            int m_charNum = (short)_evt.ReadEvent(2);   // 配置キャラ番号
            if (m_charNum == -1)
            {
                break;
            }

            int m_time = (short)_evt.ReadEvent(2);      // 移動時にかかる時間（未使用）
            int m_x = (short)_evt.ReadEvent(2);         // 設定する位置：x
            int m_y = (short)_evt.ReadEvent(2);         // 設定する位置：y
            int m_offX = (short)_evt.ReadEvent(2);      // 配置時の補正値：x
            int m_offY = (short)_evt.ReadEvent(2);      // 配置時の補正値：y

            bool m_isColl = _evt.GetReadEventBool();    // 接触時に発動する
            int m_collW = (short)_evt.ReadEvent(2);     // 接触判定:w
            int m_collH = (short)_evt.ReadEvent(2);     // 接触判定:h
            int m_collX = (short)_evt.ReadEvent(2);     // 接触判定:x
            int m_collY = (short)_evt.ReadEvent(2);     // 接触判定:y

            bool m_isIdle = _evt.GetReadEventBool();    // アイドルアニメーションが生成時に有効かどうか
            int m_dir = (short)_evt.ReadEvent(2);       // 使用する向き

            bool m_isWalk = _evt.GetReadEventBool();    // 移動するかどうか
            int m_walkSpeed = (short)_evt.ReadEvent(2); // 生成時移動速度

            string m_charStr = _evt.ReadEventString();  // 表示キャラ
            int m_charAnim = (short)_evt.ReadEvent(2);  // 表示するスプライトの列

            bool m_isShadow = _evt.GetReadEventBool();  // 影を生成するかどうか
            bool m_isTrans = _evt.GetReadEventBool();   // 最背面描画にするかどうか

            var m_subObj = Instantiate(NpcPrefab) as GameObject;
            m_subObj.transform.SetParent(NpcParent);
            // Placed at the center of the given tile.
            m_subObj.transform.localPosition = GetMapNumberPosition(m_x, m_y, 0);

            var m_subCtrl = m_subObj.GetComponent<NonPlayerController>();
            m_subCtrl.ChangePositionAfter();
            m_subCtrl.CharaNumber = m_charNum;

            m_subCtrl.IsColl = m_isColl;
            // ExRect receives x, y, w, h, while the stream holds the same values as w, h, x, y.
            ExRect m_rect = new ExRect(m_collX, m_collY, m_collW, m_collH);
            m_subCtrl.CollRect = m_rect;

            if (!m_isShadow)
            {
                m_subCtrl.ShadowSprite = null;
                // Without a shadow, the Shadow child is destroyed and the controller's reference
                // cleared.
                Destroy(m_subObj.transform.Find("Sprite/Shadow").gameObject);
            }

            // 表示する画像を切り替える
            var m_dirAnim = m_subObj.GetComponent<DirectionalAnimation>();
            m_dirAnim.DirectionalAnimController = Resources.Load<DirectionalAnimationController>("CharaAnime/" + m_charStr);
            m_dirAnim.AnimIndex = m_charAnim;
            m_dirAnim.AnimDirection = ConverteAnimDir(m_dir);
            // The first frame is set at once so the NPC shows the right facing before its
            // animation runs.
            m_dirAnim.TargetSpriteRenderer.sprite = m_dirAnim.GetCurrentSprite(m_dirAnim.AnimDirection);

            // アイドルアニメーション設定
            m_subCtrl.IsIdleAnimation = m_isIdle;
            if (!m_isIdle)
            {
                // A non-idle NPC keeps a still frame.
                m_dirAnim.IsPlaying = false;
            }

            // 移動処理生成
            if (m_isWalk)
            {
                var m_moveCtrl = m_subObj.AddComponent<BaseCharacterMove>();
                m_moveCtrl.IsMove = m_isWalk;
                // Speed is stored in hundredths: 150 becomes 1.5.
                m_moveCtrl.Speed = m_walkSpeed / 100.0f;
            }

            // offsetに設定されている位置に補正をかける
            if (m_x != 0 && m_y != 0)
            {
                // Offsets are hundredths of a unit, e.g. 25 shifts the sprite by 0.25; they are
                // applied only when both tile coordinates are non-zero.
                var m_sample = m_subObj.transform.Find("Sprite");
                m_sample.localPosition = new Vector3(m_sample.localPosition.x + m_offX / 100.0f,
                                                        m_sample.localPosition.y + m_offY / 100.0f,
                                                        m_sample.localPosition.z);
            }

            // 最背面描画で表示するSpriteの濃淡設定
            if (m_isTrans)
            {
                m_subObj.GetComponent<IsoSpriteController>().AddZ = UNDER_Z;
            }
        }
    }

    /// <summary>
    /// 設置するイベントの情報をロードする
    /// </summary>
    /// <param name="_evt">データを参照するイベントクラス</param>
    public void LoadingEventData(GEvent _evt)
    {
        // Reads eventer records until an event number of -1. Optional blocks follow their bool:
        // rect settings, a flag list ending in 0, and game-data conditions. Each record either
        // adds a FiledEventer to a sub player (player-owned) or spawns an eventer at a tile, then
        // copies the settings into its EventerData.
        int m_num = (short)_evt.ReadEvent(2);   // 配置イベント数
        // One list is reused across records and cleared before each flag list is read.
        var m_flagClass = new List<int>();      // フラグイベントを作る場合の前提となるフラグを複数指定できるクラス
        while (true)
        {
            int m_eventNum = (short)_evt.ReadEvent(2);      // 配置イベントの番号
            if (m_eventNum == -1)
            {
                break;
            }

            string m_archiveName = _evt.ReadEventString();  // 参照するイベントファイル
            string m_targetEventName = _evt.ReadEventString(); // 参照するイベント
            int m_x = (short)_evt.ReadEvent(2);             // 設定する位置：x
            int m_y = (short)_evt.ReadEvent(2);             // 設定する位置：y
            bool m_isPlayer = _evt.GetReadEventBool();      // プレイヤー側が持つ場合trueとなる
            int m_charNum = (short)_evt.ReadEvent(2);       // 持ち主のキャラ番号
            int m_count = (short)_evt.ReadEvent(2);         // 削除する数
            int m_playTime = (short)_evt.ReadEvent(2);      // 発火から発動までの時間
            bool m_isMultiPlay = _evt.GetReadEventBool();   // 多重イベントフラグ
            int m_playAfterTime = (short)_evt.ReadEvent(2); // イベント終了後の待機時間
            bool m_isStop = _evt.GetReadEventBool();        // player停止系イベントか
            int m_icon = (short)_evt.ReadEvent(2);          // プレイヤーが近づいたときに表示するアイコン種類
            bool m_isRect = _evt.GetReadEventBool();
            int m_rectySelfTrigger = 0;                     // rect範囲イベントの場合、どちらの枠でtriggerするか
            int m_rectyTargetTrigger = 0;                   // rect範囲イベントの場合、どのキャラ/イベントに対して発動するか
            int m_rectTargetTriggerIndex = 0;               // 上の対象を具体的に指定する場合のIndex
            int m_rectConditionType = 0;                    // 上の対象が何の型であるか
            int m_rectConditionKind = 0;                    // 上の型に関する種類
            int m_rectConditionPrm = 0;                     // 上の型に関する値
            int m_rectStartW = 0;                           // 上のイベント範囲
            int m_rectStartH = 0;                           // 上のイベント範囲
            int m_rectEndW = 0;                             // 上のイベント範囲
            int m_rectEndH = 0;                             // 上のイベント範囲
            if (m_isRect)
            {
                m_rectySelfTrigger = (short)_evt.ReadEvent(2);
                m_rectyTargetTrigger = (short)_evt.ReadEvent(2);
                m_rectTargetTriggerIndex = (short)_evt.ReadEvent(2);
                m_rectConditionType = (short)_evt.ReadEvent(2);
                m_rectConditionKind = (short)_evt.ReadEvent(2);
                m_rectConditionPrm = (short)_evt.ReadEvent(2);
                m_rectEndW = (short)_evt.ReadEvent(2);
                m_rectEndH = (short)_evt.ReadEvent(2);
                // The stream holds the end size before the start size; SetNewCreateRect below
                // receives them as start, then end.
                m_rectStartW = (short)_evt.ReadEvent(2);
                m_rectStartH = (short)_evt.ReadEvent(2);
            }

            bool m_isFlag = _evt.GetReadEventBool();        // イベント完了時にフラグを作る場合
            int m_flag = 0;                                 // フラグイベントを作る場合の、フラグ名
            if (m_isFlag)
            {
                m_flag = (short)_evt.ReadEvent(2);
                m_flagClass.Clear();
                while (true)
                {
                    int m_tmpNum = (short)_evt.ReadEvent(2);
                    if (m_tmpNum == 0)
                    {
                        break;
                    }
                    m_flagClass.Add(m_tmpNum);
                }
            }

            bool m_isGameData = _evt.GetReadEventBool();    // ゲームデータの内容でフラグ管理する
            int m_dataA = 0, m_target2A = 0, m_num2A = -1, m_typeB = -1;
            int m_dataB = 0, m_dataC = 0;
            if (m_isGameData)
            {
                m_target2A = (short)_evt.ReadEvent(2);
                m_dataA = (short)_evt.ReadEvent(2);
                m_num2A = (short)_evt.ReadEvent(2);
                m_typeB = (short)_evt.ReadEvent(2);
                int m_dataB1 = (short)_evt.ReadEvent(2);
                int m_dataB2 = (short)_evt.ReadEvent(2);
                // Both B values are read every time to keep the stream aligned; TRIGGER conditions
                // use the second and all other types the first.
                if (m_typeB == (int)OriginalGameData.eGameDataCheck.TRIGGER)
                {
                    m_dataB = m_dataB2;
                }
                else
                {
                    m_dataB = m_dataB1;
                }
                m_dataC = (short)_evt.ReadEvent(2);
            }

            FiledEventer m_trgEvt;
            EventerData m_trgEvtData;

            // Player-owned events attach to the sub character found by m_charNum.
            if (m_isPlayer)
            {
                // plyaerの子として設置
                m_trgEvt = CharacterManager.Instance.GetCharCtrlClass((int)CharaKind.SUB, m_charNum).gameObject.AddComponent<FiledEventer>();
            }
            else
            {
                // evName = yes or no等で変化する通常のイベント用プレハブを設置
                var m_evtObj = Instantiate(EventerPrefab);
                m_evtObj.transform.SetParent(EventerParent);
                m_evtObj.transform.localPosition = GetMapNumberPosition(m_x, m_y, 0);
                m_trgEvt = m_evtObj.GetComponent<FiledEventer>();
            }

            m_trgEvtData = m_trgEvt.EvData;
            m_trgEvtData.SceneKind = SceneKind;
            m_trgEvtData.EventFileName = m_archiveName;
            m_trgEvtData.PlayEventName = m_targetEventName;
            m_trgEvtData.DeleteCount = m_count;
            // Times are stored in hundredths, so 50 becomes 0.5.
            m_trgEvtData.PlayWaitTime = m_playTime / 100.0f;
            m_trgEvtData.IsMutilEventPlay = m_isMultiPlay;
            m_trgEvtData.PlayAfterWaitTime = m_playAfterTime / 100.0f;
            m_trgEvtData.IsSuccessPlayetStop = m_isStop;
            // 矩形での発動条件を生成したとき
            m_trgEvtData.IsRect = m_isRect;
            if (m_isRect)
            {
                m_trgEvtData.RectSetting.SelfTrigger = (EventerData.eEventerRect)m_rectySelfTrigger;
                m_trgEvtData.RectSetting.TargetTrigger = (EventerData.eEventerRect)m_rectyTargetTrigger;
                m_trgEvtData.RectSetting.TargetTriggerIndex = m_rectTargetTriggerIndex;
                m_trgEvtData.RectSetting.CollisionType = (EventerData.eRectRequirement)m_rectConditionType;
                m_trgEvtData.RectSetting.OptionKind = (EventerData.eRectRequirementOption)m_rectConditionKind;
                m_trgEvtData.RectSetting.OptionValue = m_rectConditionPrm / 100.0f;
                m_trgEvtData.RectSetting.SetNewCreateRect(m_rectStartW, m_rectStartH, m_rectEndW, m_rectEndH);
                m_trgEvt.SetRectAtion();
            }
            m_trgEvtData.IsFlag = m_isFlag;
            if (m_isFlag)
            {
                m_trgEvtData.SetFlagClass(m_flag, m_flagClass);
            }
            m_trgEvtData.IsGameData = m_isGameData;
            if (m_isGameData)
            {
                m_trgEvtData.GameDataSetting.DataA = m_dataA;
                m_trgEvtData.GameDataSetting.TargetA = m_target2A;
                m_trgEvtData.GameDataSetting.NumA = m_num2A;
                m_trgEvtData.GameDataSetting.TypeB = m_typeB;
                m_trgEvtData.GameDataSetting.DataB = m_dataB;
                m_trgEvtData.GameDataSetting.DataC = m_dataC;
            }

            m_trgEvtData.PlayerNearIcon = m_icon;
            // A near-player icon other than NONE spawns an emotion object as a child of the
            // eventer.
            if (m_trgEvtData.PlayerNearIcon != (int)EventerData.ePlayerNearIcon.NONE)
            {
                var m_emotionObj = Instantiate(EmotionPrefab, m_trgEvt.transform) as GameObject;
                m_emotionObj.GetComponent<EmotionController>().InitSetting(m_isPlayer, m_icon);
            }
        }
    }

    /// <summary>
    /// 設置するトレジャーの情報をロードする
    /// </summary>
    /// <param name="_evt">データを参照するイベントクラス</param>
    public void LoadTreasureData(GEvent _evt)
    {
        // Reads treasure records until number -1. Records for the current map create a chest at
        // the tile and let TreasureController read the rest; other records are skipped by reading
        // values up to the -999 sentinel and then two image names. IsTreasureAlive ends true when
        // any chest was placed.
        CharacterManager.Instance.IsTreasureAlive = false;
        int m_num = (short)_evt.ReadEvent(2);           // 宝箱数
        while (true)
        {
            int m_chNum = (short)_evt.ReadEvent(2);     // 宝箱番号
            if (m_chNum == -1)
            {
                break;
            }

            int m_mapNum = (short)_evt.ReadEvent(2);    // 宝箱が設置されているマップ番号
            int m_x = (short)_evt.ReadEvent(2);         // 宝箱を設置するx
            int m_y = (short)_evt.ReadEvent(2);         // 宝箱を設置するy

            // 宝箱を設置するマップの場合
            if (dt.UserMapID == m_mapNum)
            {
                CharacterManager.Instance.IsTreasureAlive = true;
                var m_obj = Instantiate(TreasurePrefab) as GameObject;
                m_obj.transform.SetParent(NpcParent);
                m_obj.transform.localPosition = GetMapNumberPosition(m_x, m_y, 0);
                m_obj.GetComponent<BaseCharacterController>().ChangePositionAfter();
                m_obj.GetComponent<TreasureController>().CreateTreasure(m_chNum, _evt);
            }
            // 宝箱を設置しないマップの場合
            else
            {
                while (true)
                {
                    m_chNum = (short)_evt.ReadEvent(2);
                    if (m_chNum == -999)
                    {
                        break;
                    }
                }
                _evt.ReadEventString();    // 宝箱の空画像
                _evt.ReadEventString();    // 宝箱の蓋付き画像
            }
        }
    }

    /// <summary>
    /// フィールドアイテムの情報をロードする
    /// </summary>
    /// <param name="_evt">データを参照するイベントクラス</param>
    public void LoadFieldItemData(GEvent _evt)
    {
        // Same layout as treasures, except that a skipped record ends at -999 with no strings.
        // Items already picked up (GetFieldItem) are skipped even on their own map.
        CharacterManager.Instance.IsFieldItemAlive = false;
        int m_num = (short)_evt.ReadEvent(2);           // アイテム数
        while (true)
        {
            int m_itmNum = (short)_evt.ReadEvent(2);    // アイテム番号
            if (m_itmNum == -1)
            {
                break;
            }

            int m_mapNum = (short)_evt.ReadEvent(2);    // 配置するマップ番号
            int m_x = (short)_evt.ReadEvent(2);         // 配置するx
            int m_y = (short)_evt.ReadEvent(2);         // 配置するy

            if (dt.UserMapID == m_mapNum && !dt.GetFieldItem(m_itmNum))
            {
                CharacterManager.Instance.IsFieldItemAlive = true;
                var m_obj = Instantiate(FieldItemPrefab) as GameObject;
                m_obj.transform.SetParent(NpcParent);
                m_obj.transform.localPosition = GetMapNumberPosition(m_x, m_y, 0);
                m_obj.GetComponent<BaseCharacterController>().ChangePositionAfter();
                m_obj.GetComponent<FieldItemController>().CreateFieldItem(m_itmNum, _evt);
            }
            else
            {
                while (true)
                {
                    m_itmNum = (short)_evt.ReadEvent(2);
                    if (m_itmNum == -999)
                    {
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// ゲートの情報をロードする
    /// </summary>
    /// <param name="_evt">データを参照するイベントクラス</param>
    public void LoadGateData(GEvent _evt)
    {
        // Same layout as treasures, except that a skipped gate record ends at -999 followed by a
        // bool and two strings.
        CharacterManager.Instance.IsGateAlive = false;
        int m_num = (short)_evt.ReadEvent(2);       // ゲート数
        while (true)
        {
            int m_chNum = (short)_evt.ReadEvent(2); // ゲート番号
            if (m_chNum == -1)
            {
                break;
            }

            int m_mapNum = (short)_evt.ReadEvent(2);// ゲートが設置されているマップ番号
            int m_x = (short)_evt.ReadEvent(2);     // ゲートを設置するx
            int m_y = (short)_evt.ReadEvent(2);     // ゲートを設置するy

            // ゲートを設置するマップの場合
            if (dt.UserMapID == m_mapNum)
            {
                CharacterManager.Instance.IsGateAlive = true;
                var m_obj = Instantiate(GatePrefab) as GameObject;
                m_obj.transform.SetParent(NpcParent);
                m_obj.transform.localPosition = GetMapNumberPosition(m_x, m_y, 0);
                m_obj.GetComponent<BaseCharacterController>().ChangePositionAfter();
                m_obj.GetComponent<GateController>().CreateGate(m_chNum, _evt);
            }
            // ゲートを設置しないマップの場合
            else
            {
                while (true)
                {
                    m_chNum = (short)_evt.ReadEvent(2);
                    if (m_chNum == -999)
                    {
                        break;
                    }
                }
                _evt.GetReadEventBool();   // 右側から開く場合
                _evt.ReadEventString();    // ゲートの画像
                _evt.ReadEventString();    // ゲートの画像
            }
        }
    }

    private void LoadImage()
    {
        // エンカウントテーブルのロード
        EncountTable m_table = EncParent.GetComponentInChildren<EncountTable>();
        // Nothing happens when no EncountTable is found under EncParent.
        if (m_table != null)
        {
            m_table.LoadImage();
        }
    }

    private void SetWeather()
    {
        ui.GetUI<WeatherController>(UserUI.eUIKind.Canvas_Weather).SetWeather(dt.UserWeather);
    }

    /// <summary>
    /// ショップで販売しないリストにチェックを入れる
    /// </summary>
    /// <param name="_data">先頭がデータ数、以降がアイテム番号</param>
    public void SetShopKind(int[] _data)
    {
        // Builds a bit mask of item kinds: _data[0] is the count and each following kind k sets
        // bit k-1. For [2, 1, 3] the mask is 1 | 4 = 5.
        int m_len = _data[0];
        exData[I_SHOP_KIND] = 0;                        // 変更はなしで、評価用の１がのっている位置を参照する
        for (int i = 0; i < m_len; i++)
        {
            exData[I_SHOP_KIND] |= 1 << (_data[1 + i] - 1); // ↑のIで始まるデータを設定
        }
    }

    /// <summary>
    /// _buy 0 opens buy mode and any other value sell mode. The initial selection is made one frame
    /// later; until then I_ITEM_LIST_ID stays -1.
    /// </summary>
    public void OnShop(int _buy)
    {
        exData[I_TURN_STATE] = (int)eTurnState.I_SHOP;
        isEx[IS_SHOP] = true;
        isEx[IS_SHOP_BUY] = _buy == 0 ? true : false;
        isEx[IS_SHOP_CHECK] = false;
        ui.SetUIActive(UserUI.eUIKind.Canvas_Shop, true);
        ui.SetUIChildActive(UserUI.eUIKind.Canvas_Shop, "Check", false);
        ui.SetUIChildActive(UserUI.eUIKind.Canvas_Shop, "Button", false);
        ShopListContent.ShopKind = exData[I_SHOP_KIND];
        ShopListContent.CreateList(_buy);
        SetShopListText(-1, false);
        SetShopUserGold();

        exData[I_ITEM_LIST_ID] = -1;
        StartCoroutine(Util.DelayMethodFrame(1, delegate ()
        {
            // SetInitListStartSelect may return -1, in which case no entry is highlighted.
            exData[I_ITEM_LIST_ID] = SetInitListStartSelect(ShopListContent);
            if (exData[I_ITEM_LIST_ID] != -1)
            {
                ShopListSelect(exData[I_ITEM_LIST_ID], -1);
            }
        }));
        
        hardKey.SetGroup(eHardKeyButtonKind.Shop_List, 0);
        hardKey.SetMissNextLimit();
    }

    /// <summary>
    /// Returns to the field state, removes the list entries and resets the hardware key group.
    /// </summary>
    private void OffShop()
    {
        exData[I_TURN_STATE] = (int)eTurnState.I_FIELD;
        isEx[IS_SHOP] = false;
        ShopListContent.RemoveList();
        ui.SetUIActive(UserUI.eUIKind.Canvas_Shop, false);
        hardKey.InitGroupButton();
    }

    private void ShopProc()
    {
        if (!isEx[IS_SHOP_CHECK])
        {
            ShopProcSelect();
        }
        else
        {
            ShopProcCheck();
        }
    }

    /// <summary>
    /// Moves the highlight from _oldID to _newID and shows the new entry's details.
    /// </summary>
    private void ShopListSelect(int _newID, int _oldID)
    {
        exData[I_ITEM_LIST_ID] = _newID;
        SetShopListText(exData[I_ITEM_LIST_ID], false);
        SetListSelectImageData(ShopListContent, exData[I_ITEM_LIST_ID], _oldID);
    }

    /// <summary>
    /// Two-step selection: choosing a different entry moves the highlight, choosing the highlighted
    /// entry again opens the quantity confirmation after checks. With hardware keys, landing on the
    /// current entry is ignored (-1) and A picks the current entry.
    /// </summary>
    private void ShopProcSelect()
    {
        UserUI.eButtonUniquType btEventType;
        btEventType = ui.GetButtonEventUnique();
        int m_selID = ui.GetButtonEventSelect();

        if (hardKey.GetInputKey(eHardKeyKind.B, eHardKeyInput.Down))
        {
            btEventType = UserUI.eButtonUniquType.Back;
        }
        // Back closes the shop, yet the rest of the method still runs this frame.
        if (btEventType == UserUI.eButtonUniquType.Back)
        {
            OffShop();
        }

        if (hardKey.IsCheckEnable())
        {
            m_selID = hardKey.GetGroupButtonSelNumber();
            if (exData[I_ITEM_LIST_ID] == m_selID)
            {
                m_selID = -1;
            }
            if (hardKey.GetInputKey(eHardKeyKind.A, eHardKeyInput.Down))
            {
                m_selID = exData[I_ITEM_LIST_ID];
            }
        }

        // No entry was chosen this frame.
        if (m_selID < 0)
        {
            return;
        }

        // 現在の選択アイテムと新規に押されたアイテムが同一の場合詳細を表示する
        if (exData[I_ITEM_LIST_ID] != m_selID)
        {
            ShopListSelect(m_selID, exData[I_ITEM_LIST_ID]);
        }
        else
        {
            // Buying is refused at the stock cap or when one unit costs more than the gold held;
            // selling is refused when none is owned. Each refusal shows a localized system message
            // and leaves the list open.
            string m_missText;
            // 購入時
            if (isEx[IS_SHOP_BUY])
            {
                // 所持数を超えて買おうとしている
                if (dt.GetItem(m_selID, true) >= dt.itemData[m_selID, (int)ITEM.STOCK_MAX])
                {
                    m_missText = LocaleTextNames.GetLocaleText(152);
                    Evt.SetSystemMessage(false, m_missText, true, 0.3f, 0);
                    return;
                }
                // 所持金を超えて買おうとしている
                if (dt.UserGold < dt.itemData[m_selID, (int)ITEM.BUY_GOLD])
                {
                    m_missText = LocaleTextNames.GetLocaleText(154);
                    Evt.SetSystemMessage(false, m_missText, true, 0.3f, 0);
                    return;
                }
            }
            // 売却時
            else
            {
                // 売却しようとしているアイテムを持っていない
                if (dt.GetItem(m_selID, false) <= 0)
                {
                    m_missText = LocaleTextNames.GetLocaleText(153);
                    Evt.SetSystemMessage(false, m_missText, true, 0.3f, 0);
                    return;
                }
            }
            // Confirmation starts with quantity 1 and a minimum of 1.
            isEx[IS_SHOP_CHECK] = true;
            exData[I_SHOP_CH_ID] = m_selID;
            SetShopCheckCount(1);
            CalcShopGold();
            exData[I_SHOP_CH_MIN] = 1;

            // 購入時
            if (isEx[IS_SHOP_BUY])
            {
                // The buy maximum is the room left under STOCK_MAX, lowered to what the gold
                // covers. Example: cap 99 and 9 owned give 90; with 500 gold at 30 each, 2700
                // exceeds 500, so the maximum becomes 500 / 30 = 16.
                exData[I_SHOP_CH_MAX] = dt.itemData[exData[I_SHOP_CH_ID], (int)ITEM.STOCK_MAX] - dt.GetItem(exData[I_SHOP_CH_ID], true);
                // 残りの在庫を超えて買おうとしている
                if (dt.UserGold < exData[I_SHOP_CH_MAX] * dt.itemData[exData[I_SHOP_CH_ID], (int)ITEM.BUY_GOLD])
                {
                    // 所持金で買える数を上限とする
                    exData[I_SHOP_CH_MAX] = dt.UserGold / dt.itemData[exData[I_SHOP_CH_ID], (int)ITEM.BUY_GOLD];
                }
            }
            // 売却時
            else
            {
                // The sell maximum is the owned count.
                exData[I_SHOP_CH_MAX] = dt.GetItem(exData[I_SHOP_CH_ID], false);
            }

            ui.SetUIChildActive(UserUI.eUIKind.Canvas_Shop, "Check", true);
            ui.SetUIChildActive(UserUI.eUIKind.Canvas_Shop, "Button", true);
            SetShopListActive(false);
            SetShopListText(exData[I_SHOP_CH_ID], true);
            ui.GetUIChild<Text>(UserUI.eUIKind.Canvas_Shop, "Check/Item/Name").text = dt.itemStr[exData[I_SHOP_CH_ID], (int)ITEM.NAME];
            ui.GetUIChild<Image>(UserUI.eUIKind.Canvas_Shop, "Check/Item/Image").sprite = OriginalTexture.Instance.ItemSprite[dt.itemData[exData[I_SHOP_CH_ID], (int)ITEM.IMG_NAME]][dt.itemData[exData[I_SHOP_CH_ID], (int)ITEM.IMG_NUM]];

            // 確認用ウィンドウ処理
            hardKey.SetGroupSave(0);
            // The list's key group was saved just before this so ChangeShopCheckToSelect can
            // restore it.
            hardKey.InitGroupButton();
            hardKey.SetGroup(eHardKeyButtonKind.Shop_Check_Sel, 0);
        }
    }

    /// <summary>
    /// Handles the quantity window. With hardware keys the window has two parts chosen by
    /// GetGroupImageNumber: part 0 changes the count with up and down, part 1 is the Yes/No row. A
    /// enters a part, B leaves it, and B outside any part goes back to the list.
    /// </summary>
    private void ShopProcCheck()
    {
        UserUI.eButtonUniquType btEventType;
        btEventType = ui.GetButtonEventUnique();
        int m_count = exData[I_SHOP_CH_COUNT];
        bool tmp = false;
        bool isButton = false;

        if (hardKey.IsCheckEnable())
        {
            // ボタン操作していなければ
            if (!hardKey.GetGroupImageSelect())
            {
                if (hardKey.GetInputKey(eHardKeyKind.B, eHardKeyInput.Down))
                {
                    btEventType = UserUI.eButtonUniquType.Back;
                }
                if (hardKey.GetInputKey(eHardKeyKind.A, eHardKeyInput.Down))
                {
                    hardKey.SetGroupImageSelect(true);
                    if (hardKey.GetGroupImageNumber() == 1)
                    {
                        hardKey.SetGroup(eHardKeyButtonKind.Shop_Confirm, 0);
                    }
                }
                else if (hardKey.GetInputAxis(eHardKeyKind.L_AxisU))
                {
                    hardKey.MoveGroup(-1, 1);
                }
                else if (hardKey.GetInputAxis(eHardKeyKind.L_AxisD))
                {
                    hardKey.MoveGroup(1, 1);
                }
            }
            // ボタン操作していれば
            else
            {
                if (hardKey.GetInputKey(eHardKeyKind.B, eHardKeyInput.Down))
                {
                    hardKey.SetGroupImageSelect(false);
                    if (hardKey.GetGroupImageNumber() == 1)
                    {
                        hardKey.InitGroupButton();
                    }
                }
                else
                {
                    switch (hardKey.GetGroupImageNumber())
                    {
                        case 0:
                            if (hardKey.GetInputAxis(eHardKeyKind.L_AxisU))
                            {
                                btEventType = UserUI.eButtonUniquType.Shop_Up;
                                hardKey.SetInputAxisDelay();
                            }
                            else if (hardKey.GetInputAxis(eHardKeyKind.L_AxisD))
                            {
                                btEventType = UserUI.eButtonUniquType.Shop_Down;
                                hardKey.SetInputAxisDelay();
                            }
                            break;
                        case 1:
                            if (hardKey.GetInputAxis(eHardKeyKind.L_AxisU))
                            {
                                hardKey.MoveGroup(-1, 0);
                            }
                            else if (hardKey.GetInputAxis(eHardKeyKind.L_AxisD))
                            {
                                hardKey.MoveGroup(1, 0);
                            }
                            else if (hardKey.GetInputKey(eHardKeyKind.A, eHardKeyInput.Down))
                            {
                                isButton = hardKey.GetGroupButtonYesNo(ref tmp);
                            }
                            else if (hardKey.GetInputKey(eHardKeyKind.B, eHardKeyInput.Down))
                            {
                                isButton = true;
                                tmp = false;
                            }
                            break;
                    }
                }

            }
        }
        else
        {
            if (hardKey.GetInputKey(eHardKeyKind.B, eHardKeyInput.Down))
            {
                btEventType = UserUI.eButtonUniquType.Back;
            }
        }

        switch (btEventType)
        {
            // 購入確認画面でキャンセルボタン（購入決定アニメーションの再生中は無効）
            case UserUI.eButtonUniquType.Back:
                ChangeShopCheckToSelect();
                break;

            case UserUI.eButtonUniquType.Shop_Up:
                ++m_count;
                break;

            case UserUI.eButtonUniquType.Shop_Down:
                --m_count;
                break;
        }

        // The count wraps around: with min 1 and max 5, Down at 1 gives 0 and wraps to 5, and Up
        // at 5 gives 6 and wraps to 1.
        if (m_count < exData[I_SHOP_CH_MIN])
        {
            m_count = exData[I_SHOP_CH_MAX];
        }
        else if (m_count > exData[I_SHOP_CH_MAX])
        {
            m_count = exData[I_SHOP_CH_MIN];
        }
        // The total and text are recomputed only when the count actually changed.
        if (exData[I_SHOP_CH_COUNT] != m_count)
        {
            SetShopCheckCount(m_count);
            CalcShopGold();
            SetShopListText(exData[I_SHOP_CH_ID], true);
        }

        // Yes applies the trade: buying adds the count and subtracts I_SHOP_CH_GOLD, selling
        // removes the count and adds it. Then the view returns to the list and the list row for
        // that item is rebuilt.
        if (isButton || ui.IsButtonEventYesNo(ref tmp))
        {
            // yesが指定されたらｱｲﾃﾑ、売上金の再計算を行う
            if (tmp)
            {
                SingletonMonoBehaviour<AudioManager>.Instance.PlaySe(eSeNameExtension.GetName(SingletonMonoBehaviour<SeList>.Instance.ShopSe));
                // 購入時
                if (isEx[IS_SHOP_BUY])
                {
                    dt.AddItem(exData[I_SHOP_CH_ID], (int)exData[I_SHOP_CH_COUNT]);
                    dt.UserGold -= (int)exData[I_SHOP_CH_GOLD];
                }
                // 売却時
                else
                {
                    dt.AddItem(exData[I_SHOP_CH_ID], -(int)exData[I_SHOP_CH_COUNT]);
                    dt.UserGold += (int)exData[I_SHOP_CH_GOLD];
                }
                SetShopUserGold();
                ChangeShopCheckToSelect();      // フラグ関係に使用している数字は各自確認すること

                // 当該アイテムの表示を再設定する
                var list = ShopListContent.gameObject.GetComponentsInChildren<ButtonController>();
                foreach (var m_components in list)
                {
                    if (m_components.SelectNumber == exData[I_SHOP_CH_ID])
                    {
                        ShopListContent.SetNode(m_components.gameObject, exData[I_SHOP_CH_ID]);
                        break;
                    }
                }
            }
            // noが指定されたら購入確認画面から一覧に戻る
            else
            {
                ChangeShopCheckToSelect();
            }
        }
    }

    private void SetShopUserGold()
    {
        ui.GetUIChild<Text>(UserUI.eUIKind.Canvas_Shop, "Frame/Gold").text = string.Empty;
        // The separate gold label is cleared and the amount is shown through the localized text's
        // 【所持金額】 placeholder.
        ui.GetUIChild<Text>(UserUI.eUIKind.Canvas_Shop, "Frame/Text").text = LocaleTextNames.GetLocaleText(147).Replace("【所持金額】", dt.UserGold.ToString());
    }

    /// <summary>
    /// Restores the list key group saved when confirmation opened and redraws the item text in
    /// browse mode.
    /// </summary>
    private void ChangeShopCheckToSelect()
    {
        isEx[IS_SHOP_CHECK] = false;
        ui.SetUIChildActive(UserUI.eUIKind.Canvas_Shop, "Check", false);
        ui.SetUIChildActive(UserUI.eUIKind.Canvas_Shop, "Button", false);
        SetShopListActive(true);
        SetShopListText(exData[I_SHOP_CH_ID], false);
        hardKey.ResotreGroupSave(0);
    }

    /// <summary>
    /// Example: buying 3 of an item priced 40 stores 120.
    /// </summary>
    private void CalcShopGold()
    {
        // 購入時
        if (isEx[IS_SHOP_BUY])
        {
            exData[I_SHOP_CH_GOLD] = exData[I_SHOP_CH_COUNT] * dt.itemData[exData[I_SHOP_CH_ID], (int)ITEM.BUY_GOLD];
        }
        // 売却時
        else
        {
            exData[I_SHOP_CH_GOLD] = exData[I_SHOP_CH_COUNT] * dt.itemData[exData[I_SHOP_CH_ID], (int)ITEM.SELL_GOLD];
        }
    }

    private void SetShopCheckCount(int _count)
    {
        exData[I_SHOP_CH_COUNT] = _count;
        ui.GetUIChild<Text>(UserUI.eUIKind.Canvas_Shop, "Check/Count/Number").text = _count.ToString();
    }

    /// <summary>
    /// _id -1 shows the buy or sell prompt with empty details; otherwise browse mode shows name,
    /// description and owned count, and confirm mode (_isCheck) shows quantity and total.
    /// </summary>
    private void SetShopListText(int _id, bool _isCheck)
    {
        if (_id == -1)
        {
            ui.GetUIChild<Text>(UserUI.eUIKind.Canvas_Shop, "Window/Name").text = string.Empty;
            ui.GetUIChild<Text>(UserUI.eUIKind.Canvas_Shop, "Window/Have").text = string.Empty;
            ui.GetUIChild<Text>(UserUI.eUIKind.Canvas_Shop, "Window/Count").text = string.Empty;
            // 購入時
            if (isEx[IS_SHOP_BUY])
            {
                ui.GetUIChild<Text>(UserUI.eUIKind.Canvas_Shop, "Window/Text").text = LocaleTextNames.GetLocaleText(150);
            }
            // 売却時
            else
            {
                ui.GetUIChild<Text>(UserUI.eUIKind.Canvas_Shop, "Window/Text").text = LocaleTextNames.GetLocaleText(151);
            }
        }
        // アイテム選択画面
        else if (!_isCheck)
        {
            ui.GetUIChild<Text>(UserUI.eUIKind.Canvas_Shop, "Window/Name").text = GetCreateItemListNameText(_id);
            string m_text = GetCreateItemListSelectText(_id);
            ui.GetUIChild<Text>(UserUI.eUIKind.Canvas_Shop, "Window/Text").text = m_text;
            ui.GetUIChild<Text>(UserUI.eUIKind.Canvas_Shop, "Window/Have").text = string.Empty;
            // 購入時
            if (isEx[IS_SHOP_BUY])
            {
                ui.GetUIChild<Text>(UserUI.eUIKind.Canvas_Shop, "Window/Count").text = LocaleTextNames.GetLocaleText(157).Replace("【個数】", dt.GetItem(_id, true).ToString());
            }
            // 売却時
            else
            {
                ui.GetUIChild<Text>(UserUI.eUIKind.Canvas_Shop, "Window/Count").text = LocaleTextNames.GetLocaleText(157).Replace("【個数】", dt.GetItem(_id, false).ToString());
            }
        }
        // 確認画面
        else
        {
            string m_text = string.Empty;
            // 購入時
            if (isEx[IS_SHOP_BUY])
            {
                m_text = LocaleTextNames.GetLocaleText(155);
            }
            // 売却時
            else
            {
                m_text = LocaleTextNames.GetLocaleText(156);
                
            }
            m_text = m_text.Replace("【個数】", exData[I_SHOP_CH_COUNT].ToString()).Replace("【金額】", exData[I_SHOP_CH_GOLD].ToString());
            ui.GetUIChild<Text>(UserUI.eUIKind.Canvas_Shop, "Window/Text").text = m_text;
        }
    }

    /// <summary>
    /// Hiding the list also disables its scrollbar images.
    /// </summary>
    private void SetShopListActive(bool _isActive)
    {
        ShopListHandle.enabled = _isActive;
        ShopListBar.enabled = _isActive;
        ShopListContent.gameObject.SetActive(_isActive);
    }

    /// <summary>
    /// Refreshes the chapter widgets; an open big map is rebuilt, and an active guide route is
    /// built again for the new chapter target. Autosave runs unless false is passed.
    /// </summary>
    public void ChapterUpdate(bool _isAutoSave = true)
    {
        SetChapter(true);

        // 大マップ
        if (isEx[10])
        {
            SetChapter(false);
            SetBigMap();
        }

        // 案内
        if (isEx[IS_GUIDE])
        {
            DeleteGuide();
            RunCreateGuide(false);
        }

        if (_isAutoSave)
        {
            dt.ProcAutoSave(3, 1, 11);
        }
    }

    /// <summary>
    /// _isMin true fills the field's chapter widgets and false the big map's. The stored chapter
    /// index is 0-based and shown plus one. The gauge width is the parent width times progress: a
    /// 200-wide parent at 45 percent gives 90.
    /// </summary>
    private void SetChapter(bool _isMin)
    {
        exData[I_CHAPTER_B_ID] = dt.GetNowChapter();
        dt.UserChapter = exData[I_CHAPTER_B_ID] + 1;
        if (_isMin)
        {
            ChapterTextMin.text = LocaleTextNames.GetLocaleText(139).Replace("【数値】", (((int)exData[I_CHAPTER_B_ID]) + 1).ToString());
        }
        else
        {
            ChapterText.text = LocaleTextNames.GetLocaleText(139).Replace("【数値】", (((int)exData[I_CHAPTER_B_ID]) + 1).ToString());
        }

        int m_per = dt.GetChapterProgress(exData[I_CHAPTER_B_ID]);
        RectTransform m_trg = null;
        if (_isMin)
        {
            m_trg = ChapterRectMin;
        }
        else
        {
            m_trg = ChapterRect;
        }
        float m_w = ((RectTransform)m_trg.transform.parent).sizeDelta.x;
        m_trg.sizeDelta = new Vector2(m_w * (m_per / 100.0f), m_trg.sizeDelta.y);

        // -1 means no sub-chapter; the text is then empty and IsCheckUseGuide reports that no
        // guide is possible.
        exData[I_CHAPTER_S_ID] = dt.GetChapterNowChild((int)exData[I_CHAPTER_B_ID]);
        dt.UserChapterSmall = exData[I_CHAPTER_S_ID];
        string m_text = string.Empty;
        if (exData[I_CHAPTER_S_ID] != -1)
        {
            m_text = dt.chSStr[exData[I_CHAPTER_S_ID], (int)CHAPTER_SMALL.TEXT];
            // The '%r' marker becomes a space in English and is removed in the other languages.
            if (SingletonMonoBehaviour<LocaleManager>.Instance.m_now_language == eLocaleLanguage.EN)
            {
                m_text = Util.StringReplace(m_text, "%r", " ");
            }
            else
            {
                m_text = Util.StringReplace(m_text, "%r", string.Empty);
            }
        }
        if (_isMin)
        {
            ChapterScrollMin.SetText(m_text);
        }
        else
        {
            ChapterScroll.SetText(m_text);
        }

        // 透過を更新する
        if (_isMin)
        {
            ChapterGroupMin.alpha = dt.SysMapAlpha;
        }
    }

    /// <summary>
    /// true when the chapter IDs were never set (both -1) or differ from the current game data.
    /// </summary>
    private bool IsCehckUpdateChapter()
    {
        if (exData[I_CHAPTER_B_ID] == -1 && exData[I_CHAPTER_S_ID] == -1)
        {
            return true;
        }
        // 更新あり
        if (exData[I_CHAPTER_B_ID] != dt.GetNowChapter())
        {
            return true;
        }
        // 更新あり
        if (exData[I_CHAPTER_S_ID] != dt.GetChapterNowChild(exData[I_CHAPTER_B_ID]))
        {
            return true;
        }
        return false;
    }

    public void SetMiniMap()
    {
        // The minimap uses the tile map's rendered minimap sprite and follows the camera and main
        // player.
        MinimapCtrl.Set(MapData.EditorMinimapRender.sprite, Camera.main.transform, MainPlayer);
        MinimapGroup.alpha = dt.SysMapAlpha;
    }

    /// <summary>
    /// Scales the minimap sprite to fit DefaultMaxSizeW × DefaultMaxSizeH without changing its
    /// aspect: a 400 × 400 sprite gives ratios 2.72 and 1.39, so 1.39 is used and it becomes about
    /// 557 × 557. Icons are placed by the ratio of world position to map size times image size.
    /// </summary>
    private void SetBigMap()
    {
        OriginalTexture ot = SingletonMonoBehaviour<OriginalTexture>.Instance;
        Image m_img = ui.GetUIChild<Image>(UserUI.eUIKind.Canvas_BigMap, "Frame/Mask/MiniMap");
        m_img.sprite = MapData.EditorMinimapRender.sprite;
        // SetNativeSize resets the image to the sprite's pixel size before scaling, so repeated
        // calls do not compound.
        m_img.SetNativeSize();
        RectTransform m_mask = (RectTransform)m_img.transform.parent;
        RectTransform m_mapRect = m_img.rectTransform;
        float m_maxscaleW = DefaultMaxSizeW / m_mapRect.sizeDelta.x;
        float m_maxscaleH = DefaultMaxSizeH / m_mapRect.sizeDelta.y;
        float m_scale = m_maxscaleW;
        if (m_maxscaleW > m_maxscaleH)
        {
            m_scale = m_maxscaleH;
        }

        m_mapRect.sizeDelta = new Vector2(m_mapRect.sizeDelta.x * m_scale, m_mapRect.sizeDelta.y * m_scale);
        m_mask.sizeDelta = m_mapRect.sizeDelta;

        ((RectTransform)m_mask.parent).sizeDelta = new Vector2(m_mapRect.sizeDelta.x + MapWindowSize, m_mapRect.sizeDelta.y + MapWindowSize);
        ui.GetUIChild<RectTransform>(UserUI.eUIKind.Canvas_BigMap, "TopFrame").sizeDelta = new Vector2(m_mapRect.sizeDelta.x + MapWindowSize, m_mapRect.sizeDelta.y + MapWindowSize);

        Image m_playerIcon = ui.GetUIChild<Image>(UserUI.eUIKind.Canvas_BigMap, "Frame/Mask/MiniMap/Player");
        // World size of the whole map, used to turn world positions into image positions.
        float m_w = MapData.MapTileWidth * MapData.CellSize.x;
        float m_h = MapData.MapTileHeight * MapData.CellSize.y;
        m_playerIcon.rectTransform.anchoredPosition = new Vector2((MainPlayer.localPosition.x / m_w) * m_mapRect.sizeDelta.x, (MainPlayer.localPosition.y / m_h) * m_mapRect.sizeDelta.y);

        foreach (Transform n in BigMapIconList)
        {
            Destroy(n.gameObject);
        }
        BigMapIconList.Clear();
        int i, j;

        // 次の案内概要を表す
        if (IsCheckUseGuide())
        {
            // The guide target icon is a copy of the player icon with the guide sprite.
            var m_obj = Instantiate(m_playerIcon.gameObject, m_playerIcon.transform.parent) as GameObject;
            BigMapIconList.Add(m_obj.transform);
            var m_charaPos = GetMapNumberPosition(dt.chSData[exData[I_CHAPTER_S_ID], (int)CHAPTER_SMALL.NEXT_X], dt.chSData[exData[I_CHAPTER_S_ID], (int)CHAPTER_SMALL.NEXT_Y], 0);
            ((RectTransform)m_obj.transform).anchoredPosition = new Vector2((m_charaPos.x / m_w) * m_mapRect.sizeDelta.x, (m_charaPos.y / m_h) * m_mapRect.sizeDelta.y);
            m_obj.GetComponent<Image>().sprite = ot.MapIconSprite[(int)MAP_ICON.GUIDE];
        }

        // 宝箱
        for (i = 0; i < 2; i++)
        {
            // Pass 0 handles treasures and pass 1 gates; a pass is skipped when CharacterManager
            // reports none alive.
            switch (i)
            {
                // 宝箱
                case 0:
                    if (!CharacterManager.Instance.IsTreasureAlive)
                    {
                        continue;
                    }
                    break;

                // ゲート
                case 1:
                    if (!CharacterManager.Instance.IsGateAlive)
                    {
                        continue;
                    }
                    break;
            }

            NonPlayerController[] m_t = null;
            switch (i)
            {
                // 宝箱
                case 0:
                    m_t = NpcParent.GetComponentsInChildren<TreasureController>();
                    break;

                // ゲート
                case 1:
                    m_t = NpcParent.GetComponentsInChildren<GateController>();
                    break;
            }
            if (m_t == null)
            {
                continue;
            }

            for (j = 0; j < m_t.Length; j++)
            {
                switch (i)
                {
                    // 宝箱
                    case 0:
                        // Opened chests and opened gates get no icon.
                        if (m_t[j].IsCheckOpenTreasure())
                        {
                            continue;
                        }
                        break;

                    // ゲート
                    case 1:
                        if (m_t[j].IsCheckOpenGate())
                        {
                            continue;
                        }
                        break;
                }

                var m_obj = Instantiate(m_playerIcon.gameObject, m_playerIcon.transform.parent) as GameObject;
                BigMapIconList.Add(m_obj.transform);
                ((RectTransform)m_obj.transform).anchoredPosition = new Vector2((m_t[j].transform.localPosition.x / m_w) * m_mapRect.sizeDelta.x, (m_t[j].transform.localPosition.y / m_h) * m_mapRect.sizeDelta.y);
                switch (i)
                {
                    // 宝箱
                    case 0:
                        if (m_t[j].IsCheckTreasureHero())
                        {
                            m_obj.GetComponent<Image>().sprite = ot.MapIconSprite[(int)MAP_ICON.TREASURE_HERO];
                        }
                        else
                        {
                            m_obj.GetComponent<Image>().sprite = ot.MapIconSprite[(int)MAP_ICON.TREASURE_NORMAL];
                        }
                        break;

                    // ゲート
                    case 1:
                        m_obj.GetComponent<Image>().sprite = ot.MapIconSprite[(int)MAP_ICON.GATE];
                        break;
                }
            }
        }

        // ランドマーク
        for (i = 0; i < dt.mapIconData[dt.UserMapID].Length; i++)
        {
            // 表示する状態になっていない場合は処理しない
            if (!Evt.CheckFlag(dt.mapIconData[dt.UserMapID][i][1]))
            {
                // Landmark rows hold icon kind, display flag, x and y; an icon appears once its
                // flag is set and uses sprite 1 + kind.
                continue;
            }
            var m_obj = Instantiate(m_playerIcon.gameObject, m_playerIcon.transform.parent) as GameObject;
            BigMapIconList.Add(m_obj.transform);
            var m_charaPos = GetMapNumberPosition(dt.mapIconData[dt.UserMapID][i][2], dt.mapIconData[dt.UserMapID][i][3], 0);
            ((RectTransform)m_obj.transform).anchoredPosition = new Vector2((m_charaPos.x / m_w) * m_mapRect.sizeDelta.x, (m_charaPos.y / m_h) * m_mapRect.sizeDelta.y);
            m_obj.GetComponent<Image>().sprite = ot.MapIconSprite[1 + dt.mapIconData[dt.UserMapID][i][0]];
        }

    }

    private void ReleaseBigMap()
    {
        ui.GetUIChild<Image>(UserUI.eUIKind.Canvas_BigMap, "Frame/Mask/MiniMap").sprite = null;
    }

    /// <summary>
    /// Samples the collision type at the center of every tile, row by row, 0.24 units per tile with
    /// y going down. On a map 10 tiles wide, tile (2, 1) is sampled at (0.60, -0.36) and stored at
    /// index 12.
    /// </summary>
    private void CreateMapWalkData()
    {
        int i, j;
        int m_maxW = MapData.MapTileWidth;
        int m_maxH = MapData.MapTileHeight;
        IsMapWalk = null;
        IsMapWalk = new bool[m_maxW * m_maxH];
        float m_cellW = 0.24f;
        float m_cellH = 0.24f;
        float m_harfW = m_cellW / 2;
        float m_harfH = m_cellH / 2;

        Vector2 m_p = new Vector2(m_harfH, -m_harfW);
        for (i = 0; i < m_maxH; i++)
        {
            for (j = 0; j < m_maxW; j++)
            {
                switch (MapData.GetAutotileCollisionAtPosition(m_p))
                {
                    // 歩ける場所を表す型のみtrue
                    case eTileCollisionType.PASSABLE:
                    case eTileCollisionType.OVERLAY:
                        IsMapWalk[j + i * m_maxW] = true;
                        break;
                    default:
                        IsMapWalk[j + i * m_maxW] = false;
                        break;
                }
                m_p.x += m_cellW;
            }
            m_p.x = m_harfW;
            m_p.y -= m_cellH;
        }

        // Any old route refers to the previous grid, so it is removed.
        DeleteGuide();
    }

    /// <summary>
    /// Destroys every arrow and resets both build flags so RunCreateGuide can build again; IS_GUIDE
    /// itself is left unchanged here.
    /// </summary>
    private void DeleteGuide()
    {
        GuideList.Clear();
        GuidePosList.Clear();
        foreach (Transform n in GuideParent)
        {
            Destroy(n.gameObject);
        }
        isEx[IS_GUIDE_CREATE] = false;
        isEx[IS_ASTAR_RUN] = false;
    }

    /// <summary>
    /// A guide is possible only when a sub-chapter is active and its next target lies on the
    /// current map.
    /// </summary>
    private bool IsCheckUseGuide()
    {
        if (exData[I_CHAPTER_S_ID] == -1 ||
            dt.UserMapID != dt.chSData[exData[I_CHAPTER_S_ID], (int)CHAPTER_SMALL.NEXT_MAP])
        {
            return false;
        }
        return true;
    }

    private void ShowGuideNotUse(bool _isSysMes)
    {
        isEx[IS_GUIDE] = false;
        if (_isSysMes)
        {
            Evt.SetSystemMessage(false, LocaleTextNames.GetLocaleText(140), true, 0.3f, 0, 36);    // 36はSEの番号で確実にあり
            SingletonMonoBehaviour<AudioManager>.Instance.PlaySe(eSeNameExtension.GetName(SingletonMonoBehaviour<SeList>.Instance.CanselSe));
        }
    }

    private void ShowGuideNotCreate()
    {
        isEx[13] = false;
        Evt.SetSystemMessage(false, LocaleTextNames.GetLocaleText(141), true, 0.3f, 0, 36);   // 36はSEの番号で確実にあり
        SingletonMonoBehaviour<AudioManager>.Instance.PlaySe(eSeNameExtension.GetName(SingletonMonoBehaviour<SeList>.Instance.CanselSe));
    }

    /// <summary>
    /// Does nothing while a route exists or is being built. When the current chapter progress
    /// differs from PlatformControl.GuideValue, the build waits for the platform callback
    /// (SDKGuideCallBack); when it matches, the route is built at once. After a successful callback
    /// at progress 40, later requests at 40 build directly.
    /// </summary>
    private void RunCreateGuide(bool _isSysMes)
    {
        if (isEx[IS_GUIDE_CREATE])
        {
            return;
        }

        if (isEx[IS_ASTAR_RUN])
        {
            return;
        }

        if (!IsCheckUseGuide())
        {
            ShowGuideNotUse(_isSysMes);
            return;
        }

        if (SingletonMonoBehaviour<OriginalGameData>.Instance.GetChapterProgress(SingletonMonoBehaviour<OriginalGameData>.Instance.GetNowChapter()) != PlatformControl.GuideValue)
        {
            PlatformControl.Instance.sdkCallBack = SDKGuideCallBack;
            PlatformControl.Instance.SDKCallBack(new object[] { -9 });
        }
        else
        {
            StartCoroutine(CreateGuide());
        }
    }

    /// <summary>
    /// On success, records the progress so later requests at that progress skip the callback, then
    /// builds. Event input is re-enabled either way.
    /// </summary>
    public void SDKGuideCallBack(bool result)
    {
        if (result)
        {
            PlatformControl.GuideValue = SingletonMonoBehaviour<OriginalGameData>.Instance.GetChapterProgress(SingletonMonoBehaviour<OriginalGameData>.Instance.GetNowChapter());
            StartCoroutine(CreateGuide());
        }
        else
        {
            Debug.LogError("video ad null");
        }
        SingletonMonoBehaviour<UIManager>.Instance.EventSystemEnable();
    }

    /// <summary>
    /// Runs AStar over IsMapWalk from the player's tile to the sub-chapter's next tile, filling
    /// GuidePosList. An m_count of 1 is treated as arrival and the guide is turned off. Otherwise
    /// an arrow is spawned for each entry from index 1 up to, not including, the player's own tile
    /// or m_count, and GuidePosList is trimmed so both lists end at the same index.
    /// </summary>
    private IEnumerator CreateGuide()
    {
        AstarCtrl = null;
        AstarCtrl = new AStar();
        isEx[12] = true;    // A*が動作中フラグ
        bool m_isResult = AstarCtrl.Create(IsMapWalk, GetPlayerMapNumberX(), GetPlayerMapNumberY(),
                                    dt.chSData[exData[I_CHAPTER_S_ID], (int)CHAPTER_SMALL.NEXT_X],
                                    dt.chSData[exData[I_CHAPTER_S_ID], (int)CHAPTER_SMALL.NEXT_Y],
                                    MapData.MapTileWidth, MapData.MapTileHeight, GuidePosList);
        if (!m_isResult)
        {
            ShowGuideNotCreate();
        }
        else
        {
            int m_count = GuidePosList.Count - 1;   // SystemArrayにて要素数が-1となる（ゴール設定なので）
            if (m_count == 1)
            {
                isEx[IS_GUIDE] = false;
                DeleteGuide();
                yield break;
            }

            // The placeholder at index 0 keeps GuideList indices equal to GuidePosList indices.
            GuideList.Add(null);         // [0]
            // 現在地からすでに描画されていれば、現在地までの描画しか行わないことになる
            int m_endIndex = m_count;

            for (int i = 1; i < m_count; i++)
            {
                if (GuidePosList[i].x == GetPlayerMapNumberX())
                {
                    if (GuidePosList[i].y == GetPlayerMapNumberY())
                    {
                        m_endIndex = i;
                        break;
                    }
                }

                var m_obj = Instantiate(GuidePregab, GuideParent) as GameObject;
                m_obj.transform.localPosition = GetMapNumberPosition(GuidePosList[i].x, GuidePosList[i].y, 0);

                // 回転処理
                if (GuidePosList[i].x != GuidePosList[i - 1].x)
                {
                    // Arrows are rotated by the step from the previous entry: x growing gives -90
                    // degrees, x shrinking 90, tile y growing 180, and tile y shrinking keeps the
                    // prefab's rotation.
                    if (GuidePosList[i].x > GuidePosList[i - 1].x)
                    {
                        m_obj.transform.Rotate(new Vector3(0, 0, -90));
                    }
                    else
                    {
                        m_obj.transform.Rotate(new Vector3(0, 0, 90));
                    }
                }
                else
                {
                    if (GuidePosList[i].y > GuidePosList[i - 1].y)
                    {
                        m_obj.transform.Rotate(new Vector3(0, 0, 180));
                    }
                }

                GuideList.Add(m_obj.GetComponent<SpriteRenderer>()); // [i]
            }

            // Removes entries from m_count down to m_endIndex; e.g. with m_count 6 and the player
            // found at index 4, GuidePosList keeps indices 0 to 3 and GuideList holds null plus
            // arrows 1 to 3.
            for (int i = m_count; i >= m_endIndex; i--)
            {
                GuidePosList.RemoveAt(i);
            }

            // A*動作中解除
            isEx[12] = false;

            // 表示フラグを設定
            isEx[11] = true;

            // 以前の位置情報を今までの設置した位置で書き換える
            exData[I_PREV_GUIDE_X] = GetPlayerMapNumberX();
            exData[I_PREV_GUIDE_Y] = GetPlayerMapNumberY();

            // 効果をスタート
            exDataf[1] = Time.time + GuideEffectTime;
            ProcGuideEffect();
            yield return null;
        }
    }

    private void ProcGuide()
    {
        if (!isEx[11])
        {
            return;
        }

        ProcGuidePosition();
        ProcGuideEffect();
    }

    /// <summary>
    /// When the player's tile changes and matches a route entry, that entry and every later one are
    /// removed along with their arrows. Reaching index 1 removes the last arrow, so the guide
    /// switches itself off.
    /// </summary>
    private void ProcGuidePosition()
    {
        int m_x = GetPlayerMapNumberX();
        int m_y = GetPlayerMapNumberY();

        // 前回と移動していない場合は処理しない
        if (exData[I_PREV_GUIDE_X] == m_x && exData[I_PREV_GUIDE_Y] == m_y)
        {
            return;
        }
        exData[I_PREV_GUIDE_X] = m_x;
        exData[I_PREV_GUIDE_Y] = m_y;

        // 現在地がリストのどこにあるかを検索する（０は未取得なので無視する）
        int m_now = -1;
        int m_max = GuidePosList.Count - 1;
        // The search runs from the end so the highest matching index wins; index 0 is never
        // searched or removed.
        for (int i = m_max; i >= 1; i--)
        {
            if (m_x == GuidePosList[i].x && m_y == GuidePosList[i].y)
            {
                m_now = i;
                break;
            }
        }
        // リストから特定できなければリターン
        if (m_now == -1)
        {
            return;
        }

        // 上記で検索された要素から末尾まで要素を削除する
        for (int i = m_max; i >= m_now; i--)
        {
            GuidePosList.RemoveAt(i);

            Destroy(GuideList[i].gameObject);
            GuideList.RemoveAt(i);
        }

        // 最後尾がゴールなのでここまで削除されていれば、作動を完了させる
        if (m_now == 1)
        {
            isEx[IS_GUIDE] = false;
            DeleteGuide();
        }
    }

    /// <summary>
    /// Moves the cycle deadline forward while keeping the overshoot: with a 1 s cycle, deadline
    /// 10.00 and time 10.03, the new deadline is 10.97 and the phase 0.03. The phase selects a gray
    /// level from GuideEffectCurve, applied to every arrow.
    /// </summary>
    private void ProcGuideEffect()
    {
        if (exDataf[1] <= Time.time)
        {
            // ループの場合、n秒間秒に色が設定されていなく少しタイミングがずれるので
            // ０に正規化すると瞬間だけ白くなる原因の修正
            exDataf[1] = Time.time + GuideEffectTime - (Time.time - exDataf[1]);
        }
        float m_time = 1.0f - ((exDataf[1] - Time.time) / GuideEffectTime);
        float m_calc = GuideEffectCurve.Evaluate(m_time);
        Color m_setColor = new Color(m_calc, m_calc, m_calc, 1);

        var m_max = GuideList.Count;
        for (int i = 0; i < m_max; i++)
        {
            // 要素の最終末端部は起動時はnullなので、描画されていないのでとばす
            if (GuideList[i] == null)
            {
                continue;
            }

            GuideList[i].color = m_setColor;
        }
    }

    /// <summary>
    /// Tile column from world position: x 0.84 gives 3, since 3.5 truncates.
    /// </summary>
    private int GetPlayerMapNumberX()
    {
        return (int)(MainPlayer.localPosition.x / 0.24f);
    }

    private int GetPlayerMapNumberY()
    {
        // y -0.60 divides to -2.5, truncates to -2 and flips to tile row 2.
        return (int)(MainPlayer.localPosition.y / 0.24f) * -1;
    }

    /// <summary>
    /// -1 means no item selected and shows the placeholder sprite; otherwise the sprite is looked
    /// up by the item's image sheet and index.
    /// </summary>
    public void SetItemButton()
    {
        int m_itm = dt.UserSelectItem;
        if (m_itm == -1)
        {
            ui.GetUIChild<Image>(UserUI.eUIKind.Canvas_Field, "ItemButton/Item").sprite = ItemSpriteNonSelect;
        }
        else
        {
            var m_img = ui.GetUIChild<Image>(UserUI.eUIKind.Canvas_Field, "ItemButton/Item");
            m_img.sprite = OriginalTexture.Instance.ItemSprite[dt.itemData[m_itm, (int)ITEM.IMG_NAME]][dt.itemData[m_itm, (int)ITEM.IMG_NUM]];
        }

    }

    private void InitPad()
    {
        PadCtrl.Init();
        ChangePad(dt.SysPadFixed);
    }

    /// <summary>
    /// Stores the fixed-pad setting, then resizes and repositions the pad from system data. Fixed
    /// mode shows the FrontCheck button and a 0.5 gray change button, and applies the pad alpha to
    /// pad and FrontCheck; floating mode uses NonFixedPadLight.
    /// </summary>
    private void ChangePad(bool _isFixed)
    {
        dt.SysPadFixed = _isFixed;
        PadCtrl.PadSize = dt.GetSysPadSize();
        PadCtrl.PadOption.FixedPositionX = dt.GetSysPadSizePositionX();
        PadCtrl.PadOption.FixedPositionY = dt.GetSysPadSizePositionY();
        PadCtrl.ChangePadSize();
        if (dt.SysPadFixed)
        {
            PadCtrl.InitInputSetting(false, true);
        }

        PadCtrl.PadOption.IsFixed = dt.SysPadFixed;
        PadCtrl.PadOption.IsNonInvisible = dt.SysPadFixed;
        ui.SetUIChildActive(UserUI.eUIKind.Canvas_Field, "FrontCheckButton", dt.SysPadFixed);
        PadCtrl.SetPadImageAlpha(dt.SysPadAlpha);
        PadCtrl.DoEnable(false, false);
        var m_img = ui.GetUIChild<Image>(UserUI.eUIKind.Canvas_Field, "PadChangeButton");
        m_img.sprite = PadChangeSprite[dt.dataSys[5]];
        if (dt.SysPadFixed)
        {
            m_img.color = new Color(0.5f, 0.5f, 0.5f, 1);
        }
        else
        {
            m_img.color = new Color(NonFixedPadLight, NonFixedPadLight, NonFixedPadLight, 1);
        }
        if (dt.SysPadFixed)
        {
            PadCtrl.InitInputSetting(false, true);
            padCtrl.SetPadAlpha(dt.SysPadAlpha);
            ui.GetUIChild<Image>(UserUI.eUIKind.Canvas_Field, "FrontCheckButton").color = new Color(1, 1, 1, dt.SysPadAlpha);
        }
    }

    /// <summary>
    /// Shows or hides the main review window; the iOS and check windows are hidden in both cases.
    /// </summary>
    private void ReviewWindowActive(bool _isActive)
    {
        ui.SetUIChildActive(UserUI.eUIKind.Canvas_Review, "Window", _isActive);
        ui.SetUIChildActive(UserUI.eUIKind.Canvas_Review, "WindowiOS", false);
        ui.SetUIChildActive(UserUI.eUIKind.Canvas_Review, "CheckWindow", false);
    }

    /// <summary>
    /// Switches the turn state to review so TurnReview runs ReviewProc; isEx[17] is IS_REVIEW.
    /// </summary>
    private void ReviewOn()
    {
        isEx[17] = true;
        isEx[IS_REVIEW_TITLE_BACK] = false;
        ui.SetUIActive(UserUI.eUIKind.Canvas_Review, true);
        ReviewWindowActive(true);
        exData[I_TURN_STATE] = (int)eTurnState.I_REVIEW;
        hardKey.SetGroup(eHardKeyButtonKind.Field_Review, 0);
    }

    /// <summary>
    /// Closing the review requests the title change, which the next Update picks up.
    /// </summary>
    private void ReviewOff()
    {
        isEx[17] = false;
        ui.SetUIActive(UserUI.eUIKind.Canvas_Review, false);
        isEx[IS_TITLE] = true;
    }

    /// <summary>
    /// Two windows: in the main one, Yes requests a store review and No opens the check window; in
    /// the check window, Yes closes it and goes to title, No returns to the main window. With
    /// hardware keys, left and right move the choice and A confirms; otherwise B counts as No.
    /// </summary>
    private void ReviewProc()
    {
        // フィールド処理中、ここには入らない
        if (!isEx[IS_REVIEW])
        {
            return;
        }

        bool tmp = false;
        bool back = false;

        if (hardKey.IsCheckEnable())
        {
            if (hardKey.GetInputAxis(eHardKeyKind.L_AxisR))
            {
                hardKey.MoveGroup(-1, 0);
            }
            else if (hardKey.GetInputAxis(eHardKeyKind.L_AxisL))
            {
                hardKey.MoveGroup(1, 0);
            }
            else if (hardKey.GetInputKey(eHardKeyKind.A, eHardKeyInput.Down))
            {
                back = hardKey.GetGroupButtonYesNo(ref tmp);
            }
        }
        else
        {
            if (hardKey.GetInputKey(eHardKeyKind.B, eHardKeyInput.Down))
            {
                back = true;
                tmp = false;
                hardKey.SetInputKeyDelay();
            }
        }

        if (!isEx[IS_REVIEW_TITLE_BACK])    // 通常アンケートウィンドウ
        {
            if (back || ui.IsButtonEventYesNo(ref tmp))
            {
                if (tmp)    // レビュー画面に飛ぶ
                {
                    // Yes leaves the window open after requesting the review.
                    Review.RequestReview(false);
                }
                else
                {
                    isEx[IS_REVIEW_TITLE_BACK] = true;
                    ReviewWindowActive(false);
                    ui.SetUIChildActive(UserUI.eUIKind.Canvas_Review, "CheckWindow", true);
                }
            }
        }
        else    // 警告アンケートウィンドウ
        {
            if (back || ui.IsButtonEventYesNo(ref tmp))
            {
                if (tmp)    // とじるを選択
                {
                    ReviewOff();
                }
                else            // やめるを選択
                {
                    isEx[IS_REVIEW_TITLE_BACK] = false;
                    ReviewWindowActive(true);
                    ui.SetUIChildActive(UserUI.eUIKind.Canvas_Review, "CheckWindow", false);
                }
            }
        }
    }

    /// <summary>
    /// isInv is fixed at true, so the ads button is shown exactly when the player is not premium:
    /// true XOR true hides it.
    /// </summary>
    public void TimerSet()
    {
        bool isInv = true;
        // HRPが有効状態の場合に表示する
        StarTimerImage.gameObject.SetActive(dt.IsPremium());

        // 最短で反映させるために
        TimerProc(true);

        AdsButton.gameObject.SetActive(dt.IsPremium() ^ isInv);
        SetStartCountText();
    }

    public void SetStartCountText()
    {
        // Hero points are capped at 30 before display.
        if (dt.HeroPoint > 30)
        {
            dt.HeroPoint = 30;
        }
        StarCountText.text = dt.HeroPoint.ToString();
    }

    /// <summary>
    /// Runs every frame for premium players only. PremiumHRPRecProc reports whether the timer is
    /// updating and whether a point was just granted. The second hand turns -360 × HRPRecCount / 60
    /// degrees, so a count of 15 gives -90. A grant shows '★ + 1', plays a sound when the icon is
    /// visible and starts a flash; when updating stops, the disabled look is applied.
    /// </summary>
    private void TimerProc(bool _isInit)
    {
        if (!dt.IsPremium())
        {
            return;
        }

        // 処理タイミングかチェックする
        bool isStarFlash = false;
        bool isUpdate = dt.PremiumHRPRecProc(ref isStarFlash);
        if (!isUpdate)
        {
            // 途中機能失効時の演出を再生していなければ
            if (_isInit || isEx[IS_HRP_PROC_PREV])
            {
                StarTimerSecondRotate(0);
                StarTimerChangeColor(TimerDisableColor);
            }
        }
        else
        {
            // 更新演出中なら実行する
            if (isEx[IS_TIMER_FLASH])
            {
                // The flash runs on unscaled real time in two halves of TimerFlashSpeed: sign 1
                // blends from default to max color, sign -1 back again, then the flash ends.
                // Halfway through the first half with the defaults each channel is 0.5 + 0.12 ×
                // 0.5 = 0.56.
                Color m_flash = TimerFlashMaxColor - TimerDefaultColor;
                float m_rate = 1.0f - ((exDataf[F_TIMER_FLASH_TIME] - Time.realtimeSinceStartup) / TimerFlashSpeed);
                // アルファプラス
                if (exData[I_TIMER_FLASH_SIGN] == 1)
                {
                    m_flash = TimerDefaultColor + (m_flash * m_rate);
                    if (m_rate >= 1)
                    {
                        exData[I_TIMER_FLASH_SIGN] = -1;
                        exDataf[F_TIMER_FLASH_TIME] = Time.realtimeSinceStartup + TimerFlashSpeed;
                    }
                }
                // アルファマイナス
                else
                {
                    m_flash = TimerFlashMaxColor - (m_flash * m_rate);
                    if (m_rate >= 1)
                    {
                        isEx[IS_TIMER_FLASH] = false;
                        m_flash = TimerDefaultColor;
                    }
                }
                StarTimerChangeColor(m_flash);
            }

            StarTimerSecondRotate(-360 * (dt.HRPRecCount / 60.0f));
            if (!isEx[IS_HRP_PROC_PREV])
            {
                StarTimerChangeColor(TimerDefaultColor);
            }

            // フラッシュが来たら
            if (isStarFlash)
            {
                if (StarTimerImage.gameObject.activeInHierarchy)
                {
                    GetItemText.SetText("★ + " + 1);
                    SingletonMonoBehaviour<AudioManager>.Instance.PlaySe(eSeNameExtension.GetName(SingletonMonoBehaviour<SeList>.Instance.GetSe));
                }
                exData[I_TIMER_FLASH_SIGN] = 1;
                exDataf[F_TIMER_FLASH_TIME] = Time.realtimeSinceStartup + TimerFlashSpeed;
                isEx[IS_TIMER_FLASH] = true;
            }
        }
        // Kept for the next call's transition checks.
        isEx[IS_HRP_PROC_PREV] = isUpdate;
    }

    private void StarTimerSecondRotate(float _rot)
    {
        StarSecondObj.rotation = Quaternion.Euler(0.0f, 0.0f, _rot);
    }

    private void StarTimerChangeColor(Color _color)
    {
        StarTimerImage.color = _color;
        StarSecondImage.color = _color;
    }

    public void SetPadZero(bool _isActive)
    {
        isEx[IS_PAD_ZERO] = _isActive;
    }

    /// <summary>
    /// 現在マップ位置タイルをゲーム内の位置情報へ戻す
    /// </summary>
    /// <param name="_x">マップx位置</param>
    /// <param name="_y">マップy位置</param>
    /// <param name="_z">計算しない情報</param>
    /// <returns>ゲーム内の位置情報</returns>
    private Vector3 GetMapNumberPosition(int _x, int _y, float _z)
    {
        // Inverse of GetPlayerMapNumberX/Y: tile (3, 2) maps to its center (0.84, -0.60, _z), with
        // y negative going down.
        return new Vector3(_x * 0.24f + 0.12f, (_y * 0.24f + 0.12f) * -1, _z);
    }

    /// <summary>
    /// イベントファイルで扱う向きデータの修正メソッド
    /// </summary>
    /// <param name="_dir">イベントファイルの向き番号</param>
    /// <returns>アニメーションの向き</returns>
    private eAnimDir ConverteAnimDir(int _dir)
    {
        // Event direction codes: 0 up, 1 down, 2 right, 3 left; any other value faces down.
        switch (_dir)
        {
            case 0:
                return eAnimDir.Up;
            case 1:
                return eAnimDir.Down;
            case 2:
                return eAnimDir.Right;
            case 3:
                return eAnimDir.Left;
            default:
                return eAnimDir.Down;
        }
    }

    /// <summary>
    /// 先頭メンバーを避けてパーティー加入
    /// </summary>
    /// <param name="_id">加入するキャラのID</param>
    public void AddParty(int _id)
    {
        // The new member's PartyNumber is one more than the highest existing one: existing 0 and 1
        // give 2, and no members give 0. It starts on the main player's position facing down.
        var m_s = SubPlayerParent;
        int m_count = 0;
        int m_ch;
        foreach (Transform n in m_s)
        {
            m_ch = n.gameObject.GetComponent<SubPlayerController>().PartyNumber;
            if (m_count <= m_ch)
            {
                m_count = m_ch + 1;
            }
        }

        var m_subObj = Instantiate(SubPlayerPrefab) as GameObject;
        m_subObj.transform.SetParent(SubPlayerParent, false);

        var m_subCtrl = m_subObj.GetComponent<SubPlayerController>();
        m_subCtrl.PartyNumber = m_count;
        m_subCtrl.CharaNumber = _id;

        // パーティキャラをロードする
        var m_subAnim = m_subObj.GetComponent<DirectionalAnimation>();
        m_subAnim.DirectionalAnimController = Resources.Load<DirectionalAnimationController>("CharaAnime/" + dt.charStr[_id, 2]);
        m_subAnim.AnimIndex = dt.charData[_id, 3];

        m_subObj.transform.localPosition = MainPlayer.localPosition;
        m_subObj.gameObject.GetComponent<BaseCharacterController>().ChangePositionAfter();
        m_subObj.gameObject.GetComponent<DirectionalAnimation>().AnimDirection = ConverteAnimDir(1);

        m_subObj.GetComponent<SubPlayerController>().CharaDataListID = _id;
    }

    /// <summary>
    /// Sets IS_ENCOUNT (isEx[3]), which the next Update's IsCheckSceneChange turns into a battle
    /// transition. Only event-triggered calls also set the after-battle fade-in flag.
    /// </summary>
    public void SetEncount(bool _isEncount, bool _isEvent = false)
    {
        isEx[3] = _isEncount;
        if (_isEvent)
        {
            SingletonMonoBehaviour<SceneChangeDataHold>.Instance.IsBattleAfterFadeIn = _isEncount;
        }
    }

    /// <summary>
    /// メニューボタンの違反回避
    /// </summary>
    /// <param name="_isActive"></param>
    private void MenuButtonSetState(bool _isActive)
    {
        // メニューボタンの有効度合いをみて、無効なら濃淡を変更する（ほんとは画像を変更する）
        if (_isActive)
        {
            // 以前と状態が異なる
            if (MenuButton.IsInteractable())
            {
                // 遷移が完了
                if (exDataf[F_MENU_BUTTON_FAD] < 0)
                {

                }
                else if (exDataf[F_MENU_BUTTON_FAD] < Time.time)
                {
                    // Fades the menu and ads buttons over MenuButtonFadeSpeed when their state
                    // flips, using the disabled-color alpha. Enabling makes them interactable at
                    // MenuButtonFadeMin and climbs to 1, then turns flashing on; disabling stops
                    // flashing, makes them non-interactable at 1 and falls to MenuButtonFadeMin.
                    exDataf[F_MENU_BUTTON_FAD] = -1;
                    MenuButtonSetColor(1);
                    MenuButtonSetFlash(true);
                }
                else
                {
                    // r is the remaining fraction; with min 0.5 and half the time left, 1 - 0.5 +
                    // 0.5 × 0.5 gives 0.75.
                    float m_rate = ((exDataf[F_MENU_BUTTON_FAD] - Time.time) / MenuButtonFadeSpeed);
                    MenuButtonSetColor(1 - m_rate + (m_rate * MenuButtonFadeMin));
                }
            }
            else
            {
                MenuButtonSetInteractable(true);
                MenuButtonSetColor(MenuButtonFadeMin);
                exDataf[F_MENU_BUTTON_FAD] = Time.time + MenuButtonFadeSpeed;
            }

        }
        else
        {
            // 以前と状態が異なる
            if (!MenuButton.IsInteractable())
            {
                // 遷移が完了
                if (exDataf[F_MENU_BUTTON_FAD] < 0)
                {

                }
                else if (exDataf[F_MENU_BUTTON_FAD] < Time.time)
                {
                    exDataf[F_MENU_BUTTON_FAD] = -1;
                    MenuButtonSetColor(MenuButtonFadeMin);
                }
                else
                {
                    float m_rate = (exDataf[F_MENU_BUTTON_FAD] - Time.time) / MenuButtonFadeSpeed;
                    // The mirror of the enabling blend: with min 0.5 and half the time left, 0.5 +
                    // 0.5 × 0.5 gives 0.75, ending at min.
                    MenuButtonSetColor(m_rate + ((1 - m_rate) * MenuButtonFadeMin));
                }

            }
            else
            {
                MenuButtonSetFlash(false);
                MenuButtonSetInteractable(false);
                MenuButtonSetColor(1);
                exDataf[F_MENU_BUTTON_FAD] = Time.time + MenuButtonFadeSpeed;
            }
        }
    }

    /// <summary>
    /// Menu and ads buttons are switched together.
    /// </summary>
    private void MenuButtonSetInteractable(bool _isActive)
    {
        MenuButton.interactable = _isActive;
        AdsButton.interactable = _isActive;
    }

    private void MenuButtonSetFlash(bool _isActive)
    {
        SingletonMonoBehaviour<ButtonFlashManager>.Instance.SetFlashEnable(MenuButton, _isActive);
        if (AdsButton.gameObject.activeInHierarchy)
        {
            SingletonMonoBehaviour<ButtonFlashManager>.Instance.SetFlashEnable(AdsButton, _isActive);
        }
    }

    /// <summary>
    /// Only the disabled color's alpha changes, on both buttons; ColorBlock is a struct, so it is
    /// copied out, edited and assigned back.
    /// </summary>
    private void MenuButtonSetColor(float _alpha)
    {
        MenuButtonBlock = MenuButton.colors;
        MenuButtonColor = MenuButtonBlock.disabledColor;
        MenuButtonColor.a = _alpha;
        MenuButtonBlock.disabledColor = MenuButtonColor;
        MenuButton.colors = MenuButtonBlock;

        MenuButtonBlock = AdsButton.colors;
        MenuButtonColor = MenuButtonBlock.disabledColor;
        MenuButtonColor.a = _alpha;
        MenuButtonBlock.disabledColor = MenuButtonColor;
        AdsButton.colors = MenuButtonBlock;
    }


    /// <summary>
    /// Each cached lookup below resolves its UI child by path on first use and again if the cached
    /// object was destroyed; the paths must match the canvas hierarchy.
    /// </summary>
    private Text ChapterTextMin
    {
        get
        {
            if (___chapterTextMin == null) { ___chapterTextMin = ui.GetUIChild<Text>(UserUI.eUIKind.Canvas_Field, "Chapter/Window/Up/Chapter"); } return ___chapterTextMin;
        }
    }
    private Text ___chapterTextMin;

    private Text ChapterText
    {
        get
        {
            if (___chapterText == null) { ___chapterText = ui.GetUIChild<Text>(UserUI.eUIKind.Canvas_BigMap, "Window/Up/Chapter"); } return ___chapterText;
        }
    }
    private Text ___chapterText;

    private RectTransform ChapterRectMin
    {
        get
        {
            if (___chapterRectMin == null) { ___chapterRectMin = ui.GetUIChild<RectTransform>(UserUI.eUIKind.Canvas_Field, "Chapter/Window/Up/GaugeBack/GaugeFront"); } return ___chapterRectMin;
        }
    }
    private RectTransform ___chapterRectMin;

    private RectTransform ChapterRect
    {
        get
        {
            if (___chapterRect == null) { ___chapterRect = ui.GetUIChild<RectTransform>(UserUI.eUIKind.Canvas_BigMap, "Window/Up/GaugeBack/GaugeFront"); } return ___chapterRect;
        }
    }
    private RectTransform ___chapterRect;

    private ScrollText ChapterScrollMin
    {
        get
        {
            if (___chapterScrollMin == null) { ___chapterScrollMin = ui.GetUIChild<ScrollText>(UserUI.eUIKind.Canvas_Field, "Chapter/Window/Down/ScrollText"); } return ___chapterScrollMin;
        }
    }
    private ScrollText ___chapterScrollMin;

    private ScrollText ChapterScroll
    {
        get
        {
            if (___chapterScroll == null) { ___chapterScroll = ui.GetUIChild<ScrollText>(UserUI.eUIKind.Canvas_BigMap, "Window/Down/ScrollText"); } return ___chapterScroll;
        }
    }
    private ScrollText ___chapterScroll;

    private CanvasGroup ChapterGroupMin
    {
        get
        {
            if (___chapterGroupMin == null) { ___chapterGroupMin = ui.GetUIChild<CanvasGroup>(UserUI.eUIKind.Canvas_Field, "Chapter"); } return ___chapterGroupMin;
        }
    }
    private CanvasGroup ___chapterGroupMin;
    
    public MinimapController MinimapCtrl
    {
        get
        {
            if (___minimapCtrl == null) { ___minimapCtrl = ui.GetUIChild<MinimapController>(UserUI.eUIKind.Canvas_Field, "MiniMap/Frame/Mask/MiniMap"); } return ___minimapCtrl;
        }
    }
    private MinimapController ___minimapCtrl;

    private CanvasGroup MinimapGroup
    {
        get
        {
            if (___minimapGroup == null) { ___minimapGroup = ui.GetUIChild<CanvasGroup>(UserUI.eUIKind.Canvas_Field, "MiniMap"); } return ___minimapGroup;
        }
    }
    private CanvasGroup ___minimapGroup;

    private Image StarTimerImage  // ミニマップ下
    {
        get
        {
            if (___starTimerImage == null) { ___starTimerImage = ui.GetUIChild<Image>(UserUI.eUIKind.Canvas_Field, "TimerIcon"); } return ___starTimerImage;
        }
    }
    private Image ___starTimerImage;
       
    private Image StarSecondImage
    {
        get
        {
            if (___starSecondImage == null) { ___starSecondImage = ui.GetUIChild<Image>(UserUI.eUIKind.Canvas_Field, "TimerIcon/SecondIcon"); } return ___starSecondImage;
        }
    }
    private Image ___starSecondImage;

    private Transform StarSecondObj
    {
        get
        {
            if (___starSecondObj == null) { ___starSecondObj = ui.GetUIChild<Transform>(UserUI.eUIKind.Canvas_Field, "TimerIcon/SecondIcon"); } return ___starSecondObj;
        }
    }
    private Transform ___starSecondObj;

    private Button AdsButton
    {
        get
        {
            if (___adsButton == null) { ___adsButton = ui.GetUIChild<Button>(UserUI.eUIKind.Canvas_Field, "AdsButton"); } return ___adsButton;
        }
    }
    private Button ___adsButton;

    private HardKeyManager hardKey
    {
        get
        {
            if (___hardKey == null) { ___hardKey = SingletonMonoBehaviour<HardKeyManager>.Instance; } return ___hardKey;
        }
    }
    private HardKeyManager ___hardKey;

    private Text StarCountText  // ミニマップ下
    {
        get
        {
            if (___starCountText == null) { ___starCountText = ui.GetUIChild<Text>(UserUI.eUIKind.Canvas_Field, "StarCount/Text"); } return ___starCountText;
        }
    }
    private Text ___starCountText;

    private Button MenuButton
    {
        get
        {
            if (___menuButton == null) { ___menuButton = ui.GetUIChild<Button>(UserUI.eUIKind.Canvas_Field, "ItemMenu"); } return ___menuButton;
        }
    }
    private Button ___menuButton;
    /// <summary>
    /// Scratch values reused by MenuButtonSetColor.
    /// </summary>
    ColorBlock MenuButtonBlock;
    Color MenuButtonColor;

    /// <summary>
    /// The fade state is read by the update gates and the cancel check.
    /// </summary>
    private FadeController FadeCtrl
    {
        get
        {
            if (___fadeCtrl == null) { ___fadeCtrl = ui.GetUI<FadeController>(UserUI.eUIKind.Canvas_Fade); } return ___fadeCtrl;
        }
    }
    private FadeController ___fadeCtrl;

    private ScrollShopList ShopListContent
    {
        get
        {
            if (___shopListContent == null) { ___shopListContent = ui.GetUIChild<ScrollShopList>(UserUI.eUIKind.Canvas_Shop, "ScrollView/Content"); } return ___shopListContent;
        }
    }
    private ScrollShopList ___shopListContent;

    private Image ShopListBar
    {
        get
        {
            if (___shopListBar == null) { ___shopListBar = ui.GetUIChild<Image>(UserUI.eUIKind.Canvas_Shop, "ScrollView/Scrollbar"); } return ___shopListBar;
        }
    }
    private Image ___shopListBar;

    private Image ShopListHandle
    {
        get
        {
            if (___shopListHandle == null) { ___shopListHandle = ui.GetUIChild<Image>(UserUI.eUIKind.Canvas_Shop, "ScrollView/Scrollbar/Sliding Area/Handle"); } return ___shopListHandle;
        }
    }
    private Image ___shopListHandle;
}

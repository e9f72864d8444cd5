/*
 * Runs the in-game menu as a per-frame state machine. Update dispatches on exData[I_TURN_STATE] to
 * one Turn method per screen: top, config, recovery, status, equip, skill list, help index, help
 * page and deep settings. Each Turn method reads touch button events from the UIManager and, when
 * hard keys are enabled, key and stick input from HardKeyManager, then swaps canvases and sets the
 * state index to move between screens. Scratch values live in the inherited exData, exDataf and
 * isEx arrays, allocated in Awake and addressed through the I_, F_ and IS_ constants, while party,
 * item, chapter and setting data are read from and written to dt. Leaving the menu only sets a
 * flag; IsCheckSceneChange then autosaves and hands ChangeScene to the LoadingManager, which loads
 * the field or title scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using CreativeSpore.RpgMapEditor;
using UnityEngine;
using UnityEngine.SocialPlatforms;

/// <summary>
/// IsSceneChange, UpdateBefore, OnSceneChangeAfter, the ex arrays, SetInitListStartSelect,
/// OnSkillList and SelectSkillList are not declared in this non-partial class, so they are
/// inherited from BaseScene. Everything below touches the ex arrays only through the index
/// constants that follow.
/// </summary>
public class MenuScene : BaseScene
{
    //--------------------------- exData ---------------------------
    const int EX_INT_LEN = 18;
    /// <summary>
    /// These are the array lengths passed to InitEx. Each must be one more than the highest index
    /// constant of its kind: EX_INT_LEN 18 covers I_TURN_STATE to I_LANGUAGE_INDEX (17), and
    /// EX_IS_LEN 9 covers IS_CHANGE_FIELD to IS_LANGUAGE_CHANGE (8). A new index needs a larger
    /// length. No string slots are used.
    /// </summary>
    const int EX_FLOAT_LEN = 1;
    const int EX_IS_LEN = 9;
    const int EX_STR_LEN = 0;

    //int用
    const int I_TURN_STATE = 0;         //現ターン
    /// <summary>
    /// UIChapterDataSetting keeps this within 0 to the chBData row count minus 1 by wrapping
    /// out-of-range values.
    /// </summary>
    const int I_NOW_CH = 1;             //表示チャプター番号
    const int I_EQUIP_CHAR_ID = 2;      //装備画面選択キャラクターID
    const int I_STATUS_ANIM_INDEX = 3;  //ステータス画面のシーン配置値
    const int I_EQUIP_ANIM_INDEX = 4;   //装備画面のシーン配置値
    const int I_EQUIP_ANIM_CHAR_ID = 5; //装備画面でアニメーションする時のインデックス値
    const int I_EQUIP_LIST_ID = 6;      //装備画面にて装備待機しているアイテムアレイ値
    const int I_SKILL_LIST_ID = 7;      //スキル画面にて装備待機しているスキルアレイ値
    const int I_SKILL_LIST_CHARA_ID = 8;//スキル画面のキャラクターID
    const int I_SKILL_LIST_CHARA_NUM = 9;//スキル画面のシーン配置値
    const int I_SINGLE_REC_VALUE = 10;  //部分回復アイテムの回復値
    const int I_CHANGE_SCENE_KIND = 11; //シーン切り替え時に推移するシーン種別
    const int I_NOW_PROGRESS_CH = 12;   //現時点での進行チャプターデータ（選択中とは限らない）
    const int I_HELP_PAGE = 13;         //ヘルプで開いたページ値
    /// <summary>
    /// Current frame in ArrowSprite; ArrowAnimation advances it and wraps it to 0 at the array
    /// length.
    /// </summary>
    const int I_ARROW_ANIM_COUNT = 14;
    /// <summary>
    /// Last HeroPoint value drawn by SetStar; -1 forces the next call to redraw.
    /// </summary>
    const int I_PREV_STAR = 15;
    /// <summary>
    /// Last UserPlayTime value drawn by SetPlayTime; -1 forces the next call to redraw.
    /// </summary>
    const int I_PREV_PLAY_TIME = 16;
    const int I_LANGUAGE_INDEX = 17;    //言語選択で一時的に保持してるLocaleLanguageの値
    //float用
    const int F_ARROW_ANIM = 0;
    //フラグ用
    const int IS_CHANGE_FIELD = 0;      //トップから游楽祭へ遷移中か？
    const int IS_LOADING = 1;           //ロード中か？
    const int IS_EQ_AT = 2;             //装備画面で選択しているのが武器の時です
    const int IS_CHANGE_TITLE = 3;      //タイトルへ遷移するか？
    const int IS_EQUIP_CHECK_BACK = 4;  //装備画面を出る時の確認ウィンドウ使用中フラグ
    const int IS_CHECK_TITLE = 5;       //タイトルバック確認ウィンドウ使用中フラグ
    const int IS_VERSION_TYPE = 6;      //ビルドタイプの年月日時分秒表示に切り替えて良いかのフラグ
    const int IS_LANGUAGE_SEL = 7;      //言語選択ウィンドウを使用中か？
    const int IS_LANGUAGE_CHANGE = 8;   //言語選択中で言語切り替え確認ウィンドウが開いているか？

    /// <summary>
    /// Shown in place of an item name when a slot holds no equipment (id -1), both on the status
    /// panels and in the equip preview.
    /// </summary>
    [SerializeField]
    private string NonEquipText = "――――――――";
    /// <summary>
    /// Shown as the stat value of an empty slot in UIEquipEffText.
    /// </summary>
    [SerializeField]
    private string NonEquipValueText = "――";

    /// <summary>
    /// Receives the hh:mm:ss play time built by SetPlayTime.
    /// </summary>
    [SerializeField]
    Text PlayTimeText;
    /// <summary>
    /// Digit sprites indexed by digit value. UIChapterDataSetting reads ones and tens digits into
    /// it, so it needs at least ten entries.
    /// </summary>
    [SerializeField]
    Sprite[] StoryNumberSprite;

    /// <summary>
    /// ChapterPrefab is instantiated once per listed sub-chapter and must have children named
    /// Number_0, Number_1 and Text.
    /// </summary>
    [Header("----- Chapter -----")]
    [SerializeField]
    GameObject ChapterPrefab;
    /// <summary>
    /// Vertical gap added after each chapter entry when stacking them; it also counts toward the
    /// scroll content height.
    /// </summary>
    [SerializeField]
    float ChapterMarginH;
    /// <summary>
    /// Frames cycled on the equip screen arrow. It must not be empty, because frame 0 is assigned
    /// each time the equip screen opens.
    /// </summary>
    [SerializeField]
    Sprite[] ArrowSprite;

    /// <summary>
    /// The EquipUp colours tint and outline a positive stat difference, and the EquipDown colours a
    /// negative one. A zero difference leaves the label empty.
    /// </summary>
    [Header("----- Equip -----")]
    [SerializeField]
    Color EquipUpColor;
    [SerializeField]
    Color EquipUpEdgeColor;
    [SerializeField]
    Color EquipDownColor;
    [SerializeField]
    Color EquipDownEdgeColor;
    /// <summary>
    /// Seconds of real time between arrow frames. It is compared with Time.realtimeSinceStartup, so
    /// the arrow keeps moving when Time.timeScale is 0.
    /// </summary>
    [SerializeField]
    float ArrowAnimSpeed = 0.2f;
    /// <summary>
    /// Text colour for a listed sub-chapter whose column 3 flag is not set.
    /// </summary>
    [SerializeField]
    Color ChapterNowColor = Color.green;

    /// <summary>
    /// RecovarySingleItemCount is how many recovery items one partial heal consumes, and it is also
    /// the figure shown as that button's cost.
    /// </summary>
    [Header("----- Recovary -----")]
    [SerializeField]
    int RecovarySingleItemCount = 1;
    /// <summary>
    /// Percent of party max HP restored by one partial heal, truncated. With max HP 137 and a rate
    /// of 20, the heal is 27.
    /// </summary>
    [SerializeField]
    int RecovarySingleRate = 20;
    /// <summary>
    /// Items required and consumed by the full heal; TurnRecovary ignores the request when fewer
    /// are held.
    /// </summary>
    [SerializeField]
    int RecovaryAllItemCount = 5;
    /// <summary>
    /// Passed as the amount to Evt.SetConsumeUI for the hero-point full heal.
    /// </summary>
    [SerializeField]
    int RecovaryHeroCount = 1;

    /// <summary>
    /// HelpPageContent holds one prefab per help page, indexed by the page number chosen in
    /// TurnHelpSelect (0 to 4).
    /// </summary>
    [Header("----- Help -----")]
    [SerializeField]
    GameObject[] HelpPageContent = null;
    /// <summary>
    /// Each Image array here is one option row on the deep settings screen. Position i in an array
    /// is option i, the same number GetDeepConfigSelNumber returns and TurnDeepConfig stores.
    /// </summary>
    [SerializeField]
    Image[] PadSizeButtonImg;
    [SerializeField]
    Image[] FPSModeButtonImg;
    [SerializeField]
    Image[] DirTimeButtonImg;
    [SerializeField]
    Image[] TalkTimeButtonImg;
    [SerializeField]
    Image[] FCMButtonImg;
    [SerializeField]
    Image[] HKButtonImg;

    /// <summary>
    /// SetButtonLight applies these colours to the chosen option and to every other option in a
    /// row.
    /// </summary>
    [Header("----- Deep Setting -----")]
    [SerializeField]
    Color ButtonSelectLight = new Color(0.5f, 0.5f, 0.5f, 1.0f);
    [SerializeField]
    Color ButtonOtherLight = new Color(0.35f, 0.35f, 0.35f, 1.0f);

    /// <summary>
    /// The UIManager is looked up on first access and then cached. Each lazy property below works
    /// the same way. A destroyed Unity object also compares equal to null, so it would be fetched
    /// again.
    /// </summary>
    UIManager __ui = null;
    UIManager ui    //uiGeneratorのクラス参照
    {
        get
        {
            if (__ui == null)
            {
                __ui = SingletonMonoBehaviour<UIManager>.Instance;
            }
            return __ui;
        }
    }
    OriginalGameData __dt = null;
    OriginalGameData dt
    {
        get
        {
            if (__dt == null)
            {
                __dt = SingletonMonoBehaviour<OriginalGameData>.Instance;
            }
            return __dt;
        }
    }

    /// <summary>
    /// Holds the DirectionalAnimation instances registered through SetAnimationList. Registration
    /// order must follow party position, because GetAnimSprite(i) reads entry i for party member i.
    /// UpdateAnimList advances every entry each frame.
    /// </summary>
    List<DirectionalAnimation> AnimList = new List<DirectionalAnimation>();
    //装備画面で使うアニメーションアレイを別に持たないといけないので
    List<List<Image>> AnimCharList = new List<List<Image>>();

    /// <summary>
    /// UI children are found once by their path under a canvas and then cached, so these paths must
    /// match the canvas hierarchy exactly.
    /// </summary>
    UnityEngine.UI.Image __equipArrowImg = null;
    Image EquipArrowImg
    {
        get
        {
            if (__equipArrowImg == null)
            {
                __equipArrowImg = ui.GetUIChild<Image>(UserUI.eUIKind.Canvas_Menu_Equip, "PlayerSpace/Player1/Arrow");
            }
            return __equipArrowImg;
        }
    }
    /// <summary>
    /// Difference labels beside HP, AT and DF on the equip screen; EquipStatusChangeText clears and
    /// refills them.
    /// </summary>
    UnityEngine.UI.Text __equipChangeHpText = null;
    Text EquipChangeHpText
    {
        get
        {
            if (__equipChangeHpText == null)
            {
                __equipChangeHpText = ui.GetUIChild<Text>(UserUI.eUIKind.Canvas_Menu_Equip, "PlayerSpace/Player1/HPChange");
            }
            return __equipChangeHpText;
        }
    }
    UnityEngine.UI.Text __equipChangeAtText = null;
    Text EquipChangeAtText
    {
        get
        {
            if (__equipChangeAtText == null)
            {
                __equipChangeAtText = ui.GetUIChild<Text>(UserUI.eUIKind.Canvas_Menu_Equip, "PlayerSpace/Player1/ATChange");
            }
            return __equipChangeAtText;
        }
    }
    UnityEngine.UI.Text __equipChangeDfText = null;
    Text EquipChangeDfText
    {
        get
        {
            if (__equipChangeDfText == null)
            {
                __equipChangeDfText = ui.GetUIChild<Text>(UserUI.eUIKind.Canvas_Menu_Equip, "PlayerSpace/Player1/DFChange");
            }
            return __equipChangeDfText;
        }
    }

    /// <summary>
    /// Parent that LoadHelpPage clears and refills with the chosen page prefab.
    /// </summary>
    UnityEngine.Transform __helpPageViewport = null;
    Transform HelpPageViewport
    {
        get
        {
            if (__helpPageViewport == null)
            {
                __helpPageViewport = ui.GetUIChild<Transform>(UserUI.eUIKind.Canvas_HelpPage, "Window/ScrollView/Viewport");
            }
            return __helpPageViewport;
        }
    }
    UnityEngine.UI.Text __helpPageTitle = null;
    Text HelpPageTitle
    {
        get
        {
            if (__helpPageTitle == null)
            {
                __helpPageTitle = ui.GetUIChild<Text>(UserUI.eUIKind.Canvas_HelpPage, "Window/Title");
            }
            return __helpPageTitle;
        }
    }
    UnityEngine.UI.ScrollRect __helpPageScroll = null;
    ScrollRect HelpPageScroll
    {
        get
        {
            if (__helpPageScroll == null)
            {
                __helpPageScroll = ui.GetUIChild<ScrollRect>(UserUI.eUIKind.Canvas_HelpPage, "Window/ScrollView");
            }
            return __helpPageScroll;
        }
    }
    /// <summary>
    /// Plain holder for the instantiated help page root. It is null until LoadHelpPage has run, and
    /// TurnHelpPage scrolls it, so it is only meaningful in state 7.
    /// </summary>
    UnityEngine.RectTransform __helpContent = null;
    RectTransform HelpContent
    {
        get
        {
            return __helpContent;
        }
        set
        {
            __helpContent = value;
        }
    }

    /// <summary>
    /// Volume and transparency sliders on the deep settings screen. ChangeDeepConfig loads them
    /// from dt, and TurnDeepConfig moves them with the stick.
    /// </summary>
    Slider __bgmSlider = null;
    Slider BgmSlider
    {
        get
        {
            if (__bgmSlider == null)
            {
                __bgmSlider = ui.GetUIChild<Slider>(UserUI.eUIKind.Canvas_Menu_DeepConfig, "Window/ScrollView/Viewport/Content/BgmVol/Slider");
            }
            return __bgmSlider;
        }
    }
    Slider __seSlider = null;
    Slider SeSlider
    {
        get
        {
            if (__seSlider == null)
            {
                __seSlider = ui.GetUIChild<Slider>(UserUI.eUIKind.Canvas_Menu_DeepConfig, "Window/ScrollView/Viewport/Content/SeVol/Slider");
            }
            return __seSlider;
        }
    }
    Slider __mapSlider = null;
    Slider MapSlider
    {
        get
        {
            if (__mapSlider == null)
            {
                __mapSlider = ui.GetUIChild<Slider>(UserUI.eUIKind.Canvas_Menu_DeepConfig, "Window/ScrollView/Viewport/Content/MapAlpha/Slider");
            }
            return __mapSlider;
        }
    }
    Slider __padSlider = null;
    Slider PadSlider
    {
        get
        {
            if (__padSlider == null)
            {
                __padSlider = ui.GetUIChild<Slider>(UserUI.eUIKind.Canvas_Menu_DeepConfig, "Window/ScrollView/Viewport/Content/PadAlpha/Slider");
            }
            return __padSlider;
        }
    }

    /// <summary>
    /// Visible viewport of the deep settings list. TurnDeepConfig uses it as the bounds when
    /// scrolling the focused row into view.
    /// </summary>
    UnityEngine.RectTransform __dcScrollView = null;
    RectTransform DCScrollView
    {
        get
        {
            if (__dcScrollView == null)
            {
                __dcScrollView = ui.GetUIChild<RectTransform>(UserUI.eUIKind.Canvas_Menu_DeepConfig, "Window/ScrollView");
            }
            return __dcScrollView;
        }
    }
    UnityEngine.RectTransform __dcScrollContent = null;
    RectTransform DCScrollContent
    {
        get
        {
            if (__dcScrollContent == null)
            {
                __dcScrollContent = ui.GetUIChild<RectTransform>(UserUI.eUIKind.Canvas_Menu_DeepConfig, "Window/ScrollView/Viewport/Content");
            }
            return __dcScrollContent;
        }
    }
    //１個分の大きさ（余白を含む）
    float __dcContentSize = -1;
    /// <summary>
    /// Height of one grid row including spacing, read once from the content's GridLayoutGroup; -1
    /// means not yet computed. With a cell height of 80 and spacing of 10 it is 90. It is the step
    /// used both for sizing the content and for hard key scrolling.
    /// </summary>
    float DCContentSize
    {
        get
        {
            if(__dcContentSize < 0)
            {
                GridLayoutGroup glg = DCScrollContent.gameObject.GetComponent<GridLayoutGroup>();
                __dcContentSize = glg.cellSize.y + glg.spacing.y;
            }
            return __dcContentSize;
        }
    }

    /// <summary>
    /// Cached HardKeyManager. Several Turn methods declare a local variable with the same name from
    /// the same singleton, which hides this property inside them.
    /// </summary>
    HardKeyManager __hardKey = null;
    HardKeyManager hardKey
    {
        get
        {
            if (__hardKey == null)
            {
                __hardKey = SingletonMonoBehaviour<HardKeyManager>.Instance;
            }
            return __hardKey;
        }
    }

    /// <summary>
    /// The order matters. Base setup runs first. InitEx then allocates the ex arrays; its arguments
    /// are int, float, string and then flag length, which is not the order the constants are
    /// declared. Only after that can Init write into the arrays.
    /// </summary>
    void Awake()
    {
        base.Init();
        InitEx(EX_INT_LEN, EX_FLOAT_LEN, EX_STR_LEN, EX_IS_LEN);
        Init();
    }

    /// <summary>
    /// Clears every ex slot, so all indices, flags and the arrow timer start at 0 or false. State 0
    /// is the top screen.
    /// </summary>
    void Init()
    {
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

        exData[I_TURN_STATE] = 0;
    }

    /// <summary>
    /// ビデオ広告表示後の処理
    /// </summary>
    /// <param name="result"></param>
    public void SDKCallBack(bool result)
    {
        // A false result is only logged. Input is re-enabled in both cases, so the menu becomes
        // usable whether or not an ad was shown.
        if (!result)
        {
            //エラーか広告を見れなかった場合
            Debug.LogError("video ad null");
        }

        SingletonMonoBehaviour<UIManager>.Instance.EventSystemEnable();
    }

    /// <summary>
    /// Registers SDKCallBack as the ad callback before asking PlatformControl to begin an ad, so
    /// the result is routed back to this scene.
    /// </summary>
    void Start()
    {
        // This Start is not an override, so the base version is called explicitly.
        base.Start();

        PlatformControl.Instance.sdkCallBack = new PlatformControl.ADSDKDelegate(SDKCallBack);
        PlatformControl.Instance.SDKCallBack(PlatformControl.Behavior.BeginAd);
    }

    // Update is called once per frame
    void Update()
    {
        // Nothing else runs while a scene change is under way.
        if (IsSceneChange())
        {
            return;
        }

        // IsCheckSceneChange starts the load once a leave flag is set. Its return value is ignored
        // here, so the rest of this frame still runs.
        IsCheckSceneChange();
        OnSceneChangeAfter();

        //デバッグ関連
        if (SingletonMonoBehaviour<DebugController>.Instance.IsCheckDebugProc())
        {
            return;
        }

        // When UpdateBefore returns false, neither animations nor input are processed this frame.
        if (!UpdateBefore())
        {
            return;
        }

        //Resouce.LoadしたDirectionalAnimationPlayerの更新処理
        UpdateAnimList();

        // While the hard key manager is waiting on a group setup, input handling is put off.
        // Animations have already advanced by this point.
        var hardKey = SingletonMonoBehaviour<HardKeyManager>.Instance;
        if (hardKey.IsGroupSetWaiting()) return;

        // Each Turn method handles one screen. A false return would re-run the switch in the same
        // frame with the possibly new state, but every Turn method here returns true. So one state
        // is handled per frame, and a state change takes effect on the next frame. A state outside
        // 0 to 8 does nothing.
        while (true)
        {
            switch (exData[I_TURN_STATE])
            {
                case 0: if (!TurnTop()) continue; break;
                case 1: if (!TurnConfig()) continue; break;
                case 2: if (!TurnRecovary()) continue; break;
                case 3: if (!TurnStatus()) continue; break;
                case 4: if (!TurnEquip()) continue; break;
                case 5: if (!TurnSkillList()) continue; break;
                case 6: if (!TurnHelpSelect()) continue; break;
                case 7: if (!TurnHelpPage()) continue; break;
                case 8: if (!TurnDeepConfig()) continue; break;
            }
            break;
        }

    }

    /// <summary>
    /// Turns a leave flag into a load. Field wins over Title if both flags are set. It returns
    /// false when nothing is requested. It returns true after starting the first load, and true on
    /// every later frame without starting another one, because IS_LOADING is then set.
    /// </summary>
    bool IsCheckSceneChange()
    {
        bool flag = false;
        if (isEx[IS_CHANGE_FIELD])
        {
            flag = true;
            exData[I_CHANGE_SCENE_KIND] = (int)UserScene.eSceneKind.Field;
        }
        else if (isEx[IS_CHANGE_TITLE])
        {
            flag = true;
            exData[I_CHANGE_SCENE_KIND] = (int)UserScene.eSceneKind.Title;
        }

        if (!flag)
        {
            return false;
        }

        if (isEx[IS_LOADING])
        {
            return true;
        }

        // wait stays -1 here, so the loader starts in this frame. A non-negative wait would run
        // the same three loader calls that many seconds later through a coroutine.
        float wait = -1;
        bool viewLoading = false;

        // Both destinations show the loading view and autosave first; they differ only in the
        // first ProcAutoSave argument.
        switch (exData[I_CHANGE_SCENE_KIND])
        {
            case (int)UserScene.eSceneKind.Field:
                viewLoading = true;
                dt.ProcAutoSave(2, 1, I_CHANGE_SCENE_KIND, true);
                break;
            case (int)UserScene.eSceneKind.Title:
                viewLoading = true;
                dt.ProcAutoSave(7, 1, I_CHANGE_SCENE_KIND, true);
                break;
        }

        // IS_LOADING is set before loading starts so later frames cannot start a second load.
        // Disabling the event system blocks button presses during the transition.
        isEx[IS_LOADING] = true;
        ui.EventSystemDisable();

        if (wait < 0)
        {
            //ロード開始
            var lman = SingletonMonoBehaviour<LoadingManager>.Instance;
            // These three calls must run in this order: configure the loader, give it ChangeScene
            // as the routine to run, then start it.
            lman.InitAction(viewLoading);
            lman.SetAction(ChangeScene);
            lman.LoadStart();
        }
        else
        {
            StartCoroutine(
                Util.DelayMethodTime(wait, () =>
                {
                    //ロード開始
                    var lman = SingletonMonoBehaviour<LoadingManager>.Instance;
                    lman.InitAction(viewLoading);
                    lman.SetAction(ChangeScene);
                    lman.LoadStart();

                })
                );
        }
        return true;
    }

    /// <summary>
    /// Loader routine run by LoadingManager. It clears the hard key groups and flags the scene
    /// change. It then drives SceneChangeManager.ChangeSceneAsync_2 for the target scene and waits
    /// until that scene is registered. Finally it runs the scene's post-load setup and clears the
    /// flag. A kind other than Field or Title would load BattleScene.
    /// </summary>
    IEnumerator<float> ChangeScene()
    {
        var hman = SingletonMonoBehaviour<HardKeyManager>.Instance;
        hman.InitGroup();

        //シーン変更開始
        SingletonMonoBehaviour<SceneChangeManager>.Instance.IsNowSceneChange = true;

        // The target kind is read once at the start, so later writes to this slot do not affect
        // this transition.
        int m_kind = exData[I_CHANGE_SCENE_KIND];

        //遷移先のシーン取得
        eSceneName m_sceneName = eSceneName.BattleScene;
        switch (m_kind)
        {
            case (int)UserScene.eSceneKind.Field:
                m_sceneName = eSceneName.FieldScene;
                break;
            case (int)UserScene.eSceneKind.Title:
                m_sceneName = eSceneName.TitleScene;
                break;
        }

        //現在シーンの非表示、新規シーンの作成
        IEnumerator<float> m_scene = SingletonMonoBehaviour<SceneChangeManager>.Instance.ChangeSceneAsync_2(m_sceneName);
        // Pumps the nested enumerator by hand, passing each yielded value on to the loader.
        while (m_scene.MoveNext())
        {
            yield return m_scene.Current;
        }
        //ロード終了
        var loadingMan = SingletonMonoBehaviour<LoadingManager>.Instance;
        loadingMan.NowProcCount++;

        // Yields -1 each step until SceneManager returns the target scene object, so the setup
        // below never gets a null scene.
        while (!IsCheckSceneChangeEnd(m_kind))
        {
            yield return -1;
        }

        //シーン遷移後の初期処理
        switch (m_kind)
        {
            // Field calls HoldDataAllPrev(1) on the new field scene. Title clears held transfer
            // data and effects, finishes the title scene's post-load setup, and deletes all
            // eventers.
            case (int)UserScene.eSceneKind.Field:
                {
                    var fieldScene = SingletonMonoBehaviour<SceneManager>.Instance.GetScene<FieldScene>(UserScene.eSceneKind.Field);
                    fieldScene.HoldDataAllPrev(1);
                }
                break;
            case (int)UserScene.eSceneKind.Title:
                SingletonMonoBehaviour<SceneChangeDataHold>.Instance.AllDataClear();
                SingletonMonoBehaviour<EffectManager>.Instance.DataClear();
                var titleScene = SingletonMonoBehaviour<SceneManager>.Instance.GetScene<TitleScene>(UserScene.eSceneKind.Title);
                titleScene.LoadAfterInitSetting(true);
                Evt.DeleteAllEventer();
                break;
        }

        //シーン変更終了
        SingletonMonoBehaviour<SceneChangeManager>.Instance.IsNowSceneChange = false;
    }

    /// <summary>
    /// Only Field and Title are recognised. Each reports done once SceneManager can return its
    /// scene; any other kind returns false.
    /// </summary>
    bool IsCheckSceneChangeEnd(int _kind)
    {
        //各シーンでシーン遷移後初期処理終了のチェックを作る
        switch (_kind)
        {
            case (int)UserScene.eSceneKind.Field:
                {
                    FieldScene scene = SingletonMonoBehaviour<SceneManager>.Instance.GetScene<FieldScene>(UserScene.eSceneKind.Field);
                    return scene != null;
                }
            case (int)UserScene.eSceneKind.Title:
                {
                    TitleScene scene = SingletonMonoBehaviour<SceneManager>.Instance.GetScene<TitleScene>(UserScene.eSceneKind.Title);
                    return scene != null;
                }
            default:
                return false;
        }
    }

    #region ButtonInit
    /// <summary>
    /// トップ画面プレイヤー空間の初期設定
    /// </summary>
    public void UIInitSetting()
    {
        // UIPlayerSpaceSetting adds the top screen image list to AnimCharList first. Empty slots
        // for the status and equip screens are then reserved, and their indices are kept in exData
        // so UpdateAnimList can tell the equip list apart.
        UIPlayerSpaceSetting();
        UIChapterSpaceStting();
        SetRecovaryItemCount(GetRecovaryItem());

        // The index is the list count before Add, which is the position the new empty list will
        // occupy.
        exData[I_STATUS_ANIM_INDEX] = AnimCharList.Count;
        AnimCharList.Add(new List<Image>());

        exData[I_EQUIP_ANIM_INDEX] = AnimCharList.Count;
        AnimCharList.Add(new List<Image>());

        // Hard key focus starts on the top screen's selection groups.
        var hman = SingletonMonoBehaviour<HardKeyManager>.Instance;
        hman.SetGroup(eHardKeyButtonKind.Menu_Top_Sel);
        hman.SetGroup(eHardKeyButtonKind.Menu_Top_Button);
    }

    /// <summary>
    /// Item 0 is the recovery item; this returns how many are held.
    /// </summary>
    int GetRecovaryItem()
    {
        return dt.GetItem(0);
    }
    /// <summary>
    /// Adds _add to the held count. RecovaryProc passes a negative value to consume items.
    /// </summary>
    void SetRecovaryItem(int _add)
    {
        dt.SetItem(0, dt.GetItem(0) + _add);
    }
    /// <summary>
    /// Columns 9 and 10 of item 0's itemData row are the two indices into
    /// OriginalTexture.ItemSprite.
    /// </summary>
    Sprite GetRecovaryItemSprite()
    {
        return SingletonMonoBehaviour<OriginalTexture>.Instance.ItemSprite[dt.itemData[0, 9]][dt.itemData[0, 10]];
    }
    /// <summary>
    /// Refreshes the top screen recovery button. The Count label is blanked, and the count is
    /// substituted into locale text 232 at its placeholder token instead. The button is enabled
    /// only while party HP is below max. Passing true as usable keeps its count text white.
    /// </summary>
    private void SetRecovaryItemCount(int _count)
    {
        ui.GetUIChild<Text>(UserUI.eUIKind.Canvas_Menu_Top, "ButtonSpace/RecovaryButton/Count").text = string.Empty;
        ui.GetUIChild<Text>(UserUI.eUIKind.Canvas_Menu_Top, "ButtonSpace/RecovaryButton/Text").text = LocaleTextNames.GetLocaleText(232).Replace("【回復アイテムの個数】", _count.ToString());
        UIRecovaryButtonState(
            ui.GetUIChild<Button>(UserUI.eUIKind.Canvas_Menu_Top, "ButtonSpace/RecovaryButton"),
            true,
            dt.GetPartyHP() < dt.GetPartyMaxHP());
    }

    /// <summary>
    /// プレイヤー空間の初期設定
    /// </summary>
    public void UIPlayerSpaceSetting()
    {
        //アニメーションリスト同期の為 Imgのアレイ数が合ってないと駄目だ ※通常版プレイヤー画像を入れてるのは別データタブ管理になるので
        {
            // Party images must be added in party order, because UpdateAnimList gives the image at
            // list position i the frame from AnimList[i].
            int index0 = AnimCharList.Count;
            AnimCharList.Add(new List<Image>());

            Image img = null;
            for (int i = 0; i < dt.BattlePartyLength; i++)
            {
                img = ui.GetUIChild<Image>(UserUI.eUIKind.Canvas_Menu_Top, "PlayerSpace/PlayerImage/Player" + (i + 1));
                img.sprite = SingletonMonoBehaviour<OriginalTexture>.Instance.PartySprite[i];
                AnimCharList[index0].Add(img);

                ui.GetUIChild<Text>(UserUI.eUIKind.Canvas_Menu_Top, "PlayerSpace/PlayerImage/Player" + (i + 1) + "/Level").text = GetLevelText(dt.dataParty[i]);
            }

            // Slots past the party size, up to four, are made fully transparent and lose their
            // level text. The layout has four slots.
            for (int i = dt.BattlePartyLength; i < 4; i++)
            {
                ui.GetUIChild<Image>(UserUI.eUIKind.Canvas_Menu_Top, "PlayerSpace/PlayerImage/Player" + (i + 1)).color = new Color(1f, 1f, 1f, 0f);
                ui.GetUIChild<Text>(UserUI.eUIKind.Canvas_Menu_Top, "PlayerSpace/PlayerImage/Player" + (i + 1) + "/Level").text = string.Empty;
            }
        }

        UIPlayerSpaceSettingHP();

        int nowGold = dt.UserGold;
        ui.GetUIChild<Text>(UserUI.eUIKind.Canvas_Menu_Top, "PlayerSpace/PlayerImage/StatusSpace/UseGold").text = nowGold.ToString();

        // Resetting the caches to -1 forces SetPlayTime and SetStar to draw on this first call.
        exData[I_PREV_PLAY_TIME] = -1;
        SetPlayTime();

        exData[I_PREV_STAR] = -1;
        SetStar();

        ui.GetUIChild<Image>(UserUI.eUIKind.Canvas_Menu_Top, "ButtonSpace/RecovaryButton/Icon").sprite = GetRecovaryItemSprite();
    }

    /// <summary>
    /// Updates the play time in dt, then redraws only when the whole-second value has changed.
    /// </summary>
    void SetPlayTime()
    {
        dt.UpdatePlayTime();

        if(exData[I_PREV_PLAY_TIME] == dt.UserPlayTime)
        {
            return;
        }

        exData[I_PREV_PLAY_TIME] = dt.UserPlayTime;

        // Splits seconds into zero-padded hours, minutes and seconds. Hours are not wrapped: 3725
        // s gives 01:02:05, and 360000 s gives 100:00:00.
        int m_pTime = dt.UserPlayTime;
        int m_pTimeS = m_pTime % 60;//秒
        int m_pTimeM = (int)(m_pTime / 60);//分
        int m_pTimeH = (int)(m_pTimeM / 60);//時
        m_pTimeM = m_pTimeM % 60;

        PlayTimeText.text = ((m_pTimeH < 10) ? "0" + m_pTimeH : m_pTimeH.ToString()) + ":" + ((m_pTimeM < 10) ? "0" + m_pTimeM : m_pTimeM.ToString()) + ":" + ((m_pTimeS < 10) ? "0" + m_pTimeS : m_pTimeS.ToString());
    }

    /// <summary>
    /// Redraws the star count only when HeroPoint differs from the cached value.
    /// </summary>
    void SetStar()
    {
        if(exData[I_PREV_STAR] == dt.HeroPoint)
        {
            return;
        }

        ui.GetUIChild<Text>(UserUI.eUIKind.Canvas_Menu_Top, "PlayerSpace/PlayerImage/StatusSpace/UseStar").text = dt.HeroPoint.ToString();
        exData[I_PREV_STAR] = dt.HeroPoint;
    }

    /// <summary>
    /// Shows current and max party HP, and scales the front bar to the fraction. A back bar 200
    /// wide with 30 of 120 HP gives a bar width of 50. UIRecovarySettingHp repeats this for the
    /// recovery window.
    /// </summary>
    void UIPlayerSpaceSettingHP()
    {
        int hp = dt.GetPartyHP();
        int hp2 = dt.GetPartyMaxHP();

        string hpText = hp + " / " + hp2;
        ui.GetUIChild<Text>(UserUI.eUIKind.Canvas_Menu_Top, "PlayerSpace/PlayerImage/StatusSpace/HitPoint").text = hpText;
        RectTransform hpF = ui.GetUIChild<RectTransform>(UserUI.eUIKind.Canvas_Menu_Top, "PlayerSpace/PlayerImage/StatusSpace/HpFrame/HpBack/HpMask/HpFront");
        float wide = hpF.transform.parent.GetComponent<RectTransform>().sizeDelta.x;
        hpF.sizeDelta = new Vector2(wide * ((float)hp / (float)hp2), hpF.sizeDelta.y);
    }

    /// <summary>
    /// チャプター空間の初期設定
    /// </summary>
    public void UIChapterSpaceStting()
    {
        // Locale text 0 is the game title.
        ui.GetUIChild<Text>(UserUI.eUIKind.Canvas_Menu_Top, "BackWindow/TitleFrame/GameTitle").text = LocaleTextNames.GetLocaleText(0);

        // The displayed chapter and the progress chapter both start at dt.GetNowChapter(). Only
        // the displayed one changes as the player pages through chapters.
        exData[I_NOW_CH] = dt.GetNowChapter();
        exData[I_NOW_PROGRESS_CH] = exData[I_NOW_CH];
        UIChapterDataSetting(exData[I_NOW_CH]);
    }

    /// <summary>
    /// Draws one chapter on the top screen. The header count, goal text and progress gauge come
    /// from chBData and chBStr. It then rebuilds the scrolling list of sub-chapter entries for that
    /// chapter from chSData and chSStr.
    /// </summary>
    private void UIChapterDataSetting(int _id)
    {
        {
            int length = dt.chBData.GetLength(0);
            // Wraps around at both ends: with 5 chapters, 5 becomes 0 and -1 becomes 4, so the
            // left and right buttons cycle without stopping.
            if (_id >= length)
            {
                _id = 0;
            }
            else if (_id < 0)
            {
                _id = length - 1;
            }

            exData[I_NOW_CH] = _id;

            Debug.LogError("_id=" + _id);
            // Shown 1-based, so id 2 of 5 reads 3 / 5.
            ui.GetUIChild<Text>(UserUI.eUIKind.Canvas_Menu_Top, "ChapterSpace/TextSpace/NowChapter/Count").text = (_id + 1) + " / " + length;

            string mTrm;
            // A chapter beyond the player's progress shows locale text 238 instead of its goal.
            if (exData[I_NOW_PROGRESS_CH] < exData[I_NOW_CH])
            {
                mTrm = LocaleTextNames.GetLocaleText(238);
            }
            else
            {
                mTrm = dt.chBStr[_id, 0];

            }
            ui.GetUIChild<Text>(UserUI.eUIKind.Canvas_Menu_Top, "ChapterSpace/TextSpace/ChapterGoal").text = mTrm;

            // Progress is a percentage. The front gauge width is the parent width times
            // percent/100, so 40 percent of 300 is 120.
            int m_vale = dt.GetChapterProgress(_id);
            ui.GetUIChild<Text>(UserUI.eUIKind.Canvas_Menu_Top, "ChapterSpace/TextSpace/GaugeBack/GaugeValue").text = m_vale + "%";
            Debug.LogError("m_vale=" + m_vale);

            RectTransform Gauge = ui.GetUIChild<RectTransform>(UserUI.eUIKind.Canvas_Menu_Top, "ChapterSpace/TextSpace/GaugeBack/GaugeFront");
            float wide = Gauge.transform.parent.GetComponent<RectTransform>().sizeDelta.x;
            Gauge.sizeDelta = new Vector2(wide * ((float)m_vale / 100f), Gauge.sizeDelta.y);
        }

        // In sub-chapter rows, column 0 is the entry number and column 1 the owning chapter id.
        // Column 2 is the flag that must be set for the entry's text to show. Column 3 is the flag
        // whose absence colours it with ChapterNowColor.
        int length2 = dt.chSData.GetLength(0);
        float allHeight = 0;

        //前回までのセットアップを一旦リセット
        Transform t = ChapterScroll.transform;
        // Old entries are destroyed. Destroy takes effect at the end of the frame, so they still
        // exist while the new entries are added.
        if (t.childCount > 0)
        {
            foreach (Transform m in t)
            {
                Destroy(m.gameObject);
            }
        }

        // Finds the highest entry number among this chapter's rows whose column 2 flag is set. It
        // stays -1 when there are none, leaving the list empty with height 0.
        int m_Max = -1;
        for (int q = 0; q < length2; q++)
        {
            if (!Evt.CheckFlag(dt.chSData[q, 2]))
            {
                continue;
            }

            if (_id == dt.chSData[q, 1])
            {
                if (m_Max < dt.chSData[q, 0])
                {
                    m_Max = dt.chSData[q, 0];
                }
            }
        }

        // Counts down from that number to 0 and, for each number, instantiates the first row of
        // this chapter that carries it, so the highest number sits at the top. Lower numbers get
        // an entry even when their column 2 flag is unset, and such entries keep the prefab's own
        // text. A number with no matching row is skipped.
        for (; m_Max >= 0; m_Max--)
        {
            for (int q = 0; q < length2; q++)
            {
                if (m_Max == dt.chSData[q, 0])
                {
                    if (_id == dt.chSData[q, 1])
                    {
                        GameObject trans = Instantiate(ChapterPrefab);

                        Image img = trans.transform.Find("Number_0").gameObject.GetComponent<Image>();
                        int number;
                        // Two-digit number. Number_0 shows the ones digit, and Number_1 the tens
                        // digit, made invisible by zero alpha when it is 0. For 12 that gives 2
                        // and 1; for 7 the tens image is hidden; 112 would show as 12. Each digit
                        // image is sized to twice its sprite's pixel rect.
                        number = m_Max % 10;
                        img.sprite = StoryNumberSprite[number];
                        img.rectTransform.sizeDelta = new Vector2(StoryNumberSprite[number].rect.width * 2, StoryNumberSprite[number].rect.height * 2);

                        img = null;
                        img = trans.transform.Find("Number_1").gameObject.GetComponent<Image>();
                        number = (m_Max / 10) % 10;
                        if (number == 0)
                        {
                            img.color = new Color(1, 1, 1, 0);
                        }
                        else
                        {
                            img.color = new Color(1, 1, 1, 1);
                        }
                        img.sprite = StoryNumberSprite[number];
                        img.rectTransform.sizeDelta = new Vector2(StoryNumberSprite[number].rect.width * 2, StoryNumberSprite[number].rect.height * 2);

                        Text txt = trans.transform.Find("Text").gameObject.GetComponent<Text>();
                        if (Evt.CheckFlag(dt.chSData[q, 2]))
                        {
                            txt.text = dt.chSStr[q, 0];
                            if (!Evt.CheckFlag(dt.chSData[q, 3]))
                            {
                                txt.color = ChapterNowColor;
                            }
                            // The marker %r in the text becomes a line break before the height is
                            // measured.
                            txt.text = Util.StringReplace(txt.text, "%r", "\n");
                        }

                        RectTransform rt = trans.transform as RectTransform;
                        // Each entry is pushed down by the height of everything above it and sized
                        // to its text's preferred height. With heights 40 and 60 and a margin of
                        // 10, the second entry starts 50 lower and the running total becomes 120.
                        rt.anchoredPosition = new Vector2(rt.anchoredPosition.x, rt.anchoredPosition.y - allHeight);
                        rt.sizeDelta = new Vector2(rt.sizeDelta.x, txt.preferredHeight);
                        txt.rectTransform.sizeDelta = new Vector2(txt.rectTransform.sizeDelta.x, txt.preferredHeight);

                        allHeight += txt.preferredHeight + ChapterMarginH;

                        // With worldPositionStays false, the anchored position set above stays
                        // relative to the new parent.
                        trans.transform.SetParent(t, false);
                        break;
                    }
                }
            }
        }

        // The content height equals the stacked total, so the scroll view can reach the last
        // entry.
        ChapterScroll.sizeDelta = new Vector2(ChapterScroll.sizeDelta.x, allHeight);
    }
    #endregion

    #region Recovary
    /// <summary>
    /// 回復屋のボタンの初期設定
    /// </summary>
    void UIRecovarySetting()
    {
        //アニメーションリスト同期の為 Imgのアレイ数が合ってないと駄目だ ※通常版プレイヤー画像を入れてるのは別データタブ管理になるので
        {
            // Each time the recovery window opens, another image list for its party images is
            // appended to AnimCharList, in party order.
            int index0 = AnimCharList.Count;
            AnimCharList.Add(new List<Image>());

            Image img = null;
            for (int i = 0; i < dt.BattlePartyLength; i++)
            {
                img = ui.GetUIChild<Image>(UserUI.eUIKind.Canvas_Menu_Recovary, "Window/PlayerImage/Player" + (i + 1));
                img.sprite = SingletonMonoBehaviour<OriginalTexture>.Instance.PartySprite[i];
                AnimCharList[index0].Add(img);
            }

            for (int i = dt.BattlePartyLength; i < 4; i++)
            {
                ui.GetUIChild<Image>(UserUI.eUIKind.Canvas_Menu_Recovary, "Window/PlayerImage/Player" + (i + 1)).color = new Color(1f, 1f, 1f, 0f);
            }
        }

        // Current and max HP are read before any heal, so the partial heal amount below is based
        // on max HP.
        int nowHp = dt.GetPartyHP();
        int hp2 = dt.GetPartyMaxHP();

        UIRecovarySettingHp();

        ui.GetUIChild<Image>(UserUI.eUIKind.Canvas_Menu_Recovary, "Window/Icon").sprite = GetRecovaryItemSprite();
        ui.GetUIChild<Image>(UserUI.eUIKind.Canvas_Menu_Recovary, "Window/SingleButton/Icon").sprite = GetRecovaryItemSprite();

        // The cast truncates. The amount is recomputed each time the window opens.
        exData[I_SINGLE_REC_VALUE] = (int)((float)hp2 * ((float)RecovarySingleRate / 100f));
        // Opens the window with the current item count and whether HP is below max.
        UIRecovaryButtonState(GetRecovaryItem(), nowHp < hp2);

        // Cost label, for example -1 when a heal uses one item.
        ui.GetUIChild<Text>(UserUI.eUIKind.Canvas_Menu_Recovary, "Window/SingleButton/Count").text = "-" + RecovarySingleItemCount;

        var hman = SingletonMonoBehaviour<HardKeyManager>.Instance;
        hman.SetGroup(eHardKeyButtonKind.Menu_Rec);
    }

    /// <summary>
    /// Same bar calculation as UIPlayerSpaceSettingHP, applied to the recovery window's HP frame.
    /// RecovaryProc calls both after each heal.
    /// </summary>
    void UIRecovarySettingHp()
    {
        int hp = dt.GetPartyHP();
        int hp2 = dt.GetPartyMaxHP();

        string hpText = hp + " / " + hp2;
        ui.GetUIChild<Text>(UserUI.eUIKind.Canvas_Menu_Recovary, "Window/HpFrame/HitPoint").text = hpText;
        RectTransform hpF = ui.GetUIChild<RectTransform>(UserUI.eUIKind.Canvas_Menu_Recovary, "Window/HpFrame/HpBack/HpMask/HpFront");
        float wide = hpF.transform.parent.GetComponent<RectTransform>().sizeDelta.x;
        hpF.sizeDelta = new Vector2(wide * ((float)hp / (float)hp2), hpF.sizeDelta.y);
    }

    /// <summary>
    /// Refreshes counts on both screens: the top button through SetRecovaryItemCount, plus the
    /// window's item and hero point counts. It then enables the partial heal button only when at
    /// least RecovarySingleItemCount items are held and HP is below max.
    /// </summary>
    void UIRecovaryButtonState(int _count, bool _isHp)
    {
        SetRecovaryItemCount(_count);
        ui.GetUIChild<Text>(UserUI.eUIKind.Canvas_Menu_Recovary, "Window/Count").text = "× " + _count;
        ui.GetUIChild<Text>(UserUI.eUIKind.Canvas_Menu_Recovary, "Window/StarCount").text = "× " + dt.HeroPoint;

        UIRecovaryButtonState(
            ui.GetUIChild<Button>(UserUI.eUIKind.Canvas_Menu_Recovary, "Window/SingleButton"),
            RecovarySingleItemCount <= _count,
            _isHp);
    }

    /// <summary>
    /// The button is enabled only when it is usable and HP is below max. Its Count child turns red
    /// when items are short and stays white otherwise, so a disabled button with white text means
    /// HP is full.
    /// </summary>
    void UIRecovaryButtonState(UnityEngine.UI.Button _button, bool _isUse, bool _isHp)
    {
        //くっそわかりにくい SetAllButtonのinteractableとは反対になるんだよね
        bool isInteractable = true;
        if (!_isHp || !_isUse)
        {
            isInteractable = false;
        }
        _button.interactable = isInteractable;

        if (_isUse)
        {
            _button.transform.Find("Count").GetComponent<Text>().color = new Color(1, 1, 1);
        }
        else
        {
            _button.transform.Find("Count").GetComponent<Text>().color = new Color(1, 0, 0);
        }
    }
    #endregion

    #region Status
    /// <summary>
    /// The recovery window opens over the top canvas, which stays active. Its six buttons are
    /// therefore disabled while the window is open, and ChangeRecovaryToTop re-enables them.
    /// </summary>
    void UITopButtonState(bool _isActive)
    {
        ui.GetUIChild<Button>(UserUI.eUIKind.Canvas_Menu_Top, "BackButton").interactable = _isActive;
        ui.GetUIChild<Button>(UserUI.eUIKind.Canvas_Menu_Top, "ButtonSpace/RecovaryButton").interactable = _isActive;
        ui.GetUIChild<Button>(UserUI.eUIKind.Canvas_Menu_Top, "ButtonSpace/StatusButton").interactable = _isActive;
        ui.GetUIChild<Button>(UserUI.eUIKind.Canvas_Menu_Top, "ButtonSpace/ConfigButton").interactable = _isActive;
        ui.GetUIChild<Button>(UserUI.eUIKind.Canvas_Menu_Top, "ChapterSpace/TextSpace/NowChapter/Left").interactable = _isActive;
        ui.GetUIChild<Button>(UserUI.eUIKind.Canvas_Menu_Top, "ChapterSpace/TextSpace/NowChapter/Right").interactable = _isActive;
    }

    /// <summary>
    /// Fills party totals, then one panel per slot: four on the status screen, one on the equip
    /// screen. The negative defaults make slot i show party member i. The equip screen passes the
    /// chosen party position and character id instead, so (Equip, 2, id) fills panel 1 with member
    /// 2.
    /// </summary>
    void UIStatusSetting(UserUI.eUIKind _e, int _count = -1, int _id = -1)
    {
        int mHp = dt.GetPartyMaxHP();
        int mAt = dt.GetPartyAT();
        int mDf = dt.GetPartyDF();

        ui.GetUIChild<Text>(_e, "ValueSpace/HP").text = mHp.ToString();
        ui.GetUIChild<Text>(_e, "ValueSpace/AT").text = mAt.ToString();
        ui.GetUIChild<Text>(_e, "ValueSpace/DF").text = mDf.ToString();

        int max = 4;
        if (_e == UserUI.eUIKind.Canvas_Menu_Equip)
        {
            max = 1;
        }

        for (int i = 0; i < max; i++)
        {
            UIStatusSetting(_e, i, _count != -1 ? _count : i, _id != -1 ? _id : dt.dataParty[i]);
        }
    }

    //_path=UI側の配置番号 _count=パーティメンバーの順番値 _id=キャラクターを示してるID番号
    void UIStatusSetting(UserUI.eUIKind _e, int _path, int _count, int _id)
    {
        // Panel paths are 1-based. A slot at or past the party size is hidden, and nothing else is
        // filled.
        string uiPath = "PlayerSpace/Player" + (_path + 1);
        if (_count >= dt.BattlePartyLength)
        {
            ui.SetUIChildActive(_e, uiPath, false);
            return;
        }

        // dataChara columns 2 and 3 hold the item ids equipped in the AT and DF slots; -1 means
        // empty.
        string cName = dt.charStr[_id, 0];
        int eqID = -1;

        string wnStr = NonEquipText;
        string anStr = NonEquipText;

        eqID = dt.dataChara[_id][2];
        if (eqID != -1)
        {
            wnStr = dt.itemStr[eqID, 0];
        }
        eqID = dt.dataChara[_id][3];
        if (eqID != -1)
        {
            anStr = dt.itemStr[eqID, 0];
        }

        int mHp = dt.CalcHP(_id);
        int mAt = dt.CalcAT(_id);
        int mDf = dt.CalcDF(_id);

        ui.GetUIChild<Text>(_e, uiPath + "/Name").text = cName;

        ui.GetUIChild<Text>(_e, uiPath + "/Level").text = GetLevelText(_id);

        ui.GetUIChild<Text>(_e, uiPath + "/HP").text = mHp.ToString();
        ui.GetUIChild<Text>(_e, uiPath + "/AT").text = mAt.ToString();
        ui.GetUIChild<Text>(_e, uiPath + "/DF").text = mDf.ToString();

        // Status panels add their image once per party position. The Count check stops repeat
        // calls, such as each return from the equip screen, from adding duplicates. Positions
        // arrive in order, so the list index equals the party position.
        if (_e == UserUI.eUIKind.Canvas_Menu_Status)
        {
            //アニメーションリスト同期の為 Imgのアレイ数が合ってないと駄目だ ※通常版プレイヤー画像を入れてるのは別データタブ管理になるので
            int index0 = exData[I_STATUS_ANIM_INDEX];

            if (AnimCharList[index0].Count <= _count)
            {
                Image img = ui.GetUIChild<Image>(_e, uiPath + "/Player");
                img.sprite = SingletonMonoBehaviour<OriginalTexture>.Instance.PartySprite[_count];
                AnimCharList[index0].Add(img);
            }
        }
        else
        {
            //アニメーションリスト同期の為 Imgのアレイ数が合ってないと駄目だ ※通常版プレイヤー画像を入れてるのは別データタブ管理になるので
            int index0 = exData[I_EQUIP_ANIM_INDEX];
            // The equip screen has a single image. The party position is stored so UpdateAnimList
            // animates it with that member's frames, and the image is registered only on first
            // use.
            exData[I_EQUIP_ANIM_CHAR_ID] = _count;
            if (AnimCharList[index0].Count == 0)
            {
                Image img = ui.GetUIChild<Image>(_e, uiPath + "/Player");
                img.sprite = SingletonMonoBehaviour<OriginalTexture>.Instance.PartySprite[_count];
                AnimCharList[index0].Add(img);
            }

        }

        if (_e == UserUI.eUIKind.Canvas_Menu_Status)
        {
            // Only the status screen shows equipment icons and names on its AT and DF buttons.
            SetEquipIcon(ui.GetUIChild<Image>(_e, uiPath + "/ButtonSpace/ATButton/Icon"), dt.dataChara[_id][2]);
            SetEquipIcon(ui.GetUIChild<Image>(_e, uiPath + "/ButtonSpace/DFButton/Icon"), dt.dataChara[_id][3]);
            ui.GetUIChild<Text>(_e, uiPath + "/ButtonSpace/ATButton/Text").text = wnStr;
            ui.GetUIChild<Text>(_e, uiPath + "/ButtonSpace/DFButton/Text").text = anStr;
        }
    }

    string GetLevelText(int _id)
    {
        return "Lv." + dt.GetLevel(_id);
    }

    UnityEngine.Sprite GetWeaponSprite(int _id)
    {
        return SingletonMonoBehaviour<OriginalTexture>.Instance.ItemSprite[dt.itemData[_id, 9]][dt.itemData[_id, 10]];
    }

    /// <summary>
    /// An empty slot (-1) is hidden by zero alpha and keeps its previous sprite.
    /// </summary>
    private void SetEquipIcon(Image _img, int _id)
    {
        _img.color = new Color(1, 1, 1, _id == -1 ? 0 : 1);
        if (_id != -1)
        {
            _img.sprite = GetWeaponSprite(_id);
        }
    }

    /// <summary>
    /// Returns true when any held item (count above 0) of the requested category can be equipped by
    /// the character. itemData column 1 is the category, 5 for the AT slot and 6 for the DF slot.
    /// Column 8 points to a weaponData row, whose column 7 is a bit mask of characters. For
    /// character 2 the bit is 4, so a mask of 6 allows it and a mask of 1 does not. Any other kind
    /// never matches.
    /// </summary>
    bool IsCheckEquipItem(int _kind, int _charID)
    {
        int maxItem = dt.GetItemArrayLength();
        for (int i = 0; i < maxItem; i++)
        {
            if (dt.GetItem(i) <= 0)
            {
                continue;
            }

            switch (_kind)
            {
                case 5://武器
                    if (5 <= dt.itemData[i, 1] && dt.itemData[i, 1] < 6)
                    {
                        if ((dt.weaponData[dt.itemData[i, 8], 7] & (1 << _charID)) != 0)
                        {
                            return true;
                        }
                    }
                    break;
                case 6://防具
                    if (6 <= dt.itemData[i, 1] && dt.itemData[i, 1] < 7)
                    {
                        if ((dt.weaponData[dt.itemData[i, 8], 7] & (1 << _charID)) != 0)
                        {
                            return true;
                        }
                    }
                    break;
            }
        }

        return false;
    }

    #endregion

    #region Equip
    /// <summary>
    /// Builds the equip screen. It creates the item list for the slot kind (5 or 6), shows the
    /// equipped item in PreEquip and an empty NexEquip, blanks the difference labels, starts the
    /// arrow, and moves hard key focus to the list.
    /// </summary>
    void UIEquipSetting()
    {
        ScrollWeaponList wList = ui.GetUIChild<ScrollWeaponList>(UserUI.eUIKind.Canvas_Menu_Equip, "PlayerSpace/Scroll/ScrollView/Content");
        wList.CharaID = exData[I_EQUIP_CHAR_ID];
        wList.CreateList(isEx[IS_EQ_AT] ? 5 : 6);

        UIEquipEffText(isEx[IS_EQ_AT] ? dt.dataChara[exData[I_EQUIP_CHAR_ID]][2] : dt.dataChara[exData[I_EQUIP_CHAR_ID]][3], "PlayerSpace/Player1/PreEquip/");
        UIEquipEffText(-1, "PlayerSpace/Player1/NexEquip/");

        // -1 means nothing is selected until the delayed callback picks the first entry.
        // EquipStatusChangeText indexes itemData with this slot, and EquipListSelect stores a real
        // id before calling it.
        exData[I_EQUIP_LIST_ID] = -1;
        // When SetInitListStartSelect returns -1, nothing is previewed and the slot stays -1.
        StartCoroutine(Util.DelayMethodFrame(1, () => {
            //ここで取得しているindex値は0で正解
            exData[I_EQUIP_LIST_ID] = SetInitListStartSelect(wList);
            if (exData[I_EQUIP_LIST_ID] != -1)
            {
                EquipListSelect(exData[I_EQUIP_LIST_ID], -1);
            }
        }));
        //1フレーム飛ばさないと、ScrollWepanListで作ったボタンが認識されない

        EquipChangeHpText.text = string.Empty;
        EquipChangeAtText.text = string.Empty;
        EquipChangeDfText.text = string.Empty;

        //エフェクト初期化
        exData[I_ARROW_ANIM_COUNT] = 0;
        EquipArrowImg.sprite = ArrowSprite[exData[I_ARROW_ANIM_COUNT]];
        // The next arrow frame is due ArrowAnimSpeed seconds of real time from now.
        exDataf[F_ARROW_ANIM] = Time.realtimeSinceStartup + ArrowAnimSpeed;


        SingletonMonoBehaviour<HardKeyManager>.Instance.SetGroup(eHardKeyButtonKind.Menu_Weapn_List);
    }

    /// <summary>
    /// _id is an item id or -1. Fills the preview block under _path with the name, weaponData
    /// column 2 as the value, and an effect line from columns 3 and 4. For -1 it shows the
    /// placeholders, locale text 283 and a hidden icon. The AT or DF icon is shown according to
    /// IS_EQ_AT.
    /// </summary>
    void UIEquipEffText(int _id, string _path)
    {
        string nameText = string.Empty;
        string valueText = string.Empty;
        string effectText = string.Empty;
        Image wepImg = ui.GetUIChild<Image>(UserUI.eUIKind.Canvas_Menu_Equip, _path + "Icon");

        if (_id == -1)
        {
            nameText = NonEquipText;
            valueText = NonEquipValueText;
            effectText = LocaleTextNames.GetLocaleText(283);

            wepImg.color = new Color(1, 1, 1, 0);
        }
        else
        {
            int wID = dt.itemData[_id, 8];
            nameText = dt.itemStr[_id, 0];
            valueText = dt.weaponData[wID, 2].ToString();
            effectText = GetEquipEffectString(dt.weaponData[wID, 3], dt.weaponData[wID, 4]);

            wepImg.color = new Color(1, 1, 1, 1);
            wepImg.sprite = GetWeaponSprite(_id);
        }

        ui.GetUIChild<Text>(UserUI.eUIKind.Canvas_Menu_Equip, _path + "Name").text = nameText;
        ui.GetUIChild<Text>(UserUI.eUIKind.Canvas_Menu_Equip, _path + "Value").text = valueText;
        ui.GetUIChild<Text>(UserUI.eUIKind.Canvas_Menu_Equip, _path + "Effect").text = effectText;

        if (isEx[IS_EQ_AT])
        {
            ui.GetUIChild<Image>(UserUI.eUIKind.Canvas_Menu_Equip, _path + "ATIcon").color = new Color(1, 1, 1, 1);
            ui.GetUIChild<Image>(UserUI.eUIKind.Canvas_Menu_Equip, _path + "DFIcon").color = new Color(1, 1, 1, 0);
        }
        else
        {
            ui.GetUIChild<Image>(UserUI.eUIKind.Canvas_Menu_Equip, _path + "DFIcon").color = new Color(1, 1, 1, 1);
            ui.GetUIChild<Image>(UserUI.eUIKind.Canvas_Menu_Equip, _path + "ATIcon").color = new Color(1, 1, 1, 0);
        }
    }

    /// <summary>
    /// Maps an effect id to its locale text and appends the amount, so id 3 with value 5 gives text
    /// 45 followed by " + 5". Id 19 returns locale text 283 alone, the same text used for an empty
    /// slot. Ids 0 and 1 share text 43, and an id not listed, such as 7, passes -1 to
    /// GetLocaleText.
    /// </summary>
    string GetEquipEffectString(int _id, int _value)
    {
        int loc = -1;
        switch (_id)
        {
            case 19:
                return LocaleTextNames.GetLocaleText(283);
            case 0:
            case 1:
                loc = 43;
                break;
            case 2:
                loc = 44;
                break;
            case 3:
                loc = 45;
                break;
            case 4:
                loc = 46;
                break;
            case 5:
                loc = 47;
                break;
            case 6:
                loc = 48;
                break;
            case 8:
                loc = 49;
                break;
            case 9:
                loc = 50;
                break;
            case 10:
                loc = 51;
                break;
            case 11:
                loc = 52;
                break;
            case 12:
                loc = 53;
                break;
            case 13:
                loc = 54;
                break;
            case 14:
                loc = 55;
                break;
            case 15:
                loc = 56;
                break;
            case 16:
                loc = 57;
                break;
            case 17:
                loc = 58;
                break;
            case 18:
                loc = 59;
                break;
        }
        return LocaleTextNames.GetLocaleText(loc) + " + " + _value;
    }

    /// <summary>
    /// Clears the item list built by UIEquipSetting; called whenever the equip screen closes.
    /// </summary>
    void UIEquipRelease()
    {
        ui.GetUIChild<ScrollWeaponList>(UserUI.eUIKind.Canvas_Menu_Equip, "PlayerSpace/Scroll/ScrollView/Content").RemoveList();
    }

    //武器の選択値が変わった時に呼び出す。初期起動時にも呼び出し
    void EquipListSelect(int _newID, int _oldID)
    {
        // The new id is stored first because the highlight update, the preview and the difference
        // labels all read it from exData.
        exData[I_EQUIP_LIST_ID] = _newID;
        SetListSelectImageData(ui.GetUIChild<ScrollWeaponList>(UserUI.eUIKind.Canvas_Menu_Equip, "PlayerSpace/Scroll/ScrollView/Content"), exData[I_EQUIP_LIST_ID], _oldID);
        UIEquipEffText(exData[I_EQUIP_LIST_ID], "PlayerSpace/Player1/NexEquip/");

        EquipStatusChangeText();
    }

    /// <summary>
    /// 武器のパラメーターが変化した時の表示
    /// </summary>
    void EquipStatusChangeText()
    {
        // nItem becomes the weaponData row of the item now in the slot being changed, or -1 when
        // the slot is empty. nItemID is the row of the highlighted candidate. Each row carries two
        // stat kind and amount pairs, in columns 1-2 and 3-4, which are compared one pair at a
        // time.
        int nItem = -1;
        int nItemID = -1;

        // Labels are cleared first, so any stat that neither pair touches stays empty.
        EquipChangeHpText.text = string.Empty;
        EquipChangeAtText.text = string.Empty;
        EquipChangeDfText.text = string.Empty;

        if (isEx[IS_EQ_AT])
        {
            int eq = dt.dataChara[exData[I_EQUIP_CHAR_ID]][2];
            nItem = eq != -1 ? dt.itemData[eq, 8] : -1;
        }
        else
        {
            int eq = dt.dataChara[exData[I_EQUIP_CHAR_ID]][3];
            nItem = eq != -1 ? dt.itemData[eq, 8] : -1;
        }
        nItemID = dt.itemData[exData[I_EQUIP_LIST_ID], 8];

        EquipStatusChangeText(1, nItem, nItemID);
        EquipStatusChangeText(3, nItem, nItemID);
    }

    /// <summary>
    /// 武器のパラメーターが変化した時の表示 本体
    /// </summary>
    /// <param name="_num">weaponData列の順番</param>
    /// <param name="_now">キャラクターの今現在の武器ID</param>
    /// <param name="_new">キャラクターが新規に装備する武器ID</param>
    void EquipStatusChangeText(int _num, int _now, int _new)
    {
        //式がややこしいいよだからとりあえずやっつけで分かり易く
        int n0 = (_num == 1) ? 1 : 3;//weaponDataの順番通り値を取得する為の、取得順番を最初に取れる順番
        // _num 1 selects the pair in columns 1 (kind) and 2 (amount); any other value selects
        // columns 3 and 4. Kind 0 or 1 targets the HP label, 2 the AT label and 3 the DF label.
        int n1 = (_num == 1) ? 2 : 4;//同じくこちらは、取得する順番を次に取れる順番

        int value = 0;
        int value2 = 0;
        //カラーテキストを入れた時に、数値の差分を表示するが、表示する必要が無かった場合に
        //空白テキストを入れる。言い方変えると、差分表示を行わなかった場合にはカラーテキパラメータを全て同じ値にしておくという事だ
        //勿論、数値の差分を表示したい場合は、それぞれのカラーテキストに値を入れていくのだ。
        UnityEngine.UI.Text textTarget = null;      //差分表記する先のカラーテキストをいれる
        UnityEngine.UI.Text textTarget2 = null;     //２か所変更になった時の対処処理

        // When the old and new items share a stat kind, one label shows the difference. Old AT 8
        // and new AT 12 gives ↑4; equal amounts give 0, and the label stays empty.
        if (_now != -1 && dt.weaponData[_now, n0] == dt.weaponData[_new, n0])
        {
            //HPとAT、あるいはATとDFが同じになった時の処理
            switch (dt.weaponData[_now, n0])
            {
                case 0:
                case 1:
                    textTarget = EquipChangeHpText;
                    break;
                case 2:
                    textTarget = EquipChangeAtText;
                    break;
                case 3:
                    textTarget = EquipChangeDfText;
                    break;
            }

            value = dt.weaponData[_new, n1] - dt.weaponData[_now, n1];
        }
        else
        {
            //式がややこしいいよだからとりあえずやっつけで分かり易く
            switch (_now != -1 ? dt.weaponData[_now, n0] : -1)
            {
                case 0:
                case 1:
                    textTarget = EquipChangeHpText;
                    break;
                case 2:
                    textTarget = EquipChangeAtText;
                    break;
                case 3:
                    textTarget = EquipChangeDfText;
                    break;
            }
            // For different kinds, or an empty slot, the old item's amount shows as a loss on its
            // stat and the new item's amount as a gain on its own. Old DF 5 and new HP 20 gives DF
            // ↓5 and HP ↑20. With an empty slot only the gain shows, because kind -1 matches no
            // label.
            value = _now != -1 ? -dt.weaponData[_now, n1] : 0;

            switch (dt.weaponData[_new, n0])
            {
                case 0:
                case 1:
                    textTarget2 = EquipChangeHpText;
                    break;
                case 2:
                    textTarget2 = EquipChangeAtText;
                    break;
                case 3:
                    textTarget2 = EquipChangeDfText;
                    break;
            }

            value2 = dt.weaponData[_new, n1];
        }

        // A positive value gets an up arrow in the up colours; a negative value gets a down arrow
        // with its absolute value. The outline colour goes to the CircleOutline component each
        // label must carry. When two writes hit the same label, the later one wins.
        if(textTarget != null)
        {
            if (value > 0)
            {
                textTarget.text = "↑" + value;
                textTarget.color = EquipUpColor;
                textTarget.gameObject.GetComponent<CircleOutline>().m_EffectColor = EquipUpEdgeColor;
            }
            else if (value < 0)
            {
                textTarget.text = "↓" + Mathf.Abs(value);
                textTarget.color = EquipDownColor;
                textTarget.gameObject.GetComponent<CircleOutline>().m_EffectColor = EquipDownEdgeColor;
            }
        }

        if(textTarget2 != null)
        {
            if (value2 > 0)
            {
                textTarget2.text = "↑" + value2;
                textTarget2.color = EquipUpColor;
                textTarget2.gameObject.GetComponent<CircleOutline>().m_EffectColor = EquipUpEdgeColor;
            }
            else if (value2 < 0)
            {
                textTarget2.text = "↓" + Mathf.Abs(value2);
                textTarget2.color = EquipDownColor;
                textTarget2.gameObject.GetComponent<CircleOutline>().m_EffectColor = EquipDownEdgeColor;
            }
        }
    }

    /// <summary>
    /// Registration order defines the index GetAnimSprite uses, so party member i's animation must
    /// be the i-th one added.
    /// </summary>
    public void SetAnimationList(DirectionalAnimation _anim)
    {
        AnimList.Add(_anim);
    }

    /// <summary>
    /// AnimationListで登録している分のアニメーションに必要な関数を作動させる
    /// </summary>
    void UpdateAnimList()
    {
        //Resouce.LoadしたDirectionalAnimationPlayerの更新処理
        int Max = AnimList.Count;
        // Each animation advances by this frame's scaled delta time.
        for (int i = 0; i < Max; i++)
        {
            AnimList[i].UpdateAnim(Time.deltaTime);
        }

        // Every image list is refreshed each frame. In the equip list, every image takes the
        // frames of the stored party position; elsewhere, image i takes the frame from
        // AnimList[i].
        Max = AnimCharList.Count;
        for (int j = 0; j < Max; j++)
        {
            int Max2 = AnimCharList[j].Count;
            for (int i = 0; i < Max2; i++)
            {
                if (j == exData[I_EQUIP_ANIM_INDEX])
                {
                    AnimCharList[j][i].sprite = GetAnimSprite(exData[I_EQUIP_ANIM_CHAR_ID]);
                }
                else
                {
                    AnimCharList[j][i].sprite = GetAnimSprite(i);
                }
            }
        }
    }

    /// <summary>
    /// Returns the current frame facing down; _index must be below AnimList.Count.
    /// </summary>
    Sprite GetAnimSprite(int _index)
    {
        return (Sprite)AnimList[_index].GetCurrentSprite(eAnimDir.Down);
    }

    /// <summary>
    /// Nothing changes until the due time passes. Then the frame advances one step, wrapping to 0
    /// after the last sprite, and the next due time is set.
    /// </summary>
    void ArrowAnimation()
    {
        if (exDataf[F_ARROW_ANIM] > Time.realtimeSinceStartup)
        {
            return;
        }

        exData[I_ARROW_ANIM_COUNT]++;
        if (exData[I_ARROW_ANIM_COUNT] >= ArrowSprite.Length)
        {
            exData[I_ARROW_ANIM_COUNT] = 0;
        }

        EquipArrowImg.sprite = ArrowSprite[exData[I_ARROW_ANIM_COUNT]];
        exDataf[F_ARROW_ANIM] = Time.realtimeSinceStartup + ArrowAnimSpeed;
    }

    #endregion

    #region Turns
    /// <summary>
    /// Top screen input. Touch presses arrive through GetButtonEventUnique. With hard keys, B means
    /// Back, and the stick's left and right switch between the button column (group image 0) and
    /// the chapter area (1). Within those areas, up/down and A work the buttons, while L, R and the
    /// stick page and scroll chapters. The resulting button type is then dispatched.
    /// </summary>
    bool TurnTop()
    {
        // Called every frame; both methods return early unless their value changed.
        SetPlayTime();
        SetStar();

        UserUI.eButtonUniquType m_eup = ui.GetButtonEventUnique();

        var hardKey = SingletonMonoBehaviour<HardKeyManager>.Instance;
        if (hardKey.IsCheckEnable())
        {
            if (hardKey.GetInputKey(eHardKeyKind.B, eHardKeyInput.Down))
            {
                m_eup = UserUI.eButtonUniquType.Back;
            }
            else
            {
                // The area before the move is remembered so focus is reset below only when the
                // area really changed.
                int preImg = hardKey.GetGroupImageNumber();
                bool setGroup = false;
                // Stick right passes -1 and stick left +1 to MoveGroup on group 1.
                if (hardKey.GetInputAxis(eHardKeyKind.L_AxisR))
                {
                    hardKey.MoveGroup(-1, 1);
                    setGroup = true;
                }
                else if (hardKey.GetInputAxis(eHardKeyKind.L_AxisL))
                {
                    hardKey.MoveGroup(1, 1);
                    setGroup = true;
                }
                else
                {
                    switch (hardKey.GetGroupImageNumber())
                    {
                        case 0:
                            if (hardKey.GetInputAxis(eHardKeyKind.L_AxisU))
                            {
                                hardKey.MoveGroup(-1, 0, false, true);
                            }
                            else if (hardKey.GetInputAxis(eHardKeyKind.L_AxisD))
                            {
                                hardKey.MoveGroup(1, 0, false, true);
                            }
                            else if (hardKey.GetInputKey(eHardKeyKind.A, eHardKeyInput.Down))
                            {
                                m_eup = hardKey.GetGroupButtonType();
                            }
                            break;
                        // In the chapter area, R and L page chapters. Otherwise the stick's
                        // vertical component, scaled by ScrollSpeedRate, scrolls the list.
                        case 1:
                            if (hardKey.GetInputKey(eHardKeyKind.R, eHardKeyInput.Down))
                            {
                                m_eup = UserUI.eButtonUniquType.Menu_Chapter_Right;
                            }
                            else if (hardKey.GetInputKey(eHardKeyKind.L, eHardKeyInput.Down))
                            {
                                m_eup = UserUI.eButtonUniquType.Menu_Chapter_Left;
                            }
                            else
                            {
                                hardKey.CreateAxisVector();
                                ChapterScroll.anchoredPosition = new Vector2(ChapterScroll.anchoredPosition.x, ChapterScroll.anchoredPosition.y - hardKey.GetAxisVector().y * hardKey.ScrollSpeedRate);
                            }
                            break;
                    }
                }

                // Leaving the button column clears its focus. Leaving the chapter area puts focus
                // back on the first top button.
                if (setGroup)
                {
                    if(preImg != hardKey.GetGroupImageNumber())
                    {
                        switch (preImg)
                        {
                            case 0: hardKey.InitGroupButton(); break;
                            case 1: hardKey.SetGroup(eHardKeyButtonKind.Menu_Top_Button, 0); break;
                        }
                    }
                }
            }
        }
        else if (hardKey.GetInputKey(eHardKeyKind.B, eHardKeyInput.Down))
        {
            m_eup = UserUI.eButtonUniquType.Back;
        }

        // Back only raises IS_CHANGE_FIELD. IsCheckSceneChange in a later frame does the autosave
        // and the load.
        switch (m_eup)
        {
            case UserUI.eButtonUniquType.Back:
                isEx[IS_CHANGE_FIELD] = true;
                return true;
            case UserUI.eButtonUniquType.Menu_Config:
                ChangeTopToConfig();
                return true;
            case UserUI.eButtonUniquType.Menu_Chapter_Left:
            case UserUI.eButtonUniquType.Menu_Chapter_Right:
                // Left pages back and right pages forward; UIChapterDataSetting wraps past either
                // end.
                int sub = 1;
                if (m_eup == UserUI.eButtonUniquType.Menu_Chapter_Left)
                {
                    sub = -1;
                }
                UIChapterDataSetting(exData[I_NOW_CH] + sub);
                return true;
            // Recovery opens as an overlay: the top canvas stays visible with its buttons
            // disabled.
            case UserUI.eButtonUniquType.Menu_Recovary:
                //プレイヤー空間再セッティング
                exData[I_TURN_STATE] = 2;
                ui.SetUIActive(UserUI.eUIKind.Canvas_Menu_Recovary, true);
                UIRecovarySetting();
                UITopButtonState(false);
                return true;
            // Status replaces the top canvas and moves hard key focus to the party panels.
            case UserUI.eButtonUniquType.Menu_Status:
                exData[I_TURN_STATE] = 3;
                ui.SetUIActive(UserUI.eUIKind.Canvas_Menu_Status, true);
                ui.SetUIActive(UserUI.eUIKind.Canvas_Menu_Top, false);
                UIStatusSetting(UserUI.eUIKind.Canvas_Menu_Status);
                hardKey.InitGroupButton();
                hardKey.SetGroup(eHardKeyButtonKind.Menu_Status_Sel);
                return true;

        }
        return true;
    }

    /// <summary>
    /// Enters the config screen (state 1). It hides the Otoiawase button if it is showing,
    /// refreshes the version text, focuses the config selection group, and resets any open language
    /// selection.
    /// </summary>
    void ChangeTopToConfig()
    {
        exData[I_TURN_STATE] = 1;
        ui.SetUIActive(UserUI.eUIKind.Canvas_Menu_Config, true);
        ui.SetUIActive(UserUI.eUIKind.Canvas_Menu_Top, false);
        RectTransform langBtn = ui.GetUIChild<RectTransform>(UserUI.eUIKind.Canvas_Menu_Config, "Window/ButtonSpace/Otoiawase");
        if (langBtn.gameObject.activeInHierarchy)
        {
            langBtn.gameObject.SetActive(false);
        }
        SetVersion();

        hardKey.InitGroupButton();
        hardKey.SetGroup(eHardKeyButtonKind.Menu_Config_Sel);
        isEx[IS_LANGUAGE_SEL] = false;
    }

    /// <summary>
    /// Shows "Ver " plus Application.version, or the fixed stamp text when IS_VERSION_TYPE is on.
    /// The Menu_Version button flips the flag.
    /// </summary>
    void SetVersion()
    {
        if (!isEx[IS_VERSION_TYPE])
        {
            VersionText.text = "Ver " + Application.version;
        }
        else
        {
            VersionText.text = "2019/04/23\n13:53:32";//ビルド時ここのシーンを編集して形取る
        }
    }

    UnityEngine.UI.Text __versionText = null;
    UnityEngine.UI.Text VersionText
    {
        get
        {
            if (__versionText == null)
            {
                __versionText = ui.GetUIChild<Text>(UserUI.eUIKind.Canvas_Menu_Config, "Window/Version/Text");
            }
            return __versionText;
        }
    }

    /// <summary>
    /// Config screen input in three modes, checked in order: the back-to-title confirmation, the
    /// language window, then the normal config buttons. The first two return early, so the normal
    /// buttons get no input while either window is open.
    /// </summary>
    bool TurnConfig()
    {
        // In the confirmation, the stick's left and right move between Yes and No, A reads the
        // focused answer, and B counts as No. A touch Yes or No is also accepted.
        if (isEx[IS_CHECK_TITLE])
        {
            if (hardKey.GetInputAxis(eHardKeyKind.L_AxisR))
            {
                hardKey.MoveGroup(1, 0);
            }
            else if (hardKey.GetInputAxis(eHardKeyKind.L_AxisL))
            {
                hardKey.MoveGroup(-1, 0);
            }

            bool result = false;
            bool flag = false;
            if (hardKey.GetInputKey(eHardKeyKind.A, eHardKeyInput.Down))
            {
                flag = hardKey.GetGroupButtonYesNo(ref result);
            }
            else if(hardKey.GetInputKey(eHardKeyKind.B, eHardKeyInput.Down))
            {
                flag = true;
                result = false;
            }

            if (flag || ui.IsButtonEventYesNo(ref result))
            {
                // Yes only raises IS_CHANGE_TITLE, and the load starts in a later frame. No closes
                // the window and returns focus to config button 5.
                if (result)
                {
                    //TitleSceneへ移動
                    isEx[IS_CHANGE_TITLE] = true;
                }
                else
                {
                    isEx[IS_CHECK_TITLE] = false;
                    ui.SetUIChildActive(UserUI.eUIKind.Canvas_Menu_Config, "CheckTitleBack", false);
                    hardKey.SetGroup(eHardKeyButtonKind.Menu_Config_Button, 5);
                }
            }
            return true;
        }
        else if (isEx[IS_LANGUAGE_SEL])
        {
            // Language window. With the confirmation open, Yes loads the chosen locale. When
            // loading finishes, the callback closes both windows, redraws the chapter and recovery
            // texts in the new language, and autosaves. No closes only the confirmation.
            if (isEx[IS_LANGUAGE_CHANGE])
            {
                bool flag = false;
                if (ui.IsButtonEventYesNo(ref flag))
                {
                    if (flag)
                    {
                        SingletonMonoBehaviour<LocaleManager>.Instance.LoadResourceData(exData[I_LANGUAGE_INDEX], () =>
                        {
                            isEx[IS_LANGUAGE_CHANGE] = false;
                            ui.SetUIChildActive(UserUI.eUIKind.Canvas_Menu_Config, "LanguageSelect/CheckWindow", false);
                            isEx[IS_LANGUAGE_SEL] = false;
                            ui.SetUIChildActive(UserUI.eUIKind.Canvas_Menu_Config, "LanguageSelect", false);
                            UIChapterDataSetting(exData[I_NOW_CH]);
                            SetRecovaryItemCount(GetRecovaryItem());
                            dt.ProcAutoSave(7, 1, I_CHANGE_SCENE_KIND, true);
                        });
                    }
                    else
                    {
                        isEx[IS_LANGUAGE_CHANGE] = false;
                        ui.SetUIChildActive(UserUI.eUIKind.Canvas_Menu_Config, "LanguageSelect/CheckWindow", false);
                    }
                }
                return true;
            }
            else if (ui.GetButtonEventUnique() == UserUI.eButtonUniquType.Back)
            {
                isEx[IS_LANGUAGE_SEL] = false;
                ui.SetUIChildActive(UserUI.eUIKind.Canvas_Menu_Config, "LanguageSelect", false);
                return true;
            }

            // A touch selection is taken as an eLocaleLanguage value and opens the confirmation
            // with that language's prompt. A value outside the four cases passes -1 as the text
            // id.
            int num = ui.GetButtonEventSelect();
            if (num < 0)
            {
                return true;
            }

            exData[I_LANGUAGE_INDEX] = num;
            isEx[IS_LANGUAGE_CHANGE] = true;
            ui.SetUIChildActive(UserUI.eUIKind.Canvas_Menu_Config, "LanguageSelect/CheckWindow", true);
            eLocaleLanguage index = (eLocaleLanguage)exData[I_LANGUAGE_INDEX];
            int textIndex = -1;
            switch (index)
            {
                case eLocaleLanguage.JP:
                    textIndex = 325;
                    break;
                case eLocaleLanguage.EN:
                    textIndex = 326;
                    break;
                case eLocaleLanguage.TW:
                    textIndex = 327;
                    break;
                case eLocaleLanguage.CN:
                    textIndex = 335;
                    break;
            }
            ui.GetUIChild<Text>(UserUI.eUIKind.Canvas_Menu_Config, "LanguageSelect/CheckWindow/Window/Text").text = LocaleTextNames.GetLocaleText(textIndex);
            return true;
        }

        // Normal config input. With hard keys and no row entered: A with a negative group image
        // number turns on image select; otherwise A presses the focused button and saves groups 0
        // and 1. Up/down moves between rows, then either focuses the new row's buttons or clears
        // button focus when leaving the rows.
        UserUI.eButtonUniquType m_eup = ui.GetButtonEventUnique();
        if (hardKey.IsCheckEnable())
        {
            if (!hardKey.GetGroupImageSelect())
            {
                if (hardKey.GetInputKey(eHardKeyKind.B, eHardKeyInput.Down))
                {
                    m_eup = UserUI.eButtonUniquType.Back;
                }
                if (hardKey.GetInputKey(eHardKeyKind.A, eHardKeyInput.Down))
                {
                    if (hardKey.GetGroupImageNumber() < 0)
                    {
                        hardKey.SetGroupImageSelect();
                    }
                    else
                    {
                        m_eup = hardKey.GetGroupButtonType();
                        hardKey.SetGroupSave(0);
                        hardKey.SetGroupSave(1);
                    }
                }
                else
                {
                    int num = hardKey.GetGroupImageNumber();
                    bool flag = false;
                    if (hardKey.GetInputAxis(eHardKeyKind.L_AxisU))
                    {
                        hardKey.MoveGroup(-1, 1);
                        flag = true;
                    }
                    else if (hardKey.GetInputAxis(eHardKeyKind.L_AxisD))
                    {
                        hardKey.MoveGroup(1, 1);
                        flag = true;
                    }

                    if (flag)
                    {
                        int num2 = hardKey.GetGroupImageNumber();
                        if (num2 >= 0)
                        {
                            hardKey.SetGroup(eHardKeyButtonKind.Menu_Config_Button, num2);
                        }
                        else if (num >= 0)
                        {
                            hardKey.InitGroupButton();
                        }
                    }
                }
            }
            else
            {
                // While image select is on, A or B turns it off.
                if (hardKey.GetInputKey(eHardKeyKind.A, eHardKeyInput.Down) || hardKey.GetInputKey(eHardKeyKind.B, eHardKeyInput.Down))
                {
                    hardKey.SetGroupImageSelect(false);
                }
            }
        }
        else if (hardKey.GetInputKey(eHardKeyKind.B, eHardKeyInput.Down))
        {
            m_eup = UserUI.eButtonUniquType.Back;
        }

        switch (m_eup)
        {
            // Switches the version line between the version and the stamp text.
            case UserUI.eButtonUniquType.Menu_Version:

                isEx[IS_VERSION_TYPE] = !isEx[IS_VERSION_TYPE];
                SetVersion();
                return true;
            // Returning to the top screen autosaves and puts hard key focus on top button 2.
            case UserUI.eButtonUniquType.Back:
                exData[I_TURN_STATE] = 0;
                ui.SetUIActive(UserUI.eUIKind.Canvas_Menu_Config, false);
                ui.SetUIActive(UserUI.eUIKind.Canvas_Menu_Top, true);

                dt.ProcAutoSave(-1, 0, 0);
                hardKey.SetGroup(eHardKeyButtonKind.Menu_Top_Sel);
                hardKey.SetGroup(eHardKeyButtonKind.Menu_Top_Button, 2);
                return true;
            // Eula and Otoiawase have no action here.
            case UserUI.eButtonUniquType.Menu_Eula:
                break;
            case UserUI.eButtonUniquType.Menu_TitleBack:
                isEx[IS_CHECK_TITLE] = true;
                ui.SetUIChildActive(UserUI.eUIKind.Canvas_Menu_Config, "CheckTitleBack", true);
                hardKey.SetGroup(eHardKeyButtonKind.Menu_Config_TitleBack);
                break;
            // The help index opens over the config canvas, which stays active. The permission help
            // entry is hidden when Util.GetAndroidSDKVersion() reports below 23, the API level at
            // which Android added runtime permissions.
            case UserUI.eButtonUniquType.Menu_Help:
                exData[I_TURN_STATE] = 6;
                ui.SetUIActive(UserUI.eUIKind.Canvas_HelpSelect, true);

                bool ist = false;
                if (!ist)
                {
                    ist = Util.GetAndroidSDKVersion() < 23;
                }
                if (ist)
                {
                    ui.SetUIChildActive(UserUI.eUIKind.Canvas_HelpSelect, "Window/Content/HelpSelPermit", false);
                }

                hardKey.SetGroup(eHardKeyButtonKind.Menu_Config_Help);
                break;
            case UserUI.eButtonUniquType.Menu_DeppSetting:
                ChangeDeepConfig();
                break;
            case UserUI.eButtonUniquType.Menu_Otoiawase:
                break;
            case UserUI.eButtonUniquType.Menu_Language:
                isEx[IS_LANGUAGE_SEL] = true;
                isEx[IS_LANGUAGE_CHANGE] = false;
                ui.SetUIChildActive(UserUI.eUIKind.Canvas_Menu_Config, "LanguageSelect", true);
                break;
        }
        return true;
    }

    /// <summary>
    /// Recovery window input. B or a touch Back returns to the top screen, the stick moves between
    /// buttons, and A presses the focused one. The partial heal adds the precomputed amount and
    /// consumes RecovarySingleItemCount items. The full heal needs RecovaryAllItemCount items. The
    /// hero heal goes through Evt.SetConsumeUI and heals in its callback.
    /// </summary>
    bool TurnRecovary()
    {
        UserUI.eButtonUniquType m_eup = ui.GetButtonEventUnique();

        var hardKey = SingletonMonoBehaviour<HardKeyManager>.Instance;
        if (hardKey.IsCheckEnable())
        {
            if (hardKey.GetInputKey(eHardKeyKind.B, eHardKeyInput.Down))
            {
                m_eup = UserUI.eButtonUniquType.Back;
            }
            else if (hardKey.GetInputAxis(eHardKeyKind.L_AxisR))
            {
                hardKey.MoveGroup(1, 0, false, true);
            }
            else if (hardKey.GetInputAxis(eHardKeyKind.L_AxisL))
            {
                hardKey.MoveGroup(-1, 0, false, true);
            }
            else if (hardKey.GetInputKey(eHardKeyKind.A, eHardKeyInput.Down))
            {
                m_eup = hardKey.GetGroupButtonType();
            }
        }
        else if (hardKey.GetInputKey(eHardKeyKind.B, eHardKeyInput.Down))
        {
            m_eup = UserUI.eButtonUniquType.Back;
        }

        // -1 means no item cost this frame; only a positive cost reaches RecovaryProc below.
        int subItem = -1;

        switch (m_eup)
        {
            case UserUI.eButtonUniquType.Back:
                ChangeRecovaryToTop();
                return true;
            case UserUI.eButtonUniquType.Menu_Recovary_Signle:
                subItem = RecovarySingleItemCount;
                dt.SetPartyHp(dt.GetPartyHP() + exData[I_SINGLE_REC_VALUE]);
                break;
            // With too few items the request is ignored. Otherwise HP is set to max, and the
            // window closes before RecovaryProc consumes the items and refreshes the counts.
            case UserUI.eButtonUniquType.Menu_Recovary_All:
                if (GetRecovaryItem() < RecovaryAllItemCount)
                {
                    return true;
                }
                subItem = RecovaryAllItemCount;
                dt.SetPartyHp(dt.GetPartyMaxHP());
                ChangeRecovaryToTop();
                break;
            case UserUI.eButtonUniquType.Menu_Recovary_Hero:
                // 0:ヒーロー　1:アイテム
                Evt.SetConsumeUI(false, 2, RecovaryHeroCount, 31, () =>
                {
                    // Callback from SetConsumeUI: it sets full HP, then RecovaryProc(0) refreshes
                    // the displays and plays the sound without taking any items.
                    dt.SetPartyHp(dt.GetPartyMaxHP());
                    RecovaryProc(0);
                });
                break;
        }

        if (subItem > 0)
            RecovaryProc(subItem);

        return true;
    }

    /// <summary>
    /// Consumes _sub items, then refreshes the item counts and the HP on both the window and the
    /// top screen. It plays the recovery sound and returns to the top screen once HP is full.
    /// </summary>
    void RecovaryProc(int _sub)
    {
        SetRecovaryItem(-_sub);
        UIRecovaryButtonState(GetRecovaryItem(), dt.GetPartyHP() < dt.GetPartyMaxHP());
        UIPlayerSpaceSettingHP();
        UIRecovarySettingHp();
        SingletonMonoBehaviour<AudioManager>.Instance.PlaySe(eSeNameExtension.GetName(SingletonMonoBehaviour<SeList>.Instance.RecovarySe), 0f);
        if (dt.GetPartyHP() >= dt.GetPartyMaxHP())
        {
            ChangeRecovaryToTop();
        }
    }

    /// <summary>
    /// Leaves the recovery overlay: state 0, top buttons re-enabled, recovery count redrawn, and
    /// hard key focus back on the top buttons.
    /// </summary>
    void ChangeRecovaryToTop()
    {
        exData[I_TURN_STATE] = 0;
        ui.SetUIActive(UserUI.eUIKind.Canvas_Menu_Recovary, false);
        UITopButtonState(true);
        SetRecovaryItemCount(GetRecovaryItem());

        var m_hman = SingletonMonoBehaviour<HardKeyManager>.Instance;
        m_hman.SetGroup(eHardKeyButtonKind.Menu_Top_Button);
    }

    /// <summary>
    /// Status screen input; ui.ButtonGroup gives the party panel of a touch press. With hard keys,
    /// the first level moves between the four panels as a 2×2 grid: left/right ±1, up/down ±2. A
    /// enters that panel's button group, Menu_Status_Sel_At plus the panel index. Inside it,
    /// up/down moves, A presses and saves groups 0 and 1 for the way back, and B backs out.
    /// </summary>
    bool TurnStatus()
    {
        UserUI.eButtonUniquType m_eup = ui.GetButtonEventUnique();
        int num = ui.ButtonGroup;

        var hardKey = SingletonMonoBehaviour<HardKeyManager>.Instance;
        if (hardKey.IsCheckEnable())
        {
            if (!hardKey.GetGroupImageSelect())
            {
                if (hardKey.GetInputKey(eHardKeyKind.B, eHardKeyInput.Down))
                {
                    m_eup = UserUI.eButtonUniquType.Back;
                }
                if (hardKey.GetInputKey(eHardKeyKind.A, eHardKeyInput.Down))
                {
                    hardKey.SetGroupImageSelect();
                    hardKey.SetGroup((eHardKeyButtonKind)(eHardKeyButtonKind.Menu_Status_Sel_At + hardKey.GetGroupImageNumber()));
                }
                else if (hardKey.GetInputAxis(eHardKeyKind.L_AxisR))
                {
                    hardKey.MoveGroup(1, 1);
                }
                else if (hardKey.GetInputAxis(eHardKeyKind.L_AxisL))
                {
                    hardKey.MoveGroup(-1, 1);
                }
                else if (hardKey.GetInputAxis(eHardKeyKind.L_AxisU))
                {
                    hardKey.MoveGroup(-2, 1);
                }
                else if (hardKey.GetInputAxis(eHardKeyKind.L_AxisD))
                {
                    hardKey.MoveGroup(2, 1);
                }
            }
            else
            {
                if (hardKey.GetInputKey(eHardKeyKind.B, eHardKeyInput.Down))
                {
                    hardKey.SetGroupImageSelect(false);
                    hardKey.InitGroupButton();
                }

                if (hardKey.GetInputKey(eHardKeyKind.A, eHardKeyInput.Down))
                {
                    hardKey.SetGroupSave(0);
                    hardKey.SetGroupSave(1);
                    m_eup = hardKey.GetGroupButtonType();
                    // The panel index replaces the touch group, so num names the party position
                    // for both input paths.
                    num = hardKey.GetGroupImageNumber();
                }
                else if (hardKey.GetInputAxis(eHardKeyKind.L_AxisU))
                {
                    hardKey.MoveGroup(-1, 0);
                }
                else if (hardKey.GetInputAxis(eHardKeyKind.L_AxisD))
                {
                    hardKey.MoveGroup(1, 0);
                }
            }
        }
        else if (hardKey.GetInputKey(eHardKeyKind.B, eHardKeyInput.Down))
        {
            m_eup = UserUI.eButtonUniquType.Back;
        }

        switch (m_eup)
        {
            case UserUI.eButtonUniquType.Back:
                //ステータスボタンを戻した時、回復アイテム空間を現在の数に戻す
                exData[I_TURN_STATE] = 0;
                ui.SetUIActive(UserUI.eUIKind.Canvas_Menu_Status, false);
                ui.SetUIActive(UserUI.eUIKind.Canvas_Menu_Top, true);

                //HPゲージの更新（装備で減った分を表示）
                UIPlayerSpaceSettingHP();
                SetRecovaryItemCount(GetRecovaryItem());

                hardKey.SetGroup(eHardKeyButtonKind.Menu_Top_Sel);
                hardKey.SetGroup(eHardKeyButtonKind.Menu_Top_Button, 1);

                return true;
            case UserUI.eButtonUniquType.Menu_Status_At:
            case UserUI.eButtonUniquType.Menu_Status_Df:

                // Equip opens only if some held item of that slot's category fits the character.
                // Otherwise locale message 281 and the cancel sound play, and the screen stays as
                // it is.
                if (!IsCheckEquipItem(m_eup == UserUI.eButtonUniquType.Menu_Status_At ? 5 : 6, dt.dataParty[num]))
                {
                    Evt.SetSystemMessage(false, LocaleTextNames.GetLocaleText(281));
                    SingletonMonoBehaviour<AudioManager>.Instance.PlaySe(eSeNameExtension.GetName(SingletonMonoBehaviour<SeList>.Instance.CanselSe), 0f);
                    return true;
                }

                // The equip screen replaces the status canvas. IS_EQ_AT records whether the AT or
                // DF slot is being changed, and it must be set before UIEquipSetting builds the
                // list.
                exData[I_TURN_STATE] = 4;
                exData[I_EQUIP_CHAR_ID] = dt.dataParty[num];
                isEx[IS_EQUIP_CHECK_BACK] = false;
                ui.SetUIActive(UserUI.eUIKind.Canvas_Menu_Equip, true);
                ui.SetUIActive(UserUI.eUIKind.Canvas_Menu_Status, false);

                isEx[IS_EQ_AT] = true;
                if (m_eup == UserUI.eButtonUniquType.Menu_Status_Df)
                {
                    isEx[IS_EQ_AT] = false;
                }

                // num supplies the party position used for the sprite; the stored id is the
                // character whose stats fill the single panel.
                UIStatusSetting(UserUI.eUIKind.Canvas_Menu_Equip, num, exData[I_EQUIP_CHAR_ID]);
                UIEquipSetting();
                return true;
            // The character id and panel position are stored for TurnSkillList. If OnSkillList
            // returns false, the state stays on status.
            case UserUI.eButtonUniquType.Menu_Status_Sk:
                exData[I_SKILL_LIST_ID] = -1;
                exData[I_SKILL_LIST_CHARA_ID] = dt.dataParty[num];    //キャラクターの配置互換の為の数値
                exData[I_SKILL_LIST_CHARA_NUM] = num;
                if (!OnSkillList(7, false, exData[I_SKILL_LIST_CHARA_ID], exData[I_SKILL_LIST_CHARA_NUM], false))
                {
                    return true;
                }
                //選択したプレイヤーのスキル状態の入れ替えは他の所でやる
                exData[I_TURN_STATE] = 5;
                ui.SetUIActive(UserUI.eUIKind.Canvas_Menu_Status, false);

                return true;
        }
        return true;
    }
    /// <summary>
    /// Equip screen input. The arrow animates every frame. While IS_EQUIP_CHECK_BACK is set, its
    /// confirmation window takes all input. Otherwise B or Back returns to status. A selection
    /// either previews a different item or, when it repeats the current one, equips it.
    /// </summary>
    bool TurnEquip()
    {
        ArrowAnimation();

        if (isEx[IS_EQUIP_CHECK_BACK])
        {
            //武器に変化があった時の確認ウィンドウ出現中
            bool flag = false;
            // Yes closes the window and returns to status; No only closes it.
            if (ui.IsButtonEventYesNo(ref flag))
            {
                isEx[IS_EQUIP_CHECK_BACK] = false;
                ui.SetUIChildActive(UserUI.eUIKind.Canvas_Menu_Equip, "BackCheck", false);
                if (flag)
                {
                    ChangeEquipToStatus();
                    return true;
                }
            }

            return true;
        }

        UserUI.eButtonUniquType m_eup = ui.GetButtonEventUnique();
        var hardKey = SingletonMonoBehaviour<HardKeyManager>.Instance;
        if (hardKey.GetInputKey(eHardKeyKind.B, eHardKeyInput.Down))
        {
            m_eup = UserUI.eButtonUniquType.Back;
        }

        switch (m_eup)
        {
            case UserUI.eButtonUniquType.Back:
                ChangeEquipToStatus();
                return true;
        }

        //武器リストの選択中のやつを選択したか、クリックしたか
        int listSel = ui.GetButtonEventSelect();

        // With hard keys, the focused list entry replaces the touch selection. It counts only when
        // it differs from the current selection, and A turns it into the current selection so the
        // equip branch below runs.
        if (hardKey.IsCheckEnable())
        {
            listSel = hardKey.GetGroupButtonSelNumber();
            if (exData[I_EQUIP_LIST_ID] == listSel)
            {
                listSel = -1;
            }

            if (hardKey.GetInputKey(eHardKeyKind.A, eHardKeyInput.Down))
            {
                listSel = exData[I_EQUIP_LIST_ID];
            }
        }

        if (listSel < 0)
        {
            return true;
        }

        //違う武器を装備した時
        if (exData[I_EQUIP_LIST_ID] != listSel)
        {
            // The selection value is used directly as an item id, both by EquipListSelect and by
            // the equip write below.
            EquipListSelect(listSel, exData[I_EQUIP_LIST_ID]);
        }
        else//武器を決定した時
        {
            // Confirming writes the item id into dataChara column 2 (AT) or 3 (DF), then returns
            // to status, which redraws with the new stats.
            if (isEx[IS_EQ_AT])
            {
                dt.dataChara[exData[I_EQUIP_CHAR_ID]][2] = listSel;
            }
            else
            {
                dt.dataChara[exData[I_EQUIP_CHAR_ID]][3] = listSel;
            }
            ChangeEquipToStatus();
            return true;
        }
        return true;
    }

    /// <summary>
    /// Closes the equip screen. It releases the item list, redraws status with the current
    /// equipment, and restores hard key groups 0 and 1 from the save made when the status button
    /// was pressed.
    /// </summary>
    void ChangeEquipToStatus()
    {
        exData[I_TURN_STATE] = 3;
        UIEquipRelease();
        ui.SetUIActive(UserUI.eUIKind.Canvas_Menu_Equip, false);
        ui.SetUIActive(UserUI.eUIKind.Canvas_Menu_Status, true);
        UIStatusSetting(UserUI.eUIKind.Canvas_Menu_Status);
        hardKey.ResotreGroupSave(0);
        hardKey.ResotreGroupSave(1);
    }

    /// <summary>
    /// SelectSkillList handles the skill screen input each frame. Only a Back result returns to
    /// status and restores the saved hard key groups.
    /// </summary>
    bool TurnSkillList()
    {
        var m_eup = SelectSkillList(7, false, exData[I_SKILL_LIST_CHARA_ID], false);
        if(m_eup != UserUI.eButtonUniquType.Back)
        {
            return true;
        }

        exData[I_TURN_STATE] = 3;
        ui.SetUIActive(UserUI.eUIKind.Canvas_Menu_Status, true);
        hardKey.ResotreGroupSave(0);
        hardKey.ResotreGroupSave(1);

        return true;
    }

    /// <summary>
    /// Help index input. Back returns to config with focus on button 2. A touch selection, or A on
    /// the focused entry, opens that page. Up/down moves focus by two entries and left/right by
    /// one.
    /// </summary>
    bool TurnHelpSelect()
    {
        UserUI.eButtonUniquType m_eup = ui.GetButtonEventUnique();

        var hardKey = SingletonMonoBehaviour<HardKeyManager>.Instance;
        if (hardKey.GetInputKey(eHardKeyKind.B, eHardKeyInput.Down))
        {
            m_eup = UserUI.eButtonUniquType.Back;
        }

        if (m_eup == UserUI.eButtonUniquType.Back)
        {
            exData[I_TURN_STATE] = 1;
            ui.SetUIActive(UserUI.eUIKind.Canvas_HelpSelect, false);
            hardKey.SetGroup(eHardKeyButtonKind.Menu_Config_Button, 2);
        }

        int num = ui.GetButtonEventSelect();
        if (hardKey.IsCheckEnable())
        {
            if (hardKey.GetInputAxis(eHardKeyKind.L_AxisU))
            {
                hardKey.MoveGroup(-2, 0);
            }
            else if (hardKey.GetInputAxis(eHardKeyKind.L_AxisD))
            {
                hardKey.MoveGroup(2, 0);
            }
            else if (hardKey.GetInputAxis(eHardKeyKind.L_AxisR))
            {
                hardKey.MoveGroup(1, 0);
            }
            else if (hardKey.GetInputAxis(eHardKeyKind.L_AxisL))
            {
                hardKey.MoveGroup(-1, 0);
            }
            else if (hardKey.GetInputKey(eHardKeyKind.A, eHardKeyInput.Down))
            {
                // Group 0 is saved so TurnHelpPage can restore focus on return.
                num = hardKey.GetGroupButtonSelNumber();
                hardKey.SetGroupSave(0);
            }
        }

        if (num < 0)
        {
            return true;
        }

        // The page number indexes both HelpPageContent and the title text.
        exData[I_HELP_PAGE] = num;
        exData[I_TURN_STATE] = 7;
        ui.SetUIActive(UserUI.eUIKind.Canvas_HelpPage, true);
        ui.SetUIActive(UserUI.eUIKind.Canvas_HelpSelect, false);

        LoadHelpPage();
        return true;
    }

    /// <summary>
    /// Help page input: the stick scrolls the loaded content scaled by ScrollSpeedRate. B or Back
    /// returns to the index and restores the saved focus.
    /// </summary>
    bool TurnHelpPage()
    {
        UserUI.eButtonUniquType m_eup = ui.GetButtonEventUnique();

        var hardKey = SingletonMonoBehaviour<HardKeyManager>.Instance;
        if (hardKey.IsCheckEnable())
        {
            if (hardKey.GetInputKey(eHardKeyKind.B, eHardKeyInput.Down))
            {
                m_eup = UserUI.eButtonUniquType.Back;
            }
            else
            {
                hardKey.CreateAxisVector();
                HelpContent.anchoredPosition = new Vector2(HelpContent.anchoredPosition.x, HelpContent.anchoredPosition.y - hardKey.GetAxisVector().y * hardKey.ScrollSpeedRate);
            }
        }
        else if (hardKey.GetInputKey(eHardKeyKind.B, eHardKeyInput.Down))
        {
            m_eup = UserUI.eButtonUniquType.Back;
        }

        if (m_eup == UserUI.eButtonUniquType.Back)
        {
            exData[I_TURN_STATE] = 6;
            ui.SetUIActive(UserUI.eUIKind.Canvas_HelpSelect, true);
            ui.SetUIActive(UserUI.eUIKind.Canvas_HelpPage, false);
            hardKey.ResotreGroupSave(0);
            return true;
        }

        return true;
    }

    /// <summary>
    /// Enters deep settings (state 8). Sliders and option rows are loaded from dt, and the hard key
    /// row is shown only when a hard key device is present. The list content height is resized
    /// before the hard key groups are set up.
    /// </summary>
    void ChangeDeepConfig()
    {
        exData[I_TURN_STATE] = 8;
        ui.SetUIActive(UserUI.eUIKind.Canvas_Menu_Config, false);
        ui.SetUIActive(UserUI.eUIKind.Canvas_Menu_DeepConfig, true);

        BgmSlider.value = dt.SysBgmVol;
        SeSlider.value = dt.SysSeVol;
        MapSlider.value = dt.SysMapAlpha;
        PadSlider.value = dt.SysPadAlpha;

        //0:パッドサイズ 1:FPS 2:向き変更時間 3:会話時間 4:FCM 5:ハードキー
        SetButtonLight(0, GetDeepConfigSelNumber(0));
        SetButtonLight(1, GetDeepConfigSelNumber(1));
        SetButtonLight(2, GetDeepConfigSelNumber(2));
        SetButtonLight(3, GetDeepConfigSelNumber(3));
        SetButtonLight(4, GetDeepConfigSelNumber(4));
        SetButtonLight(5, GetDeepConfigSelNumber(5));

        //HK空間はハードキーボード存在判定が存在した時のみ有効、非存在なら
        //GridLayoutGroupで作ったスクロールバーの範囲を狭めてやる
        int addContent = 0;
        // The HK row object is the grandparent of its first button image.
        GameObject hkSpace = HKButtonImg[0].transform.parent.parent.gameObject;
        bool hkflag = SingletonMonoBehaviour<HardKeyManager>.Instance.IsCheckHardKeyDevice();
        // addContent corrects childCount, which also counts inactive children. It is -1 whenever
        // the HK row ends up hidden and 0 when it is shown. With 10 rows and a row size of 90, the
        // content is 810 high without the row and 900 with it.
        if (hkSpace.activeInHierarchy)
        {
            if (!hkflag)
            {
                hkSpace.SetActive(false);
                addContent--;
            }
        }
        else
        {
            addContent--;
            if (hkflag)
            {
                hkSpace.SetActive(true);
                addContent++;
            }
        }
        DCScrollContent.sizeDelta = new Vector2(DCScrollContent.sizeDelta.x, DCContentSize * (DCScrollContent.transform.childCount + addContent));

        //スクロールビュー内スクロールの大きさずれて無いかチェックしてるので先に大きさ設定しなければならない
        hardKey.InitGroupButton();
        hardKey.SetGroup(eHardKeyButtonKind.Menu_DConfig_Sel);
    }

    /// <summary>
    /// Returns setting _kind's current value as an option index. Numeric settings are returned
    /// directly, boolean settings as 0 for true and 1 for false, and the hard key row from whether
    /// hard keys are enabled. An unknown kind gives -1.
    /// </summary>
    int GetDeepConfigSelNumber(int _kind)
    {
        switch (_kind)
        {
            case 0:
                return dt.SysPadSize;
            case 1:
                return dt.SysFpsLow ? 0 : 1;
            case 2:
                return dt.SysDirTime;
            case 3:
                return dt.SysTalkTime;
            case 4:
                return dt.SysFCM ? 0 : 1;
            case 5:
                return SingletonMonoBehaviour<HardKeyManager>.Instance.IsCheckEnable() ? 0 : 1;
        }

        return -1;
    }

    /// <summary>
    /// Lights option _sel of row _kind and dims the rest; a value outside the row dims all of them.
    /// </summary>
    void SetButtonLight(int _kind, int _sel)
    {
        Image[] imgs = GetDeepConfigButtonImg(_kind);
        int length = imgs.Length;
        for (int i = 0; i < length; i++)
        {
            if (_sel == i)
            {
                imgs[i].color = ButtonSelectLight;
            }
            else
            {
                imgs[i].color = ButtonOtherLight;
            }
        }
    }

    /// <summary>
    /// Maps a row kind to its button images; a kind outside 0 to 5 gives null.
    /// </summary>
    Image[] GetDeepConfigButtonImg(int _kind)
    {
        switch (_kind)
        {
            case 0:
                return PadSizeButtonImg;
            case 1:
                return FPSModeButtonImg;
            case 2:
                return DirTimeButtonImg;
            case 3:
                return TalkTimeButtonImg;
            case 4:
                return FCMButtonImg;
            case 5:
                return HKButtonImg;
        }
        return null;
    }

    /// <summary>
    /// Deep settings input. With hard keys, the rows are group images: 0 to 3 are sliders and 4 to
    /// 9 are option rows, whose setting kind is the image number minus 4. A enters a row and
    /// focuses its current option. Inside a row, the stick moves the slider or option, and A or B
    /// leaves. Outside rows, up/down scrolls the list so the focused row stays visible.
    /// </summary>
    bool TurnDeepConfig()
    {
        UserUI.eButtonUniquType m_eup = ui.GetButtonEventUnique();
        // subNum and subNum2 carry a hard key option and row kind into the shared apply code at
        // the end; -1 means none.
        int subNum = -1;
        int subNum2 = -1;

        var hardKey = SingletonMonoBehaviour<HardKeyManager>.Instance;
        if (hardKey.IsCheckEnable())
        {
            if (!hardKey.GetGroupImageSelect())
            {
                if(hardKey.GetInputKey(eHardKeyKind.B, eHardKeyInput.Down))
                {
                    m_eup = UserUI.eButtonUniquType.Back;
                }
                else if (hardKey.GetInputKey(eHardKeyKind.A, eHardKeyInput.Down))
                {
                    hardKey.SetGroupImageSelect();
                    // For a slider row the kind is negative, so GetDeepConfigSelNumber gives -1,
                    // and no SetGroup case matches those rows.
                    int num = hardKey.GetGroupImageNumber() - 4;
                    num = GetDeepConfigSelNumber(num);
                    switch (hardKey.GetGroupImageNumber())
                    {
                        case 4: hardKey.SetGroup(eHardKeyButtonKind.Menu_DConfig_PadSize, num); break;
                        case 5: hardKey.SetGroup(eHardKeyButtonKind.Menu_DConfig_FpsMode, num); break;
                        case 6: hardKey.SetGroup(eHardKeyButtonKind.Menu_DConfig_ChangeDir, num); break;
                        case 7: hardKey.SetGroup(eHardKeyButtonKind.Menu_DConfig_BattleTalk, num); break;
                        case 8: hardKey.SetGroup(eHardKeyButtonKind.Menu_DConfig_FCM, num); break;
                        case 9: hardKey.SetGroup(eHardKeyButtonKind.Menu_DConfig_HK, num); break;
                    }
                }
                else
                {
                    //スライダー空間とボタン空間の移動
                    int preImg = hardKey.GetGroupImageNumber();
                    bool flag = false;
                    if (hardKey.GetInputAxis(eHardKeyKind.L_AxisU))
                    {
                        hardKey.MoveGroup(-1, 1);
                        flag = true;
                    }
                    else if (hardKey.GetInputAxis(eHardKeyKind.L_AxisD))
                    {
                        hardKey.MoveGroup(1, 1);
                        flag = true;
                    }

                    //バックボタンの時は動かす必要が無いので
                    int newImg = hardKey.GetGroupImageNumber();
                    if (flag && preImg != newImg)
                    {
                        // The viewport and focused row rects are moved to their world positions.
                        // While the row sticks out below or above the viewport, the content moves
                        // one row height at a time. sub2 tracks that shift because the row rect is
                        // not measured again. A row one and a half rows below the bottom takes two
                        // steps.
                        Rect dcsvr = DCScrollView.rect;
                        dcsvr.center = DCScrollView.position;

                        RectTransform grt = hardKey.GetGroupImageRect();
                        Rect grtr = grt.rect;
                        grtr.center = grt.position;

                        Vector2 cap = DCScrollContent.anchoredPosition;
                        float sub2 = 0;
                        // dir is 1 when the row's bottom lies below the viewport's bottom, and -1
                        // when its top lies above the viewport's top.
                        while (dcsvr.y > grtr.y + sub2 || grtr.y + grtr.height + sub2 > dcsvr.y + dcsvr.height)
                        {
                            int dir;
                            if (dcsvr.y > grtr.y + sub2)
                            {
                                dir = 1;
                            }
                            else
                            {
                                dir = -1;
                            }
                            DCScrollContent.anchoredPosition = new Vector2(cap.x, DCScrollContent.anchoredPosition.y + DCContentSize * dir);
                            sub2 += DCContentSize * dir;
                        }
                    }
                }
            }
            else
            {
                // Inside a row, A or B leaves. On option rows, the stick moves the option, and the
                // focused option and row kind go to the apply code every frame, so the setting
                // follows the focus as it moves. On slider rows, the stick's horizontal component
                // times SliderSpeedRate is added to the slider each frame.
                int img = hardKey.GetGroupImageNumber();
                bool flag = hardKey.GetGroupImageNumber() >= 4;

                //空間扱い
                if (hardKey.GetInputKey(eHardKeyKind.A, eHardKeyInput.Down) || hardKey.GetInputKey(eHardKeyKind.B, eHardKeyInput.Down))
                {
                    hardKey.SetGroupImageSelect(false);
                }
                else if (flag)//ボタン扱い
                {
                    if (hardKey.GetInputAxis(eHardKeyKind.L_AxisR))
                    {
                        hardKey.MoveGroup(1, 0);
                    }
                    else if (hardKey.GetInputAxis(eHardKeyKind.L_AxisL))
                    {
                        hardKey.MoveGroup(-1, 0);
                    }
                    subNum = hardKey.GetGroupButtonSelNumber();
                    subNum2 = img - 4;
                }
                else
                {
                    //選ばれております感を出すのに、処理をし続けていた ※wkで確認
                    hardKey.CreateAxisVector();
                    float sub = hardKey.GetAxisVector().x * hardKey.SliderSpeedRate;

                    //スライダー
                    switch (img)
                    {
                        case 0:
                            {
                                BgmSlider.value += sub;
                                break;
                            }
                        case 1:
                            {
                                SeSlider.value += sub;
                                break;
                            }
                        case 2:
                            {
                                MapSlider.value += sub;
                                break;
                            }
                        case 3:
                            {
                                PadSlider.value += sub;
                                break;
                            }
                    }
                }
            }
        }
        else if (hardKey.GetInputKey(eHardKeyKind.B, eHardKeyInput.Down))
        {
            m_eup = UserUI.eButtonUniquType.Back;
        }


        // Back returns to config and focuses entry 3 in both config groups.
        if (m_eup == UserUI.eButtonUniquType.Back)
        {
            exData[I_TURN_STATE] = 1;
            ui.SetUIActive(UserUI.eUIKind.Canvas_Menu_Config, true);
            ui.SetUIActive(UserUI.eUIKind.Canvas_Menu_DeepConfig, false);
            hardKey.SetGroup(eHardKeyButtonKind.Menu_Config_Sel, 3);
            hardKey.SetGroup(eHardKeyButtonKind.Menu_Config_Button, 3);
            return true;
        }

        // A touch press gives the option index, and ui.ButtonGroup gives the row kind; a hard key
        // selection overrides both.
        int num3 = ui.GetButtonEventSelect();

        if (subNum >= 0)
        {
            num3 = subNum;
        }

        if (num3 < 0)
        {
            return true;
        }

        int j = ui.ButtonGroup;

        if (subNum2 >= 0)
        {
            j = subNum2;
        }

        // The highlight is updated before the value is stored.
        SetButtonLight(j, num3);

        // Writes the option to dt. Numeric rows store the index; the FPS and FCM rows store option
        // 0 as true and then run their update hooks.
        switch (j)
        {
            case 0:
                dt.SysPadSize = num3;
                break;
            case 1:
                dt.SysFpsLow = num3 == 0 ? true : false;
                dt.UpdateFpsLow();
                break;
            case 2:
                dt.SysDirTime = num3;
                break;
            case 3:
                dt.SysTalkTime = num3;
                break;
            case 4:
                dt.SysFCM = num3 == 0 ? true : false;
                dt.UpdateSysFCM();
                break;
            case 5:
                // Hard key row, where option 0 means on. Turning it on sets IsProc before SetGroup
                // so focus lands on row 9, this row. Turning it off clears all groups. IsProc is
                // then assigned in every case.
                bool before = hardKey.IsProc;
                bool after = num3 == 0 ? true : false;
                if(before != after)
                {
                    if (after)
                    { 
                        hardKey.IsProc = after;
                        hardKey.SetGroup(eHardKeyButtonKind.Menu_DConfig_Sel, 9);
                    }
                    else
                    {
                        hardKey.InitGroup();
                    }
                }
                hardKey.IsProc = after;
                break;
        }
        return true;
    }

    /// <summary>
    /// Loads help page exData[I_HELP_PAGE] (0 to 4, titles 293 to 297). It clears the viewport,
    /// instantiates that page's prefab, and applies locale layouts. It then sizes each text to its
    /// preferred size and sets the content height for scrolling.
    /// </summary>
    void LoadHelpPage()
    {
        //０ステータス画面　１配置画面　２武器システム　３スキル画面　４ミニマム画面

        int nItem = exData[I_HELP_PAGE];
        // HelpContent is cleared while the old page is torn down.
        HelpContent = null;

        foreach (Transform obj in HelpPageViewport)
        {
            GameObject.Destroy(obj.gameObject);
        }

        // Destroy is deferred to the end of the frame, so DetachChildren is what empties the
        // viewport at once, before the new page is added.
        HelpPageViewport.DetachChildren();

        int textID = -1;
        switch (nItem)
        {
            case 0:
                textID = 293;
                break;
            case 1:
                textID = 294;
                break;
            case 2:
                textID = 295;
                break;
            case 3:
                textID = 296;
                break;
            case 4:
                textID = 297;
                break;
        }

        HelpPageTitle.text = LocaleTextNames.GetLocaleText(textID);

        float allY = 0.0f;
        float minY = 0.0f;

        // The page number must be a valid index into HelpPageContent.
        HelpContent = (Instantiate(HelpPageContent[nItem], HelpPageViewport) as GameObject).transform as RectTransform;

        Text[] texts = HelpContent.gameObject.GetComponentsInChildren<Text>();
        LocaleRectTransform[] locales = HelpContent.gameObject.GetComponentsInChildren<LocaleRectTransform>();

        if (locales != null)
        {
            int Max = locales.Length;
            for (int i = 0; i < Max; i++)
            {
                locales[i].ChangeLocale();
                // After ChangeLocale, minY becomes the lowest anchored y among the locale-laid-out
                // children; it is never above 0.
                minY = Mathf.Min(minY, locales[i].gameObject.transform.GetComponent<RectTransform>().anchoredPosition.y);
            }
        }

        if (texts != null)
        {
            int Max = texts.Length;
            for (int i = 0; i < Max; i++)
            {
                texts[i].rectTransform.sizeDelta = new Vector2(texts[i].preferredWidth, texts[i].preferredHeight);
                // The height is the largest |y + minY - height| over all texts. With minY -400, a
                // text at y -100 that is 50 high gives 550.
                allY = Mathf.Max(allY, Mathf.Abs(texts[i].rectTransform.anchoredPosition.y + minY - texts[i].rectTransform.sizeDelta.y));
            }
        }

        // The new content becomes the scroll view's content before its height is set.
        HelpPageScroll.content = HelpContent;
        HelpContent.sizeDelta = new Vector2(HelpContent.sizeDelta.x, allY);
    }
    #endregion

    /// <summary>
    /// Content rect of the top screen's chapter list; UIChapterDataSetting fills it and TurnTop
    /// scrolls it.
    /// </summary>
    UnityEngine.RectTransform __chapterScroll = null;
    RectTransform ChapterScroll
    {
        get
        {
            if(__chapterScroll == null)
            {
                __chapterScroll = ui.GetUIChild<RectTransform>(UserUI.eUIKind.Canvas_Menu_Top, "ChapterSpace/ScrollSpace/ScrollView/Viewport/Content");
            }
            return __chapterScroll;
        }
    }
}

/*
 * Runs the post-battle or field result window. InitSetting credits the gold, gives the earned
 * experience to each occupied party slot, and sets up the portraits, level labels and bars. The
 * caller then polls ProcExpUI each frame until it returns true. Over ExpProcTime that call counts
 * the gold and exp up, grows the bars, applies level-ups and queues learned skills. After that the
 * caller polls ProcTapWait, which shows the queued skill messages one by one, waits TapWaitTime
 * and returns true on a click or an A/B key. UI children are looked up through UIManager and
 * cached in ___ fields until EndSetting clears them and the per-result arrays.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UserLibrary;

public class ResultUIController : MonoBehaviour
{
    /// <summary>
    /// Indexed by TITLE_KIND_BATTLE (0) and TITLE_KIND_FIELD (1), so it needs at least two entries.
    /// </summary>
    [SerializeField]
    private Sprite[] TitleSprite;

    [SerializeField]
    private float WindowFadeInTime = 0.5f;

    /// <summary>
    /// Seconds, counted from the end of InitSetting, before a tap can close the window.
    /// </summary>
    [SerializeField]
    private float TapWaitTime = 3.0f;
    /// <summary>
    /// Seconds over which ProcExpUI spreads the gold, exp and bar animation.
    /// </summary>
    [SerializeField]
    private float ExpProcTime = 2.0f;

    /// <summary>
    /// TapWaitEndTime and ExpProcEndTime are absolute Time.time deadlines set at the end of
    /// InitSetting.
    /// </summary>
    private float TapWaitEndTime = 0.0f;
    private float ExpProcEndTime = 0.0f;
    /// <summary>
    /// Progress fraction reached on the previous ProcExpUI call, so each call adds only the
    /// difference since then.
    /// </summary>
    private float ExpProcPrevTime = 0.0f;
    /// <summary>
    /// Reads the width of slot 1's bar back once and uses it for all four bars, so the slots are
    /// assumed to share that width; -1 means not read yet.
    /// </summary>
    private float GaugeWidth { get { if (___gaugeWidth < 0.0f) { ___gaugeWidth = SingletonMonoBehaviour<UIManager>.Instance.GetUIChild<RectTransform>(UserUI.eUIKind.Canvas_Battle_Result, PLAYER_PATH + 1 + PLAYER_BAR_BACK).sizeDelta.x; } return ___gaugeWidth; } }
    private float ___gaugeWidth = -1.0f;

    private const string WINDOW_PATH        = "Window";
    private const string BACK_PATH          = "Back";
    private const string TITLE_PATH         = "Window/Title";
    private const string TAP_WAIT_PATH      = "Window/TapWait";
    private const string BATTLE_BUTTON_PATH = "Window/BattleReward";

    //--パーティのゲージ系--
    private const string PLAYER_SPACE_PATH  = "Window/PlayerSpace";
    private const string PLAYER_PATH        = "Window/PlayerSpace/Player";
    private const string PLAYER_CHARA_PATH  = "/Character";
    private const string PLAYER_LEVEL       = "/Level";
    private const string PLAYER_BAR_BACK    = "/BarFrame/BarBack";
    private const string PLAYER_BAR         = "/BarFrame/BarBack/Bar";
    private string[] ___playerPath;
    /// <summary>
    /// Builds the paths ending in Player1 to Player4 once; valid indices are 0–3.
    /// </summary>
    private string PlayerPath(int _index) { if (___playerPath == null) { ___playerPath = new string[4]; for (int i = 0; i < 4; i++) { ___playerPath[i] = PLAYER_PATH + (i + 1).ToString(); } } return ___playerPath[_index]; }
    /// <summary>
    /// Like the other properties with a ___ field, this looks the child up once through UIManager
    /// and keeps it until ValiableInit nulls the cache.
    /// </summary>
    private Image TapWaitImage { get { if (___tapWaitImage == null) { ___tapWaitImage = SingletonMonoBehaviour<UIManager>.Instance.GetUIChild<Image>(UserUI.eUIKind.Canvas_Battle_Result, TAP_WAIT_PATH); } return ___tapWaitImage; } }
    private Image ___tapWaitImage = null;
    private Image BattleRewardImage { get { if (___battleRewardImage == null) { ___battleRewardImage = SingletonMonoBehaviour<UIManager>.Instance.GetUIChild<Image>(UserUI.eUIKind.Canvas_Battle_Result, BATTLE_BUTTON_PATH); } return ___battleRewardImage; } }
    private Image ___battleRewardImage = null;
    /// <summary>
    /// The first call looks up all four bars, including those of empty slots.
    /// </summary>
    private RectTransform BarRect(int _index) { if (___barRect == null) { ___barRect = new RectTransform[4]; for (int i = 0; i < 4; i++) { ___barRect[i] = SingletonMonoBehaviour<UIManager>.Instance.GetUIChild<RectTransform>(UserUI.eUIKind.Canvas_Battle_Result, PlayerPath(i) + PLAYER_BAR); } } return ___barRect[_index]; }
    private RectTransform[] ___barRect = null;
    private Text LevelText(int _index) { if (___levelText == null) { ___levelText = new Text[4]; for (int i = 0; i < 4; i++) { ___levelText[i] = SingletonMonoBehaviour<UIManager>.Instance.GetUIChild<Text>(UserUI.eUIKind.Canvas_Battle_Result, PlayerPath(i) + PLAYER_LEVEL); } } return ___levelText[_index]; }
    private Text[] ___levelText = null;
    //-------------
    //--所持金＆経験値--
    private const string GET_SPACE_PATH  = "Window/GetSpace";
    private const string GOLD_PATH       = "Window/GetSpace/Gold";
    private const string EXP_PATH        = "Window/GetSpace/EXP";
    private const string ITEM_CONTENT    = "Window/GetSpace/ScrollView/Viewport/Content";
    private const string ITEM_NAME_PATH  = "Window/GetSpace/ScrollView/Viewport/Content/ItemName";
    private const string ITEM_LEN_PATH   = "Window/GetSpace/ScrollView/Viewport/Content/ItemNumber";

    private Text GoldText { get { if (___goldText == null) { ___goldText = SingletonMonoBehaviour<UIManager>.Instance.GetUIChild<Text>(UserUI.eUIKind.Canvas_Battle_Result, GOLD_PATH); } return ___goldText; } }
    private Text ___goldText = null;
    private Text ExpText { get { if (___expText == null) { ___expText = SingletonMonoBehaviour<UIManager>.Instance.GetUIChild<Text>(UserUI.eUIKind.Canvas_Battle_Result, EXP_PATH); } return ___expText; } }
    private Text ___expText = null;
    //----------------
    private Image BackImage { get { if (___backImage == null) { ___backImage = SingletonMonoBehaviour<UIManager>.Instance.GetUIChild<Image>(UserUI.eUIKind.Canvas_Battle_Result, BACK_PATH); } return ___backImage; } }
    private Image ___backImage = null;

    private const string HERO_PATH = "Window/Hero";

    public Button HeroButton { get { if (___heroButton == null) { ___heroButton = SingletonMonoBehaviour<UIManager>.Instance.GetUIChild<Button>(UserUI.eUIKind.Canvas_Battle_Result, HERO_PATH); } return ___heroButton; } }
    private Button ___heroButton = null;


    private const string TIME_PATH = "Window/BattleReward/Time";

    /// <summary>
    /// Not cached: each access asks UIManager again, including every step of TimeImageIE.
    /// </summary>
    public Image TimeImage
    {
        get
        {
            return SingletonMonoBehaviour<UIManager>.Instance.GetUIChild<Image>
                (UserUI.eUIKind.Canvas_Battle_Result, TIME_PATH);
        }
    }

    //----
    const int TITLE_KIND_BATTLE = 0;
    const int TITLE_KIND_FIELD = 1;

    /// <summary>
    /// Exp still to be added in each slot; it is counted down by ProcExpUI.
    /// </summary>
    private int[] GetExp = null;
    /// <summary>
    /// The full amount each slot received; it scales the per-call step.
    /// </summary>
    private int[] GetExpHold = null;
    private bool[] IsExpProcEnd = null;
    /// <summary>
    /// Set on a slot's first level-up during this result.
    /// </summary>
    private bool[] IsLevelUpFirst = null;

    /// <summary>
    /// Parallel queues in which the same index holds a character ID and the skill it learned.
    /// ProcExpUI appends to them and ProcTapWait consumes from the front.
    /// </summary>
    private List<int> GetSkillCharList;
    private List<int> GetSkillIDList;

    private bool IsBattle = false;
    /// <summary>
    /// True while ProcExpUI is still animating; once it is false, ProcExpUI returns true at once.
    /// </summary>
    private bool IsExpProc = false;
    /// <summary>
    /// True while a skill message is on screen; ProcTapWait waits for it to close.
    /// </summary>
    private bool IsGetSkill = false;
    /// <summary>
    /// Set after the tap wait in battle results, which releases IsCheckHeroButtonWait.
    /// </summary>
    private bool IsHeroButton = false;
    private bool IsAgain = false;

    /// <summary>
    /// When true, ProcExpUI finishes all remaining exp in a single call.
    /// </summary>
    private bool IsClick = false;
    //----
    private int GetGold = 0;
    /// <summary>
    /// Rate-scaled totals that the gold and exp counters count up to.
    /// </summary>
    private int GetExpTotal = 0;

    /// <summary>
    /// After this, InitSetting must run with _isAgain false before either Proc method is called,
    /// because the arrays and lists are null.
    /// </summary>
    public void EndSetting()
    {
        ValiableInit();
    }


    /// <summary>
    /// Raises the fill by 0.04 every 0.2 s of scaled time, roughly 25 steps or about five seconds
    /// from 0. It then hides the fill's parent.
    /// </summary>
    IEnumerator TimeImageIE()
    {
        while (TimeImage.fillAmount < 1)
        {
            TimeImage.fillAmount += 0.04f;
            yield return new WaitForSeconds(0.2f);
        }

        TimeImage.transform.parent.gameObject.SetActive(false);
    }

    /// <summary>
    /// Assigned to PlatformControl.sdkCallBack in InitSetting. A false result is logged, and
    /// EventSystemEnable is called in both cases.
    /// </summary>
    public void SDKCallBack(bool result)
    {
        if (result)
        {
        }
        else
        {
            Debug.LogError("video ad null");
        }
       SingletonMonoBehaviour<UIManager>.Instance.EventSystemEnable();
    }

    // バトルをした後の勝利結果のUI
    /// <summary>
    /// UI設定
    /// </summary>
    /// <param name="_isBattle">戦闘によるシーンか</param>
    /// <param name="_gold">所持金</param>
    /// <param name="_exp">経験値</param>
    /// <param name="_itemName">アイテム名</param>
    /// <param name="_itemLength">アイテム個数</param>
    public void InitSetting(bool _isBattle, int _gold, int _exp, string _itemName, string _itemLength, bool _isAgain = false)
    {
        // Only the first call allocates, so a repeat call keeps the arrays and any skill queue
        // left from before.
        if(_isAgain == false)
        {
            ValiableAlloc();
        }

        UIManager uiMgr                 = SingletonMonoBehaviour<UIManager>.Instance;
        OriginalTexture texMgr          = SingletonMonoBehaviour<OriginalTexture>.Instance;
        OriginalGameData originalData   = SingletonMonoBehaviour<OriginalGameData>.Instance;

        // These per-run flags reset on every call; IsHeroButton is kept on a repeat.
        IsExpProc = true;
        IsGetSkill = false;
        IsBattle = _isBattle;
        IsClick = false;
        if(_isAgain == false)
        {
            IsHeroButton = false;
        }

        uiMgr.GetUI<Canvas>(UserUI.eUIKind.Canvas_Battle_Result).worldCamera = Camera.main;

        //文字やステータス系の表示・初期化系統
        uiMgr.SetUIActive(UserUI.eUIKind.Canvas_Battle_Result, true);

        // Starts transparent, and SetUIFade below brings it to 1 over WindowFadeInTime; a repeat
        // keeps the current alpha.
        if(_isAgain == false)
            uiMgr.SetUIAlpha(UserUI.eUIKind.Canvas_Battle_Result, 0.0f);

        //TapButtonの表示
        TapWaitImage.color = new Color(1.0f, 1.0f, 1.0f, 0.0f);


        // The hero button and its timer are enabled only on the first call of a battle that paid
        // gold or exp. For example, a battle with 0 gold and 0 exp leaves the button disabled and
        // the timer hidden.
        if (_isAgain == false)
        {
            //戦闘ボタンの表示
            if (_gold > 0 || _exp > 0)
            {
                //戦闘時
                if (_isBattle)
                {
                    HeroButton.interactable = true;

                    HeroButton.gameObject.SetActive(_isBattle);
                    TimeImage.transform.parent.gameObject.SetActive(true);
                    TimeImage.fillAmount = 0.0f;

                    StartCoroutine(TimeImageIE());
                    // The callback is registered before the request so that SDKCallBack receives
                    // the result.
                    PlatformControl.Instance.sdkCallBack = SDKCallBack;
                    PlatformControl.Instance.SDKCallBack(1);
                }
                else
                {
                    HeroButton.interactable = false;
                    TimeImage.transform.parent.gameObject.SetActive(false);
                }
            }
            else
            {
                HeroButton.interactable = false;
                TimeImage.transform.parent.gameObject.SetActive(false);
            }
        }
        else
        {
            HeroButton.interactable = false;
            TimeImage.transform.parent.gameObject.SetActive(false);
        }

        //バック表示
        BackImage.gameObject.SetActive(false);

        //文字の表示
        if (_isAgain == false)
        {
            // Title sprite: the battle sprite when IsBattle is true, otherwise the field sprite.
            // It is resized to the sprite's native size.
            Image title = uiMgr.GetUIChild<Image>(UserUI.eUIKind.Canvas_Battle_Result, TITLE_PATH);

            if (IsBattle)
            {
                title.sprite = TitleSprite[TITLE_KIND_BATTLE];
            }
            else
            {
                title.sprite = TitleSprite[TITLE_KIND_FIELD];
            }
            title.SetNativeSize();
        }


        if(_isAgain == false)
            uiMgr.SetUIFade(UserUI.eUIKind.Canvas_Battle_Result, WindowFadeInTime, 1.0f);

        //パーティキャラ画像の取得
        if(_isAgain == false)
        {
            // If slot 0 has no sprite, FieldScene rebuilds the party sprites first. Then each
            // slot's panel is shown only when that slot has a sprite.
            if (texMgr.PartySprite[0] == null)
            {
                SingletonMonoBehaviour<SceneManager>.Instance.GetScene<FieldScene>(
                    UserScene.eSceneKind.Field).SetPartySprite();
            }

            for (int i = 0; i < 4; i++)
            {
                if (texMgr.PartySprite[i] != null)
                {
                    uiMgr.GetUIChild<Transform>(UserUI.eUIKind.Canvas_Battle_Result, PlayerPath(i)).gameObject.SetActive(true);
                    uiMgr.GetUIChild<Image>(UserUI.eUIKind.Canvas_Battle_Result, PlayerPath(i) + PLAYER_CHARA_PATH).sprite = texMgr.PartySprite[i];
                }
                else
                {
                    uiMgr.GetUIChild<Transform>(UserUI.eUIKind.Canvas_Battle_Result, PlayerPath(i)).gameObject.SetActive(false);
                }
            }
        }


        //データの取得
        GetGold = (int)(_gold * SingletonMonoBehaviour<DebugController>.Instance.DebugGetGoldRate);
        // GetGold, truncated from _gold times the debug rate (15 × 1.5 = 22.5 → 22), goes into
        // UserGold at once. The counter starts at 0 and ProcExpUI counts it up.
        originalData.UserGold += GetGold;
        SetGoldUI(0);

        GetExpTotal = (int)(_exp * SingletonMonoBehaviour<DebugController>.Instance.DebugGetExpRate);
        // Each occupied slot (dataParty not -1) gets the whole total, not a share: 120 exp with
        // three members gives 120 to each.
        for (int i = 0; i < 4; i++)
        {
            if (originalData.dataParty[i] == -1)
            {
                GetExp[i] = 0;
                GetExpHold[i] = 0;
            }
            else
            {
                GetExp[i] = GetExpTotal;
                GetExpHold[i] = GetExpTotal;
            }
        }
        SetExpUI(0);

        // The debug rates go back to 1 so they affect only this one result.
        SingletonMonoBehaviour<DebugController>.Instance.DebugGetExpRate = 1.0f;
        SingletonMonoBehaviour<DebugController>.Instance.DebugGetGoldRate = 1.0f;

        if(_isAgain == false)
        {
            //アイテム変更
            uiMgr.GetUIChild<Text>(UserUI.eUIKind.Canvas_Battle_Result, ITEM_NAME_PATH).text = _itemName;
            uiMgr.GetUIChild<Text>(UserUI.eUIKind.Canvas_Battle_Result, ITEM_LEN_PATH).text  = _itemLength;

            //アイテムサイズ変更
            RectTransform content = uiMgr.GetUIChild<RectTransform>(UserUI.eUIKind.Canvas_Battle_Result, ITEM_CONTENT);
            // The content height matches the item text's preferred height so the scroll view
            // covers the whole list.
            content.sizeDelta = new Vector2(content.sizeDelta.x, uiMgr.GetUIChild<Text>(UserUI.eUIKind.Canvas_Battle_Result, ITEM_NAME_PATH).preferredHeight);
        }

        //経験値バーの初期設定
        for (int i = 0; i < 4; i++)
        {
            // Only occupied slots get their label and bar set.
            if (originalData.dataParty[i] == -1)
            {
                continue;
            }

            ExpUIInitSetting(originalData.dataParty[i], i);
        }


        // Restarts the progress baseline, and the animation deadline is ExpProcTime from now.
        ExpProcPrevTime = 0.0f;
        ExpProcEndTime = Time.time + ExpProcTime;

        SingletonMonoBehaviour<AudioManager>.Instance.PlayBgm(eBgmNameExtension.GetName(SingletonMonoBehaviour<BgmList>.Instance.ResultJingle), 0.0f, -1.0f);
        // The tap wait is counted from the end of setup, after the fade and the jingle start.
        TapWaitEndTime = Time.time + TapWaitTime;
    }

    //所持金更新
    private void SetGoldUI(int _value)
    {
        // Passes the template, its token and the value to Util.StringReplace; the exp counter
        // below does the same.
        GoldText.text = Util.StringReplace(GOLD_TEXT, GOLD_TEXT_RE, _value.ToString());
    }

    //経験値更新
    private void SetExpUI(int _value)
    {
        ExpText.text = Util.StringReplace(EXP_TEXT, EXP_TEXT_RE, _value.ToString());
    }

    //スキル習得メッセージ
    private string CreateGetSkillText()
    {
        OriginalGameData originalData = SingletonMonoBehaviour<OriginalGameData>.Instance;
        // Builds the message from the front queue entry, which ProcTapWait removes afterwards, so
        // the queue must not be empty here.
        string __charaName = originalData.charStr[GetSkillCharList[0], (int)OriginalGameData.eCharStr.NAME];
        string __skillName = originalData.skillStr[GetSkillIDList[0], (int)OriginalGameData.eSkillStr.NAME];

        // Puts the character and skill names in place of the two bracketed placeholders in the
        // localized text.
        return LocaleTextNames.GetLocaleText((int)LocaleTextKind.Skill_New)
            .Replace("【キャラクター名】", __charaName).Replace("【スキル名】", __skillName);
    }

    //さらにTapしてないと消えない状態かどうか
    public bool IsCheckHeroButtonWait()
    {
        //フィールド系だと勇者ボタンを押さなくていい
        if (!IsBattle)
        {
            // Field results never hold for the hero button.
            return false;
        }

        // Battle results hold until ProcTapWait sets IsHeroButton.
        if (!IsHeroButton)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Tapが押されるまで止める奴
    /// </summary>
    /// <returns>true:終了, false:続行</returns>
    public bool ProcTapWait()
    {
        //スキルウィンドウ出てるかどうか
        if (IsGetSkill)
        {
            // While the message stays open, the method returns false each frame. When it closes,
            // the backdrop is hidden only if no skills remain, so that queued messages keep it up.
            if (!SingletonMonoBehaviour<GEvent>.Instance.IsSysMes)
            {
                IsGetSkill = false;

                //スキル少ない用
                if (GetSkillCharList.Count == 0)
                {
                    BackImage.gameObject.SetActive(false);
                }
            }
            return false;
        }

        // Shows one queued skill per call. The entry is removed after its text is built, and the
        // next one comes on a later call.
        if (GetSkillCharList.Count > 0)
        {
            BackImage.gameObject.SetActive(true);

            IsGetSkill = true;
            SingletonMonoBehaviour<GEvent>.Instance.SetSystemMessage(false, CreateGetSkillText(),
                true, 0.3f, 1, -1);

            SingletonMonoBehaviour<AudioManager>.Instance.PlaySe(eSeNameExtension.GetName(SingletonMonoBehaviour<SeList>.Instance.ButtonDefault), 0.0f);

            GetSkillCharList.RemoveAt(0);
            GetSkillIDList.RemoveAt(0);
            return false;
        }

        //ボタン操作前の待ち時間
        if (TapWaitEndTime > Time.time)
        {
            // Skill messages come first; once they are done, the tap deadline must still have
            // passed.
            return false;
        }

        // Reaching this point in a battle result sets the hero-button wait as done.
        if (!IsHeroButton && IsBattle)
        {
            IsHeroButton = true;
        }

        HardKeyManager hkeyMgr = SingletonMonoBehaviour<HardKeyManager>.Instance;
        // A click or an A/B key press ends the result: the BGM stops, a button sound plays and
        // true is returned.
        if (SingletonMonoBehaviour<TouchManager>.Instance.GetTouch(TouchManager.eTouchState.Clicked)
            || hkeyMgr.GetInputKey(eHardKeyKind.A, eHardKeyInput.Down) || hkeyMgr.GetInputKey(eHardKeyKind.B, eHardKeyInput.Down))
        {
            SingletonMonoBehaviour<AudioManager>.Instance.StopBgm();
            SingletonMonoBehaviour<AudioManager>.Instance.PlaySe(eSeNameExtension.GetName(SingletonMonoBehaviour<SeList>.Instance.ButtonDefault), 0.0f);
            return true;
        }

        return false;
    }

    //-------------------------------------------------------
    //レベルアップまでの挙動
    //-------------------------------------------------------

    #region テキスト
    private const string GOLD_TEXT_RE = "【金額】";
    /// <summary>
    /// The template holds the token plus a trailing space; the token is what gets replaced.
    /// </summary>
    private const string GOLD_TEXT    = "【金額】 ";

    private const string EXP_TEXT_RE  = "【経験値】";
    private const string EXP_TEXT     = "【経験値】 ";
    #endregion

    /// <summary>
    /// For example, 5 gives "Lv.5".
    /// </summary>
    private string GetLevelText(int _level) { return LEVEL_TEXT + _level; }
    private const string LEVEL_TEXT = "Lv.";


    /// <summary>
    /// Sets slot _count's label and bar from character _id's current level and stored EXP. For
    /// example, 30 of the 120 needed, with a gauge width of 200, gives a bar 50 wide.
    /// </summary>
    private void ExpUIInitSetting(int _id, int _count)
    {
        OriginalGameData originalData = SingletonMonoBehaviour<OriginalGameData>.Instance;
        UIManager	     uiMgr		  = SingletonMonoBehaviour<UIManager>.Instance;

        int __charaLevel = originalData.GetLevel(_id);

        IsExpProcEnd[_count] = false;
        IsLevelUpFirst[_count] = false;

        LevelText(_count).text = GetLevelText(__charaLevel);

        int __childExpMax = originalData.GetEXP(__charaLevel);
        int __exp = originalData.dataChara[_id][(int)OriginalGameData.eCharaData.EXP];

        BarRect(_count).sizeDelta = new Vector2(GaugeWidth * ((float)__exp / (float)__childExpMax), BarRect(_count).sizeDelta.y);
    }


    /// <summary>
    /// Returns false while still animating and true once all exp is applied and ExpProcTime has
    /// passed. Each call adds the share of each slot's exp matching the time elapsed since the
    /// previous call.
    /// </summary>
    public bool ProcExpUI()
    {
        OriginalGameData originalData = SingletonMonoBehaviour<OriginalGameData>.Instance;

        if (!IsExpProc)
            return true;

        // Elapsed fraction of ExpProcTime. With ExpProcTime 2, a call 0.5 s after setup gives 1 −
        // 1.5/2 = 0.25. If the previous rate was 0.1, the step is 0.15.
        float _procRate = 1.0f - (ExpProcEndTime - Time.time) / ExpProcTime;
        float _procValue = _procRate - ExpProcPrevTime;

        // A click moves the step to the full amount, which is then clamped to what remains.
        if (IsClick)
        {
            _procValue = 1.0f;
            _procRate = 1.0f;
        }

        ExpProcPrevTime = _procRate;
        // Clamped after being stored, so the counters never pass their totals.
        if (_procRate > 1.0f)
        {
            _procRate = 1.0f;
        }

        int __allEndCnt = 0;
        int __levelExp;
        int __charaExp;
        float __gaugeRate;
        bool se_flg = false;

        for (int i = 0; i < 4; i++)
        {
            int __charaID = originalData.dataParty[i];

            //空白のときはループ飛ばし
            if (__charaID == -1)
            {
                continue;
            }

            // Slots that have already received everything are skipped.
            if (GetExp[i] <= 0)
            {
                continue;
            }

            // Step for this slot; for example, 0.15 × 200 gives 30. At least 1 is added per call,
            // so a slot with 10 exp and a 0.03 step (0.3 → 0) still advances.
            int __expCnt = (int)(_procValue * GetExpHold[i]);
            if (__expCnt == 0)
            {
                __expCnt = 1;
            }

            //獲得経験値が増加分より高いと修正
            if (GetExp[i] < __expCnt)
            {
                // The step never exceeds what remains.
                __expCnt = GetExp[i];
            }

            GetExp[i] -= __expCnt;

            // The exp needed for the current level and the exp already stored.
            __levelExp = originalData.GetEXP(originalData.GetLevel(__charaID));
            __charaExp = originalData.dataChara[__charaID][(int)OriginalGameData.eCharaData.EXP];

            // The loop handles several level-ups from one step.
            while (true)
            {
                // At level 99 or above, this slot's step, stored exp and remaining exp are all
                // zeroed.
                if (originalData.dataChara[__charaID][(int)OriginalGameData.eCharaData.LEVEL] >= 99)
                {
                    __charaExp = 0;
                    __expCnt = 0;
                    GetExp[i] = 0;
                }

                // For example, needing 100, holding 90 and a step of 25 gives a level-up and
                // carries 15 into the next level.
                if (__charaExp + __expCnt >= __levelExp)        //レベルアップの計算に入った時
                {
                    originalData.dataChara[__charaID][(int)OriginalGameData.eCharaData.LEVEL]++;

                    // Checks the character's 10 skill entries. Any entry whose GET_LV equals the
                    // new level is queued for ProcTapWait.
                    for (int cnt = 0; cnt < 10; cnt++)
                    {
                        if (originalData.dataChara[__charaID][(int)OriginalGameData.eCharaData.LEVEL]
                            == originalData.charSkill[__charaID, cnt, (int)OriginalGameData.eCharSkill.GET_LV])
                        {
                            GetSkillCharList.Add(__charaID);
                            GetSkillIDList.Add(originalData.charSkill[__charaID, cnt, (int)OriginalGameData.eCharSkill.ID]);
                        }
                    }

                    originalData.LevelUp(true);

                    if (!IsLevelUpFirst[i])
                    {
                        IsLevelUpFirst[i] = true;
                    }

                    // The level-up sound plays at most once per call, even when several slots
                    // level up.
                    if(se_flg == false)
                    {
                        se_flg = true;
                        SingletonMonoBehaviour<AudioManager>.Instance.PlaySe(
                            eSeNameExtension.GetName(SingletonMonoBehaviour<SeList>.Instance.LevelUpSe), 0.0f);
                    }

                    // The leftover carried into the next level.
                    __expCnt = __charaExp + __expCnt - __levelExp;

                    // Read after the level increment, so it is the requirement for the new level.
                    __levelExp = originalData.GetEXP(originalData.GetLevel(__charaID));

                    //レベルテキストの更新
                    LevelText(i).text = GetLevelText(originalData.GetLevel(__charaID));

                    __charaExp = 0;
                    // The stored exp is zeroed, and the carry is added on the next loop pass.
                    originalData.dataChara[__charaID][(int)OriginalGameData.eCharaData.EXP] = 0;
                    continue;
                }
                else     //レベルアップしない時
                {
                    originalData.dataChara[__charaID][(int)OriginalGameData.eCharaData.EXP] += __expCnt;
                    break;
                }
            }

            // The bar shows the stored exp against the current level's requirement.
            __charaExp = originalData.dataChara[__charaID][(int)OriginalGameData.eCharaData.EXP];
            __gaugeRate = (float)__charaExp / (float)__levelExp;

            BarRect(i).sizeDelta = new Vector2(GaugeWidth * ((float)__charaExp / (float)__levelExp), BarRect(i).sizeDelta.y);
        }

        // Exp is finished when no slot has any left.
        bool isProcEnd = true;
        for (int i = 0; i < 4; i++)
        {
            if(GetExp[i] > 0)
            {
                isProcEnd = false;
                break;
            }
        }

        // The counters follow the time fraction, not the exp loop; for example, 500 gold at 0.4
        // shows 200.
        if (GetGold > 0)
        {
            SetGoldUI((int)(GetGold * _procRate));
        }

        if (GetExpTotal > 0)
        {
            SetExpUI((int)(GetExpTotal * _procRate));
        }

        // Even if the exp ran out early because of the minimum step of 1, false is returned until
        // the time is up so the counters reach their totals.
        if (isProcEnd)
        {
            if (_procRate < 1.0f)
            {
                isProcEnd = false;
            }
            else
            {
                IsExpProc = false;
            }
        }
        return isProcEnd;
    }

    /// <summary>
    /// Nulls the UI caches so the next access asks UIManager again, and drops the per-result arrays
    /// and queues.
    /// </summary>
    private void ValiableInit()
    {
        ___playerPath = null;
        ___tapWaitImage = null;
        ___barRect = null;
        ___levelText = null;
        ___goldText = null;
        ___expText = null;
        ___backImage = null;
        ___heroButton = null;

        GetExp = null;
        GetExpHold = null;
        IsExpProcEnd = null;
        IsLevelUpFirst = null;
        GetSkillCharList = null;
        GetSkillIDList = null;
    }

    /// <summary>
    /// Four entries each, one per party slot.
    /// </summary>
    private void ValiableAlloc()
    {
        GetExp = new int[4];
        GetExpHold = new int[4];
        IsExpProcEnd = new bool[4];
        IsLevelUpFirst = new bool[4];
        GetSkillCharList = new List<int>();
        GetSkillIDList = new List<int>();
    }
}

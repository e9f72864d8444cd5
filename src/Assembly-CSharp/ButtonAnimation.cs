/*
 * Extends ButtonController with pointer-driven scale animation, optional drag forwarding and hold
 * tracking, registration with the ButtonFlashManager and HardKeyManager singletons, and handlers
 * for rewarded video ad buttons. Start adds EventTrigger entries for the enabled features, records
 * any mirrored scale and registers with the managers; OnDestroy undoes those registrations. A
 * two-state Normal/Big field makes enter and exit alternate, and each transition starts a
 * coroutine that interpolates the scale in real time. The Ads methods store a result callback on
 * PlatformControl and request a video by function code; each callback applies its reward on
 * success and re-enables the UIManager's event system either way.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ButtonAnimation : ButtonController
{
    private enum eButtonState
    {
        Normal,
        Big,
    }

    public Button SelfButton
    {
        get
        {
            if (___selfButton == null)
                ___selfButton = gameObject.GetComponent<Button>();

            return ___selfButton;
        }
    }
    private Button ___selfButton;

    /// <summary>
    /// Enter is accepted only in Normal and exit only in Big, so a repeated enter or an exit
    /// without a prior enter does nothing.
    /// </summary>
    private eButtonState State = eButtonState.Normal;

    /// <summary>
    /// When false, no enter/exit triggers are registered and OnButtonEnter/OnButtonExit return at
    /// once.
    /// </summary>
    [SerializeField] private bool IsScale = true;
    
    /// <summary>
    /// Target scales are absolute magnitudes; the mirror sign is applied afterwards by SetScale.
    /// </summary>
    [SerializeField] private float EnterScale = 1.2f;
    [SerializeField] private float ExitScale = 1.0f;
    
    /// <summary>
    /// Durations are in real-time seconds, so the animation ignores Time.timeScale.
    /// </summary>
    [SerializeField] private float EnterScaleTime = 0.05f;
    [SerializeField] private float ExitScaleTime = 0.05f;
    
    [SerializeField] private eFlashKind FlashKind;
    [SerializeField] private bool IsEntryFlash = true;
    /// <summary>
    /// Guards both registration overloads against registering the button with the manager twice.
    /// </summary>
    private bool IsFlashEntryed = false;
    
    [SerializeField] public bool IsList = false;
    /// <summary>
    /// Invoked on BeginDrag when IsList is set. OnInitializeDrag calls it directly, so it has to be
    /// assigned before a drag begins.
    /// </summary>
    public Action<PointerEventData> InitializeDragAction = null;

    [SerializeField] public bool IsHold = false;
    /// <summary>
    /// IsHolding is true from pointer down until pointer up, exit or disable. IsHoldInit is a
    /// one-shot flag consumed by IsCheckHoldInit.
    /// </summary>
    bool IsHolding = false;
    bool IsHoldInit = false;

    /// <summary>
    /// Holds +1 or -1 per axis and multiplies every scale written by SetScale, so a mirrored button
    /// stays mirrored while it animates.
    /// </summary>
    private int IsReverseX = 1;
    private int IsReverseY = 1;
    
    [Header("----- Hard Key -----")]
    [SerializeField] public eHardKeyButtonKind HardKeyGroup = eHardKeyButtonKind.None;
    [SerializeField] public int HardKeyGroupIndex = -1;
    private bool IsHardKeyEntry = false;

    /// <summary>
    /// base.Start runs first so the button action is registered with the UIManager before the
    /// triggers are added.
    /// </summary>
    protected new void Start()
    {
        base.Start();

        // All triggers are added to the EventTrigger on this same GameObject, which must exist
        // when any feature flag is set.
        EventTrigger triggerManager = gameObject.GetComponent<EventTrigger>();

        EventTrigger.Entry eventTriggerManager;

        //----- スケール系 -----
        if (IsScale)
        {
            //Enter
            eventTriggerManager = null;
            eventTriggerManager = new EventTrigger.Entry();
            //イベントの設定、以下メソッドEnter内の処理
            eventTriggerManager.eventID = EventTriggerType.PointerEnter;
            eventTriggerManager.callback.AddListener(data =>
                OnPointerEnterDelegate((PointerEventData)data)
                );
            triggerManager.triggers.Add(eventTriggerManager);

            //Exit
            eventTriggerManager = null;
            eventTriggerManager = new EventTrigger.Entry();
            eventTriggerManager.eventID = EventTriggerType.PointerExit;
            eventTriggerManager.callback.AddListener(data =>
                OnPointerExitDelegate((PointerEventData)data)
                );
            triggerManager.triggers.Add(eventTriggerManager);
        }

        //----- スクロール -----
        if (IsList)
        {
            eventTriggerManager = null;
            eventTriggerManager = new EventTrigger.Entry();
            eventTriggerManager.eventID = EventTriggerType.BeginDrag;
            eventTriggerManager.callback.AddListener(data =>
                OnInitializeDrag((PointerEventData)data)
                );
            triggerManager.triggers.Add(eventTriggerManager);
        }

        //----- ホールド -----
        if (IsHold)
        {
            eventTriggerManager = null;
            eventTriggerManager = new EventTrigger.Entry();
            eventTriggerManager.eventID = EventTriggerType.PointerDown;
            eventTriggerManager.callback.AddListener(data =>
                OnPointerDownDelegate((PointerEventData)data)
                );
            triggerManager.triggers.Add(eventTriggerManager);

            eventTriggerManager = new EventTrigger.Entry();
            eventTriggerManager.eventID = EventTriggerType.PointerUp;
            eventTriggerManager.callback.AddListener(data =>
                OnPointerUpDelegate((PointerEventData)data)
                );
            triggerManager.triggers.Add(eventTriggerManager);
        }
        
        //点滅設定
        if (IsEntryFlash)
        {
            EntryFlashManager();
        }

        //反転設定
        if (transform.localScale.x < 0.0f)
        {
            // A negative scale at Start marks the button as mirrored on that axis.
            IsReverseX = -1;
        }

        //反転設定
        if (transform.localScale.y < 0.0f)
        {
            IsReverseY = -1;
        }

        //ハードキー設定
        EntryHardKeyGroup();
    }

    public void EntryFlashManager()
    {
        if (IsFlashEntryed)
        {
            return;
        }

        SingletonMonoBehaviour<ButtonFlashManager>.Instance.AddButton(
            gameObject, (int)FlashKind);

        IsFlashEntryed = true;
    }

    /// <summary>
    /// Same guard as the other overload, but it passes the specific images the manager should use.
    /// </summary>
    public void EntryFlashManager(Image[] _images)
    {
        if (IsFlashEntryed)
        {
            return;
        }

        SingletonMonoBehaviour<ButtonFlashManager>.Instance.AddButton(
            gameObject, _images, (int)FlashKind);

        IsFlashEntryed = true;
    }

    /// <summary>
    /// The manager is null-checked because it may already be gone when this runs from OnDestroy.
    /// </summary>
    public void RemoveFlashManager(bool _isDestroy = false)
    {
        if (!IsFlashEntryed)
        {
            return;
        }

        ButtonFlashManager manager = SingletonMonoBehaviour<ButtonFlashManager>.Instance;

        if (manager != null)
        {
            manager.RemoveButton(gameObject, _isDestroy);
        }
        
        IsFlashEntryed = false;
    }

    private void OnDestroy()
    {
        RemoveFlashManager(true);
        RemoveHardKeyGroup();
    }
    
    /// <summary>
    /// Snaps the scale straight back and clears hold and state, so a button disabled while enlarged
    /// comes back normal.
    /// </summary>
    private void OnDisable()
    {
        SetHold(false);

        //状態の更新
        State = eButtonState.Normal;

        //縮小
        float baseSize = transform.localScale.x;
        float add = ExitScale - baseSize;

        // base + add equals ExitScale here, even when the x scale is negative, and SetScale
        // reapplies the mirror sign.
        SetScale(baseSize, add);
    }

    /// <summary>
    /// Registered only when IsScale is true, so unlike OnButtonEnter it does not check that flag.
    /// </summary>
    public void OnPointerEnterDelegate(PointerEventData data)
    {
        if (!SelfButton.IsInteractable())
        {
            return;
        }

        //ノーマル以外は無視
        if (State != eButtonState.Normal)
        {
            return;
        }
        
        //状態の更新
        State = eButtonState.Big;

        //拡大
        StartCoroutine(ChangeScaleAsync(EnterScale, EnterScaleTime));
    }

    /// <summary>
    /// Entry point for callers other than the pointer trigger. _isFast passes a duration of 0,
    /// which skips the interpolation loop.
    /// </summary>
    public void OnButtonEnter(bool _isFast)
    {
        if (!IsScale)
        {
            return;
        }

        if (!SelfButton.IsInteractable())
        {
            return;
        }

        //ノーマル以外は無視
        if (State != eButtonState.Normal)
        {
            return;
        }

        //状態の更新
        State = eButtonState.Big;

        //拡大
        if (_isFast)
        {
            StartCoroutine(ChangeScaleAsync(EnterScale, 0.0f));
        }
        else
        {
            StartCoroutine(ChangeScaleAsync(EnterScale, EnterScaleTime));
        }
    }

    /// <summary>
    /// Leaving the button also ends any hold in progress.
    /// </summary>
    public void OnPointerExitDelegate(PointerEventData data)
    {
        //ビッグ以外は無視
        if (State != eButtonState.Big)
        {
            return;
        }

        //状態の更新
        State = eButtonState.Normal;

        //ホールド判定落とす
        SetHold(false);

        //縮小
        StartCoroutine(ChangeScaleAsync(ExitScale, ExitScaleTime));
    }

    public void OnButtonExit(bool _isFast)
    {
        if (!IsScale)
        {
            return;
        }

        //ビッグ以外は無視
        if (State != eButtonState.Big)
        {
            return;
        }
        
        //状態の更新
        State = eButtonState.Normal;

        //ホールド判定落とす
        SetHold(false);

        //縮小
        if (_isFast)
        {
            StartCoroutine(ChangeScaleAsync(ExitScale, 0.0f));
        }
        else
        {
            StartCoroutine(ChangeScaleAsync(ExitScale, ExitScaleTime));
        }
    }

    public void OnInitializeDrag(PointerEventData _data)
    {
        //任意のメソッドを実行
        InitializeDragAction(_data);
    }

    public void OnPointerDownDelegate(PointerEventData data)
    {
        //ホールド判定
        SetHold(true);
    }

    public void OnPointerUpDelegate(PointerEventData data)
    {
        //ホールド判定
        SetHold(false);
    }

    private void SetHold(bool _isActive)
    {
        IsHolding = _isActive;
        IsHoldInit = _isActive;
    }

    /// <summary>
    /// Returns true once per press: the first call after SetHold(true) consumes the flag.
    /// </summary>
    public bool IsCheckHoldInit()
    {
        if (IsHoldInit)
        {
            IsHoldInit = false;
            return true;
        }

        return false;
    }

    public bool IsCheckHolding()
    {
        return IsHolding;
    }

    /// <summary>
    /// Writes a uniform scale of _base + _add with the per-axis mirror sign. For example, 1.0 + 0.2
    /// on a mirrored x axis gives (-1.2, 1.2, 1).
    /// </summary>
    private void SetScale(float _base, float _add)
    {
        //拡大
        transform.localScale = new Vector3(
            (_base + _add) * IsReverseX, (_base + _add) * IsReverseY,
            1.0f);
    }

    /// <summary>
    /// Starts from the current magnitude and adds a share of the remaining difference that grows
    /// linearly with elapsed time. For example, going from 1.0 to 1.2 over 0.05 s gives about 1.1
    /// at 0.025 s.
    /// </summary>
    private IEnumerator ChangeScaleAsync(float _scale, float _time)
    {
        //時間設定
        float m_endTime = _time + Time.realtimeSinceStartup;
        float m_nowScale = Mathf.Abs(transform.localScale.x);

        float m_addScale = _scale - m_nowScale;

        // With _time 0, the end time is not in the future, so the loop, and its division by _time,
        // is skipped.
        while (m_endTime > Time.realtimeSinceStartup)
        {
            SetScale(m_nowScale, m_addScale * (1.0f - ((m_endTime - Time.realtimeSinceStartup) / _time)));

            yield return null;
        }

        // The final write lands exactly on the target, whatever the last frame's progress was.
        SetScale(m_nowScale, m_addScale);
    }
    
    public void EntryHardKeyGroup()
    {
        if (IsHardKeyEntry)
        {
            return;
        }

        // Groups whose enum value is negative are never registered, and RemoveHardKeyGroup skips
        // them as well.
        if (HardKeyGroup < 0)
        {
            return;
        }

        IsHardKeyEntry = true;

        SingletonMonoBehaviour<HardKeyManager>.Instance.EntryButton(this);
    }

    public void RemoveHardKeyGroup()
    {
        if (!IsHardKeyEntry)
        {
            return;
        }

        if (HardKeyGroup < 0)
        {
            return;
        }

        IsHardKeyEntry = false;

        // Removes the whole group by its number, not only this button. The manager is null-checked
        // for the OnDestroy path.
        HardKeyManager manager = SingletonMonoBehaviour<HardKeyManager>.Instance;

        if (manager != null)
        {
            manager.RemoveButtonGroup((int)HardKeyGroup);
        }
    }

    public void SDKStarCallBack(bool result)
    {
        if(result){

            OriginalGameData originalData = SingletonMonoBehaviour<OriginalGameData>.Instance;

			// Hero points are capped at 30: the increment is applied only below 30.
			if (originalData.HeroPoint < 30)
				originalData.HeroPoint++;

			originalData.ProcAutoSave(
				(int)SaveDefineData.eSaveData.SaveEvent, 1, (int)SaveDefineData.eSaveEvent.SaveCall);

		} else {
            Debug.LogError("video ad null");
        }
        
        // Runs on success and failure alike, so UI input is restored whatever the ad result.
        SingletonMonoBehaviour<UIManager>.Instance.EventSystemEnable();
    }
    public void SDKGoldCallBack(bool result)
    {
		if (result)
		{
			OriginalGameData originalData = SingletonMonoBehaviour<OriginalGameData>.Instance;

			originalData.UserGold += 30;

		}
		else
		{
			Debug.LogError("video ad null");
		}

		SingletonMonoBehaviour<UIManager>.Instance.EventSystemEnable();
	}

	public void SDKBattleHpCallBack(bool result)
	{
		if (result)
		{
			BattleScene battleScene = SingletonMonoBehaviour<UIManager>.Instance.GetUI<BattleScene>(
				UserUI.eUIKind.Canvas_Battle_PlayerState);
			OriginalGameData originalData = SingletonMonoBehaviour<OriginalGameData>.Instance;

			//healhp
			originalData.UpdateHitPoint((int)eBattleTargetKind.PLAYER, originalData.btAB[(int)eBattleTargetKind.PLAYER][(int)eBATTLE_DEFINE_DATA.POINT_MAX], false);
			// After the player's hit points are set to their maximum, the heal number and HP gauge
			// are refreshed with that same maximum.
			battleScene.CreateHPNumber((int)eBattleTargetKind.PLAYER,
										false,
										originalData.btAB[(int)eBattleTargetKind.PLAYER][(int)eBATTLE_DEFINE_DATA.POINT_MAX]);
			battleScene.SetHPImage((int)eBattleTargetKind.PLAYER,
										originalData.btAB[(int)eBattleTargetKind.PLAYER][(int)eBATTLE_DEFINE_DATA.POINT_MAX]);
		}
		else
		{
			Debug.LogError("video ad null");
		}

		SingletonMonoBehaviour<UIManager>.Instance.EventSystemEnable();
	}

	public void SDKBattleRewardCallBack(bool result)
	{
		if (result)
		{
			ResultUIController resultUI = SingletonMonoBehaviour<UIManager>.Instance.GetUI<ResultUIController>(
				UserUI.eUIKind.Canvas_Battle_Result);
			OriginalGameData originalData = SingletonMonoBehaviour<OriginalGameData>.Instance;
            // Both rates are set before the result gold and experience are read and passed to the
            // result screen.
            SingletonMonoBehaviour<DebugController>.Instance.DebugGetExpRate = 2.0f;
            SingletonMonoBehaviour<DebugController>.Instance.DebugGetGoldRate = 2.0f;
			resultUI.InitSetting(true, originalData.GetResultGold(), originalData.GetResultEXP(),
				BattleScene.Instance.ExStr[(int)eEnemyTargetKind.HERO], BattleScene.Instance.ExStr[(int)eEnemyTargetKind.ENEMY], true);
		}
		else
		{
			Debug.LogError("video ad null");
		}
        // Reset on both branches; AdsBattleRewardButton sets it to true before the request.
        BattleScene.Instance.IsEx = false;
		SingletonMonoBehaviour<UIManager>.Instance.EventSystemEnable();
	}

    public void SDKFieldCallBack(bool result)
    {
        if (result)
        {
			OriginalGameData originalData = SingletonMonoBehaviour<OriginalGameData>.Instance;

            originalData.UserGold += 100;

			// Adds 2 only below 29. For example, 28 becomes 30, while 29 stays 29.
			if (originalData.HeroPoint < 29)
				originalData.HeroPoint += 2;

			originalData.ProcAutoSave(
				(int)SaveDefineData.eSaveData.SaveEvent, 1, (int)SaveDefineData.eSaveEvent.SaveCall);
            // The field ad button is hidden only after a successful reward.
            FieldScene.Instance.AdsFieldButton.SetActive(false);
        }
        else
        {
            Debug.LogError("video ad null");
        }

        SingletonMonoBehaviour<UIManager>.Instance.EventSystemEnable();
    }

    public void AdsStarButton()
    {
        // The callback is stored before the request so the platform result reaches the matching
        // handler.
        PlatformControl.Instance.sdkCallBack = SDKStarCallBack;
        PlatformControl.Instance.SDKCallBack((int)PlatformConstant.eFuncCode.FUNC_VIDEO_AD_STAR);
        Debug.LogError("AdsStarButton");
    }
    public void AdsGoldButton()
    {
        PlatformControl.Instance.sdkCallBack = SDKGoldCallBack;
        PlatformControl.Instance.SDKCallBack((int)PlatformConstant.eFuncCode.FUNC_VIDEO_AD_GOLD);
        Debug.LogError("AdsGoldButton");
    }
    public void AdsBattleRewardButton()
    {
        // Set before the request; SDKBattleRewardCallBack clears it on either result.
        BattleScene.Instance.IsEx = true;
        PlatformControl.Instance.sdkCallBack = SDKBattleRewardCallBack;
        PlatformControl.Instance.SDKCallBack((int)PlatformConstant.eFuncCode.FUNC_VIDEO_AD_BATTLEREWARD);
        Debug.LogError("AdsBattleRewardButton");
    }
    public void AdsBattleHpButton()
    {
        PlatformControl.Instance.sdkCallBack = SDKBattleHpCallBack;
        PlatformControl.Instance.SDKCallBack((int)PlatformConstant.eFuncCode.FUNC_VIDEO_AD_BATTLEHP);
        Debug.LogError("AdsBattleHpButton");
    }
    public void AdsFieldButton()
    {
        PlatformControl.Instance.sdkCallBack = SDKFieldCallBack;
        PlatformControl.Instance.SDKCallBack((int)PlatformConstant.eFuncCode.FUNC_VIDEO_AD_FIELD);
        Debug.LogError("AdsFieldButton");
    }

    public void ResultBackButton()
    {
        BattleScene.Instance.IsEx = false;
    }

    public void BackButton()
    {
        TitleScene.Instance.SetExData();
    }
    public void FilterText()
    {
        SingletonMonoBehaviour<UIManager>.Instance.SetUIChildActive(
          UserUI.eUIKind.CanvasTitle_NameInput, "FilterText", false);
    }
    public void BackTitle()
    {
        FieldScene.Instance.isEx[(int)eFieldExEveant.STORY_BARCODE_OK] = true;
    }
}

/*
 * Drives controller and keyboard navigation of UI. It reads named buttons and axes through Unity's
 * Input class with real-time cool-downs, and it keeps ButtonAnimation and HKImageEntry objects
 * grouped by their HardKeyGroup value. For the button kind and the image kind it remembers one
 * current group key and one current HardKeyGroupIndex. SetGroup resolves a requested index to a
 * selectable entry, exits the previous entry and enters the new one. A failed selection leaves a
 * retry closure that Update runs every frame, and a saved key and index per kind can be restored
 * later.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class HardKeyManager : SingletonMonoBehaviour<HardKeyManager>
{
    /// <summary>
    /// -1 doubles as the kind of an unknown key and as the "nothing selected" value for current
    /// keys, current indices and save slots.
    /// </summary>
    public const int GROUP_KIND_NONE = -1;
    public const int GROUP_KIND_BUTTON = 0;
    public const int GROUP_KIND_IMAGE = 1;

    [SerializeField]
    private bool IsEnable = true;

    [SerializeField]
    private bool IsAndroidBackKey = true;

    /// <summary>
    /// Seconds that SetInputKeyDelay adds to Time.realtimeSinceStartup; being real time, the
    /// cool-down keeps running even while Time.timeScale is zero.
    /// </summary>
    [SerializeField]
    private float InputKeyDelayTime = 0.1f;

    [SerializeField]
    private float InputAxisDelayTime = 0.05f;

    /// <summary>
    /// Minimum real-time gap in seconds between two moves made through MoveGroup.
    /// </summary>
    [SerializeField]
    private float MoveDelayTime = 0.3f;

    [SerializeField]
    public float ScrollSpeedRate = 1f;

    [SerializeField]
    public float SliderSpeedRate = 0.01f;

    /// <summary>
    /// Failed SetGroup attempts allowed after SetMissNextLimit; with 30, the retry is dropped on
    /// the 31st failure, when MisNextCount reaches 31.
    /// </summary>
    [SerializeField]
    public int MissNextLimitCount = 30;

    /// <summary>
    /// Run-time switch combined with IsEnable in IsCheckEnable; NonSerialized keeps it out of the
    /// inspector and scene data.
    /// </summary>
    [NonSerialized]
    public bool IsProc = true;

    /// <summary>
    /// Raw value of the last axis read by GetInputAxis, kept even when that call returns false;
    /// CreateAxisVector copies it into AxisVector.
    /// </summary>
    private float AxisValue;

    private bool IsInputKeyDelay;

    private float InputKeyDelay;

    private bool IsInputAxisDelay;

    private float InputAxisDelay;

    private Vector2 AxisVector = Vector2.zero;

    /// <summary>
    /// Keyed by (int)HardKeyGroup. List positions follow registration order, so lookups scan a
    /// group for the entry whose HardKeyGroupIndex matches instead of indexing by that number.
    /// </summary>
    private MultiDictionary<int, ButtonAnimation> ButtonDic = new MultiDictionary<int, ButtonAnimation>();

    private MultiDictionary<int, HKImageEntry> ImageDic = new MultiDictionary<int, HKImageEntry>();

    /// <summary>
    /// Current button group and the HardKeyGroupIndex selected in it, with -1 for none; the image
    /// fields below play the same role for HKImageEntry groups.
    /// </summary>
    private int GroupButtonKey = -1;

    private int GroupButtonIndex = -1;

    private int GroupImageKey = -1;

    private int GroupImageIndex = -1;

    /// <summary>
    /// Flag that callers set for the image kind; it is cleared by a successful image SetGroup and
    /// by InitGroupImage, and it is kept in the image save slot.
    /// </summary>
    private bool IsGroupImageSelect;

    private float GroupMoveDelay;

    /// <summary>
    /// Pending retry of a failed SetGroup, invoked from Update every frame while it is non-null.
    /// </summary>
    private Action GroupSetMissNextEntry;

    private bool IsMissNextLimit;

    private int MisNextCount;

    /// <summary>
    /// Passed to OnButtonEnter and OnButtonExit when the selection changes; InitGroup resets it to
    /// false.
    /// </summary>
    private bool IsButtonFastChange;

    // グループ保存用
    private sGroupSave GroupSaveButton, GroupSaveImage;

    private void Awake()
    {
        CheckInstance();
        // Sets both save slots to key -1, so ResotreGroupSave does nothing until SetGroupSave has
        // been called.
        InitGroupSave();
    }

    public bool IsCheckEnable()
    {
        // True only when both the inspector switch IsEnable and the run-time switch IsProc are on.
        return !IsEnable ? false : IsProc;
    }

    public bool GetInputKey(eHardKeyKind _eKey, eHardKeyInput _eInput = eHardKeyInput.Down, bool _isPlaySe = true, int _seNum = -1)
    {
        // The cool-down is tested before anything else, so it also blocks the Android back key.
        // Example: SetInputKeyDelay at real time 5.0 with a delay of 0.1 makes every call return
        // false until 5.1, after which the flag is cleared.
        if (IsInputKeyDelay)
        {
            if (InputKeyDelay > Time.realtimeSinceStartup)
            {
                return false;
            }

            IsInputKeyDelay = false;
        }

        // Android 専用処理
        if (eHardKeyKind.B == _eKey && IsAndroidBackKey && Input.GetKeyDown(KeyCode.Escape))
        {
            if (_isPlaySe)
            {
                PlaySe(_seNum);
            }

            return true;
        }

        if (!IsCheckEnable())
        {
            return false;
        }

        bool _isInput = false;

        if (eHardKeyKind.AnyKey == _eKey)
        {
            if (GetInputKey(eHardKeyKind.A, _eInput))
            {
                _isInput = true;
            }
            else if (GetInputKey(eHardKeyKind.B, _eInput))
            {
                _isInput = true;
            }
            else if (GetInputKey(eHardKeyKind.X, _eInput))
            {
                _isInput = true;
            }
            else if (GetInputKey(eHardKeyKind.Y, _eInput))
            {
                _isInput = true;
            }
            else if (GetInputKey(eHardKeyKind.Start, _eInput))
            {
                _isInput = true;
            }
        }
        else
        {
            // The result of the key's GetName is given to Unity's named-button functions, so it
            // must match a button defined in the Input Manager.
            switch (_eInput)
            {
                case eHardKeyInput.Up: _isInput = Input.GetButtonUp(_eKey.GetName()); break;
                case eHardKeyInput.Down: _isInput = Input.GetButtonDown(_eKey.GetName()); break;
                case eHardKeyInput.Hold: _isInput = Input.GetButton(_eKey.GetName()); break;
            }
        }

        // 入力がなければ false
        if (!_isInput)
        {
            return false;
        }

        if (_isPlaySe)
        {
            PlaySe(_seNum);
        }

        return true;
    }

    public bool GetInputAxis(eHardKeyKind _eKey)
    {
        if (!IsCheckEnable())
        {
            return false;
        }

        // Unlike GetInputKey, the enable check comes before this cool-down, so a disabled manager
        // leaves a pending delay flag untouched.
        if (IsInputAxisDelay)
        {
            if (InputAxisDelay > Time.realtimeSinceStartup)
            {
                return false;
            }

            IsInputAxisDelay = false;
        }

        // Axis 値の符号が 0 の場合 false
        if (0 == _eKey.GetAxisSign())
        {
            return false;
        }

        switch (_eKey.GetAxisSign())
        {
            // Sign 1 reports only a strictly positive raw value and sign -1 only a strictly
            // negative one; zero is false for both. Example: a raw value of -0.4 is false for sign
            // 1 and true for sign -1.
            case 1:
                AxisValue = Input.GetAxisRaw(_eKey.GetName());
                return AxisValue < 0.0f ? false : AxisValue > 0.0f;
            case -1:
                AxisValue = Input.GetAxisRaw(_eKey.GetName());
                return AxisValue > 0.0f ? false : AxisValue < 0.0f;
        }

        return false;
    }

    public void CreateAxisVector()
    {
        // The vector is reset on every call, so it stays zero with no input, with an active axis
        // delay or with a disabled manager.
        AxisVector = Vector2.zero;

        if (!IsCheckEnable())
        {
            return;
        }

        // Y
        if (GetInputAxis(eHardKeyKind.L_AxisU))
        {
            AxisVector.y = AxisValue;
        }
        else if (GetInputAxis(eHardKeyKind.L_AxisD))
        {
            AxisVector.y = AxisValue;
        }

        // X
        if (GetInputAxis(eHardKeyKind.L_AxisR))
        {
            AxisVector.x = AxisValue;
        }
        else if (GetInputAxis(eHardKeyKind.L_AxisL))
        {
            AxisVector.x = AxisValue;
        }
    }

    public Vector2 GetAxisVector()
    {
        return AxisVector;
    }

    private void Update()
    {
        // Each frame re-runs the stored SetGroup call, which may clear the action on success or
        // past the miss limit, or replace it with a fresh retry.
        if (null != GroupSetMissNextEntry)
        {
            GroupSetMissNextEntry();
        }
    }

    public void SetInputKeyDelay()
    {
        IsInputKeyDelay = true;
        InputKeyDelay = InputKeyDelayTime + Time.realtimeSinceStartup;
    }

    public void SetInputAxisDelay()
    {
        IsInputAxisDelay = true;
        InputAxisDelay = InputAxisDelayTime + Time.realtimeSinceStartup;
    }

    public bool IsCheckHardKeyDevice()
    {
        // Returns true when at least one connected device has a non-empty name that is not in this
        // list. It returns false when no devices are connected, when every name is empty or
        // listed, or when reading the names throws.
        string[] _HardKeyName = {
                                    "uinput-fpc",
                                    "Virtual"
                                };
        string[] _ConnectName = Input.GetJoystickNames();

        // 使用可能なキー名を保持していなければ false
        if (_ConnectName.Length == 0)
        {
            Debug.Log("HARD_KYE_NAME_NONE");
            return false;
        }

        try
        {
            bool _flag = false;
            bool _check = false;

            for (int _i = 0; _i < _ConnectName.Length; _i++)
            {
                if (string.IsNullOrEmpty(_ConnectName[_i]))
                {
                    continue;
                }

                Debug.Log("HARD_KYE_NAME : [" + _i + "] " + _ConnectName[_i]);

                _check = false;

                // ハードキーなら連携可能な状態にする
                for (int _j = 0; _j < _HardKeyName.Length; _j++)
                {
                    if (!_ConnectName[_i].Equals(_HardKeyName[_j]))
                    {
                        continue;
                    }

                    _check = true;
                    break;
                }

                // ハードキーでなければ Flag を立てる
                if (_check)
                {
                    continue;
                }

                _flag = true;
                break;
            }

            return _flag;
        }
        catch (Exception _ex)
        {
            Debug.Log("CHECK_HARD_KEY_EXCEPTION : " + _ex.ToString());
            return false;
        }
    }

    private void PlaySe(int _seNum)
    {
        // -1 selects SeList's ButtonDefault; any other number is cast to AUDIO.eSeName, and its
        // enum name is passed to AudioManager.
        SingletonMonoBehaviour<AudioManager>.Instance.PlaySe(-1 == _seNum ? SingletonMonoBehaviour<SeList>.Instance.ButtonDefault.ToString() : ((AUDIO.eSeName)_seNum).ToString());
    }

    // ボタン登録
    public void EntryButton(ButtonAnimation _button)
    {
        if (!IsCheckEnable())
        {
            return;
        }

        // Registration is skipped while disabled, so entries created then never join a group.
        // Entries with the same HardKeyGroup value share one key, and ButtonDic[key] is later
        // indexed as a list.
        ButtonDic.Add((int)_button.HardKeyGroup, _button);
    }

    // イメージ登録
    public void EntryImage(HKImageEntry _image)
    {
        if (!IsCheckEnable())
        {
            return;
        }

        ImageDic.Add((int)_image.HardKeyGroup, _image);
    }

    // ボタングループを削除
    public void RemoveButtonGroup(int _key)
    {
        if (!IsCheckEnable())
        {
            return;
        }

        ButtonDic.RemoveKey(_key);
    }

    // イメージグループを削除
    public void RemoveImageGroup(int _key)
    {
        if (!IsCheckEnable())
        {
            return;
        }

        ImageDic.RemoveKey(_key);
    }

    // グループセット遅延中か false
    public bool IsGroupSetWaiting()
    {
        if (!IsCheckEnable())
        {
            return false;
        }

        // A pending retry means the last failed SetGroup has not yet selected anything.
        return GroupSetMissNextEntry == null ? false : true;
    }

    // グループセットの遅延アクションセット
    private void SetMissNectAction(Action _action)
    {
        GroupSetMissNextEntry = _action;
    }

    public void SetMissNextLimit()
    {
        if (!IsCheckEnable())
        {
            return;
        }

        // Arms counting of failed SetGroup calls; a success, or going past MissNextLimitCount,
        // disarms it.
        IsMissNextLimit = true;
        MisNextCount = 0;
    }

    public void SetButtonFastChange(bool _isActive)
    {
        IsButtonFastChange = _isActive;
    }

    //  指定キーグループリストのカウント
    // _key :	グループキー
    //	return :	指定キーグループリスト Count	<  0	: NG
    //										<= 0	: NG
    //										>  0	: OK
    private int GetGroupDicCount(int _key)
    {
        // Buttons win over images when a key is registered in both, here and in GetGroupKind; -1
        // means the key is in neither dictionary.
        return ButtonDic.ContainsKey(_key) ? ButtonDic[_key].Count : (ImageDic.ContainsKey(_key) ? ImageDic[_key].Count : -1);
    }

    //  指定キーボタングループリストのカウント
    // _key :	グループキー
    //	return :	指定キーグループリスト Count	<  0	: NG
    //										<= 0	: NG
    //										>  0	: OK
    private int GetGroupButtonDicCount(int _key)
    {
        return ButtonDic.ContainsKey(_key) ? ButtonDic[_key].Count : -1;
    }

    //  指定キーイメージグループリストのカウント
    // _key :	グループキー
    //	return :	指定キーグループリスト Count	<  0	: NG
    //										<= 0	: NG
    //										>  0	: OK
    private int GetGroupImageDicCount(int _key)
    {
        return ImageDic.ContainsKey(_key) ? ImageDic[_key].Count : -1;
    }

    //  指定キーグループリストの Kind
    // _key :	グループキー
    //	return :	指定キーグループリスト Kind	<  0	: NG
    //											== 0	: GROUP_KIND_BUTTON
    //											== 1	: GROUP_KIND_IMAGE
    private int GetGroupKind(int _key)
    {
        return ButtonDic.ContainsKey(_key) ? GROUP_KIND_BUTTON : (ImageDic.ContainsKey(_key) ? GROUP_KIND_IMAGE : GROUP_KIND_NONE);
    }

    //  指定キーグループリストからの選択可否
    // _kind :	グループリスト種類
    // _key :	グループキー
    // _index :	グループインデックス
    //	return :	選択可否	false	: NG
    //						true	: OK
    private bool IsGroupCanSelect(int _kind, int _key, int _index)
    {
        switch (_kind)
        {
            // _index here is a list position, not a HardKeyGroupIndex. A button must be
            // interactable and active in the hierarchy, while an image only needs to be active.
            case GROUP_KIND_BUTTON: return ButtonDic[_key][_index].SelfButton.IsInteractable() ? ButtonDic[_key][_index].gameObject.activeInHierarchy : false;
            case GROUP_KIND_IMAGE: return ImageDic[_key][_index].gameObject.activeInHierarchy;
        }

        return false;
    }

    // 指定キーグループリストの Index 取得
    // _kind :	グループリスト種類
    // _key :	グループキー
    // _index :	グループインデックス
    //	return :	指定キーグループリストの HardKeyGroupIndex
    private int GetGroupSelectIndex(int _kind, int _key, int _index)
    {
        switch (_kind)
        {
            // Translates a list position into the entry's HardKeyGroupIndex, the number that
            // SetGroup and the current-index fields work with.
            case GROUP_KIND_BUTTON: return ButtonDic[_key][_index].HardKeyGroupIndex;
            case GROUP_KIND_IMAGE: return ImageDic[_key][_index].HardKeyGroupIndex;
        }

        return GROUP_KIND_NONE;
    }

    // グループリストが使用しているグループキー設定
    // _kind :	グループリスト種類
    // _val :	グループキーに設定する値
    private void SetGroupNowKey(int _kind, int _val)
    {
        switch (_kind)
        {
            case GROUP_KIND_BUTTON: GroupButtonKey = _val; break;
            case GROUP_KIND_IMAGE: GroupImageKey = _val; break;
        }
    }

    // グループリストが使用しているグループインデックス設定
    // _kind :	グループリスト種類
    // _val :	グループインデックスに設定する値
    private void SetGroupNowIndex(int _kind, int _val)
    {
        switch (_kind)
        {
            case GROUP_KIND_BUTTON: GroupButtonIndex = _val; break;
            case GROUP_KIND_IMAGE: GroupImageIndex = _val; break;
        }
    }

    //  グループリストが使用しているグループキー
    // _kind :	グループリスト種類
    //	return :	グループリストが持つグループキー
    private int GetGroupNowKey(int _kind)
    {
        switch (_kind)
        {
            case GROUP_KIND_BUTTON: return GroupButtonKey;
            case GROUP_KIND_IMAGE: return GroupImageKey;
        }

        return GROUP_KIND_NONE;
    }

    //  グループリストが使用しているグループインデックス
    // _kind :	グループリスト種類
    //	return :	グループリストが持つグループインデックス
    private int GetGroupNowIndex(int _kind)
    {
        switch (_kind)
        {
            case GROUP_KIND_BUTTON: return GroupButtonIndex;
            case GROUP_KIND_IMAGE: return GroupImageIndex;
        }

        return GROUP_KIND_NONE;
    }

    // グループの初期化
    public void InitGroup()
    {
        if (!IsCheckEnable())
        {
            return;
        }

        // Each sub-init first exits the highlighted entry and then forgets the current key and
        // index; the save slots are wiped last.
        InitGroupButton();
        InitGroupImage();

        IsButtonFastChange = false;

        InitGroupSave();
    }

    // ボタングループの初期化
    public void InitGroupButton()
    {
        if (!IsCheckEnable())
        {
            return;
        }

        // Passing -1 as the next key runs only the exit half of ChangeGroupState, which
        // unhighlights the current entry.
        ChangeGroupState(GroupButtonKey, GroupButtonIndex, GROUP_KIND_NONE, GROUP_KIND_NONE);

        GroupButtonKey = GROUP_KIND_NONE;
        GroupButtonIndex = GROUP_KIND_NONE;
    }

    // イメージグループの初期化
    public void InitGroupImage()
    {
        if (!IsCheckEnable())
        {
            return;
        }

        ChangeGroupState(GroupImageKey, GroupImageIndex, GROUP_KIND_NONE, GROUP_KIND_NONE);

        GroupImageKey = GROUP_KIND_NONE;
        GroupImageIndex = GROUP_KIND_NONE;
        IsGroupImageSelect = false;
    }

    //  グループの設定
    // _isReverse : _sel が > _hi <= _low の時 true 最小を返す : 最大を返す
    // _isPrevInit : 前回の状態からの変更する際に false : true
    // _isMissNextAction : 遅延実行を受け付けるかどうか
    public void SetGroup(eHardKeyButtonKind _e, int _sel = 0, bool _isReverse = false, bool _isPrevInit = true, bool _isMissNextAction = true)
    {
        if (!IsCheckEnable())
        {
            return;
        }

        // The kind follows from whichever dictionary holds the key, so the previous key and index
        // are those of the same kind; an unregistered key gives kind -1, for which nothing is
        // stored.
        int _key = (int)_e;

        // 指定キーの状態から指定した値の選択可・不可を検索
        // グループに１つも選択肢がなければ -1 が返ってくる
        _sel = CheckGroupCanSelect(_key, _sel, _isReverse);

        // グループリストの Kind 取得
        int _kind = GetGroupKind(_key);

        // グループが使用してるキーと Index を取得
        int _prevKey = GetGroupNowKey(_kind);
        // If _isPrevInit is false or there is no valid previous selection, -1 is passed as the
        // previous key, so ChangeGroupState leaves the old highlight alone.
        int _prevInd = GetGroupNowIndex(_kind);

        // 取得したキー、Index、今回遷移する値で状態を変える
        bool _isSetIndex = ChangeGroupState(_isPrevInit && _prevKey >= 0 && _prevInd >= 0 ? _prevKey : GROUP_KIND_NONE, _prevInd, _key, _sel);

        // The key is recorded even when no entry is entered, which lets MoveGroup and a retry keep
        // working on this group.
        SetGroupNowKey(_kind, _key);

        if (_isSetIndex)
        {
            SetGroupNowIndex(_kind, _sel);
            GroupSetMissNextEntry = null;
            IsMissNextLimit = false;

            if (GROUP_KIND_IMAGE == _kind)
            {
                IsGroupImageSelect = false;
            }
        }
        else
        {
            // On failure the index becomes -1, so a later MoveGroup(+1) starts from 0.
            SetGroupNowIndex(_kind, -1);

            if (IsMissNextLimit)
            {
                MisNextCount++;

                if (MisNextCount > MissNextLimitCount)
                {
                    GroupSetMissNextEntry = null;
                    IsMissNextLimit = false;
                    MisNextCount = 0;
                    return;
                }
            }

            // The closure captures the already resolved _sel. This is how a group whose entries
            // register later, for example in their own Start, still gets selected: an unknown key
            // leaves _sel unchanged, and the retry runs every frame until ChangeGroupState finds
            // the entry.
            if (0 <= _sel && _isMissNextAction)
            {
                SetMissNectAction(delegate {
                    SetGroup(_e, _sel, _isReverse, _isPrevInit, _isMissNextAction);
                });
            }
        }
    }

    // 指定キーの状態から指定した値の選択可・不可を再帰で検索
    // ボタンが選択できない (Interactable == false) ＆＆ HardKeyEntry == true の場合に _index は n-1 しており n-1 が選択不可の場合 n-2 が返される
    // グループに１つも選択肢がなければ -1 が返される
    // _key : グループキー
    // _index : グループインデックス
    // _isReverse : _index が > _hi <= _low の時 true 最小を返す : 最大を返す
    //	return : 指定したインデックスの値
    private int CheckGroupCanSelect(int _key, int _index, bool _isReverse)
    {
        // グループリストの数をカウント
        int _dicCnt = GetGroupDicCount(_key);

        // グループリストが空なら引数を戻して終了
        if (0 >= _dicCnt)
        {
            // An absent or empty group returns the request unchanged rather than -1, so SetGroup
            // still schedules a retry for it.
            return _index;
        }

        // グループリストの Kind 取得
        int _kind = GetGroupKind(_key);
        // _low starts high and _hi at 0; if no entry is selectable they stay crossed, and -1 is
        // returned below.
        int _i, _low = 99999, _hi = 0, _val;

        // グループリストのグループから最大値と最小値を検索
        for (_i = 0; _i < _dicCnt; _i++)
        {
            // 選択不可なら次へ
            if (!IsGroupCanSelect(_kind, _key, _i))
            {
                continue;
            }

            _val = GetGroupSelectIndex(_kind, _key, _i);

            if (_low > _val)
            {
                _low = _val;
            }

            if (_hi < _val)
            {
                _hi = _val;
            }
        }

        // 選択可能なものが１つもなければ -1 を返す
        if (_low > _hi)
        {
            return -1;
        }

        // 引数が最大値と最小値を超えないように Clamp
        _index = _isReverse ? (_index < _low ? _hi : (_index > _hi ? _low : _index)) : Mathf.Clamp(_index, _low, _hi);

        // The request has just been clamped or wrapped. Example with selectable indices 0 to 3: a
        // request of 4 becomes 3 by clamping, or 0 when _isReverse wraps; a request of -1 becomes
        // 0, or 3 when wrapping.
        for (_i = 0; _i < _dicCnt; _i++)
        {
            // 選択不可なら次へ
            if (!IsGroupCanSelect(_kind, _key, _i))
            {
                continue;
            }

            _val = GetGroupSelectIndex(_kind, _key, _i);

            if (_val == _index)
            {
                return _index;
            }
        }

        // A request that lies in range but is not selectable is stepped: +1 by default, or -1 when
        // it lies below the current index. Example with selectable 0, 1 and 3 and 1 current: a
        // move to 2 steps up to 3, and from 3 a move to 2 steps down to 1.
        int _add = 1;

        if (GetGroupNowIndex(_kind) >= 0 && _index < GetGroupNowIndex(_kind))
        {
            _add = -1;
        }

        // Stepping past _hi stops with -1 unless _isReverse is set, in which case the recursive
        // call wraps to _low; stepping below _low always stops with -1.
        return (!_isReverse && _add > 0 && _index + _add > _hi) || (_add < 0 && _index + _add < _low) ? -1 : CheckGroupCanSelect(_key, _index + _add, _isReverse);
    }

    // 指定グループリストの指定値を選択状態に設定
    //	_prevKind :	前回のグループキー
    //	_prevIndex :	前回のグループインデックス
    //	_nextKind :	今回のグループキー
    //	_nextIndex :	今回のグループインデックス
    //	return :		設定状態 :	false	: NG
    //							:	true	: OK
    private bool ChangeGroupState(int _prevKind, int _prevIndex, int _nextKind, int _nextIndex)
    {
        int _i, _cnt;
        int _kind = GROUP_KIND_NONE;
        bool _ret = false;

        // 前回の値が -1 以下なら無視
        if (0 <= _prevKind)
        {
            // 前回と今回の値が一致している場合、前回の値を不正な値とする
            if (_prevKind == _nextKind && _prevIndex == _nextIndex)
            {
                // Re-selecting the same entry skips the exit, so that entry gets only another
                // enter call.
                _prevIndex = GROUP_KIND_NONE;
            }

            // 前回の Index が -1 以下なら無視
            if (0 <= _prevIndex)
            {
                // Only the first entry whose HardKeyGroupIndex matches is exited; the same holds
                // for the enter loop below.
                _cnt = GetGroupDicCount(_prevKind);
                _kind = GetGroupKind(_prevKind);

                // リストの数だけループして前回の値と一致するキーを探してリストからの選択状態を解除
                for (_i = 0; _i < _cnt; _i++)
                {
                    if (GetGroupSelectIndex(_kind, _prevKind, _i) != _prevIndex)
                    {
                        continue;
                    }

                    switch (_kind)
                    {
                        case GROUP_KIND_BUTTON: ButtonDic[_prevKind][_i].OnButtonExit(IsButtonFastChange); break;
                        case GROUP_KIND_IMAGE: ImageDic[_prevKind][_i].OnImageExit(); break;
                    }

                    break;
                }
            }
        }

        // 今回のキー、Index が -1 以下なら無視
        if (0 <= _nextKind && 0 <= _nextIndex)
        {
            // リストの数だけループして今回の値と一致するキーを探して選択状態を設定する
            _cnt = GetGroupDicCount(_nextKind);
            _kind = GetGroupKind(_nextKind);

            for (_i = 0; _i < _cnt; _i++)
            {
                if (GetGroupSelectIndex(_kind, _nextKind, _i) != _nextIndex)
                {
                    continue;
                }

                switch (_kind)
                {
                    // _ret becomes true only when an entry with the requested index exists in the
                    // next group. Selectability is not rechecked here; for SetGroup,
                    // CheckGroupCanSelect has already resolved it.
                    case GROUP_KIND_BUTTON: _ret = true; ButtonDic[_nextKind][_i].OnButtonEnter(IsButtonFastChange); break;
                    case GROUP_KIND_IMAGE: _ret = true; ImageDic[_nextKind][_i].OnImageEnter(); break;
                }

                break;
            }
        }

        return _ret;
    }

    //  グループのインデックスを加算減算
    // _add : グループインデックスに加算減算する値
    public void MoveGroup(int _add, int _kind = GROUP_KIND_BUTTON, bool _isReverse = false, bool _isPlaySe = true, int _seNum = -1)
    {
        if (!IsCheckEnable())
        {
            return;
        }

        // Moves need a current key of the requested kind and are rate-limited by MoveDelayTime;
        // the delay and the sound apply even when SetGroup selects nothing.
        int _key = GetGroupNowKey(_kind);

        if (_key < 0)
        {
            return;
        }

        if (GroupMoveDelay > Time.realtimeSinceStartup)
        {
            return;
        }

        // Example: a current index of 2 and _add of -1 request index 1; unselectable targets are
        // stepped or wrapped by CheckGroupCanSelect.
        SetGroup((eHardKeyButtonKind)_key, GetGroupNowIndex(_kind) + _add, _isReverse);

        GroupMoveDelay = Time.realtimeSinceStartup + MoveDelayTime;

        if (_isPlaySe)
        {
            if (_seNum == -1)
            {
                // With -1, the cursor sound from SeList is used instead of PlaySe's default button
                // sound.
                _seNum = (int)SingletonMonoBehaviour<SeList>.Instance.CursorSe;
            }

            PlaySe(_seNum);
        }
    }

    public UserUI.eButtonUniquType GetGroupButtonType()
    {
        if (!IsCheckEnable())
        {
            return UserUI.eButtonUniquType.None;
        }

        // グループリストの数だけループしてグループインデクスと一致する箇所で選択し UniqueType を求める
        int _i, _imax = GetGroupButtonDicCount(GroupButtonKey);

        // Shared lookup pattern of the getters below: find the entry whose HardKeyGroupIndex
        // equals the current index, and return its data only while it is still selectable. With an
        // unregistered key the count is negative, so the loop is skipped.
        for (_i = 0; _i < _imax; _i++)
        {
            if (GetGroupSelectIndex(GROUP_KIND_BUTTON, GroupButtonKey, _i) != GroupButtonIndex)
            {
                continue;
            }

            // 選択不可なら終了
            if (!IsGroupCanSelect(GROUP_KIND_BUTTON, GroupButtonKey, _i))
            {
                break;
            }

            return ButtonDic[GroupButtonKey][_i].UniqueType;
        }

        return UserUI.eButtonUniquType.None;
    }

    public bool GetGroupButtonYesNo(ref bool _isResult)
    {
        if (!IsCheckEnable())
        {
            return false;
        }

        // グループリストの数だけループしてグループインデクスと一致する箇所で選択し YesNo を求める
        int _i, _imax = GetGroupButtonDicCount(GroupButtonKey);

        for (_i = 0; _i < _imax; _i++)
        {
            if (GetGroupSelectIndex(GROUP_KIND_BUTTON, GroupButtonKey, _i) != GroupButtonIndex)
            {
                continue;
            }

            // 選択不可なら終了
            if (!IsGroupCanSelect(GROUP_KIND_BUTTON, GroupButtonKey, _i))
            {
                break;
            }

            // _isResult is written only for Yes or No buttons; any other action type leaves it
            // unchanged, and the method returns false.
            switch (ButtonDic[GroupButtonKey][_i].ActionType)
            {
                case UserUI.eButtonType.Yes:
                    {
                        _isResult = true;
                        return true;
                    }
                case UserUI.eButtonType.No:
                    {
                        _isResult = false;
                        return true;
                    }
            }

            break;
        }

        return false;
    }

    public int GetGroupButtonSelNumber()
    {
        if (!IsCheckEnable())
        {
            return -1;
        }

        // グループリストの数だけループしてグループインデクスと一致する箇所で選択し SelectNumber を求める
        int _i, _imax = GetGroupButtonDicCount(GroupButtonKey);

        for (_i = 0; _i < _imax; _i++)
        {
            if (GetGroupSelectIndex(GROUP_KIND_BUTTON, GroupButtonKey, _i) != GroupButtonIndex)
            {
                continue;
            }

            // 選択不可なら終了
            if (!IsGroupCanSelect(GROUP_KIND_BUTTON, GroupButtonKey, _i))
            {
                break;
            }

            return ButtonDic[GroupButtonKey][_i].SelectNumber;
        }

        return -1;
    }

    public RectTransform GetGroupButtonSelRect()
    {
        if (!IsCheckEnable())
        {
            return null;
        }

        // グループリストの数だけループしてグループインデクスと一致する箇所で選択し RectTransform を求める
        int _i, _imax = GetGroupButtonDicCount(GroupButtonKey);

        for (_i = 0; _i < _imax; _i++)
        {
            if (GetGroupSelectIndex(GROUP_KIND_BUTTON, GroupButtonKey, _i) != GroupButtonIndex)
            {
                continue;
            }

            // 選択不可なら終了
            if (!IsGroupCanSelect(GROUP_KIND_BUTTON, GroupButtonKey, _i))
            {
                break;
            }

            // The cast requires each registered button's transform to be a RectTransform, or it
            // throws.
            return (RectTransform)ButtonDic[GroupButtonKey][_i].transform;
        }

        return null;
    }

    public int GetGroupImageNumber()
    {
        if (!IsCheckEnable())
        {
            return -1;
        }

        // グループリストの数だけループしてグループインデクスと一致する箇所で選択し HardKeyGroupIndex を求める
        int _i, _imax = GetGroupImageDicCount(GroupImageKey);

        for (_i = 0; _i < _imax; _i++)
        {
            if (GetGroupSelectIndex(GROUP_KIND_IMAGE, GroupImageKey, _i) != GroupImageIndex)
            {
                continue;
            }

            // 選択不可なら終了
            if (!IsGroupCanSelect(GROUP_KIND_IMAGE, GroupImageKey, _i))
            {
                break;
            }

            // When an entry is found this equals GroupImageIndex, so the call mainly confirms that
            // the selection is still active and selectable.
            return ImageDic[GroupImageKey][_i].HardKeyGroupIndex;
        }

        return -1;
    }

    public RectTransform GetGroupImageRect()
    {
        if (!IsCheckEnable())
        {
            return null;
        }

        // グループリストの数だけループしてグループインデクスと一致する箇所で選択し RectTransform を求める
        int _i, _imax = GetGroupImageDicCount(GroupImageKey);

        for (_i = 0; _i < _imax; _i++)
        {
            if (GetGroupSelectIndex(GROUP_KIND_IMAGE, GroupImageKey, _i) != GroupImageIndex)
            {
                continue;
            }

            // 選択不可なら終了
            if (!IsGroupCanSelect(GROUP_KIND_IMAGE, GroupImageKey, _i))
            {
                break;
            }

            return ImageDic[GroupImageKey][_i].SelfImage.rectTransform;
        }

        return null;
    }

    public bool GetGroupImageSelect()
    {
        if (!IsCheckEnable())
        {
            return false;
        }

        return IsGroupImageSelect;
    }

    public void SetGroupImageSelect(bool _isActive = true)
    {
        if (!IsCheckEnable())
        {
            return;
        }

        IsGroupImageSelect = _isActive;
    }

    // グループ保存用
    private struct sGroupSave
    {
        /// <summary>
        /// Holds one kind's key and index, plus the image select flag; key -1 marks an empty slot.
        /// </summary>
        public int key;
        public int index;
        public bool isSelect;

        public void Set(int _key, int _index, bool _isSelect)
        {
            key = _key;
            index = _index;
            isSelect = _isSelect;
        }
    }

    private void InitGroupSave()
    {
        GroupSaveButton.Set(-1, -1, false);
        GroupSaveImage.Set(-1, -1, false);
    }

    public void SetGroupSave(int _kind)
    {
        if (!IsCheckEnable())
        {
            return;
        }

        int _key = GetGroupNowKey(_kind);
        int _index = GetGroupNowIndex(_kind);

        switch (_kind)
        {
            // Button saves always store false, since the select flag belongs to images only.
            case GROUP_KIND_BUTTON: GroupSaveButton.Set(_key, _index, false); break;
            case GROUP_KIND_IMAGE: GroupSaveImage.Set(_key, _index, IsGroupImageSelect); break;
        }
    }

    public void ResotreGroupSave(int _kind)
    {
        if (!IsCheckEnable())
        {
            return;
        }

        // _save is a struct copy, so restoring leaves the slot intact for later restores.
        sGroupSave _save;

        switch (_kind)
        {
            case GROUP_KIND_BUTTON: _save = GroupSaveButton; break;
            case GROUP_KIND_IMAGE: _save = GroupSaveImage; break;
            default: return;
        }

        if (0 > _save.key)
        {
            return;
        }

        // Restoring goes through SetGroup, so an entry that is no longer selectable is clamped or
        // stepped. A saved index of -1 becomes the lowest selectable index through Mathf.Clamp.
        SetGroup((eHardKeyButtonKind)_save.key, _save.index, false);

        if (GROUP_KIND_IMAGE == _kind)
        {
            // This is set after SetGroup because a successful image selection clears
            // IsGroupImageSelect.
            IsGroupImageSelect = _save.isSelect;
        }
    }

    public bool IsCheckNowKey(int _key)
    {
        // Unlike most calls, this ignores IsCheckEnable. An unregistered key yields kind -1 and
        // current key -1, so it matches only when _key itself is -1.
        int _nowKind = GetGroupKind(_key);

        return GetGroupNowKey(_nowKind) == _key;
    }
}

/*
 * Holds the serialized settings for one event trigger and decides, on each call to UpdateEventer,
 * whether to start that event. UpdateEventer checks flag, game-data, attached-character and
 * rectangle conditions in that order. It then runs a pre-play wait, hands the event to GEvent, and
 * starts a post-play cooldown. Rectangle tests go through RunRectEventer, which reads rectangles
 * through delegates installed by SetRectDelegate, compares them in CheckCollisionRect, and applies
 * the optional hold timer in CheckCollisionRectOption. Timers are stored as Time.time stamps,
 * where zero marks a timer not yet started.
 */
using System.Collections.Generic;
using UnityEngine;
using UserLibrary;

[System.Serializable]
public class EventerData
{
    /// <summary>
    /// Resets the runtime wait, timer and containment flags to their starting values. Serialized
    /// settings, the cached event-name check and the stored containment positions are left as they
    /// are.
    /// </summary>
    protected void Init()
    {
        this.IsPlayEventWait = false;
        this.NowPlayWaitTime = 0f;
        this.IsPlayAfterWait = false;
        this.NowPlayAfterWait = 0f;
        this.IsInitRect = false;
        this.IsContainPrev = false;
        this.IsContainIgnore = false;
    }

    /// <summary>
    /// Sets the flag combination mode and replaces the flag list: _type 0 selects And, 1 selects
    /// Or, and any other value keeps the current mode. An empty _list leaves the existing flag
    /// numbers untouched, because SetFlagNumber returns early.
    /// </summary>
    public void SetFlagClass(int _type, List<int> _list)
    {
        switch (_type)
        {
            case 0:
                this.FlagSetting.FlagTrigger = EventerData.eFlagRequirement.And;
                break;
            case 1:
                this.FlagSetting.FlagTrigger = EventerData.eFlagRequirement.Or;
                break;
        }
        this.FlagSetting.SetFlagNumber(_list);
    }

    protected bool RunGameDataEventer()
    {
        // Passes the six configured game-data values to OriginalGameData, framed by a fixed
        // leading 0 and trailing true, and returns its answer unchanged.
        return SingletonMonoBehaviour<OriginalGameData>.Instance.IsCheckGameData(0, this.GameDataSetting.TargetA, this.GameDataSetting.DataA, this.GameDataSetting.NumA, this.GameDataSetting.TypeB, this.GameDataSetting.DataB, this.GameDataSetting.DataC, true);
    }

    /// <summary>
    /// Tests the configured self and target rectangles and returns true when the collision type
    /// holds and any TimeWait option has elapsed. Both delegates must be set, even when neither
    /// side is PlayerParty, or the test fails. Each failed comparison clears IsInitRect, so the
    /// hold timer restarts on the next success.
    /// </summary>
    private bool RunRectEventer()
    {
        if (this.GetRectAction == null)
        {
            return false;
        }
        if (this.GetRectsAction == null)
        {
            return false;
        }
        ExRect rect = new ExRect();
        Vector3 pos = new Vector3();
        this.GetRectAction(this.RectSetting.SelfTrigger, ref rect, ref pos);
        // A zero width or height on the self rectangle fails the test before any comparison; the
        // target is checked the same way below.
        if (rect.sizeW == 0 || rect.sizeH == 0)
        {
            return false;
        }
        ExRect rect2 = new ExRect();
        Vector3 pos2 = new Vector3();
        this.GetRectAction(this.RectSetting.TargetTrigger, ref rect2, ref pos2);
        if (rect2.sizeW == 0 || rect2.sizeH == 0)
        {
            return false;
        }
        // Shifts the stored target positions for Contain. ContainNowPos receives the target
        // position seen on the previous call and ContainPrevPos the current one, so later code can
        // measure how far the target moved since then.
        if (this.RectSetting.CollisionType == EventerData.eRectRequirement.Contain)
        {
            this.ContainNowPos = this.ContainPrevPos;
            this.ContainPrevPos = pos2;
        }
        // With PlayerParty on either side, members are walked by index from -1 up to
        // GetSubPlayerLength() - 1, refetching only the PlayerParty side's rectangle; the other
        // side keeps the one fetched above. Collision passes as soon as one member overlaps, while
        // NotCollision and Contain pass only if every member satisfies the check. With zero sub
        // players the loop runs once, at index -1, which is then also the last index.
        if (this.RectSetting.SelfTrigger == EventerData.eEventerRect.PlayerParty || this.RectSetting.TargetTrigger == EventerData.eEventerRect.PlayerParty)
        {
            // flag records overall success and flag2 ends the loop early.
            bool flag = false;
            bool flag2 = false;
            bool flag3 = this.RectSetting.SelfTrigger == EventerData.eEventerRect.PlayerParty;
            bool flag4 = this.RectSetting.TargetTrigger == EventerData.eEventerRect.PlayerParty;
            int num2 = CharacterManager.Instance.GetSubPlayerLength();
            for (int i = -1; i < num2; i++)
            {
                if (flag3)
                {
                    this.GetRectsAction(this.RectSetting.SelfTrigger, i, ref rect, ref pos);
                }
                if (flag4)
                {
                    this.GetRectsAction(this.RectSetting.TargetTrigger, i, ref rect2, ref pos2);
                }
                switch (this.RectSetting.CollisionType)
                {
                    case EventerData.eRectRequirement.Collision:
                        if (this.CheckCollisionRect(this.RectSetting.CollisionType, rect, pos, rect2, pos2))
                        {
                            flag = true;
                            flag2 = true;
                        }
                        break;
                    case EventerData.eRectRequirement.NotCollision:
                    case EventerData.eRectRequirement.Contain:
                        // A member failing the check ends the loop with flag still false. flag is
                        // set only when the check holds at the last index, and that index is
                        // reached only if all earlier members held.
                        if (!this.CheckCollisionRect(this.RectSetting.CollisionType, rect, pos, rect2, pos2))
                        {
                            flag2 = true;
                        }
                        else if (i == num2 - 1)
                        {
                            flag = true;
                        }
                        break;
                }
                if (flag2)
                {
                    break;
                }
            }
            if (!flag)
            {
                this.IsInitRect = false;
                return false;
            }
        }
        else
        {
            // Movement smoothing for Contain applies only after an earlier plain Contain check has
            // set IsContainPrev.
            bool flag5 = this.RectSetting.CollisionType == EventerData.eRectRequirement.Contain && this.IsContainPrev;
            bool flag6 = false;
            if (flag5)
            {
                // The delta is the target's move since the previous call. Diagonal moves and no
                // move fall back to the plain check. A move along x alone sets flag6, and a move
                // along y alone leaves it clear.
                Vector3 v = pos2 - this.ContainNowPos;
                if (v.x != 0f && v.y != 0f)
                {
                    flag5 = false;
                }
                else if (v.x == 0f && v.y == 0f)
                {
                    flag5 = false;
                }
                else if (v.y == 0f)
                {
                    flag6 = true;
                }
            }
            // IsContainIgnore forces one plain check and then clears itself, so only the current
            // call skips the smoothing.
            if (this.IsContainIgnore)
            {
                flag5 = false;
                this.IsContainIgnore = false;
            }
            if (flag5)
            {
                // The move is split into three equal steps, and containment is tested at each
                // intermediate position, passing at the first one that holds. Example: a target
                // moving from x 1.0 to 1.6 is tested at 1.2, 1.4 and 1.6, and the test fails if
                // none is contained. ContainNowPos is advanced in place, but it is overwritten
                // from ContainPrevPos at the start of the next call.
                float num3;
                if (flag6)
                {
                    num3 = (pos2 - this.ContainNowPos).x / 3f;
                }
                else
                {
                    num3 = (pos2 - this.ContainNowPos).y / 3f;
                }
                for (int j = 0; j < 3; j++)
                {
                    if (flag6)
                    {
                        this.ContainNowPos.x += num3;
                    }
                    else
                    {
                        this.ContainNowPos.y += num3;
                    }
                    if (this.CheckCollisionRect(this.RectSetting.CollisionType, rect, pos, rect2, this.ContainNowPos))
                    {
                        break;
                    }
                    if (j == 2)
                    {
                        this.IsInitRect = false;
                        return false;
                    }
                }
            }
            else
            {
                // The first plain Contain check arms the smoothing path for later calls, whether
                // or not this check passes.
                if (this.RectSetting.CollisionType == EventerData.eRectRequirement.Contain)
                {
                    this.IsContainPrev = true;
                }
                if (!this.CheckCollisionRect(this.RectSetting.CollisionType, rect, pos, rect2, pos2))
                {
                    this.IsInitRect = false;
                    return false;
                }
            }
        }
        // On the first success after a failure, ExRectValue is zeroed so the TimeWait option
        // starts a fresh timer. The condition must then hold without a break for OptionValue
        // seconds.
        if (!this.IsInitRect)
        {
            this.IsInitRect = true;
            this.ExRectValue = 0f;
        }
        return this.CheckCollisionRectOption(this.RectSetting.OptionKind);
    }

    /// <summary>
    /// Compares two rectangles axis by axis. Each extent is the integer size times 0.24, and the
    /// low edge is the position minus half that extent plus the integer margin times 0.24. The
    /// target's high edge is moved in by 0.02 and its low edge by 0.01 before comparing. Collision
    /// needs overlap on both axes, and NotCollision passes unless both axes overlap. Contain needs
    /// the target range to lie within the self range widened by 0.02 at each end, on both axes.
    /// </summary>
    private bool CheckCollisionRect(EventerData.eRectRequirement _e, ExRect _sRect, Vector3 _sPos, ExRect _dRect, Vector3 _dPos)
    {
        bool flag = false;
        float num = (float)_sRect.sizeW * 0.24f;
        float num2 = (float)_dRect.sizeW * 0.24f;
        float num3 = _sPos.x - num * 0.5f + (float)_sRect.marginX * 0.24f;
        float num4 = _dPos.x - num2 * 0.5f + (float)_dRect.marginX * 0.24f;
        switch (_e)
        {
            case EventerData.eRectRequirement.Collision:
                num += num3;
                num2 += num4;
                num2 -= 0.02f;
                num4 += 0.01f;
                // Fails when self ends at or before the target's adjusted low edge, or starts
                // after its adjusted high edge, meaning there is no overlap on x.
                if (num <= num4 || num3 > num2)
                {
                    return false;
                }
                break;
            case EventerData.eRectRequirement.NotCollision:
                num += num3;
                num2 += num4;
                num2 -= 0.02f;
                num4 += 0.01f;
                // Overlap on x is only recorded here. NotCollision can fail only on the y axis,
                // and only when that axis overlaps too.
                if (num > num4 && num3 <= num2)
                {
                    flag = true;
                }
                break;
            case EventerData.eRectRequirement.Contain:
                num += num3;
                num2 += num4;
                num2 -= 0.02f;
                num4 += 0.01f;
                // Example: self width 4 at x 0 spans -0.48 to 0.48. A target of width 2 at x 0.1
                // spans -0.14 to 0.34, adjusted to -0.13 and 0.32. Neither -0.50 > -0.13 nor 0.50
                // < 0.32 holds, so the x axis passes.
                if (num3 - 0.02f > num4 || num + 0.02f < num2)
                {
                    return false;
                }
                break;
        }
        // The y axis repeats the x logic with heights and marginY.
        num = (float)_sRect.sizeH * 0.24f;
        num2 = (float)_dRect.sizeH * 0.24f;
        num3 = _sPos.y - num * 0.5f + (float)_sRect.marginY * 0.24f;
        num4 = _dPos.y - num2 * 0.5f + (float)_dRect.marginY * 0.24f;
        switch (_e)
        {
            case EventerData.eRectRequirement.Collision:
                num += num3;
                num2 += num4;
                num2 -= 0.02f;
                num4 += 0.01f;
                if (num <= num4 || num3 > num2)
                {
                    return false;
                }
                break;
            case EventerData.eRectRequirement.NotCollision:
                num += num3;
                num2 += num4;
                num2 -= 0.02f;
                num4 += 0.01f;
                if (num > num4 && num3 <= num2)
                {
                    if (flag)
                    {
                        return false;
                    }
                }
                break;
            case EventerData.eRectRequirement.Contain:
                num += num3;
                num2 += num4;
                num2 -= 0.02f;
                num4 += 0.01f;
                if (num3 - 0.02f > num4 || num + 0.02f < num2)
                {
                    return false;
                }
                break;
        }
        return true;
    }

    /// <summary>
    /// None, or any kind other than TimeWait, passes at once. For TimeWait, the first call after a
    /// reset stamps the start time into ExRectValue, and the result stays false until OptionValue
    /// seconds have passed. With OptionValue 2 and a stamp at 10.0, the first true comes at
    /// Time.time 12.0.
    /// </summary>
    private bool CheckCollisionRectOption(EventerData.eRectRequirementOption _e)
    {
        EventerData.eRectRequirementOption erectRequirementOption = _e;
        if (erectRequirementOption != EventerData.eRectRequirementOption.None)
        {
            if (erectRequirementOption == EventerData.eRectRequirementOption.TimeWait)
            {
                if (this.ExRectValue == 0f)
                {
                    this.ExRectValue = Time.time;
                }
                if (Time.time - this.ExRectValue >= this.RectSetting.OptionValue)
                {
                    return true;
                }
                return false;
            }
        }
        return true;
    }

    private bool RunFlagEventer()
    {
        // Evaluates the flag list against the GEvent singleton using the configured And or Or
        // rule.
        return this.FlagSetting.IsFlagCheck(SingletonMonoBehaviour<GEvent>.Instance);
    }

    /// <summary>
    /// Advances the trigger by one step and returns true only on the call that starts the event;
    /// _isDelete is set when DeleteCount runs out on that call. It returns false during the
    /// post-play cooldown, while any condition fails, while the same event is already playing
    /// without IsMutilEventPlay, and during the pre-play wait.
    /// </summary>
    public bool UpdateEventer(ref bool _isDelete)
    {
        // Without both an event file name and an event name, the trigger never runs.
        if (!this.IsEvenData())
        {
            return false;
        }
        // The cooldown is armed with a zero start after each play, and the first call here stamps
        // it. PlayAfterWaitTime is therefore measured from the first call after the play.
        if (this.IsPlayAfterWait)
        {
            if (this.NowPlayAfterWait == 0f)
            {
                this.NowPlayAfterWait = Time.time;
            }
            if (Time.time - this.NowPlayAfterWait >= this.PlayAfterWaitTime)
            {
                this.IsPlayAfterWait = false;
            }
            else
            {
                return false;
            }
        }

        // Conditions are checked in the order flag, game data, attached character, rectangle,
        // stopping at the first failure. Once all pass, the wait state is entered, and conditions
        // are not checked again until the wait ends or is cancelled.
        if (!this.IsPlayEventWait)
        {
            if (this.IsFlag && !this.RunFlagEventer())
            {
                return false;
            }
            if (this.IsGameData && !this.RunGameDataEventer())
            {
                return false;
            }

            if (this.IsAttachCharacterActive != null && !this.IsAttachCharacterActive())
            {
                return false;
            }

            if (this.IsRect && !this.RunRectEventer())
            {
                return false;
            }

            this.IsPlayEventWait = true;
            this.NowPlayWaitTime = Time.time;

        }
        // If the same event is already playing, the wait is cancelled so the conditions are tested
        // afresh on the next call.
        if (!this.IsMutilEventPlay && SingletonMonoBehaviour<GEvent>.Instance.IsPlayingEventer(this.EventFileName, this.PlayEventName))
        {
            this.IsPlayEventWait = false;
            return false;
        }

        // Set on every call during the wait, not only when the event finally plays.
        if (this.IsSuccessPlayetStop)
        {
            CharacterManager.Instance.IsPlayerEventSucessStop = true;
        }

        // Example: with PlayWaitTime 1.5 and conditions met at 20.0, calls keep returning false
        // until Time.time reaches 21.5. A zero wait plays on the same call in which the conditions
        // pass.
        if (this.PlayWaitTime > 0f && Time.time - this.NowPlayWaitTime < this.PlayWaitTime)
        {
            return false;
        }
        this.IsPlayEventWait = false;
        SingletonMonoBehaviour<GEvent>.Instance.SetEventer(this.EventFileName, this.PlayEventName, this.SceneKind);
        if (this.PlayAfterWaitTime > 0f)
        {
            this.IsPlayAfterWait = true;
            this.NowPlayAfterWait = 0f;
        }
        // -1 keeps the trigger forever. Otherwise the count drops by one per play, and _isDelete
        // is set once it reaches zero or below; a count of 3 requests deletion on the third play.
        if (this.DeleteCount != -1)
        {
            int num = this.DeleteCount;
            num--;
            if (num <= 0)
            {
                _isDelete = true;
            }
            this.DeleteCount = num;
        }
        // For Contain or MainPlayerFrontCheck triggers, the main character is snapped to the
        // centre of a 0.24 grid cell and the party is stopped. The y value is negated before and
        // after snapping. Example: position (0.5, -0.5) truncates to cell (2, 2) and moves to
        // (0.60, -0.60).
        if (this.IsRect && (this.RectSetting.CollisionType == EventerData.eRectRequirement.Contain || this.RectSetting.TargetTrigger == EventerData.eEventerRect.MainPlayerFrontCheck))
        {
            CharacterManager instance = CharacterManager.Instance;
            int num2 = (int)(instance.CtrlMain.transform.localPosition.x / 0.24f);
            int num3 = (int)(instance.CtrlMain.transform.localPosition.y * -1f / 0.24f);
            instance.CtrlMain.transform.localPosition = new Vector3((float)num2 * 0.24f + 0.12f, ((float)num3 * 0.24f + 0.12f) * -1f, instance.CtrlMain.transform.localPosition.z);
            instance.SetCharacterMoveStopParty();
        }
        return true;
    }

    /// <summary>
    /// Reports an icon only for rectangle triggers with a non-zero PlayerNearIcon whose
    /// attached-character check passes or is absent. Flag and game-data conditions are left to
    /// IsCheckIconShow_2.
    /// </summary>
    public bool IsCheckIconShow()
    {
        if (!this.IsRect)
        {
            return false;
        }
        if (this.PlayerNearIcon == 0)
        {
            return false;
        }
        if (this.IsAttachCharacterActive != null && !this.IsAttachCharacterActive())
        {
            return false;
        }
        return true;
    }

    public bool IsCheckIconShow_2()
    {
        // Passes when every enabled flag and game-data condition holds, with disabled ones
        // counting as met. Rectangle, timing and playing state are not considered.
        return (!this.IsFlag || this.RunFlagEventer()) && (!this.IsGameData || this.RunGameDataEventer());
    }

    /// <summary>
    /// The name check is computed on the first call and cached. Later changes to EventFileName or
    /// PlayEventName do not change the result.
    /// </summary>
    private bool IsEvenData()
    {
        if (this.IsGetEventerData)
        {
            return this.___isEventerData;
        }
        this.IsGetEventerData = true;
        this.___isEventerData = (!string.IsNullOrEmpty(this.EventFileName) && !string.IsNullOrEmpty(this.PlayEventName));
        return this.___isEventerData;
    }

    public string EventFileName
    {
        get
        {
            return this.eventFileName;
        }
        set
        {
            this.eventFileName = value;
        }
    }

    public string PlayEventName
    {
        get
        {
            return this.playEventName;
        }
        set
        {
            this.playEventName = value;
        }
    }

    public int DeleteCount
    {
        get
        {
            return this.deleteCount;
        }
        set
        {
            this.deleteCount = value;
        }
    }

    public float PlayWaitTime
    {
        get
        {
            return this.playWaitTime;
        }
        set
        {
            this.playWaitTime = value;
        }
    }

    public bool IsMutilEventPlay
    {
        get
        {
            return this.isMultiEventPlay;
        }
        set
        {
            this.isMultiEventPlay = value;
        }
    }

    public float PlayAfterWaitTime
    {
        get
        {
            return this.playAfterWaitTime;
        }
        set
        {
            this.playAfterWaitTime = value;
        }
    }

    public bool IsSuccessPlayetStop
    {
        get
        {
            return this.isSuccessPlayetStop;
        }
        set
        {
            this.isSuccessPlayetStop = value;
        }
    }

    public bool IsRect
    {
        get
        {
            return this.isRect;
        }
        set
        {
            this.isRect = value;
        }
    }

    public bool IsFlag
    {
        get
        {
            return this.isFlag;
        }
        set
        {
            this.isFlag = value;
        }
    }

    public bool IsGameData
    {
        get
        {
            return this.isGameData;
        }
        set
        {
            this.isGameData = value;
        }
    }

    public EventerData.EventerRectClass RectSetting
    {
        get
        {
            return this.rectSetting;
        }
        set
        {
            this.rectSetting = value;
        }
    }

    public EventerData.EventerFlagClass FlagSetting
    {
        get
        {
            return this.flagSetting;
        }
        set
        {
            this.flagSetting = value;
        }
    }

    public EventerData.EventerGameDataClass GameDataSetting
    {
        get
        {
            return this.gameDataSetting;
        }
        set
        {
            this.gameDataSetting = value;
        }
    }

    /// <summary>
    /// Passed to GEvent.SetEventer when the event plays.
    /// </summary>
    public UserScene.eSceneKind SceneKind { get; set; }

    /// <summary>
    /// True from the moment all conditions pass until the event plays or the wait is cancelled.
    /// </summary>
    public bool IsPlayEventWait { get; set; }

    /// <summary>
    /// Time.time when the conditions passed, which is the start of the PlayWaitTime countdown.
    /// </summary>
    public float NowPlayWaitTime { get; set; }

    /// <summary>
    /// True while the post-play cooldown blocks new checks.
    /// </summary>
    public bool IsPlayAfterWait { get; set; }

    /// <summary>
    /// Start of the post-play cooldown, where zero means not yet stamped.
    /// </summary>
    public float NowPlayAfterWait { get; set; }

    /// <summary>
    /// True while the rectangle condition has held since its last failure.
    /// </summary>
    public bool IsInitRect { get; set; }

    /// <summary>
    /// Start time of the TimeWait option, where zero means not yet stamped.
    /// </summary>
    public float ExRectValue { get; set; }

    /// <summary>
    /// Installs the rectangle lookups and the optional attached-character check. Unless both
    /// rectangle delegates are set, rectangle conditions fail.
    /// </summary>
    public void SetRectDelegate(EventerData.GetRectDelegate _del, EventerData.GetRectsDelegate _dels, System.Func<bool> _isAttach)
    {
        this.GetRectAction = _del;
        this.GetRectsAction = _dels;
        this.IsAttachCharacterActive = _isAttach;
    }

    public EventerData.GetRectDelegate GetRectAction;

    public EventerData.GetRectsDelegate GetRectsAction;

    /// <summary>
    /// When null, the attached-character check counts as passed.
    /// </summary>
    public System.Func<bool> IsAttachCharacterActive;

    /// <summary>
    /// Set by the first plain Contain check, and it enables movement smoothing on later checks.
    /// </summary>
    private bool IsContainPrev;

    /// <summary>
    /// One-shot request to skip Contain smoothing on the next rectangle check.
    /// </summary>
    [System.NonSerialized]
    public bool IsContainIgnore;

    /// <summary>
    /// Together with ___isEventerData, caches the name check made by IsEvenData.
    /// </summary>
    private bool IsGetEventerData;

    private bool ___isEventerData;

    /// <summary>
    /// Target position from the latest Contain check.
    /// </summary>
    private Vector3 ContainPrevPos = Vector3.zero;

    /// <summary>
    /// Target position from the check before that, advanced in steps during smoothing.
    /// </summary>
    private Vector3 ContainNowPos = Vector3.zero;

    [SerializeField, Tooltip("イベントファイル名を入力してください")]
    private string eventFileName = string.Empty;
    [SerializeField, Tooltip("再生するイベント名を入力してください")]
    private string playEventName = string.Empty;
    [SerializeField, Tooltip("再生後にイベントを削除するかどうかのカウントです。\nイベントが再生されるたびにカウントが減り、\n0 になると削除されます。\n-1 を指定した場合は削除されません。"), Range(-1f, 999f)]
    private int deleteCount = -1;
    [SerializeField, Tooltip("再生の条件を満たしてから、\n実際に再生するまでの待機時間を設定します。\n"), Range(0f, 100f)]
    private float playWaitTime;
    [SerializeField, Tooltip("同じイベントが再生中の場合に、\n新しくイベントの再生を許可するかどうかの判定です。")]
    private bool isMultiEventPlay;
    [SerializeField, Tooltip("イベント再生後、\n次のイベント判定を開始するまでの待機時間を設定します。\n"), Range(0f, 100f)]
    private float playAfterWaitTime;
    [SerializeField]
    private bool isSuccessPlayetStop;
    /// <summary>
    /// Zero hides the near icon in IsCheckIconShow, matching ePlayerNearIcon.NONE.
    /// </summary>
    [SerializeField]
    public int PlayerNearIcon = 1;
    // PlayerNearIcon の値
    public enum ePlayerNearIcon
    {
        NONE = 0    // アイコンなし
    }
    [SerializeField, Tooltip("イベントの再生条件に矩形を使用するかどうかの設定です。\nチェックを入れると矩形での判定を行います。")]
    private bool isRect = true;
    [SerializeField, Tooltip("イベントの再生条件にフラグ番号を使用するかどうかの設定です。\nチェックを入れるとフラグ番号での判定を行います。")]
    private bool isFlag = true;
    [SerializeField, Tooltip("イベントの再生条件にゲームデータを使用するかどうかの設定です。\nチェックを入れるとゲームデータでの判定を行います。")]
    private bool isGameData = true;
    [Header("Rect Settings"), Space, SerializeField, Tooltip("矩形の判定設定です。")]
    private EventerData.EventerRectClass rectSetting = new EventerData.EventerRectClass();
    [Header("Flag Settings"), Space, SerializeField, Tooltip("フラグの判定設定です。")]
    private EventerData.EventerFlagClass flagSetting = new EventerData.EventerFlagClass();
    [Header("Game Data Settings"), Space, SerializeField, Tooltip("ゲームデータの判定設定です。")]
    private EventerData.EventerGameDataClass gameDataSetting = new EventerData.EventerGameDataClass();
    /// <summary>
    /// Fills _rect and _pos for the given trigger kind.
    /// </summary>
    public delegate void GetRectDelegate(EventerData.eEventerRect _e, ref ExRect _rect, ref Vector3 _pos);

    /// <summary>
    /// Works like GetRectDelegate, with _index selecting a party member from -1 upward.
    /// </summary>
    public delegate void GetRectsDelegate(EventerData.eEventerRect _e, int _index, ref ExRect _rect, ref Vector3 _pos);

    /// <summary>
    /// Equals the three-step subdivision used for Contain smoothing in RunRectEventer.
    /// </summary>
    private const int CONTAIN_CORRECT_COUNT = 3;

    public enum eEventerRect
    {
        None,
        Self,
        NewCreate,
        MainPlayer,
        MainPlayerFrontCheck,
        PlayerParty,
        NonPlayer
    }

    public enum eRectRequirement
    {
        Collision,
        NotCollision,
        Contain
    }

    public enum eRectRequirementOption
    {
        None,
        TimeWait
    }

    public enum eFlagRequirement
    {
        And,
        Or
    }

    [System.Serializable]
    public class EventerRectClass
    {
        /// <summary>
        /// Without a BaseCharacterController on _obj, the rectangle is read without a direction.
        /// Otherwise the character's animation direction is passed to ExRect.Get.
        /// </summary>
        public ExRect GetNewCreateRect(GameObject _obj)
        {
            BaseCharacterController safeComponent = Util.GetSafeComponent<BaseCharacterController>(_obj);
            if (safeComponent == null)
            {
                return this.newCreateRect.Get();
            }
            return this.newCreateRect.Get(safeComponent.GetAnimDirection());
        }

        /// <summary>
        /// Writes the given position and size into the stored rectangle.
        /// </summary>
        public void SetNewCreateRect(int _x, int _y, int _w, int _h)
        {
            this.newCreateRect.Set(_x, _y, _w, _h);
        }

        public EventerData.eEventerRect SelfTrigger
        {
            get
            {
                return this.selfTrigger;
            }
            set
            {
                this.selfTrigger = value;
            }
        }

        public EventerData.eEventerRect TargetTrigger
        {
            get
            {
                return this.targetTrigger;
            }
            set
            {
                this.targetTrigger = value;
            }
        }

        public int TargetTriggerIndex
        {
            get
            {
                return this.targetTriggerIndex;
            }
            set
            {
                this.targetTriggerIndex = value;
            }
        }

        public EventerData.eRectRequirement CollisionType
        {
            get
            {
                return this.collisionType;
            }
            set
            {
                this.collisionType = value;
            }
        }

        public EventerData.eRectRequirementOption OptionKind
        {
            get
            {
                return this.optionKind;
            }
            set
            {
                this.optionKind = value;
            }
        }

        public float OptionValue
        {
            get
            {
                return this.optionValue;
            }
            set
            {
                this.optionValue = value;
            }
        }

        public ExRect NewCreateRect
        {
            get
            {
                return this.newCreateRect;
            }
            set
            {
                this.newCreateRect = value;
            }
        }

        [SerializeField, Tooltip("自分の判定です。\n設定した条件を TargetTrigger と満たしていればイベントを再生します。\nNone：なし\nSelf：自分の判定。キャラについてない場合は無効\nNewCreate：新しく判定を作成\nMainPlayer：MainPlayerの判定\nMainPlayerFrontCheck：MainPlayerが前方を調べた時の判定\nPlayerParty：MainPlayer，SubPlayer全てとの判定\nNonPlayer : NonPlayerとの判定")]
        private EventerData.eEventerRect selfTrigger;
        [SerializeField, Tooltip("相手の判定です。\n設定した条件を SelfTrigger と満たしていればイベントを再生します。\nNone：なし\nSelf：自分の判定。キャラについてない場合は無効\nNewCreate：新しく判定を作成\nMainPlayer：MainPlayerの判定\nMainPlayerFrontCheck：MainPlayerが前方を調べた時の判定\nPlayerParty：MainPlayer，SubPlayer全てとの判定\nNonPlayer : NonPlayerとの判定")]
        private EventerData.eEventerRect targetTrigger;
        [SerializeField, Tooltip("判定の条件を設定してください。\nSelfTrigger と TargetTrigger が、\n設定した条件を満たせばイベントを再生します。\nCollision：接触していれば\nNotCollision：接触していなければ\nContain：相手の判定が自分の判定に含まれていれば")]
        private EventerData.eRectRequirement collisionType;
        [SerializeField, Tooltip("判定の条件のオプションを設定してください。\nNone：なし\nTimeWait：指定時間条件を満たし続けるまで待機")]
        private EventerData.eRectRequirementOption optionKind;
        [SerializeField, Tooltip("判定の条件のオプションを設定してください。\nNone：なし\nTimeWait：待機する時間（s）")]
        private float optionValue;
        [SerializeField, Tooltip("相手の配列番号です。\nNonPlayer を選択した場合のみ使用されます。"), Range(-1f, 999f)]
        private int targetTriggerIndex = -1;
        [SerializeField, Tooltip("新しく作成する矩形の位置を設定してください。")]
        private ExRect newCreateRect = new ExRect(0, 0, 0, 0);
    }

    [System.Serializable]
    public class EventerFlagClass
    {
        /// <summary>
        /// Replaces the array with _length zeros, discarding earlier numbers.
        /// </summary>
        public void AllocFlagNumber(int _length)
        {
            this.flagNumber = new int[_length];
        }

        /// <summary>
        /// _index must lie within the array allocated by AllocFlagNumber or SetFlagNumber.
        /// </summary>
        public void SetFlagNumber(int _index, int _value)
        {
            this.flagNumber[_index] = _value;
        }

        public int GetFlagNumber(int _index)
        {
            return this.flagNumber[_index];
        }

        /// <summary>
        /// And needs every listed flag set and passes on an empty list. Or needs any one flag and
        /// fails on an empty list. A mode other than And or Or fails.
        /// </summary>
        public bool IsFlagCheck(GEvent _evt)
        {
            EventerData.eFlagRequirement flagTrigger = this.FlagTrigger;
            if (flagTrigger != EventerData.eFlagRequirement.And)
            {
                if (flagTrigger != EventerData.eFlagRequirement.Or)
                {
                    return false;
                }
                int num = this.flagNumber.Length;
                for (int i = 0; i < num; i++)
                {
                    if (_evt.CheckFlag(this.flagNumber[i]))
                    {
                        return true;
                    }
                }
                return false;
            }
            else
            {
                int num2 = this.flagNumber.Length;
                for (int j = 0; j < num2; j++)
                {
                    if (!_evt.CheckFlag(this.flagNumber[j]))
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        /// <summary>
        /// Copies the values into a new array, so later changes to _list do not reach the stored
        /// flags.
        /// </summary>
        public void SetFlagNumber(List<int> _list)
        {
            int count = _list.Count;
            if (count == 0)
            {
                return;
            }
            this.flagNumber = new int[count];
            for (int i = 0; i < count; i++)
            {
                this.flagNumber[i] = _list[i];
            }
        }

        public EventerData.eFlagRequirement FlagTrigger
        {
            get
            {
                return this.flagTrigger;
            }
            set
            {
                this.flagTrigger = value;
            }
        }

        public int[] FlagNumber
        {
            get
            {
                return this.flagNumber;
            }
            set
            {
                this.flagNumber = value;
            }
        }

        /// <summary>
        /// Chooses between the And and Or rules applied by IsFlagCheck.
        /// </summary>
        [SerializeField, Tooltip("フラグ判定の種類です。\nAnd : 全ての条件を達しているかどうか\nOr : いずれかの条件が達成されているかどうか")]
        private EventerData.eFlagRequirement flagTrigger;
        [SerializeField, Tooltip("判定に使用するフラグ番号を設定してください。")]
        private int[] flagNumber;
    }

    [System.Serializable]
    public class EventerGameDataClass
    {
        /// <summary>
        /// These six values are passed as they are to OriginalGameData by RunGameDataEventer.
        /// </summary>
        [SerializeField]
        private int dataA;
        [SerializeField]
        private int targetA;
        [SerializeField]
        private int numA;
        [SerializeField]
        private int typeB;
        [SerializeField]
        private int dataB;
        [SerializeField]
        private int dataC = 6;

        public int DataA
        {
            get
            {
                return this.dataA;
            }
            set
            {
                this.dataA = value;
            }
        }

        public int TargetA
        {
            get
            {
                return this.targetA;
            }
            set
            {
                this.targetA = value;
            }
        }

        public int NumA
        {
            get
            {
                return this.numA;
            }
            set
            {
                this.numA = value;
            }
        }

        public int TypeB
        {
            get
            {
                return this.typeB;
            }
            set
            {
                this.typeB = value;
            }
        }

        public int DataB
        {
            get
            {
                return this.dataB;
            }
            set
            {
                this.dataB = value;
            }
        }

        public int DataC
        {
            get
            {
                return this.dataC;
            }
            set
            {
                this.dataC = value;
            }
        }
    }
}

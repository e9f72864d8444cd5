/*
 * Drives a non-player character in one of two ways. While IsFrontTraking is set by joining a
 * party, direction updates are handed to a FrontCharacterTraking helper using the party number.
 * Otherwise, when the character is not already moving, the chosen ActionKind decides its next
 * step. In TimeMove mode that step is a wait, then a delay, then a random one-axis move. The isEx
 * flags and exFloat timestamps carry that cycle across frames.
 */
using UnityEngine;

public class NonPlayerGeneric : NonPlayerController {
    public enum eNonPlayerActionKind {
        None,
        TimeMove,
    }

    [SerializeField, Tooltip("隊列の番号を設定してください。\n番号が若い順に整列されます。"), Range(0, 10)]
    int partyNumber = 0;
    public int PartyNumber { get { return partyNumber; } set { partyNumber = value;}}

    #region NonPlayerActionSettings
    [SerializeField, Tooltip("NPCの行動を設定してください。\n行動の内容はデフォルトの設定になります。\nNone：行動を行いません。\nTimeMove：１秒停止した後、０～４秒以内にいずれかの方向へ１歩移動します。"), Header("ActionSettings"), Space]
    eNonPlayerActionKind actionKind = eNonPlayerActionKind.None;
    /// <summary>
    /// Changing the kind clears the TimeMove flags and timers, so a cycle in progress does not
    /// carry over into the new behaviour.
    /// </summary>
    public eNonPlayerActionKind ActionKind { get { return actionKind; } set { actionKind = value; InitEx(); } }

    [SerializeField, Tooltip("行動設定の時間指定をゲーム内時間ではなく、\n現実の時間で判定するかどうかの設定です。"), Header("ActionOptions"),Space]
    bool isActionRealTime;
    /// <summary>
    /// When set, timing uses real time since startup, so the waits are not scaled or paused by
    /// Time.timeScale.
    /// </summary>
    public bool IsActionRealTime { get { return isActionRealTime; } set { isActionRealTime = value; } }

    [SerializeField, Tooltip("ActionOption を使用するかどうかの判定です。\nチェックを入れた場合は、\nActioOption を設定してください。\nチェックをはずした場合は、\nデフォルトの設定で処理を行います")]
    bool isActionOption = false;
    public bool IsActionOption { get { return isActionOption; } set { isActionOption = value; } }

    public bool IsFrontTraking = false;

    [System.Serializable]
    public class ActionOptionClass {
        [SerializeField] float exValue_0;
        [SerializeField] float exValue_1;
        [SerializeField] float exValue_2;
        [SerializeField] float exValue_3;
        [SerializeField] float exValue_4;
        [SerializeField] float exValue_5;
        public float ExValue_0 { get { return exValue_0; } set { exValue_0 = value; } }
        public float ExValue_1 { get { return exValue_1; } set { exValue_1 = value; } }
        public float ExValue_2 { get { return exValue_2; } set { exValue_2 = value; } }
        public float ExValue_3 { get { return exValue_3; } set { exValue_3 = value; } }
        public float ExValue_4 { get { return exValue_4; } set { exValue_4 = value; } }
        public float ExValue_5 { get { return exValue_5; } set { exValue_5 = value; } }

    }
    [SerializeField, Tooltip("行動の詳細設定です。\n使用する場合は IsActionOption にチェックを入れてください。\n行動ごとに項目の内容が変わるので、\n詳細は別でまとめます。")]
    ActionOptionClass actionOption = new ActionOptionClass();
    public ActionOptionClass ActionOption { get { return actionOption; } set { actionOption = value; } }
    #endregion

    #region Extended Action Setting
    /// <summary>
    /// isEx[0..2] mark the TimeMove phases that have been reached. exFloat holds the wait length
    /// and its start time, then the delay length and its start time.
    /// </summary>
    bool[] isEx = new bool[3];
    float[] exFloat = new float[4];
    #endregion

    FrontCharacterTraking FrontTraking = new FrontCharacterTraking();

    protected override void Awake() {
        base.Awake();
        InitEx();
    }

    void InitEx() {
        for (int i = 0; i < isEx.Length; i++) {
            isEx[i] = false;
        }
        for (int i = 0; i < exFloat.Length; i++) {
            exFloat[i] = 0f;
        }
    }

    protected override void Start() {
        base.Start();
    }

    public override int GetPartyNumber()
    {
        return PartyNumber;
    }

    /// <summary>
    /// Both timestamps of a TimeMove cycle come from here, so switching IsActionRealTime in the
    /// middle of a cycle compares times from two different clocks.
    /// </summary>
    float GetNowTime() {
        if (IsActionRealTime) {
            return Time.realtimeSinceStartup;
        } else {
            return Time.time;
        }
    }

    /// <summary>
    /// The integer Random.Range excludes its upper bound, so the result is 0 to 3, one for each of
    /// the four axis directions.
    /// </summary>
    Vector3 GetRandomMoveDirection() {
        switch (Random.Range(0, 4)) {
            case 0: return new Vector3( 0f, 1f, 0f);
            case 1: return new Vector3( 0f,-1f, 0f);
            case 2: return new Vector3( 1f, 0f, 0f);
            default: return new Vector3(-1f, 0f, 0f);
        }
    }

    public override bool IsNowFrontTraking()
    {
        return IsFrontTraking;
    }

    protected override void UpdateNextDirectionSubPlayer(Vector3 _pos)
    {
        FrontTraking.CheckNextDirection(this, _pos, PartyNumber);
    }

    public override void AddParty(int _number) {
        IsFrontTraking = true;
        PartyNumber = _number;
    }

    /// <summary>
    /// A party number of -1 takes the character out of the ordering once front tracking is off.
    /// </summary>
    public override void DelParty() {
        IsFrontTraking = false;
        PartyNumber = -1;
    }

    public override void ChangePartyNumber(int _number) {
        PartyNumber = _number;
    }

    public override void SetTrakingTargetFront(bool _isActive) {
        FrontTraking.IsTargetFront = _isActive;
    }

    public override void UpdateDirectionNpc() {
        if (IsFrontTraking) {
            FrontTraking.UpdateFrontTraking(this, PartyNumber, false);
        } else {
            // A new action is only chosen between moves; while a move is running, the queued next
            // direction is cleared instead.
            if (!IsNowMove) {
                switch (ActionKind) {
                    case eNonPlayerActionKind.None:
                        // With no action, the direction is zeroed unless IsWaitHolding keeps the
                        // current one.
                        if (!IsWaitHolding) {
                            MoveDirection = Vector3.zero;
                        }
                        break;

                    case eNonPlayerActionKind.TimeMove: {
                            // With options off, the defaults are a 1 s wait, a delay of 0 to 4 s
                            // and a one-step move. With options on, ExValue_0 to ExValue_5 supply
                            // these values as pairs of bounds.
                            float time_1 = IsActionOption ? ActionOption.ExValue_0 : 1f;
                            float time_2 = IsActionOption ? ActionOption.ExValue_1 : 1f;
                            float timeMove_1 = IsActionOption ? ActionOption.ExValue_2 : 0f;
                            float timeMove_2 = IsActionOption ? ActionOption.ExValue_3 : 4f;
                            int move_1 = IsActionOption ? (int)ActionOption.ExValue_4 : 1;
                            int move_2 = IsActionOption ? (int)ActionOption.ExValue_5 : 1;

                            // The three phase checks run in order within one call. A phase that
                            // finishes can therefore let the next one start on the same frame, for
                            // example when the delay is 0.
                            if (!isEx[0] && !isEx[1] && !isEx[2]) {
                                isEx[0] = true;
                                if (time_1 == time_2) {
                                    exFloat[0] = time_1;
                                } else {
                                    // The float Random.Range includes both bounds; equal bounds
                                    // skip the random draw and use the value directly.
                                    exFloat[0] = Random.Range(time_1, time_2);
                                }
                                exFloat[1] = GetNowTime();
                            }
                            // Phase two begins once the wait has passed. It picks the delay before
                            // moving and stamps when that delay started.
                            if (isEx[0] && !isEx[1] && !isEx[2]) {
                                if (GetNowTime() - exFloat[1] >= exFloat[0]) {
                                    isEx[1] = true;
                                    if (timeMove_1 == timeMove_2) {
                                        exFloat[2] = timeMove_1;
                                    } else {
                                        exFloat[2] = Random.Range(timeMove_1, timeMove_2);
                                    }
                                    exFloat[3] = GetNowTime();
                                }
                            }
                            if (isEx[0] && isEx[1] && !isEx[2]) {
                                if (GetNowTime() - exFloat[3] >= exFloat[2]) {
                                    isEx[2] = true;
                                    if (move_1 == move_2) {
                                        MoveLength = move_1;
                                    } else {
                                        // The integer Random.Range excludes its maximum. For
                                        // example, bounds of 1 and 3 give a length of 1 or 2,
                                        // never 3.
                                        MoveLength = Random.Range(move_1, move_2);
                                    }
                                    MoveDirection = GetRandomMoveDirection();

                                    // Clearing all flags lets the next call start a fresh wait, so
                                    // the cycle repeats for as long as TimeMove is active.
                                    isEx[0] = false;
                                    isEx[1] = false;
                                    isEx[2] = false;
                                }
                            }
                        } break;
                }
            } else {
                NextMoveDirection = Vector3.zero;
            }
            // Runs on every update that is not tracking, whether or not a new direction was
            // chosen.
            UpdateDirectionAnimation();
        }
    }

    /// <summary>
    /// A character that is not in front tracking reports false without doing anything.
    /// </summary>
    public override bool UpdateDirectionNpc(bool _isCall)
    {
        if (IsFrontTraking) {
            return FrontTraking.UpdateFrontTraking(this, PartyNumber, _isCall);
        }

        return false;
    }
}

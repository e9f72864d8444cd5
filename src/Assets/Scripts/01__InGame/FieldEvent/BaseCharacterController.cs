/*
 * Grid-stepping movement shared by the field's main character, party members and NPCs. Each step
 * runs from MoveStartPos to MoveTargetPos, one CELL_SIZE apart in parent-local space. StartMove
 * picks the next unit direction, tests map and character collision and arms the step. UpdateMove
 * spends speed times deltaTime, chaining into further steps within the same frame, and EndMove
 * decides the following direction. Event commands set through SetCommandMove or SetCommandMovePos
 * override input until their length runs out or the target is reached. Front collisions are
 * debounced through the FrontColl properties, and the directional animation and speed component on
 * the same GameObject are fetched lazily.
 */
using UnityEngine;
using CreativeSpore.RpgMapEditor;

/// <summary>
/// フィールドのキャラクター（主人公・パーティ・ＮＰＣ）の基底クラス
/// マス目単位の移動、マップとキャラクターの衝突、向きとアニメーションを制御する
/// 移動は CharacterManager.DoFixedUpdate から UpdateMove で行われる
/// </summary>
public class BaseCharacterController : MonoBehaviour
{
    /// <summary>
    /// Returned by GetMoveState. CharacterManager passes it to followers through
    /// GetFrontPlayerMoveState.
    /// </summary>
    public enum eMoveState
    {
        Move,       // 移動中
        Stop,       // 停止中
        Coll,       // 前方に衝突して停止中
    }

    public const float CELL_SIZE = 0.24f;               // １マスの大きさ
    private const float FRONT_COLL_WAIT = 0.1f;         // 前方に衝突してから衝突扱いにするまでの時間
    private const float FRONT_COLL_RECHECK = 0.1f;      // 衝突扱いの後、前方を再判定するまでの時間

    [SerializeField]
    [Tooltip("他のキャラクターとの接触判定を行うかどうかの判定です。\nチェックをはずすとすり抜けます。")]
    private bool isColl = true;

    /// <summary>
    /// The rect is in cells around the position. Margin and size are multiplied by CELL_SIZE for
    /// hit tests and gizmos, and a zero width or height never hits anything.
    /// </summary>
    [SerializeField]
    [Tooltip("接触判定の矩形を設定してください。\n数値はマス目の数で指定してください。")]
    private ExRect collRect = new ExRect(0, 0, 1, 1);

    [SerializeField]
    [Tooltip("影のスプライトをアタッチしてください。")]
    private SpriteRenderer shadowSprite;

    [SerializeField]
    [Tooltip("停止中もアニメーションを再生するかどうかの判定です。")]
    private bool isIdleAnimation = true;

    public bool IsColl { get { return isColl; } set { isColl = value; } }
    public ExRect CollRect { get { return collRect; } set { collRect = value; } }
    public SpriteRenderer ShadowSprite { get { return shadowSprite; } set { shadowSprite = value; } }
    public bool IsIdleAnimation { get { return isIdleAnimation; } set { isIdleAnimation = value; } }

    public eCharacterKind CharaKind { get; protected set; }
    /// <summary>
    /// Together with CharaKind, this is the key events use to find a character through
    /// CharacterManager.GetCharCtrlClass.
    /// </summary>
    public int CharaNumber { get; set; }

    /// <summary>
    /// 移動方向（向き）
    /// </summary>
    public Vector3 MoveDirection { get; set; }

    /// <summary>
    /// 今のマスの移動が終わった後の移動方向
    /// </summary>
    public Vector3 NextMoveDirection { get; set; }

    /// <summary>
    /// 残りの移動マス数（0 の時は制限なし）
    /// </summary>
    public int MoveLength { get; set; }

    /// <summary>
    /// マスの間を移動中か
    /// </summary>
    public bool IsNowMove { get; set; }

    /// <summary>
    /// その場に留まり、向きだけ変える
    /// </summary>
    public bool IsWaitHolding { get; set; }

    /// <summary>
    /// イベントの移動命令を実行中か
    /// </summary>
    public bool IsCommandMove { get; private set; }

    // 前方の衝突の保存（主人公は入力方向が変わった時にリセットする）
    protected int FrontCollDirSave { get; set; }                // 衝突した向き（eAnimDir） -1:なし
    protected float FrontCollDirSaveF { get; set; }             // 衝突し始めた時刻
    protected Vector3 FrontCollDirSaveVec { get; set; }         // 判定した入力方向
    protected float FrontCollWaitTimeSave { get; set; }         // 衝突扱いにした時刻 -1:まだ
    protected float FrontCollWaitTimeSave_After { get; set; }   // 前方を再判定する時刻

    // イベントの移動命令
    private bool IsCommandPos;
    /// <summary>
    /// True when the current step was started by an event command. It is kept apart from
    /// IsCommandMove because the command may end on arrival, and EndMove and the turn-back check
    /// need to know how the step began.
    /// </summary>
    private bool IsCommandStep;
    private Vector3 CommandDirection;
    private int CommandLength;
    private Vector3 CommandPos;
    /// <summary>
    /// -1 means face the direction of motion. 0 to 3 are event direction numbers converted by
    /// ConvertEventDir.
    /// </summary>
    private int CommandHoldDir = -1;

    /// <summary>
    /// These are the two ends of the current step. They are equal when idle, and UpdateMove swaps
    /// them when input turns back mid-step.
    /// </summary>
    private Vector3 MoveStartPos;
    private Vector3 MoveTargetPos;
    /// <summary>
    /// Speed multiplier set per step in StartMove: 1 for commands, otherwise the input vector's
    /// length but never below 1.
    /// </summary>
    private float MoveSpeedRate = 1.0f;

    /// <summary>
    /// FrontCollDirSaveVec is reset only here, because InitFrontColl does not touch it.
    /// </summary>
    protected virtual void Awake()
    {
        MoveDirection = Vector3.zero;
        NextMoveDirection = Vector3.zero;
        MoveLength = 0;
        IsNowMove = false;
        IsWaitHolding = false;
        FrontCollDirSaveVec = Vector3.zero;
        InitFrontColl();
    }

    protected virtual void Start()
    {
        ChangePositionAfter();
    }

    //============================================
    // 移動
    //============================================
    /// <summary>
    /// 外部から位置を変更した後に呼ぶ。今の位置から移動をやり直す
    /// </summary>
    public void ChangePositionAfter()
    {
        // Clearing IsNowMove abandons any half-finished step. Both ends collapse onto the current
        // position, and the collision debounce restarts.
        IsNowMove = false;
        MoveStartPos = transform.localPosition;
        MoveTargetPos = transform.localPosition;
        InitFrontColl();
    }

    /// <summary>
    /// 移動を止める。マスの間にいる時は近い方のマスに合わせる
    /// </summary>
    public void StopMove()
    {
        EndCommandMove();
        MoveDirection = Vector3.zero;
        NextMoveDirection = Vector3.zero;
        MoveLength = 0;
        if (IsNowMove)
        {
            Vector3 m_pos = transform.localPosition;
            // Snaps to whichever step end is nearer, compared with squared distances, and keeps
            // the current z. For example, 0.15 into a 0.24 step snaps to the target, while 0.10
            // snaps back to the start.
            Vector3 m_set = (MoveTargetPos - m_pos).sqrMagnitude < (MoveStartPos - m_pos).sqrMagnitude ? MoveTargetPos : MoveStartPos;
            transform.localPosition = new Vector3(m_set.x, m_set.y, m_pos.z);
        }
        ChangePositionAfter();
        if (MoveCtrl != null)
        {
            // Tells the speed component the character is no longer running, when one exists.
            MoveCtrl.RunMoveSpeed(false);
        }
        UpdateDirectionAnimation();
    }

    /// <summary>
    /// イベントからの移動命令（_dir の方向へ _length マス）
    /// </summary>
    /// <param name="_holdDir">移動中に向く方向（イベントの向き番号） -1:移動方向</param>
    public void SetCommandMove(Vector3 _dir, int _length, int _holdDir)
    {
        // A length of zero or less only turns the character to face _dir, and no command starts.
        if (_length <= 0)
        {
            ChangeDirection(GetAnimDir(_dir));
            return;
        }
        IsCommandMove = true;
        IsCommandPos = false;
        CommandDirection = _dir;
        CommandLength = _length;
        CommandHoldDir = _holdDir;
    }

    /// <summary>
    /// イベントからの移動命令（_pos の位置まで）
    /// </summary>
    /// <param name="_holdDir">移動中に向く方向（イベントの向き番号） -1:移動方向</param>
    public void SetCommandMovePos(Vector3 _pos, int _holdDir)
    {
        // No length is stored here. GetStepDirection ends this command once the character is
        // within half a cell of _pos on both axes.
        IsCommandMove = true;
        IsCommandPos = true;
        CommandPos = _pos;
        CommandHoldDir = _holdDir;
    }

    private void EndCommandMove()
    {
        // Does nothing when no command is active, so StopMove can call it every time. Clearing
        // both direction fields stops input movement from resuming in the command's direction.
        if (!IsCommandMove)
        {
            return;
        }
        IsCommandMove = false;
        CommandHoldDir = -1;
        MoveDirection = Vector3.zero;
        NextMoveDirection = Vector3.zero;
    }

    /// <summary>
    /// 移動処理（CharacterManager.DoFixedUpdate から呼ばれる）
    /// </summary>
    /// <returns>マスに到着した時 true</returns>
    public bool UpdateMove()
    {
        // When idle, StartMove is tried first. If no step can begin, the running flag is cleared
        // and false is returned.
        if (!IsNowMove && !StartMove())
        {
            if (MoveCtrl != null)
            {
                MoveCtrl.RunMoveSpeed(false);
            }
            return false;
        }
        if (MoveCtrl != null)
        {
            MoveCtrl.RunMoveSpeed(true);
        }

        bool m_isArrive = false;
        // This is the distance budget for the frame, spent across step boundaries so fast movement
        // does not pause at each cell. For example, speed 3 with deltaTime 0.1 gives 0.3, which
        // finishes a 0.24 step and carries 0.06 into the next one.
        float m_len = GetMoveSpeed() * Time.deltaTime;
        while (IsNowMove && m_len > 0f)
        {
            // 入力が逆向きになったら元のマスへ引き返す
            Vector3 m_step = MoveTargetPos - MoveStartPos;
            // Turning back applies only to steps that input started. The override receives the
            // signs of the current step, and swapping the ends makes the old start the new target
            // from the current position.
            if (!IsCommandStep && IsInputVectorRevers(GetSign(m_step.x), GetSign(m_step.y)))
            {
                MoveTargetPos = MoveStartPos;
                MoveStartPos = MoveStartPos + m_step;
                MoveDirection = NextMoveDirection;
            }

            Vector3 m_pos = transform.localPosition;
            Vector3 m_rest = new Vector3(MoveTargetPos.x - m_pos.x, MoveTargetPos.y - m_pos.y, 0f);
            float m_dist = m_rest.magnitude;
            // If the target is out of reach this frame, the character moves proportionally along
            // the remaining vector. z is unchanged because m_rest has zero z.
            if (m_dist > m_len)
            {
                transform.localPosition = m_pos + m_rest * (m_len / m_dist);
                break;
            }
            // Arrival snaps exactly onto the target so that float error does not accumulate over
            // many cells.
            transform.localPosition = new Vector3(MoveTargetPos.x, MoveTargetPos.y, m_pos.z);
            m_len -= m_dist;
            IsNowMove = false;
            m_isArrive = true;
            // EndMove runs before the next StartMove so that command counters and the next
            // direction are already updated.
            EndMove();

            // 続けて次のマスへ
            if (!StartMove())
            {
                break;
            }
        }
        UpdateDirectionAnimation();
        return m_isArrive;
    }

    /// <summary>
    /// 次のマスへの移動を始める
    /// </summary>
    /// <returns>移動を始めた時 true</returns>
    private bool StartMove()
    {
        // Order of work: get the direction, set the speed rate, face, honour IsWaitHolding, test
        // the front cell, optionally auto-turn, then arm the step.
        Vector3 m_dir = GetStepDirection();
        if (m_dir == Vector3.zero)
        {
            return false;
        }
        if (IsCommandMove)
        {
            MoveDirection = m_dir;
            MoveSpeedRate = 1.0f;
        }
        else
        {
            // For example, an input vector of length 1.5 moves at 1.5 times speed, and shorter
            // vectors still move at normal speed.
            MoveSpeedRate = Mathf.Max(1.0f, MoveDirection.magnitude);   // パッドのダッシュ
        }
        ChangeDirection(IsCommandMove && CommandHoldDir >= 0 ? ConvertEventDir(CommandHoldDir) : GetAnimDir(m_dir));

        // 向きだけ変える
        if (IsWaitHolding)
        {
            // The character has already turned to face m_dir, but no step starts while holding.
            return false;
        }

        Vector3 m_target = transform.localPosition + m_dir * CELL_SIZE;
        // m_target is parent-local. IsCollisionAt converts it for both the map test and the
        // character test.
        if (IsCheckFrontColl(m_target, m_dir))
        {
            if (!IsAutoTurn(ref m_dir))
            {
                return false;
            }
            m_target = transform.localPosition + m_dir * CELL_SIZE;
            MoveDirection = m_dir;
            ChangeDirection(GetAnimDir(m_dir));
        }
        // Starting a step clears the collision history, so a later block waits the full delay
        // again.
        InitFrontColl();
        MoveStartPos = transform.localPosition;
        MoveTargetPos = m_target;
        IsCommandStep = IsCommandMove;
        IsNowMove = true;
        return true;
    }

    /// <summary>
    /// マスに到着した時の処理。次の移動方向を決める
    /// </summary>
    private void EndMove()
    {
        // Command steps bypass MoveLength and follower logic. A length command counts down one per
        // cell and ends at zero, while a position command ends only in GetStepDirection.
        if (IsCommandStep)
        {
            if (!IsCommandPos && --CommandLength <= 0)
            {
                EndCommandMove();
            }
            return;
        }

        // MoveLength counts the remaining cells. Starting from 3, the direction holds for two
        // arrivals, and on the third arrival the count reaches 0 and MoveDirection takes
        // NextMoveDirection.
        if (MoveLength > 0)
        {
            if (--MoveLength > 0)
            {
                return;
            }
        }
        else if (CharaKind == eCharacterKind.Sub || IsNowFrontTraking())
        {
            // For Sub characters and tracking NPCs, the override sets NextMoveDirection from the
            // world position before it is copied below.
            UpdateNextDirectionSubPlayer(transform.position);
        }
        MoveDirection = NextMoveDirection;
    }

    /// <summary>
    /// 次の１マスの方向（上下左右の単位ベクトル）
    /// </summary>
    private Vector3 GetStepDirection()
    {
        // Input and length commands use a stored vector. A position command rebuilds it each step
        // from the remaining distance, finishing x before y.
        Vector3 m_dir = MoveDirection;
        if (IsCommandMove)
        {
            m_dir = CommandDirection;
            if (IsCommandPos)
            {
                Vector3 m_rest = CommandPos - transform.localPosition;
                // Half a cell is the tolerance. For example, 0.13 left in x still steps, but 0.11
                // does not.
                if (Mathf.Abs(m_rest.x) >= CELL_SIZE * 0.5f)
                {
                    m_dir = new Vector3(m_rest.x, 0f, 0f);
                }
                else if (Mathf.Abs(m_rest.y) >= CELL_SIZE * 0.5f)
                {
                    m_dir = new Vector3(0f, m_rest.y, 0f);
                }
                else
                {
                    EndCommandMove();
                    return Vector3.zero;
                }
            }
        }

        // Reduces the vector to one axis, with ties going to x: (1,1) gives (1,0,0). A zero vector
        // gives zero, which StartMove treats as no move.
        if (Mathf.Abs(m_dir.x) >= Mathf.Abs(m_dir.y))
        {
            return new Vector3(GetSign(m_dir.x), 0f, 0f);
        }
        return new Vector3(0f, GetSign(m_dir.y), 0f);
    }

    private float GetMoveSpeed()
    {
        // 隊列で追従している時は主人公の速度に合わせる
        MainPlayerController m_main = CharacterManager.Instance.CtrlMain;
        // Followers match the main character's speed unless they are running a command. The m_main
        // != this test keeps the main character from asking itself.
        if (!IsCommandMove && m_main != null && m_main != this && (CharaKind == eCharacterKind.Sub || IsNowFrontTraking()))
        {
            return m_main.GetMoveSpeed();
        }
        if (MoveCtrl == null)
        {
            // Without a movement component the speed is 0, so UpdateMove spends no distance this
            // frame.
            return 0f;
        }
        return MoveCtrl.GetMoveSpeedNotInit() * MoveSpeedRate;
    }

    public eMoveState GetMoveState()
    {
        if (IsNowMove)
        {
            return eMoveState.Move;
        }
        // Coll is reported only after IsCheckFrontColl has marked the collision time.
        if (FrontCollWaitTimeSave >= 0f)
        {
            return eMoveState.Coll;
        }
        return eMoveState.Stop;
    }

    //============================================
    // 衝突
    //============================================
    /// <summary>
    /// マップの通れない場所か
    /// </summary>
    /// <param name="_pos">調べる位置（キャラクターの親から見た位置）</param>
    public bool IsCollisionMap(Vector3 _pos)
    {
        AutoTileMap m_map = AutoTileMap.Instance;
        if (m_map == null)
        {
            return false;
        }
        // The tile lookup needs a world position, so the parent-local point is transformed first.
        // Without a parent it is used as is.
        Vector3 m_world = transform.parent != null ? transform.parent.TransformPoint(_pos) : _pos;
        // Only PASSABLE and OVERLAY can be walked on, and every other type blocks. When there is
        // no AutoTileMap, nothing blocks.
        switch (m_map.GetAutotileCollisionAtPosition(m_world))
        {
            case eTileCollisionType.PASSABLE:
            case eTileCollisionType.OVERLAY:
                return false;
        }
        return true;
    }

    /// <summary>
    /// 移動先がマップかキャラクターに衝突するか
    /// 衝突し続けると FRONT_COLL_WAIT 後に衝突扱い（ＳＥ）になり、以降は FRONT_COLL_RECHECK ごとに再判定する
    /// </summary>
    private bool IsCheckFrontColl(Vector3 _target, Vector3 _dir)
    {
        int m_dirNo = (int)GetAnimDir(_dir);
        // While a marked collision in the same direction is still within its recheck time, this
        // reports blocked without testing again.
        if (FrontCollDirSave == m_dirNo && FrontCollWaitTimeSave >= 0f && FrontCollWaitTimeSave_After > Time.time)
        {
            return true;
        }
        if (!IsCollisionAt(_target))
        {
            return false;
        }

        // A new direction restarts the wait. For example, if blocked at time 5.00, the block is
        // marked as a collision at 5.10 or later and then rechecked every 0.1 s.
        if (FrontCollDirSave != m_dirNo)
        {
            FrontCollDirSave = m_dirNo;
            FrontCollDirSaveF = Time.time;
            FrontCollWaitTimeSave = -1.0f;
        }
        // The sound hook fires once per marked collision. Commands call UpdateToNPCPlaySe, and
        // input calls CollisionToNPCPlaySe, which forwards to the same hook by default.
        if (FrontCollWaitTimeSave < 0f && Time.time - FrontCollDirSaveF >= FRONT_COLL_WAIT)
        {
            FrontCollWaitTimeSave = Time.time;
            if (IsCommandMove)
            {
                UpdateToNPCPlaySe(transform.localPosition, _dir);
            }
            else
            {
                CollisionToNPCPlaySe(transform.localPosition, _dir);
            }
        }
        FrontCollWaitTimeSave_After = Time.time + FRONT_COLL_RECHECK;
        return true;
    }

    /// <summary>
    /// 自動方向転換：主人公が前方に衝突し続けて設定の時間（OriginalGameData.GetSysDirTime、-1:なし）が経った時、
    /// 左右のうち来た方向でない一方だけが通れるなら、そちらへ向きを変える（通路の曲がり角を曲がる）
    /// </summary>
    private bool IsAutoTurn(ref Vector3 _dir)
    {
        float m_time = SingletonMonoBehaviour<OriginalGameData>.Instance.GetSysDirTime();
        // Auto-turn applies only to the main character outside commands, with the setting enabled,
        // and after blocking for at least that long since the block began.
        if (CharaKind != eCharacterKind.Main || IsCommandMove || m_time < 0f || Time.time - FrontCollDirSaveF < m_time)
        {
            return false;
        }
        // The back direction reverses the last finished step, because a new step has not been
        // armed yet. Swapping x and y of a unit vector gives the two sides: for (1,0,0) they are
        // (0,1,0) and (0,-1,0).
        Vector3 m_step = MoveTargetPos - MoveStartPos;
        Vector3 m_back = new Vector3(-GetSign(m_step.x), -GetSign(m_step.y), 0f);
        Vector3 m_turn = Vector3.zero;
        foreach (Vector3 m_side in new[] { new Vector3(_dir.y, _dir.x, 0f), new Vector3(-_dir.y, -_dir.x, 0f) })
        {
            Vector3 m_target = transform.localPosition + m_side * CELL_SIZE;
            if (m_side == m_back || IsCollisionAt(m_target))
            {
                continue;
            }
            if (m_turn != Vector3.zero)
            {
                return false;   // 両方通れる時は曲がらない
            }
            m_turn = m_side;
        }
        _dir = m_turn;
        return m_turn != Vector3.zero;
    }

    /// <summary>
    /// 移動先がマップかキャラクターに衝突するか
    /// </summary>
    private bool IsCollisionAt(Vector3 _target)
    {
        // The map is tested first, and characters are checked only when the tile is free.
        return IsCollisionMap(_target) || CharacterManager.Instance.IsCollisionCharacter(this, _target);
    }

    private void InitFrontColl()
    {
        FrontCollDirSave = -1;
        FrontCollDirSaveF = -1.0f;
        FrontCollWaitTimeSave = -1.0f;
        FrontCollWaitTimeSave_After = -1.0f;
    }

    /// <summary>
    /// 移動先の位置（今のマスの移動が終わる位置）
    /// </summary>
    public Vector3 GetMoveTargetPosition()
    {
        // CharacterManager uses this to treat the cell a moving character is heading into as
        // occupied.
        return transform.parent != null ? transform.parent.TransformPoint(MoveTargetPos) : MoveTargetPos;
    }

    public ExRect GetCollRect()
    {
        return CollRect;
    }

    /// <summary>
    /// The hooks are empty here, and derived controllers may override them.
    /// </summary>
    protected virtual void UpdateToNPCPlaySe(Vector3 _pos, Vector3 _dir)
    {
    }

    protected virtual void CollisionToNPCPlaySe(Vector3 _pos, Vector3 _dir)
    {
        UpdateToNPCPlaySe(_pos, _dir);
    }

    public virtual void MapCollSeOnceDisable()
    {
    }

    /// <summary>
    /// The base class never turns back mid-step.
    /// </summary>
    protected virtual bool IsInputVectorRevers(int _x, int _y)
    {
        return false;
    }

    //============================================
    // 向き・アニメーション
    //============================================
    public virtual void UpdateDirection(Vector3 _dir)
    {
        // Mid-step, only the next direction changes. The current step keeps its direction until
        // EndMove copies NextMoveDirection.
        NextMoveDirection = _dir;
        if (IsNowMove == false)
        {
            MoveDirection = _dir;
        }
    }

    /// <summary>
    /// 移動方向をアニメーションの向きと再生に反映する
    /// </summary>
    public void UpdateDirectionAnimation()
    {
        if (DirAnim == null)
        {
            return;
        }
        // A held facing from a command overrides the movement direction, and a zero direction
        // keeps the last facing.
        if (IsCommandMove && CommandHoldDir >= 0)
        {
            DirAnim.AnimDirection = ConvertEventDir(CommandHoldDir);
        }
        else if (MoveDirection != Vector3.zero)
        {
            DirAnim.AnimDirection = GetAnimDir(MoveDirection);
        }
        // The animation plays while moving, and also when idle if IsIdleAnimation is set.
        DirAnim.IsPlaying = IsNowMove || IsIdleAnimation;
    }

    public void ChangeDirection(eAnimDir _dir)
    {
        if (DirAnim != null)
        {
            DirAnim.AnimDirection = _dir;
        }
    }

    /// <summary>
    /// 向いている方向
    /// </summary>
    public Vector2 GetAnimDirection()
    {
        // Without a DirectionalAnimation, the facing is treated as down.
        return GetDirVector(DirAnim != null ? DirAnim.AnimDirection : eAnimDir.Down);
    }

    //============================================
    // 隊列（SubPlayerController / NonPlayerGeneric が上書きする）
    //============================================
    protected virtual void UpdateNextDirectionSubPlayer(Vector3 _pos)
    {
    }

    public virtual bool UpdateDirectionSubPlayer(bool _isCall)
    {
        return false;
    }

    public virtual int GetPartyNumber()
    {
        return -1;
    }

    public virtual void ChangePartyNumber(int _number)
    {
    }

    public virtual void AddParty(int _number)
    {
    }

    public virtual void DelParty()
    {
    }

    public virtual bool IsNowFrontTraking()
    {
        return false;
    }

    //============================================
    // 共通
    //============================================
    /// <summary>
    /// イベントファイルの向き番号（0:上 1:下 2:右 3:左）をアニメーションの向きにする
    /// </summary>
    public static eAnimDir ConvertEventDir(int _dir)
    {
        // 1 and any unlisted value map to down.
        switch (_dir)
        {
            case 0: return eAnimDir.Up;
            case 2: return eAnimDir.Right;
            case 3: return eAnimDir.Left;
            default: return eAnimDir.Down;
        }
    }

    public static eAnimDir GetAnimDir(Vector3 _dir)
    {
        // Ties go to horizontal, and a zero vector gives Left because x is not greater than 0.
        if (Mathf.Abs(_dir.x) >= Mathf.Abs(_dir.y))
        {
            return _dir.x > 0f ? eAnimDir.Right : eAnimDir.Left;
        }
        return _dir.y > 0f ? eAnimDir.Up : eAnimDir.Down;
    }

    public static Vector2 GetDirVector(eAnimDir _dir)
    {
        switch (_dir)
        {
            case eAnimDir.Left: return Vector2.left;
            case eAnimDir.Right: return Vector2.right;
            case eAnimDir.Up: return Vector2.up;
            default: return Vector2.down;
        }
    }

    private static int GetSign(float _value)
    {
        return _value > 0f ? 1 : _value < 0f ? -1 : 0;
    }

    protected void DrawGizmosCube(bool _isWire, ExRect _rect)
    {
        Vector3 m_pos = transform.position;
        // Margin and size are cell counts, scaled by CELL_SIZE around the world position.
        Vector3 m_center = new Vector3(_rect.marginX * CELL_SIZE + m_pos.x, _rect.marginY * CELL_SIZE + m_pos.y, m_pos.z);
        Vector3 m_size = new Vector3(_rect.sizeW * CELL_SIZE, _rect.sizeH * CELL_SIZE, 0f);
        if (_isWire)
        {
            Gizmos.DrawWireCube(m_center, m_size);
        }
        else
        {
            Gizmos.DrawCube(m_center, m_size);
        }
    }

    protected virtual void OnDrawGizmos()
    {
        // 接触判定（判定なしは枠のみ）
        Gizmos.color = new Color(0f, 0.8f, 0.8f);
        DrawGizmosCube(!IsColl, GetCollRect());
    }

    private DirectionalAnimation DirAnim
    {
        get
        {
            // The component is cached after the first successful GetComponent, and the lookup
            // repeats while it is still null.
            if (___dirAnim == null) { ___dirAnim = GetComponent<DirectionalAnimation>(); } return ___dirAnim;
        }
    }
    private DirectionalAnimation ___dirAnim;

    private BaseCharacterMove MoveCtrl
    {
        get
        {
            if (___moveCtrl == null) { ___moveCtrl = GetComponent<BaseCharacterMove>(); } return ___moveCtrl;
        }
    }
    private BaseCharacterMove ___moveCtrl;
}

/*
 * A lazily created plain C# singleton that registers the field's characters, event objects and
 * encounter areas and drives them each frame. DoUpdate drops destroyed entries, turns NPCs and
 * followers, and polls event objects in order until one reports success. It then runs queued
 * deferred actions and handles speech icons, front checks and item pickups, while DoUpdateEventNow
 * does only the turning and deferred actions. DoFixedUpdate moves the main character first and
 * rolls for an encounter when it lands on a cell, then moves followers and NPCs. Events address
 * characters by kind and number through GetCharCtrlClass.
 */
using System.Collections.Generic;
using UnityEngine;
using CreativeSpore.RpgMapEditor;
using UserLibrary;

/// <summary>
/// フィールドのキャラクター（主人公・パーティ・ＮＰＣ）、イベント、エンカウントを管理するクラス
/// キャラクターは種類（eCharacterKind）と番号（CharaNumber）で指定する
/// FieldScene の Update から DoUpdate / DoUpdateEventNow、FixedUpdate から DoFixedUpdate が呼ばれる
/// </summary>
public class CharacterManager
{
    /// <summary>
    /// Two cells, 0.48 units, tested separately on x and y, so the area is a square.
    /// </summary>
    private const float EVENT_ICON_LENGTH = BaseCharacterController.CELL_SIZE * 2;     // 吹き出しアイコンを表示する主人公との距離

    private static CharacterManager ___instance;
    public static CharacterManager Instance
    {
        get
        {
            // Created on first access and never replaced, so the lists persist across scenes until
            // DataClear runs.
            if (___instance == null) { ___instance = new CharacterManager(); } return ___instance;
        }
    }

    public MainPlayerController CtrlMain { get; private set; }
    public List<SubPlayerController> CtrlSub { get; private set; }
    private List<NonPlayerController> CtrlNon = new List<NonPlayerController>();
    private List<FiledEventer> CtrlEventer = new List<FiledEventer>();
    private List<EncountData> CtrlEncount = new List<EncountData>();

    public bool IsMinimapUpdate { get; set; }           // ミニマップを更新するか
    public bool IsTreasureAlive { get; set; }           // マップに宝箱があるか
    public bool IsFieldItemAlive { get; set; }          // マップにフィールドアイテムがあるか
    public bool IsGateAlive { get; set; }               // マップにゲートがあるか
    public bool IsNonEncount { get; set; }              // エンカウントしない（イベント中）
    public bool IsPlayerEventSucessStop { get; set; }   // プレイヤー停止系のイベントが発動した

    /// <summary>
    /// Actions queued during an update run after the event loop, so the lists are not changed while
    /// they are being iterated.
    /// </summary>
    private List<System.Action> ListDeleter = new List<System.Action>();
    /// <summary>
    /// Increments for every registration and is not reset by MapChange or DataClear, so indexes
    /// stay unique for the manager's lifetime.
    /// </summary>
    private int EventerIndex = 0;

    private CharacterManager()
    {
        CtrlSub = new List<SubPlayerController>();
    }

    //============================================
    // 登録
    //============================================
    public void EntryMainPlayer(MainPlayerController _ctrl)
    {
        CtrlMain = _ctrl;
    }

    public void EntrySubPlayer(SubPlayerController _ctrl)
    {
        if (!CtrlSub.Contains(_ctrl)) CtrlSub.Add(_ctrl);
    }

    public void EntryNonPlayer(NonPlayerController _ctrl)
    {
        if (!CtrlNon.Contains(_ctrl)) CtrlNon.Add(_ctrl);
    }

    public void EntryEventer(FiledEventer _evt)
    {
        if (CtrlEventer.Contains(_evt))
        {
            return;
        }
        // The index handed to the event lets RemoveEventer find it later.
        _evt.CtrlIndex = EventerIndex++;
        CtrlEventer.Add(_evt);
    }

    public void RemoveEventer(int _index)
    {
        // This also drops destroyed entries, because Unity's == reports destroyed objects as null.
        CtrlEventer.RemoveAll(n => n == null || n.CtrlIndex == _index);
    }

    /// <summary>
    /// 更新処理の後に実行する処理（イベントの削除など）を追加する
    /// </summary>
    public void AddListDeleter(System.Action _action)
    {
        ListDeleter.Add(_action);
    }

    public void EntryEncountData(EncountData _data)
    {
        if (!CtrlEncount.Contains(_data)) CtrlEncount.Add(_data);
    }

    /// <summary>
    /// マップ切り替え時。マップのＮＰＣ・イベント・エンカウントは破棄されるので登録を外す
    /// </summary>
    public void MapChange()
    {
        // The party is stopped while the NPC list still exists, so tracking NPCs are stopped too.
        SetCharacterMoveStopParty();
        CtrlNon.Clear();
        CtrlEventer.Clear();
        CtrlEncount.Clear();
        ListDeleter.Clear();
        if (CtrlMain != null)
        {
            CtrlMain.MapCollSeOnceDisable();
        }
    }

    /// <summary>
    /// フィールドから別のシーンへ移る時。全ての登録を外す
    /// </summary>
    public void DataClear()
    {
        // Unlike MapChange, this also forgets the main and sub characters and resets both flags,
        // without stopping anyone first.
        CtrlMain = null;
        CtrlSub.Clear();
        CtrlNon.Clear();
        CtrlEventer.Clear();
        CtrlEncount.Clear();
        ListDeleter.Clear();
        IsNonEncount = false;
        IsPlayerEventSucessStop = false;
    }

    /// <summary>
    /// Unity's overloaded == makes destroyed components compare equal to null, so this prunes
    /// objects destroyed since the last frame.
    /// </summary>
    private void CleanList()
    {
        CtrlSub.RemoveAll(n => n == null);
        CtrlNon.RemoveAll(n => n == null);
        CtrlEventer.RemoveAll(n => n == null);
        CtrlEncount.RemoveAll(n => n == null);
    }

    private void RunListDeleter()
    {
        // The queue is copied and then cleared, so actions queued by running actions wait for the
        // next run instead of extending this one.
        System.Action[] m_list = ListDeleter.ToArray();
        ListDeleter.Clear();
        foreach (System.Action n in m_list)
        {
            n();
        }
    }

    //============================================
    // 更新
    //============================================
    /// <summary>
    /// 通常時の更新（イベントの発動、ＮＰＣとパーティの向き、宝箱・ゲート・フィールドアイテム）
    /// </summary>
    public void DoUpdate()
    {
        CleanList();
        UpdateCharacterDirection();

        // A copy is iterated because events may register or remove events. The loop stops at the
        // first event whose UpdateEventer returns true.
        foreach (FiledEventer n in CtrlEventer.ToArray())
        {
            if (n != null && n.isActiveAndEnabled && n.UpdateEventer())
            {
                break;
            }
        }
        RunListDeleter();

        // One-shot flag: it is consumed here, and the party is stopped after the events have run.
        if (IsPlayerEventSucessStop)
        {
            IsPlayerEventSucessStop = false;
            SetCharacterMoveStopParty();
        }

        UpdateEventIcon();
        if (CtrlMain != null)
        {
            UpdateFrontCheck();
            UpdateCollisionItem();
            // The confirm request is cleared after use, so it covers a single update.
            CtrlMain.IsFrontCheck = false;
        }
    }

    /// <summary>
    /// イベント・メッセージ中の更新（イベントの移動とパーティの追従のみ）
    /// </summary>
    public void DoUpdateEventNow()
    {
        CleanList();
        UpdateCharacterDirection();
        RunListDeleter();
        AllHideEventIcon();
        if (CtrlMain != null)
        {
            CtrlMain.IsFrontCheck = false;
        }
    }

    /// <summary>
    /// キャラクターの移動。主人公がマスに到着したらエンカウントを判定する
    /// </summary>
    public void DoFixedUpdate()
    {
        CleanList();
        // The encounter check runs only when UpdateMove reports arrival on a cell, so at most once
        // per DoFixedUpdate.
        if (CtrlMain != null && CtrlMain.gameObject.activeInHierarchy && CtrlMain.UpdateMove())
        {
            CheckEncount();
        }
        foreach (SubPlayerController n in CtrlSub.ToArray())
        {
            // Inactive objects are skipped but stay registered.
            if (n.gameObject.activeInHierarchy) n.UpdateMove();
        }
        foreach (NonPlayerController n in CtrlNon.ToArray())
        {
            if (n.gameObject.activeInHierarchy) n.UpdateMove();
        }
    }

    private void UpdateCharacterDirection()
    {
        foreach (NonPlayerController n in CtrlNon.ToArray())
        {
            if (n.gameObject.activeInHierarchy) n.UpdateDirectionNpc();
        }
        foreach (SubPlayerController n in CtrlSub.ToArray())
        {
            if (n.gameObject.activeInHierarchy) n.UpdateDirectionSubPlayer(false);
        }
    }

    /// <summary>
    /// 主人公が近くにいるイベントの吹き出しアイコンを表示する
    /// </summary>
    private void UpdateEventIcon()
    {
        if (CtrlMain == null)
        {
            return;
        }
        Vector3 m_main = CtrlMain.transform.position;
        foreach (FiledEventer n in CtrlEventer)
        {
            if (n == null || !n.isActiveAndEnabled || n.EmoCtrl == null)
            {
                continue;
            }
            Vector3 m_dist = n.transform.position - m_main;
            // The icon is shown when within range on both axes and both event conditions pass.
            // Otherwise it is turned off, but only if it is currently active.
            if (Mathf.Abs(m_dist.x) <= EVENT_ICON_LENGTH && Mathf.Abs(m_dist.y) <= EVENT_ICON_LENGTH &&
                n.EvData.IsCheckIconShow() && n.EvData.IsCheckIconShow_2())
            {
                n.EmoCtrl.OnEmotion();
            }
            else if (n.EmoCtrl.IsCheckActive())
            {
                n.EmoCtrl.OffEmotion();
            }
        }
    }

    public void AllHideEventIcon()
    {
        foreach (FiledEventer n in CtrlEventer)
        {
            if (n != null && n.EmoCtrl != null) n.EmoCtrl.OffEmotion();
        }
    }

    /// <summary>
    /// 決定で前方を調べた時、閉じている宝箱・ゲートを開ける
    /// </summary>
    private void UpdateFrontCheck()
    {
        if (!CtrlMain.IsFrontCheck)
        {
            return;
        }
        // The first NPC whose rect overlaps the front rect and is a closed treasure or gate gets
        // OriginalMethod, and the method then returns. Other kinds, and ones already open, are
        // skipped.
        ExRect m_rect = CtrlMain.GetFrontCheckRect();
        Vector3 m_pos = CtrlMain.transform.position;
        foreach (NonPlayerController n in CtrlNon.ToArray())
        {
            if (!n.gameObject.activeInHierarchy || !IsHitRect(m_rect, m_pos, n.GetCollRect(), n.transform.position))
            {
                continue;
            }
            switch (n.NpcKind)
            {
                case NonPlayerController.eNpcKind.Treasure:
                    if (n.IsCheckOpenTreasure()) continue;
                    break;
                case NonPlayerController.eNpcKind.Gate:
                    if (n.IsCheckOpenGate()) continue;
                    break;
                default:
                    continue;
            }
            n.OriginalMethod();
            return;
        }
    }

    /// <summary>
    /// 主人公が触れたフィールドアイテムを取得する
    /// </summary>
    private void UpdateCollisionItem()
    {
        Vector3 m_pos = CtrlMain.transform.position;
        foreach (NonPlayerController n in CtrlNon.ToArray())
        {
            // Items need collision enabled and their item check to pass. Every overlapping item is
            // taken in the same frame, not just the first.
            if (!n.gameObject.activeInHierarchy || !n.IsColl || !n.IsCheckCollisionItem())
            {
                continue;
            }
            if (IsHitRect(CtrlMain.GetCollRect(), m_pos, n.GetCollRect(), n.transform.position))
            {
                n.OriginalMethod();
            }
        }
    }

    //============================================
    // 衝突
    //============================================
    /// <summary>
    /// _ctrl が _target（_ctrl の親から見た位置）へ動くと他のキャラクターに衝突するか
    /// パーティ同士とフィールドアイテムは衝突しない
    /// </summary>
    public bool IsCollisionCharacter(BaseCharacterController _ctrl, Vector3 _target)
    {
        if (!_ctrl.IsColl)
        {
            return false;
        }
        // Works in world space: the target is transformed out of the mover's parent space and
        // compared with the others' world positions.
        Vector3 m_target = _ctrl.transform.parent != null ? _ctrl.transform.parent.TransformPoint(_target) : _target;
        ExRect m_rect = _ctrl.GetCollRect();
        // Party members never block each other, so followers can overlap the leader.
        bool m_isParty = IsParty(_ctrl);
        foreach (BaseCharacterController n in GetAllCharacter())
        {
            if (n == _ctrl || !n.IsColl || !n.gameObject.activeInHierarchy || (m_isParty && IsParty(n)))
            {
                continue;
            }
            if (n is NonPlayerController && ((NonPlayerController)n).NpcKind == NonPlayerController.eNpcKind.FieldItem)
            {
                continue;
            }
            // A moving character blocks both where it stands and the cell it is heading to, so two
            // characters cannot claim the same cell.
            if (IsHitRect(m_rect, m_target, n.GetCollRect(), n.transform.position) ||
                (n.IsNowMove && IsHitRect(m_rect, m_target, n.GetCollRect(), n.GetMoveTargetPosition())))
            {
                return true;
            }
        }
        return false;
    }

    private bool IsParty(BaseCharacterController _ctrl)
    {
        return _ctrl.CharaKind == eCharacterKind.Main || _ctrl.CharaKind == eCharacterKind.Sub || _ctrl.IsNowFrontTraking();
    }

    private List<BaseCharacterController> GetAllCharacter()
    {
        var m_list = new List<BaseCharacterController>();
        if (CtrlMain != null) m_list.Add(CtrlMain);
        m_list.AddRange(CtrlSub);
        m_list.AddRange(CtrlNon);
        return m_list;
    }

    /// <summary>
    /// 矩形（マス単位）同士が重なっているか
    /// </summary>
    private bool IsHitRect(ExRect _a, Vector3 _aPos, ExRect _b, Vector3 _bPos)
    {
        const float m_cell = BaseCharacterController.CELL_SIZE;
        // A rect with zero width or height never collides.
        if (_a.sizeW == 0 || _a.sizeH == 0 || _b.sizeW == 0 || _b.sizeH == 0)
        {
            return false;
        }
        // Centres are the positions shifted by the margins. A hit needs the centre distance to be
        // under half the summed sizes minus 0.01 on both axes. For two 1x1 rects the limit is
        // 0.23, so neighbours 0.24 apart do not touch.
        float m_x = Mathf.Abs((_aPos.x + _a.marginX * m_cell) - (_bPos.x + _b.marginX * m_cell));
        float m_y = Mathf.Abs((_aPos.y + _a.marginY * m_cell) - (_bPos.y + _b.marginY * m_cell));
        return m_x < (_a.sizeW + _b.sizeW) * m_cell * 0.5f - 0.01f && m_y < (_a.sizeH + _b.sizeH) * m_cell * 0.5f - 0.01f;
    }

    //============================================
    // 主人公・パーティ
    //============================================
    public void SetMainPlayerMoveDirection(Vector2 _vec)
    {
        // Input is ignored while an event command is moving the main character.
        if (CtrlMain == null || CtrlMain.IsCommandMove)
        {
            return;
        }
        CtrlMain.UpdateDirection(_vec);
    }

    public void SetMainPlayerActionConfirm(bool _isConfirm)
    {
        if (CtrlMain != null)
        {
            CtrlMain.IsFrontCheck = _isConfirm;
        }
    }

    /// <summary>
    /// 主人公とパーティの移動を止める
    /// </summary>
    public void SetCharacterMoveStopParty()
    {
        if (CtrlMain != null)
        {
            CtrlMain.StopMove();
        }
        foreach (SubPlayerController n in CtrlSub)
        {
            if (n != null) n.StopMove();
        }
        foreach (NonPlayerController n in CtrlNon)
        {
            if (n != null && n.IsNowFrontTraking()) n.StopMove();
        }
    }

    /// <summary>
    /// 隊列の前のキャラクターの状態を取得する
    /// </summary>
    /// <param name="_isTargetFront">true:すぐ前のキャラクター false:主人公</param>
    public BaseCharacterController.eMoveState GetFrontPlayerMoveState(eCharacterKind _kind, int _partyNumber, ref Vector3 _pos, ref Vector3 _dir, bool _isTargetFront)
    {
        // Without a leader the state is Stop and _pos and _dir are left unchanged.
        BaseCharacterController m_front = _isTargetFront ? GetFrontPlayer(_kind, _partyNumber) : CtrlMain;
        if (m_front == null)
        {
            return BaseCharacterController.eMoveState.Stop;
        }
        _pos = m_front.transform.position;
        _dir = m_front.MoveDirection;
        return m_front.GetMoveState();
    }

    /// <summary>
    /// 隊列のすぐ前のキャラクター（主人公 → サブキャラ（隊列番号順） → パーティに加わったＮＰＣ（隊列番号順））
    /// </summary>
    private BaseCharacterController GetFrontPlayer(eCharacterKind _kind, int _partyNumber)
    {
        BaseCharacterController m_front = CtrlMain;
        // Chooses the active Sub with the highest party number. For a Sub caller, only numbers
        // below its own count: with numbers 0, 1 and 2, caller 2 follows 1, and caller 0 falls
        // back to the main character.
        int m_num = int.MinValue;
        foreach (SubPlayerController n in CtrlSub)
        {
            int m_party = n.GetPartyNumber();
            if (!n.gameObject.activeInHierarchy || m_party <= m_num || (_kind == eCharacterKind.Sub && m_party >= _partyNumber))
            {
                continue;
            }
            m_front = n;
            m_num = m_party;
        }
        // An NPC follows the tracking NPC with the highest number below its own. If there is none,
        // it follows whatever the Sub loop chose.
        if (_kind == eCharacterKind.Non)
        {
            m_num = int.MinValue;
            foreach (NonPlayerController n in CtrlNon)
            {
                int m_party = n.GetPartyNumber();
                if (!n.gameObject.activeInHierarchy || !n.IsNowFrontTraking() || m_party <= m_num || m_party >= _partyNumber)
                {
                    continue;
                }
                m_front = n;
                m_num = m_party;
            }
        }
        return m_front;
    }

    /// <summary>
    /// パーティを前のキャラクターの位置へ集める
    /// </summary>
    /// <param name="_isDisable">集まった後にサブキャラを非表示にするか</param>
    /// <returns>全員集まった時 true</returns>
    public bool IsPartyCall(bool _isDisable)
    {
        // Returns false while any follower is still turning toward its leader or mid-step, so
        // callers poll until it returns true.
        bool m_isMove = false;
        foreach (SubPlayerController n in CtrlSub)
        {
            if (n.gameObject.activeInHierarchy && (n.UpdateDirectionSubPlayer(true) || n.IsNowMove)) m_isMove = true;
        }
        foreach (NonPlayerController n in CtrlNon)
        {
            if (n.gameObject.activeInHierarchy && n.IsNowFrontTraking() && (n.UpdateDirectionNpc(true) || n.IsNowMove)) m_isMove = true;
        }
        if (m_isMove)
        {
            return false;
        }
        if (_isDisable)
        {
            AllSubPlayerActive(false, false);
        }
        return true;
    }

    /// <summary>
    /// サブキャラを全員表示・非表示にする。表示する時は主人公の位置に置く
    /// </summary>
    /// <param name="_isHide">表示した後、歩き出すまで隠しておくか</param>
    public void AllSubPlayerActive(bool _isActive, bool _isHide)
    {
        foreach (SubPlayerController n in CtrlSub)
        {
            n.gameObject.SetActive(_isActive);
            // When hiding, or when there is no main character, objects are only toggled. Otherwise
            // each is stopped, placed at the main character's local position and has its step
            // state reset.
            if (!_isActive || CtrlMain == null)
            {
                continue;
            }
            n.StopMove();
            n.transform.localPosition = CtrlMain.transform.localPosition;
            n.ChangePositionAfter();
            if (_isHide)
            {
                n.OnHide();
            }
        }
    }

    /// <summary>
    /// パーティを移動させずに、向きだけ追従する相手を見るようにする
    /// </summary>
    /// <param name="_number">キャラ番号 -1:全員</param>
    public void SetPartyDirHold(bool _isHold, int _number)
    {
        foreach (SubPlayerController n in CtrlSub)
        {
            if (_number == -1 || n.CharaNumber == _number) n.IsWaitHolding = _isHold;
        }
        foreach (NonPlayerController n in CtrlNon)
        {
            // Only tracking NPCs are put on hold, but releasing clears the flag on any matching
            // NPC.
            if ((!_isHold || n.IsNowFrontTraking()) && (_number == -1 || n.CharaNumber == _number)) n.IsWaitHolding = _isHold;
        }
    }

    /// <summary>
    /// パーティから抜けたキャラ（_id）を消す
    /// </summary>
    public void DelParty(int _id)
    {
        // Removes the first Sub with that number and destroys its GameObject. An unknown number
        // does nothing.
        SubPlayerController m_sub = CtrlSub.Find(n => n != null && n.CharaNumber == _id);
        if (m_sub == null)
        {
            return;
        }
        CtrlSub.Remove(m_sub);
        Object.Destroy(m_sub.gameObject);
    }

    public void AddNpcParty(int _number)
    {
        // Unknown NPCs and ones already tracking are left alone.
        BaseCharacterController m_ctrl = GetCharCtrlClass((int)eCharacterKind.Non, _number);
        if (m_ctrl == null || m_ctrl.IsNowFrontTraking())
        {
            return;
        }
        int m_party = 0;
        foreach (NonPlayerController n in CtrlNon)
        {
            // The new number is one past the highest among tracking NPCs. For example, 0 and 2
            // give 3, and no tracking NPC gives 0.
            if (n.IsNowFrontTraking() && n.GetPartyNumber() >= m_party) m_party = n.GetPartyNumber() + 1;
        }
        m_ctrl.AddParty(m_party);
    }

    public void DelNpcParty(int _number)
    {
        BaseCharacterController m_ctrl = GetCharCtrlClass((int)eCharacterKind.Non, _number);
        if (m_ctrl != null)
        {
            m_ctrl.DelParty();
        }
    }

    public void ChangePartyNumber(int _kind, int _number, int _partyNumber)
    {
        BaseCharacterController m_ctrl = GetCharCtrlClass(_kind, _number);
        if (m_ctrl != null)
        {
            m_ctrl.ChangePartyNumber(_partyNumber);
        }
    }

    //============================================
    // 種類と番号で指定するキャラクター操作（イベント）
    //============================================
    public BaseCharacterController GetCharCtrlClass(int _kind, int _number)
    {
        switch ((eCharacterKind)_kind)
        {
            case eCharacterKind.Main:
                return CtrlMain;
            case eCharacterKind.Sub:
                return CtrlSub.Find(n => n != null && n.CharaNumber == _number);
            case eCharacterKind.Non:
                return CtrlNon.Find(n => n != null && n.CharaNumber == _number);
        }
        return null;
    }

    /// <summary>
    /// _dir（イベントの向き番号）の方向へ _length マス移動させる
    /// </summary>
    /// <param name="_holdDir">移動中に向く方向 -1:移動方向</param>
    public void SetCharacterMove(int _kind, int _number, int _dir, int _length, int _holdDir)
    {
        BaseCharacterController m_ctrl = GetCharCtrlClass(_kind, _number);
        if (m_ctrl == null)
        {
            return;
        }
        // Ensures a BaseCharacterMove exists, adding one if needed, so the command has a speed
        // source.
        GetMoveCtrl(m_ctrl);
        // The event direction number becomes a unit vector first. For example, 2 becomes (1,0).
        m_ctrl.SetCommandMove(BaseCharacterController.GetDirVector(BaseCharacterController.ConvertEventDir(_dir)), _length, _holdDir);
    }

    /// <summary>
    /// マップの (_x, _y) まで移動させる
    /// </summary>
    /// <param name="_holdDir">移動中に向く方向 -1:移動方向</param>
    public void SetCharacterMovePos(int _kind, int _number, int _x, int _y, int _holdDir)
    {
        BaseCharacterController m_ctrl = GetCharCtrlClass(_kind, _number);
        if (m_ctrl == null)
        {
            return;
        }
        GetMoveCtrl(m_ctrl);
        m_ctrl.SetCommandMovePos(GetMapNumberPosition(_x, _y, m_ctrl.transform.localPosition.z), _holdDir);
    }

    public bool SetCharacterPosition(int _kind, int _number, int _x, int _y)
    {
        BaseCharacterController m_ctrl = GetCharCtrlClass(_kind, _number);
        if (m_ctrl == null)
        {
            return false;
        }
        m_ctrl.StopMove();
        // Stopping first ends any step in progress. The character is then placed on the cell
        // centre, and the step ends are reset to it.
        m_ctrl.transform.localPosition = GetMapNumberPosition(_x, _y, m_ctrl.transform.localPosition.z);
        m_ctrl.ChangePositionAfter();
        return true;
    }

    public void SetCharaPosToChara(int _kind, int _number, int _targetKind, int _targetNumber)
    {
        BaseCharacterController m_ctrl = GetCharCtrlClass(_kind, _number);
        BaseCharacterController m_target = GetCharCtrlClass(_targetKind, _targetNumber);
        if (m_ctrl == null || m_target == null)
        {
            return;
        }
        m_ctrl.StopMove();
        Vector3 m_pos = m_target.transform.position;
        // Copies only world x and y, keeping this character's own z.
        m_ctrl.transform.position = new Vector3(m_pos.x, m_pos.y, m_ctrl.transform.position.z);
        m_ctrl.ChangePositionAfter();
    }

    public Vector3 GetCharacterPosition(int _kind, int _number)
    {
        BaseCharacterController m_ctrl = GetCharCtrlClass(_kind, _number);
        // Unknown characters report the zero vector.
        return m_ctrl != null ? m_ctrl.transform.localPosition : Vector3.zero;
    }

    public void ChangeDir(int _kind, int _number, int _dir)
    {
        BaseCharacterController m_ctrl = GetCharCtrlClass(_kind, _number);
        if (m_ctrl != null)
        {
            m_ctrl.ChangeDirection(BaseCharacterController.ConvertEventDir(_dir));
        }
    }

    /// <summary>
    /// 主人公の方を向かせる
    /// </summary>
    public void ChangeDirWayMainPlayer(int _kind, int _number)
    {
        BaseCharacterController m_ctrl = GetCharCtrlClass(_kind, _number);
        if (m_ctrl == null || CtrlMain == null || m_ctrl == CtrlMain)
        {
            return;
        }
        m_ctrl.ChangeDirection(BaseCharacterController.GetAnimDir(CtrlMain.transform.position - m_ctrl.transform.position));
    }

    /// <summary>
    /// 表示・非表示（見つからない時は false。イベントは再実行する）
    /// </summary>
    public bool SetActive(int _kind, int _number, bool _isActive)
    {
        BaseCharacterController m_ctrl = GetCharCtrlClass(_kind, _number);
        if (m_ctrl == null)
        {
            return false;
        }
        // The return value reports whether the character was found, not whether its state changed.
        m_ctrl.gameObject.SetActive(_isActive);
        return true;
    }

    public void SetCharacterMoveSpeed(int _kind, int _number, float _speed)
    {
        BaseCharacterController m_ctrl = GetCharCtrlClass(_kind, _number);
        if (m_ctrl != null)
        {
            GetMoveCtrl(m_ctrl).Speed = _speed;
        }
    }

    public bool IsCharacterMoving(int _kind, int _number)
    {
        BaseCharacterController m_ctrl = GetCharCtrlClass(_kind, _number);
        // A pending command counts as moving even between steps.
        return m_ctrl != null && (m_ctrl.IsNowMove || m_ctrl.IsCommandMove);
    }

    public void SetCharacterMoveStop(int _kind, int _number)
    {
        BaseCharacterController m_ctrl = GetCharCtrlClass(_kind, _number);
        if (m_ctrl != null)
        {
            m_ctrl.StopMove();
        }
    }

    public void SetCharacterCollision(int _kind, int _number, bool _isColl)
    {
        BaseCharacterController m_ctrl = GetCharCtrlClass(_kind, _number);
        if (m_ctrl != null)
        {
            m_ctrl.IsColl = _isColl;
        }
    }

    /// <summary>
    /// 絵柄の変更（_name が空の時はアニメーション番号のみ）
    /// </summary>
    public void ChangeCharacterAnimation(int _kind, int _number, int _index, string _name)
    {
        BaseCharacterController m_ctrl = GetCharCtrlClass(_kind, _number);
        if (m_ctrl == null)
        {
            return;
        }
        var m_anim = m_ctrl.GetComponent<DirectionalAnimation>();
        if (!string.IsNullOrEmpty(_name))
        {
            // Loads from a Resources folder under CharaAnime/. The character is expected to carry
            // a DirectionalAnimation.
            m_anim.DirectionalAnimController = Resources.Load<DirectionalAnimationController>("CharaAnime/" + _name);
        }
        m_anim.AnimIndex = _index;
    }

    public void SetCharacterScale(int _kind, int _number, float _x, float _y)
    {
        Transform m_sprite = GetSpriteTransform(_kind, _number);
        if (m_sprite != null)
        {
            m_sprite.localScale = new Vector3(_x, _y, 1f);
        }
    }

    public void SetCharacterRotate(int _kind, int _number, float _rot)
    {
        Transform m_sprite = GetSpriteTransform(_kind, _number);
        if (m_sprite != null)
        {
            m_sprite.localRotation = Quaternion.Euler(0f, 0f, _rot);
        }
    }

    /// <summary>
    /// スプライトの相対位置（影は地面に残す）
    /// </summary>
    public void SetCharacterSpritePos(int _kind, int _number, float _x, float _y)
    {
        Transform m_sprite = GetSpriteTransform(_kind, _number);
        if (m_sprite != null)
        {
            // The absolute target is turned into a delta from the current sprite offset so that
            // MoveSprite can counter-move the shadow.
            MoveSprite(_kind, _number, m_sprite, new Vector3(_x - m_sprite.localPosition.x, _y - m_sprite.localPosition.y, 0f));
        }
    }

    public void AddCharacterSpritePos(int _kind, int _number, float _x, float _y)
    {
        Transform m_sprite = GetSpriteTransform(_kind, _number);
        if (m_sprite != null)
        {
            MoveSprite(_kind, _number, m_sprite, new Vector3(_x, _y, 0f));
        }
    }

    private void MoveSprite(int _kind, int _number, Transform _sprite, Vector3 _add)
    {
        _sprite.localPosition += _add;
        SpriteRenderer m_shadow = GetCharCtrlClass(_kind, _number).ShadowSprite;
        // A shadow that is a child of the sprite is moved back by the same delta, so it stays
        // where it was.
        if (m_shadow != null && m_shadow.transform.IsChildOf(_sprite) && m_shadow.transform != _sprite)
        {
            m_shadow.transform.localPosition -= _add;
        }
    }

    private Transform GetSpriteTransform(int _kind, int _number)
    {
        BaseCharacterController m_ctrl = GetCharCtrlClass(_kind, _number);
        if (m_ctrl == null)
        {
            return null;
        }
        var m_anim = m_ctrl.GetComponent<DirectionalAnimation>();
        return m_anim != null && m_anim.TargetSpriteRenderer != null ? m_anim.TargetSpriteRenderer.transform : null;
    }

    private BaseCharacterMove GetMoveCtrl(BaseCharacterController _ctrl)
    {
        BaseCharacterMove m_move = _ctrl.GetComponent<BaseCharacterMove>();
        if (m_move == null)
        {
            // Adding the component lets later Speed writes and commands work on characters that
            // lacked one.
            m_move = _ctrl.gameObject.AddComponent<BaseCharacterMove>();
        }
        return m_move;
    }

    private Vector3 GetMapNumberPosition(int _x, int _y, float _z)
    {
        const float m_cell = BaseCharacterController.CELL_SIZE;
        // Cell (x, y) maps to its centre, with y growing downward. For example, (2, 3) gives
        // (0.60, -0.84).
        return new Vector3(_x * m_cell + m_cell * 0.5f, (_y * m_cell + m_cell * 0.5f) * -1, _z);
    }

    //============================================
    // イベントの判定矩形
    //============================================
    public ExRect GetMainPlayerCollRect()
    {
        return CtrlMain != null ? CtrlMain.GetCollRect() : new ExRect();
    }

    public Vector3 GetMainPlayerPosition()
    {
        return CtrlMain != null ? CtrlMain.transform.position : Vector3.zero;
    }

    /// <summary>
    /// 決定で前方を調べている時だけ前方の矩形を返す
    /// </summary>
    public ExRect GetMainPlayerFrontCheckRect()
    {
        // Returns an empty rect unless a front check is requested for this update.
        return CtrlMain != null && CtrlMain.IsFrontCheck ? CtrlMain.GetFrontCheckRect() : new ExRect();
    }

    public ExRect GetNonPlayerCollRect(int _index)
    {
        // Indexes that are out of range, or that point to inactive NPCs, give an empty rect.
        if (_index < 0 || _index >= CtrlNon.Count || !CtrlNon[_index].gameObject.activeInHierarchy)
        {
            return new ExRect();
        }
        return CtrlNon[_index].GetCollRect();
    }

    public Vector3 GetNonPlayerPosition(int _index)
    {
        return _index >= 0 && _index < CtrlNon.Count ? CtrlNon[_index].transform.position : Vector3.zero;
    }

    public int GetSubPlayerLength()
    {
        return CtrlSub.Count;
    }

    public ExRect GetSubPlayerCollRect(int _index)
    {
        // _index must be below GetSubPlayerLength.
        if (!CtrlSub[_index].gameObject.activeInHierarchy)
        {
            return new ExRect();
        }
        return CtrlSub[_index].GetCollRect();
    }

    public Vector3 GetSubPlayerPosition(int _index)
    {
        return CtrlSub[_index].transform.position;
    }

    //============================================
    // エンカウント
    //============================================
    /// <summary>
    /// エンカウントデータ（7008）を読み込み、今のマップの分を生成する
    /// 数, { 番号(-1で終了), マップ番号, x, y, w, h, 率(%), { テーブル番号, 重み }…, -999 }…
    /// </summary>
    public void CreateEncountData(GEvent _evt)
    {
        FieldScene m_field = Field;
        int m_mapID = SingletonMonoBehaviour<OriginalGameData>.Instance.UserMapID;
        // Each value is read as two bytes and cast to short, so the -1 and -999 markers arrive as
        // negatives. The loop ends on an encounter number of -1.
        int m_num = (short)_evt.ReadEvent(2);       // データ数
        while (true)
        {
            int m_id = (short)_evt.ReadEvent(2);    // エンカウント番号
            if (m_id == -1)
            {
                break;
            }
            int m_map = (short)_evt.ReadEvent(2);   // マップ番号
            // Entries for the current map are instantiated and given the stream, which is
            // positioned just after the map number. Entries for other maps are skipped up to their
            // -999 terminator.
            if (m_map == m_mapID)
            {
                var m_obj = Object.Instantiate(m_field.EncountDataPre, m_field.EncParent) as GameObject;
                var m_data = m_obj.GetComponent<EncountData>();
                m_data.CreateEncountData(m_id, _evt);
                EntryEncountData(m_data);
            }
            else
            {
                while ((short)_evt.ReadEvent(2) != -999)
                {
                }
            }
        }
    }

    /// <summary>
    /// エンカウントテーブル（7009）を読み込む
    /// </summary>
    public void CreateEncountTable(GEvent _evt)
    {
        FieldScene m_field = Field;
        var m_obj = Object.Instantiate(m_field.EncountTabPre, m_field.EncParent) as GameObject;
        m_obj.GetComponent<EncountTable>().CreateEncountTable(_evt);
    }

    /// <summary>
    /// イベントによるエンカウント（5015）
    /// </summary>
    public void OnEncount(int _tableID)
    {
        StartEncount(_tableID, true);
    }

    /// <summary>
    /// 主人公がマスに到着した時、その場所のエンカウント率でエンカウントする
    /// </summary>
    private void CheckEncount()
    {
        if (IsNonEncount)
        {
            return;
        }
        Vector3 m_pos = CtrlMain.transform.localPosition;
        // The cell comes from the local position with y flipped and truncated by the int cast. For
        // example, (0.60, -0.84) gives (2, 3).
        int m_x = (int)(m_pos.x / BaseCharacterController.CELL_SIZE);
        int m_y = (int)(m_pos.y * -1 / BaseCharacterController.CELL_SIZE);
        // Only the first area containing the cell is rolled. Random.Range(0, 100) yields 0 to 99,
        // so a Rate of 10 is a 10% chance.
        foreach (EncountData n in CtrlEncount)
        {
            if (!n.IsCheckArea(m_x, m_y))
            {
                continue;
            }
            if (Random.Range(0, 100) < n.Rate)
            {
                StartEncount(n.GetTableID(), false);
            }
            return;
        }
    }

    private void StartEncount(int _tableID, bool _isEvent)
    {
        FieldScene m_field = Field;
        // Uses the first EncountTable under EncParent. A missing table or ID logs an error and
        // leaves the field unchanged.
        EncountTable m_table = m_field.EncParent.GetComponentInChildren<EncountTable>();
        EncountTable.TableData m_data = m_table != null ? m_table.GetTableData(_tableID) : null;
        if (m_data == null)
        {
            Debug.LogError("エンカウントテーブルがありません : " + _tableID);
            return;
        }
        // The table data is handed over first, then the party is stopped, then the field scene is
        // told to start the encounter.
        SingletonMonoBehaviour<OriginalGameData>.Instance.SetTableData(m_data);
        SetCharacterMoveStopParty();
        m_field.SetEncount(true, _isEvent);
    }

    private FieldScene Field
    {
        get
        {
            // Looked up on each access, and null when no field scene is registered.
            return SingletonMonoBehaviour<SceneManager>.Instance.GetScene<FieldScene>(UserScene.eSceneKind.Field);
        }
    }
}

/*
 * Drives the field player character. It registers itself with CharacterManager as the main player
 * and records each input direction for movement and reverse-input checks. It plays a collision
 * sound when bumping into an NPC and draws its front-check rectangle as a gizmo. The collision
 * sound is throttled by remembering the last position and direction at which it was handled, plus
 * a one-shot mute flag set through MapCollSeOnceDisable.
 */
using UnityEngine;

public class MainPlayerController : BaseCharacterController
{
    /// <summary>
    /// One-shot mute: the next new collision consumes this flag instead of playing the sound.
    /// </summary>
    private bool IsMapCollOnceDisable = false;

	/// <summary>
	/// 主人公の隣のＮＰＣを調べる時の範囲
    /// 数値はマスの数で指定してください。
    /// </summary>
	[SerializeField]
	[Tooltip("前方を調べる時の矩形を設定してください。\n数値はマス目の数で指定してください。\nキャラクターが下を向いている時を基準として設定されます。")]
	private ExRect frontCheckRect = new ExRect(0, -1, 1, 1);

    private Vector3 verDir = Vector3.zero;

    /// <summary>
    /// 主人公の隣のＮＰＣを調べる時の範囲
    /// 数値はマスの数で指定してください。
    /// キャラクターが下を向いている時を基準として設定されます。
    /// </summary>
    public ExRect FrontCheckRect
    {
        get { return frontCheckRect; }
        set { frontCheckRect = value; }
    }

    /// <summary>
    /// 主人公の隣のＮＰＣを調べる時の範囲
    /// 現在の向きで調べる範囲を返す
    /// </summary>
    /// <returns></returns>
    public ExRect GetFrontCheckRect()
    {
        return FrontCheckRect.Get(GetAnimDirection());
    }

    /// <summary>
    /// 前方の判定を行うか
    /// </summary>
    public bool IsFrontCheck { get; set; }

    /// <summary>
    /// ＮＰＣに当たったのでＳＥを鳴らした時の位置
    /// </summary>
    public Vector3 PrevCollPositionToNPC { get; set; }

    /// <summary>
    /// ＮＰＣにあたったのでＳＥを鳴らした時の向き
    /// </summary>
    public Vector3 PrevCollDirectionToNPC { get; set; }

    public Vector2 InputVectorSave { get; set; }
    public override void MapCollSeOnceDisable()
    {
        IsMapCollOnceDisable = true;
    }

    protected override void Awake()
    {
        base.Awake();
        CharaKind = eCharacterKind.Main;
        IsFrontCheck = false;
        InputVectorSave = Vector2.zero;

        IsMapCollOnceDisable = false;
    }

    protected override void Start()
    {
        base.Start();

        CharacterManager.Instance.EntryMainPlayer(this);
    }

    protected override void CollisionToNPCPlaySe(Vector3 _pos, Vector3 _dir)
    {
        // The sound is considered only when the collision position or direction differs from the
        // last recorded pair, so repeated calls for the same bump do not replay it.
        if (_pos != PrevCollPositionToNPC || _dir != PrevCollDirectionToNPC)
        {
            if (IsMapCollOnceDisable)
            {
                IsMapCollOnceDisable = false;
            }
            else
            {
                // Also stays silent while the field scene reports IsCheckCanselProc.
                if (!Field.IsCheckCanselProc())
                {
                    SingletonMonoBehaviour<AudioManager>.Instance.PlaySe(eSeNameExtension.GetName(SingletonMonoBehaviour<SeList>.Instance.PlayerMapCollision), 0.0f);
                }
            }
        }
        // The pair is recorded in every case, including muted or silent ones, so those bumps still
        // count as the last collision.
        UpdateToNPCPlaySe(_pos, _dir);
    }

    protected override void UpdateToNPCPlaySe(Vector3 _pos, Vector3 _dir)
    {
        PrevCollPositionToNPC = _pos;
        PrevCollDirectionToNPC = _dir;
    }

    public override void UpdateDirection(Vector3 _dir)
    {
        InputVectorSave = _dir;
        // NextMoveDirection always takes the input, but MoveDirection changes only when no step is
        // in progress, so a running step finishes in its old direction.
        NextMoveDirection = _dir;
        if (IsNowMove == false)
        {
            MoveDirection = _dir;
            // A new direction resets the saved front-collision values to -1, so values kept for
            // the old direction are not reused.
            if (FrontCollDirSaveVec != _dir)
            {
                FrontCollDirSave = -1;
                FrontCollDirSaveF = -1.0f;
                FrontCollDirSaveVec = _dir;
                FrontCollWaitTimeSave = -1.0f;
                FrontCollWaitTimeSave_After = -1.0f;
            }
        }
    }

    /// <summary>
    /// True only when (_x, _y) is a single axis step exactly opposite the saved input. For example,
    /// (1, 0) after input left returns true, while diagonal or zero steps return false.
    /// </summary>
    protected override bool IsInputVectorRevers(int _x, int _y)
    {
        InputVectorSave.Normalize();

        if (_y == 0)
        {
            if (_x == 1)
            {
                if (InputVectorSave == Vector2.left)
                {
                    return true;
                }
            }
            else if (_x == -1)
            {
                if (InputVectorSave == Vector2.right)
                {
                    return true;
                }
            }
        }
        else if (_x == 0)
        {
            if (_y == 1)
            {
                if (InputVectorSave == Vector2.down)
                {
                    return true;
                }
            }
            else if (_y == -1)
            {
                if (InputVectorSave == Vector2.up)
                {
                    return true;
                }
            }
        }

        return false;
    }

    void Update()
    {
    }

    protected override void OnDrawGizmos()
    {
        base.OnDrawGizmos();

        ExRect frontRect = GetFrontCheckRect();

        // 前方判定を行っている時は半透明表示
        if (IsFrontCheck)
        {
            Gizmos.color = new Color(0.8f, 0f, 0.8f, 0.7f);
            DrawGizmosCube(false, frontRect);
        }
        else
        {
            Gizmos.color = new Color(0.8f, 0f, 0.8f);
            DrawGizmosCube(true, frontRect);
        }
    }


    private FieldScene ___field;
    public FieldScene Field
    {
        get
        {
            // Looked up from SceneManager on first use and cached; the setter replaces the cached
            // scene.
            if (___field == null)
            {
                ___field = SingletonMonoBehaviour<SceneManager>.Instance.GetScene<FieldScene>(UserScene.eSceneKind.Field);
            }
            return ___field;
        }
        set
        {
            ___field = value;
        }
    }
}

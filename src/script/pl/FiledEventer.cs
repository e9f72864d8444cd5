/*
 * Registers itself with CharacterManager in Start, and each call to UpdateEventer forwards to its
 * EventerData. When that data reports it is finished, a deferred deleter unregisters the eventer
 * and destroys either this component alone or its whole GameObject. SetRectAtion gives EventerData
 * two callbacks that resolve a trigger rectangle and world position for the eventer itself, the
 * main player, party members or a non-player. Character presence, the character collision rect,
 * the new-create rect and the EmotionController are looked up once and cached, so later changes on
 * the object are not seen. OnDrawGizmos reuses the same callbacks to draw the trigger areas.
 */
using UnityEngine;

public class FiledEventer : MonoBehaviour
{
    protected void Init()
    {
        // Runs from Awake, before Start registers the eventer; the deferred removal later passes
        // this value to RemoveEventer.
        this.CtrlIndex = 0;
    }

    protected virtual void Awake()
    {
        this.Init();
    }

    protected virtual void Start()
    {
        CharacterManager.Instance.EntryEventer(this);
    }

    public int CtrlIndex { get; set; }

    public EmotionController EmoCtrl
    {
        get
        {
            // The cache only holds once a controller is found; while none exists in the children,
            // every access searches again.
            if (this.___emoCtrl == null)
            {
                this.___emoCtrl = base.gameObject.GetComponentInChildren<EmotionController>();
            }
            return this.___emoCtrl;
        }
    }

    public bool UpdateEventer()
    {
        bool flag = false;
        // EventerData sets flag through the ref parameter to signal completion; its return value
        // is passed back to the caller unchanged.
        bool result = this.EvData.UpdateEventer(ref flag);
        if (flag)
        {
            // Removal is queued through AddListDeleter instead of being done here, so the eventer
            // is not unregistered or destroyed in the middle of this update.
            CharacterManager.Instance.AddListDeleter(delegate
            {
                CharacterManager.Instance.RemoveEventer(this.CtrlIndex);
                // When a BaseCharacterController shares the object, only this component is
                // destroyed so the character stays alive.
                if (this.IsAttachCharacter())
                {
                    Object.Destroy(this);
                }
                else
                {
                    Object.Destroy(base.gameObject);
                }
            });
        }
        return result;
    }

    public void SetRectAtion()
    {
        // Only a character-attached eventer supplies an activity check based on activeInHierarchy;
        // a standalone eventer passes null.
        if (this.IsAttachCharacter())
        {
            this.EvData.SetRectDelegate(new EventerData.GetRectDelegate(this.GetEventerRect), new EventerData.GetRectsDelegate(this.GetEventerRects), new System.Func<bool>(this.IsAttachCharacterActive));
        }
        else
        {
            this.EvData.SetRectDelegate(new EventerData.GetRectDelegate(this.GetEventerRect), new EventerData.GetRectsDelegate(this.GetEventerRects), null);
        }
    }

    private bool IsAttachCharacterActive()
    {
        return base.gameObject.activeInHierarchy;
    }

    private void GetEventerRect(EventerData.eEventerRect _e, ref ExRect _rect, ref Vector3 _pos)
    {
        switch (_e)
        {
            case EventerData.eEventerRect.None:
                _rect.sizeW = 0;
                _rect.sizeH = 0;
                _pos = base.transform.position;
                break;
            case EventerData.eEventerRect.Self:
                if (this.IsAttachCharacter())
                {
                    _rect = this.GetCharacterRect();
                }
                else
                {
                    _rect.sizeW = 0;
                    _rect.sizeH = 0;
                }
                _pos = base.transform.position;
                break;
            case EventerData.eEventerRect.NewCreate:
                _rect = this.GetNewCreateRect();
                _pos = base.transform.position;
                // An even cell count has no centre cell, so the position moves by 0.12, which is
                // half of the 0.24 world units per cell used in DrawGizmosCube. For example, sizeW
                // 4 shifts x right by 0.12 and sizeH 2 shifts y down by 0.12.
                if (this.EvData.RectSetting.NewCreateRect.sizeW % 2 == 0)
                {
                    _pos.x += 0.12f;
                }
                if (this.EvData.RectSetting.NewCreateRect.sizeH % 2 == 0)
                {
                    _pos.y -= 0.12f;
                }
                break;
            case EventerData.eEventerRect.MainPlayer:
            // In the single-rect callback PlayerParty resolves to the main player only; individual
            // party members are resolved by GetEventerRects.
            case EventerData.eEventerRect.PlayerParty:
                _rect = CharacterManager.Instance.GetMainPlayerCollRect();
                _pos = CharacterManager.Instance.GetMainPlayerPosition();
                break;
            case EventerData.eEventerRect.MainPlayerFrontCheck:
                _rect = CharacterManager.Instance.GetMainPlayerFrontCheckRect();
                _pos = CharacterManager.Instance.GetMainPlayerPosition();
                break;
            case EventerData.eEventerRect.NonPlayer:
                _rect = CharacterManager.Instance.GetNonPlayerCollRect(this.EvData.RectSetting.TargetTriggerIndex);
                _pos = CharacterManager.Instance.GetNonPlayerPosition(this.EvData.RectSetting.TargetTriggerIndex);
                break;
        }
    }

    private void GetEventerRects(EventerData.eEventerRect _e, int _index, ref ExRect _rect, ref Vector3 _pos)
    {
        if (_e == EventerData.eEventerRect.PlayerParty)
        {
            // Index -1 selects the main player, and 0 and above select sub players. Any trigger
            // other than PlayerParty leaves _rect and _pos untouched.
            if (_index == -1)
            {
                _rect = CharacterManager.Instance.GetMainPlayerCollRect();
                _pos = CharacterManager.Instance.GetMainPlayerPosition();
            }
            else
            {
                _rect = CharacterManager.Instance.GetSubPlayerCollRect(_index);
                _pos = CharacterManager.Instance.GetSubPlayerPosition(_index);
            }
        }
    }

    protected virtual void OnDrawGizmos()
    {
        if (this.EvData.IsRect)
        {
            Gizmos.color = new Color(0.4f, 0.4f, 1f, 0.5f);
            ExRect rect = new ExRect();
            Vector3 pos = new Vector3();
            if (this.EvData.RectSetting.SelfTrigger != EventerData.eEventerRect.PlayerParty)
            {
                this.GetEventerRect(this.EvData.RectSetting.SelfTrigger, ref rect, ref pos);
                this.DrawGizmosCube(false, rect, pos);
            }
            else
            {
                int num = CharacterManager.Instance.GetSubPlayerLength();
                // Starts at -1 so the main player is drawn as well; with two sub players this
                // draws three cubes.
                for (int i = -1; i < num; i++)
                {
                    this.GetEventerRects(this.EvData.RectSetting.SelfTrigger, i, ref rect, ref pos);
                    this.DrawGizmosCube(false, rect, pos);
                }
            }
        }
    }

    /// <summary>
    /// Rect values are in cells of 0.24 world units, and the margins offset the centre. For
    /// example, sizeW 3 with marginX 1 gives a cube 0.72 wide whose centre sits 0.24 right of _pos.
    /// </summary>
    protected void DrawGizmosCube(bool _isWire, ExRect _rect, Vector3 _pos)
    {
        if (_isWire)
        {
            Gizmos.DrawWireCube(new Vector3((float)_rect.marginX * 0.24f + _pos.x, (float)_rect.marginY * 0.24f + _pos.y, _pos.z), new Vector3((float)_rect.sizeW * 0.24f, (float)_rect.sizeH * 0.24f, 0f));
        }
        else
        {
            Gizmos.DrawCube(new Vector3((float)_rect.marginX * 0.24f + _pos.x, (float)_rect.marginY * 0.24f + _pos.y, _pos.z), new Vector3((float)_rect.sizeW * 0.24f, (float)_rect.sizeH * 0.24f, 0f));
        }
    }

    private ExRect GetCharacterRect()
    {
        // The first result is cached; this assumes a BaseCharacterController exists, which
        // IsAttachCharacter confirms before this is called from GetEventerRect.
        if (this.IsGetCharacterRect)
        {
            return this.___getCharacterRect;
        }
        this.IsGetCharacterRect = true;
        this.___getCharacterRect = base.gameObject.GetComponent<BaseCharacterController>().GetCollRect();
        return this.___getCharacterRect;
    }

    private bool IsAttachCharacter()
    {
        // Cached on the first call, so adding or removing a controller afterwards does not change
        // the answer.
        if (this.IsGetAttachCharacter)
        {
            return this.___isAttachCharacter;
        }
        this.IsGetAttachCharacter = true;
        this.___isAttachCharacter = (base.gameObject.GetComponent<BaseCharacterController>() != null);
        return this.___isAttachCharacter;
    }

    private ExRect GetNewCreateRect()
    {
        if (this.IsNewCreateRect)
        {
            return this.___newCreateRect;
        }
        this.IsNewCreateRect = true;
        // Computed once from the rect settings against this GameObject and reused for every later
        // query.
        this.___newCreateRect = this.EvData.RectSetting.GetNewCreateRect(base.gameObject);
        return this.___newCreateRect;
    }

    /// <summary>
    /// Serialized, so the trigger and rect settings come from the inspector or prefab data.
    /// </summary>
    [SerializeField]
    public EventerData EvData = new EventerData();

    private EmotionController ___emoCtrl;

    private bool IsGetCharacterRect;

    private ExRect ___getCharacterRect = default(ExRect);

    private bool IsGetAttachCharacter;

    private bool ___isAttachCharacter;

    private bool IsNewCreateRect;

    private ExRect ___newCreateRect = default(ExRect);
}

/*
 * Base class for field NPCs, chests, field items and gates. It tags itself as a non-player
 * character, registers with CharacterManager in Start, and supplies virtual hooks with defaults
 * that subclasses override. By default chests can be opened, hero-only chests and field item
 * contact are refused, gates count as open, and the direction hooks do nothing or return false.
 */
using UnityEngine;

public class NonPlayerController : BaseCharacterController
{
    public enum eNpcKind
    {
        Generic,        //	一般のＮＰＣ
        Treasure,       //	宝箱
        FieldItem,      //	フィールドアイテム
        Gate,           //	ゲート
    }
    [SerializeField]
    public eNpcKind NpcKind = eNpcKind.Generic;

    protected override void Awake()
    {
        base.Awake();

        CharaKind = eCharacterKind.Non;
    }

    protected override void Start()
    {
        base.Start();

        CharacterManager.Instance.EntryNonPlayer(this);
    }

    //	通常のＮＰＣの方向転換
    public virtual void UpdateDirectionNpc()
    {
    }
    public virtual bool UpdateDirectionNpc(bool _isCall)
    {
        return false;
    }

    //	各行動の処理
    public virtual void OriginalMethod()
    {
    }

    //	宝箱を開けられるか
    public virtual bool IsCheckOpenTreasure()
    {
        return true;
    }
    //	一人しか使えない宝箱を使えるか
    public virtual bool IsCheckTreasureHero()
    {
        return false;
    }

    //	フィールドアイテムに触れられるか
    public virtual bool IsCheckCollisionItem()
    {
        return false;
    }

    //	ゲートが開いているか
    public virtual bool IsCheckOpenGate()
    {
        return true;
    }

    public virtual void SetTrakingTargetFront(bool _isActive)
    {
    }
}

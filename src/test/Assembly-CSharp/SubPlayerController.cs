/*
 * Controls a party member that follows the front character. Awake marks it as a sub character, and
 * Start registers it with the CharacterManager. Each direction update is delegated to a
 * FrontCharacterTraking helper, which is keyed by this member's party number.
 */
using UnityEngine;

public class SubPlayerController : BaseCharacterController {
    [SerializeField, Tooltip("隊列の番号を設定してください。\n番号が若い順に整列されます。")]
    [Range(0, 10)] int partyNumber;
    public int PartyNumber { get { return partyNumber; } set { partyNumber = value;} }

    public int CharaDataListID { get;set;}
    bool IsInitHide;
    float HidePrevAlpha;

    FrontCharacterTraking FrontTraking = new FrontCharacterTraking();

    protected override void Awake() {
        base.Awake();
        CharaKind = eCharacterKind.Sub;
    }

    protected override void Start() {
        base.Start();
        // Registration waits until after base.Start, so the base setup is finished before the
        // manager sees this member.
        CharacterManager.Instance.EntrySubPlayer(this);
    }

    protected override void UpdateNextDirectionSubPlayer(Vector3 _pos) {
        FrontTraking.CheckNextDirection(this, _pos, PartyNumber);
    }

    public override void ChangePartyNumber(int _number)
    {
        PartyNumber = _number;
    }

    public override int GetPartyNumber()
    {
        return PartyNumber;
    }

    public override bool UpdateDirectionSubPlayer(bool _isCall) {
        // The helper's result is returned unchanged. OffHide is called only when IsInitHide is set
        // and the helper reports that it is walking.
        bool ret = FrontTraking.UpdateFrontTraking(this, PartyNumber, _isCall);
        if (IsInitHide && FrontTraking.IsNowWalking) {
            OffHide();
        }
        return ret;
    }

    public void OnHide() {
    }

    public void OffHide() {
    }

    public void SetTrakingTargetFront(bool _isActive) {
        FrontTraking.IsTargetFront = _isActive;
    }
}

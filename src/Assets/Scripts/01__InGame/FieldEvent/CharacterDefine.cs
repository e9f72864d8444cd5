/// <summary>
/// BaseCharacterController.CharaKind（キャラクターの種類）
/// </summary>
public enum eCharacterKind
{
    Main,
    Non,
    Sub,
}

/// <summary>
/// CharacterManager.GetCharCtrlClass に渡すキャラクターの種類（eCharacterKind と同じ値）
/// </summary>
public enum CharaKind
{
    SUB = eCharacterKind.Sub,
}

/// <summary>
/// OriginalGameData.btAB などの一段目（0 : Player, 1 : Enemy）
/// </summary>
public enum eBattleTargetKind
{
    PLAYER = OriginalGameData.BT_ST_PLAYER,
}

/// <summary>
/// OriginalGameData.btAB の二段目（0 : HP, 1 : HP_MAX, ...）
/// </summary>
public enum eBATTLE_DEFINE_DATA
{
    POINT_MAX = 1,
}

/// <summary>
/// BattleScene.ExStr の添字（GetResultItem が 0 にアイテム名、1 に個数を入れる）
/// </summary>
public enum eEnemyTargetKind
{
    HERO = 0,
    ENEMY = 1,
}

/// <summary>
/// ミニマップに表示するその他アイコンの種類（MinimapController が 0 から Max までループする）
/// </summary>
public enum eOtherIcon
{
    Treasure,
    Gate,
    /// <summary>
    /// Max only counts the entries and is not an icon, so it must stay last.
    /// </summary>
    Max,
}

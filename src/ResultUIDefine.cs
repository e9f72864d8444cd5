/// <summary>
/// ResultUIController が使う LocaleTextNames の ID
/// </summary>
public enum LocaleTextKind
{
    Skill_New = LocaleTextNames.RST_LEARN_SKILL_ID,     // 【キャラクター名】が【スキル名】を習得しました！
}

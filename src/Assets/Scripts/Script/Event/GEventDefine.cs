namespace UserLibrary
{
    /// <summary>
    /// GEvent の GameDataSet/Check/Add/Sub/Mul/Div/Del で扱うゲームデータの種類。
    /// GameDataCheck は値をそのまま OriginalGameData.IsCheckGameData の _a に渡すので、
    /// そちらの番号（9 : HP, 24 : SelectItem, 25 : Get Item, 29 : Gold, 31 : HRP）に合わせる。
    /// Exp は IsCheckGameData に無いので空き番号の 30 とする。
    /// </summary>
    public enum eGameData
    {
        PartyHp = 9,
        ItemSubSelect = 24,
        Item = 25,
        GoldN = 29,
        Exp = 30,
        HeroPoint = 31,
    }
}

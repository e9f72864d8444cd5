/// <summary>
/// weaponData[, 1] の能力種類（OriginalGameData.GetEquipAT は 2、GetEquipDF は 3 を見る）
/// </summary>
public enum eWeponKind
{
    TYPE_AT = 2,
    TYPE_DF = 3,
}

/// <summary>
/// itemData[, 3] のショップ種類（0 は販売しない。1 以上は ScrollShopList.ShopKind のビット番号 + 1）
/// </summary>
public enum eShopItemKind
{
    /// <summary>
    /// Zero means not sold, so kind k uses ShopKind bit k-1.
    /// </summary>
    NONE = 0,
}

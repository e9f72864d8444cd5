using OriginalTextureHedaer;

//============================================
// FieldScene で使用する定義
//============================================

/// <summary>
/// FieldScene の exData[I_TURN_STATE]
/// </summary>
public enum eTurnState
{
    I_FIELD,
    I_ITEM_LIST,
    I_SHOP,
    I_BIG_MAP,
    I_REVIEW,
}

/// <summary>
/// FieldScene の exData[I_CHANGE_SCENE_KIND]（切り替え先）と HoldDataAllPrev の引数
/// （BattleScene は HoldDataAllPrev(0)、MenuScene は HoldDataAllPrev(1) で戻ってくる）
/// </summary>
public enum eSceneTransition
{
    BATTLE = 0,
    MENU = 1,
    TITLE = 2,
}

/// <summary>
/// OriginalGameData.mapData / mapStr の列（OriginalGameData.LoadMapData の読み込み順）
/// mapData : 0 ID, 1 開始X, 2 開始Y, 3 開始向き
/// mapStr  : 0 マップ名, 1 ev_map_c, 2 ev_map_e, 3 ev_map_s（移動完了時イベント）
/// </summary>
public enum MAP_KIND
{
    START_X = 1,
    START_Y = 2,
    START_DIR = 3,
    MOVE_END = 3,
}

/// <summary>
/// OriginalGameData.itemData / itemStr の列
/// NAME は itemStr、それ以外は itemData（ScrollShopList の購入 4 / 売却 5、
/// SetItem の上限 6、ItemSprite[9][10] と同じ列）
/// </summary>
public enum ITEM
{
    NAME = 0,
    BUY_GOLD = 4,
    SELL_GOLD = 5,
    STOCK_MAX = 6,
    IMG_NAME = 9,
    IMG_NUM = 10,
}

/// <summary>
/// OriginalGameData.chSData / chSStr の列
/// chSData : 0 ID, 1 大チャプターID, 2 開始フラグ, 3 終了フラグ, 4 案内先マップ, 5 案内先X, 6 案内先Y
/// chSStr  : 0 表示テキスト
/// </summary>
public enum CHAPTER_SMALL
{
    NEXT_MAP = 4,
    NEXT_X = 5,
    NEXT_Y = 6,
    TEXT = 0,
}

/// <summary>
/// OriginalTexture.MapIconSprite の添字（OTH.MAP_ICON_*）
/// </summary>
public enum MAP_ICON
{
    GUIDE = OTH.MAP_ICON_GUIDE,
    GATE = OTH.MAP_ICON_GATE,
    TREASURE_NORMAL = OTH.MAP_ICON_TREASURE,
    TREASURE_HERO = OTH.MAP_ICON_TREASURE_H,
}

/// <summary>
/// 外部から立てる FieldScene.isEx の番号
/// </summary>
public enum eFieldExEveant
{
    STORY_BARCODE_OK = FieldScene.IS_TITLE,     // タイトルシーン移動フラグ
}

/// <summary>
/// ハードキーの入力の種類。
/// </summary>
public enum eHardKeyInput
{
    /// <summary>
    /// HardKeyManager.GetInputKey reads Down with Input.GetButtonDown, Up with Input.GetButtonUp
    /// and Hold with Input.GetButton.
    /// </summary>
    Down,
    Up,
    Hold,
}


/// <summary>
/// ハードキーで選択するボタン・イメージのグループ。
/// HardKeyManager は値をグループキーとして使い、負の値（None）は登録しない。
/// </summary>
public enum eHardKeyButtonKind
{
    None = -1,

    // Title
    Title_Main = 100,
    /// <summary>
    /// Members without a value count up from the one before, so this is 101. Inserting a member
    /// shifts every later value in its block.
    /// </summary>
    Title_NewGameCheck,
    Title_NameCheck,
    Title_NewGamePlus,
    Title_ExitCheck,

    // Field
    Field_Review = 200,

    // Shop
    Shop_List = 300,
    Shop_Check_Sel,
    Shop_Confirm,

    // Battle
    Battle_Command = 400,
    Battle_Escape,
    Battle_Lose,
    Battle_LoseCheck,

    // Menu
    Menu_Top_Sel = 500,
    Menu_Top_Button,
    Menu_Rec,
    Menu_Status_Sel,
    // MenuScene は Menu_Status_Sel_At + パーティ番号(0～3) のグループを使うため 4 つ連番にする
    Menu_Status_Sel_At,
    Menu_Status_Sel_At_1,
    Menu_Status_Sel_At_2,
    Menu_Status_Sel_At_3,
    Menu_Weapn_List,
    Menu_Config_Sel,
    Menu_Config_Button,
    Menu_Config_Help,
    Menu_Config_TitleBack,
    Menu_DConfig_Sel,
    Menu_DConfig_BattleTalk,
    Menu_DConfig_ChangeDir,
    Menu_DConfig_FCM,
    Menu_DConfig_FpsMode,
    Menu_DConfig_HK,
    Menu_DConfig_PadSize,

    // Common
    Common_Select = 800,
    // BaseScene は IsCheckNowKey(850) / IsCheckNowKey(851) と数値で判定している
    Common_Item_List = 850,
    Common_Item_Sel = 851,
    /// <summary>
    /// This is 852, one past Common_Item_Sel.
    /// </summary>
    Common_Skill_List,
}

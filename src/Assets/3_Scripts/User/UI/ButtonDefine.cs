/*
 * Button kinds and per-button identifiers for the UI. eButtonType picks the handling branch for a
 * button, and eButtonUniquType names each Unique button by screen. Most values are implicit and
 * follow declaration order.
 */
namespace UserUI {
    // ButtonController.actionType: UIManager がボタン押下時の処理をこの種類で振り分ける
    public enum eButtonType {
        Default,
        Yes,
        No,
        Select,
        List,
        Unique
    }

    // ButtonController.uniqueType: Unique ボタンの識別子
    public enum eButtonUniquType {
        None,
        Back,

        Title_NewGame,
        Title_Continue,
        Title_NewGamePlus,
        Title_NameConfirm,
        Title_Facebook,

        Shop_Up,
        /// <summary>
        /// Shop_Down takes 8 implicitly, the last value before the fixed 9 below, so any member
        /// added above this point would also get 9 and share it with Battle_Attack.
        /// </summary>
        Shop_Down,

        // BattleScene は入力したコマンドを数値で判定する（攻撃 9、防御 10）ため値を固定
        Battle_Attack = 9,
        Battle_Guard,
        Battle_Skill_1,
        Battle_Skill_2,
        Battle_Skill_3,
        Battle_Skill_4,
        Battle_Item,
        Battle_Hero,
        Battle_Escape,
        Battle_Auto,
        Battle_Command_Cansel,

        Skill_Use,

        Filed_Item,
        Filed_Menu,
        Filed_Minimap_Chapter,
        Filed_PadChange,
        Filed_FrontCheck,
        Field_Guide,
        Field_Ads,

        // BattleScene.SDKGameOverCallBack が 41 を直接代入するため値を固定
        Battle_Revial = 41,
        /// <summary>
        /// Values continue from the fixed 41, so Battle_Retry is 42 and Battle_Lose_Back is 43. The
        /// implicit run above ends at Field_Ads with 27, which leaves 28 to 40 free.
        /// </summary>
        Battle_Retry,
        Battle_Lose_Back,

        Result_Hero,

        Menu_Recovary,
        Menu_Recovary_All,
        Menu_Recovary_Hero,
        Menu_Recovary_Signle,
        Menu_Status,
        Menu_Status_At,
        Menu_Status_Df,
        Menu_Status_Sk,
        Menu_Chapter_Left,
        Menu_Chapter_Right,
        Menu_Config,
        Menu_DeppSetting,
        Menu_Language,
        Menu_Help,
        Menu_Eula,
        Menu_Otoiawase,
        Menu_Version,
        Menu_TitleBack,

        Capture_OK,
        CaptureNotPermit,
        SNS
    }
}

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

        Filed_Item,
        Filed_Menu,
        Filed_Minimap_Chapter,
        Filed_PadChange,
        Filed_FrontCheck,
        Field_Guide,
        Field_Ads,

        Shop_Up,
        Shop_Down,

        Skill_Use,

        Battle_Attack,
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

        // BattleScene.SDKGameOverCallBack が 41 を直接代入するため値を固定
        Battle_Revial = 41,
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

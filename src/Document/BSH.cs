/*
 * Holds shared compile-time constants: four integer scene-change ids, plus slash-separated
 * hierarchy path strings and one x offset for the skill list and item list displays. It has no
 * state and no methods, so changing a value changes it for every reader at once.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace BaseSceneHeader
{
    public class BSH
    {
        //シーン具象化
        public const int CHANGE_SCENE_BATTLE = 0;
        /// <summary>
        /// The four scene ids run 0 to 3 with no repeats, so each value picks exactly one scene.
        /// </summary>
        public const int CHANGE_SCENE_MENU = 1;
        public const int CHANGE_SCENE_FIELD = 2;
        public const int CHANGE_SCENE_TITLE = 3;

        // スキル表示パス
        public const string SKILL_LIST_BASE_PATH = "Base/Image";
        public const string SKILL_LIST_PLAYER_PATH = "Base/Image/Player";
        public const string SKILL_LIST_TITLE_PATH = "Base/Image/Title";
        public const string SKILL_LIST_CONTENT_PATH = "Base/Image/List/ScrollView/Content";
        /// <summary>
        /// Ready and the Menu paths carry no Base/Image prefix, so they are looked up from a
        /// different starting node than the paths above.
        /// </summary>
        public const string SKILL_LIST_READY_PATH = "Ready";
        public const string SKILL_LIST_MENU_PATH = "Menu";
        public const string SKILL_LIST_MENU_NAME_PATH = "Menu/Name";
        public const string SKILL_LIST_MENU_EFF_PATH = "Menu/Effect";
        public const string SKILL_LIST_MENU_FLAG_PATH = "Menu/Flag";
        public const string SKILL_LIST_MENU_LIMIT_PATH = "Menu/Limit";
        public const string SKILL_LIST_USE_BUTTON_PATH = "Menu/UseButton";
        public const float SKILL_LIST_MENU_POS_X = -66.2f;

        // アイテム表示パス

        public const string ITEM_LIST_BACK_PATH = "BackWindow";
        /// <summary>
        /// Each Window path below is this same Window segment followed by one child name.
        /// </summary>
        public const string ITEM_LIST_WINDOW_PATH = "Window";
        public const string ITEM_LIST_NAME_PATH = "Window/Name";
        public const string ITEM_LIST_TEXT_PATH = "Window/Text";
        public const string ITEM_LIST_COUNT_PATH = "Window/Count";
        public const string ITEM_LIST_HAVE_PATH = "Window/Have";
        public const string ITEM_LIST_CONTENT_PATH = "ScrollView/Content";
        public const string ITEM_LIST_BUTTON_PATH = "Button";
    }
}

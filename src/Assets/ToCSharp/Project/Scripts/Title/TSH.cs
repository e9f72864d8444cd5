/*
 * Holds the title scene's constants: integer ids for each screen turn, indices for the three
 * top-menu buttons, and slash-separated names and paths of scene objects; the class has no
 * behavior of its own.
 */
namespace TitleSceneHedaer
{
	public class TSH
	{
		/// <summary>
		/// Turn ids run 0 to 8 with no gaps or repeats, so a new turn would take 9.
		/// </summary>
		public const int TURN_TOP				= 0;
		public const int TURN_NEW_GAME_CHECK	= 1;
		public const int TURN_NAME_INPUT		= 2;
		public const int TURN_NAME_CHECK		= 3;
		public const int TURN_EULA_CHECK		= 4;
		public const int TURN_NEW_GAME_PLUS		= 5;
		public const int TURN_EXIT_CHECK		= 6;
		public const int TURN_FACE_BOOK			= 7;
		public const int TURN_PERMISSION		= 8;

		/// <summary>
		/// These indices are a separate range from turn ids: 0 here is new game plus, while
		/// TURN_TOP is also 0.
		/// </summary>
		public const int HK_TOP_NEW_GAME_PLUS	= 0;
		public const int HK_TOP_CONTINUE		= 1;
		public const int HK_TOP_NEW_GAME		= 2;

		public const string TITLE_BG_PATH				= "BG";
		public const string TITLE_TOUCH_SCREEN			= "TouchScreen";
		public const string TITLE_BUTTON_SPACE			= "ButtonSpace";
		/// <summary>
		/// All three button paths sit under TITLE_BUTTON_SPACE, so renaming that container means
		/// changing each of them.
		/// </summary>
		public const string TITLE_NEW_GAME_BUTTON		= "ButtonSpace/NewGame";
		public const string TITLE_CONTINUE_BUTTON		= "ButtonSpace/Continue";
		public const string TITLE_NEW_GAME_PLUS_BUTTON	= "ButtonSpace/NewGamePlus";
		public const string TITLE_FACE_BOOK             = "FaceBook";

		public const string TITLE_NAME_CLEAR_BUTTON_PATH	= "Window/ButtonSpace/Clear";
		public const string TITLE_NAME_CONFIRM_BUTTON_PATH	= "Window/ButtonSpace/Confirm";
		public const string TITLE_NAME_FILTER_PATH			= "FilterText";
		public const string TITLE_NAME_CHECK_PATH			= "Check";
		/// <summary>
		/// These paths begin with the TITLE_NAME_CHECK_PATH value, Check.
		/// </summary>
		public const string TITLE_NAME_CHECK_TEXT_PATH		= "Check/Window/Text";
		public const string TITLE_NAME_CHECK_YES_BUTTON_PATH= "Check/Window/ButtonSpace/Yes";
		public const string TITLE_NAME_CHECK_NO_BUTTON_PATH	= "Check/Window/ButtonSpace/No";

		public const string EULA_CHECK_PATH					= "Window";
		public const string EULA_CHECK_BUTTON_PATH			= "Window/EulaCheck";
		public const string EULA_CHECK_TEXT_PATH			= "Window/EulaCheck/Text";
		public const string EULA_CHECK_LINE_PATH			= "Window/EulaCheck/Image";
		
		public const string NEW_GAME_CHECK_TEXT				= "Window/Text";
		
		public const string EULA_OBJ_NAME					= "EulaObject";
	}
}

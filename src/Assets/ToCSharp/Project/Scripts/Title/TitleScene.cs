/*
 * Runs the title screen as a per-frame state machine whose state, timers and flags live in the
 * exData, exDataf and isEx slots sized in Awake. Update does nothing until LoadAfterInitSetting
 * has been called; that call arms a fade wait and a pulsing touch prompt. After a touch or key
 * press, Update dispatches to one Turn method per ETitleTurnState, which reads both UIManager
 * button events and HardKeyManager pad input and moves between dialogs. Every path that starts
 * play ends in LoadData, which hands ChangeFieldScene to LoadingManager to switch to the field
 * scene and load the user's map.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

using TitleSceneHedaer;
using Arenas;
using UserUI;
using UserScene;

public class TitleScene : BaseScene
{
	/// <summary>
	/// Lengths passed to InitEx; every I_, F_ and IS_ index below must stay below its matching
	/// length, because Init and the Turn methods index exData, exDataf and isEx directly.
	/// </summary>
	private const int	EX_INT_LEN		= 2;
	private const int	EX_FLOAT_LEN	= 2;
	private const int	EX_STR_LEN		= 0;
	private const int	EX_IS_LEN		= 6;

	private const int	I_TURN_STATE		= 0;
	private const int	I_INPUT_BUTTON		= 1;

	private const int	F_LOAD_AFTER_FADE_WAIT		= 0;
	private const int	F_TOUCH_SCREEN_FADE_TIME	= 1;
	
	private const int	IS_INIT_SET				= 0;
	private const int	IS_LOAD_AFTER_FADE_WAIT	= 1;
	private const int	IS_LOAD_START			= 2;
	private const int	IS_TOUCH_SCREEN			= 3;
	private const int	IS_NEW_GAME_CHECK_AGAIN	= 4;
	
	[Header("----- Load After -----")]
	[SerializeField] private float LoadAfterFadeWait	= 0.5f;
	[SerializeField] private float LoadAfterFadeOutTime	= 0.35f;

	[Header("----- Touch Screen -----")]
	[SerializeField] private float TouchScreenFadeTime	= 1f;
	[SerializeField] private AnimationCurve TouchScreenCurve = new AnimationCurve();

	[Header("----- Input Field -----")]
	[SerializeField] private InputField NameField;
	[SerializeField] public GameObject inputObj;
	private string[] nameText;

	public static TitleScene Instance;

	private OriginalGameData ___dt;
	private UIManager ___ui;
	private HardKeyManager ___hardKey;

	private CanvasGroup ___touchScreenGroup;
	private Button ___nameConfirm;
	private Text ___newGameCheckText;

	private void Awake()
	{
		// Only the first TitleScene becomes Instance; a later one leaves the existing reference in
		// place.
		if( Instance == null )	{ Instance = this; }
		base.Init();
		// InitEx runs after base.Init so the extra slot arrays exist before Init clears them and
		// sets the state to Top.
		InitEx( EX_INT_LEN, EX_FLOAT_LEN, EX_STR_LEN, EX_IS_LEN );
		Init();

		// The resource must load as a TextAsset, since its text is used without a check; each line
		// becomes one entry that filterData compares names against.
		TextAsset people = Resources.Load("Fonts/filter") as TextAsset;
        nameText = people.text.Split('\n');
	}
	
	private void Init()
	{
		for( int i=0; i<EX_INT_LEN; i++ )	{ exData[i] = 0; }
		for( int i=0; i<EX_FLOAT_LEN; i++ )	{ exDataf[i] = 0f; }
		for( int i=0; i<EX_IS_LEN; i++ )	{ isEx[i] = false; }

		exData[I_TURN_STATE] = (int)ETitleTurnState.Top;
	}

	private void OnDestroy()
	{
		base.OnDestroy();
	}

	public void LoadAfterInitSetting( bool _isInit = true )
	{
		// With _isInit true the title BGM starts and a fade wait is armed; with false only the
		// flags, buttons and state are reset.
		if( _isInit )	{ SingletonMonoBehaviour<AudioManager>.Instance.PlayBgm( SingletonMonoBehaviour<BgmList>.Instance.TitleBgm.GetName() ); }
		isEx[IS_INIT_SET] = true;
		isEx[IS_TOUCH_SCREEN] = true;

		// First deadline for the touch-prompt pulse that TurnTop advances period by period.
		exDataf[F_TOUCH_SCREEN_FADE_TIME] = Time.realtimeSinceStartup + TouchScreenFadeTime;
		// When IsInitPlayUser is true the continue button is hidden and the new game button is
		// moved to y = 0.
		if( dt.IsInitPlayUser() )
		{
			ui.GetUIChild<Button>( UserUI.eUIKind.CanvasTitle, TSH.TITLE_CONTINUE_BUTTON ).gameObject.SetActive( false );
			/* 念のためボタンの位置を変えておく */
			RectTransform rt = ui.GetUIChild<RectTransform>( UserUI.eUIKind.CanvasTitle, TSH.TITLE_NEW_GAME_BUTTON );
			rt.anchoredPosition = new Vector2( rt.anchoredPosition.x, 0f );
		}
		if( ! dt.NewGamePlus )
		{
			ui.GetUIChild<Button>( UserUI.eUIKind.CanvasTitle, TSH.TITLE_NEW_GAME_PLUS_BUTTON ).gameObject.SetActive( false );
		}
		// The screen is set to black, and Update calls FadeOut once LoadAfterFadeWait seconds have
		// passed.
		if( _isInit )
		{
			isEx[IS_LOAD_AFTER_FADE_WAIT] = true;
			exDataf[F_LOAD_AFTER_FADE_WAIT] = Time.realtimeSinceStartup + LoadAfterFadeWait;
			Evt.SetFadeColor( Color.black );
			Evt.FadeIn( 0f );
		}
		
		// The menu buttons stay hidden until TurnTop sees a touch or key on the prompt.
		ui.SetUIChildActive( UserUI.eUIKind.CanvasTitle, TSH.TITLE_BUTTON_SPACE, false );
		ui.SetUIChildActive( UserUI.eUIKind.CanvasTitle, TSH.TITLE_TOUCH_SCREEN, true );
		
		exData[I_TURN_STATE] = (int)ETitleTurnState.Top;
	}
	/* 動画広告の表示 */
	public void SDKCallBack(bool result)
	{
		if (result)
		{
			/* 成功 */
		}
		else
		{
			Debug.LogError("video ad null");
		}
		// The UI event system is re-enabled whatever result is reported.
		SingletonMonoBehaviour<UIManager>.Instance.EventSystemEnable();
		
	}
	private void Start()
	{
		base.Start();
		// The delegate is assigned before the request so SDKCallBack is the registered handler
		// when the request is made.
		PlatformControl.Instance.sdkCallBack = new PlatformControl.ADSDKDelegate(SDKCallBack);
		PlatformControl.Instance.SDKCallBack((int)PlatformControl.enumPoint.startTitle);
	}
	private void Update()
	{
		// Nothing runs until LoadAfterInitSetting has set IS_INIT_SET.
		if( ! isEx[IS_INIT_SET] )	{ return; }
		if( isEx[IS_LOAD_AFTER_FADE_WAIT] )
		{
			// Each frame before the deadline returns early, so no input is read during the black
			// wait.
			if( exDataf[F_LOAD_AFTER_FADE_WAIT] > Time.realtimeSinceStartup )	{ return; }
			isEx[IS_LOAD_AFTER_FADE_WAIT] = false;
			Evt.FadeOut( LoadAfterFadeOutTime );
		}
		// Once LoadData has set IS_LOAD_START, no further input is handled by this scene.
		if( isEx[IS_LOAD_START] )	{ return; }
		
		OnSceneChangeAfter();
		// While HardKeyManager reports a group set still waiting, the state handlers are skipped
		// for this frame.
		if( hardKey.IsGroupSetWaiting() ) return;
		
		// Every Turn method shown returns true, so Update returns right after the handler; a state
		// with no case here does nothing.
		switch( exData[I_TURN_STATE] )
		{
			case (int)ETitleTurnState.Top:				if( TurnTop() )			return;		break;
			case (int)ETitleTurnState.NewGameCheck:		if( TurnNewGameCheck() )return;		break;
			case (int)ETitleTurnState.NameInput:		if( TurnNameInput() )	return;		break;
			case (int)ETitleTurnState.NameCheck:		if( TurnNameCheck() )	return;		break;
			case (int)ETitleTurnState.NewGamePlus:		if( TurnNewGamePlus() )	return;		break;
			
			case (int)ETitleTurnState.ExitCheck:		if( TurnExitCheck() )	return;		break;
			case (int)ETitleTurnState.Facebook:			if( TurnFacebook() )	return;		break;
			
			case (int)ETitleTurnState.Permission:		if( TurnPermissionCheck() )	return;		break;
		}
	}

	private void CheckInputButtonAfter( int _buttonKind )
	{
		// The button kind is kept in the I_INPUT_BUTTON slot, and SaveInputButtonProc reads it
		// back from there.
		exData[I_INPUT_BUTTON] = _buttonKind;
		SaveInputButtonProc();
	}

	private void SaveInputButtonProc()
	{
		switch( ( eButtonUniquType )exData[I_INPUT_BUTTON] )
		{
			case eButtonUniquType.Title_NewGame:
				// With IsInitPlayUser false the player is shown a two-step overwrite confirmation;
				// with it true name input opens directly.
				if( ! dt.IsInitPlayUser() )
				{
					exData[I_TURN_STATE] = (int)ETitleTurnState.NewGameCheck;
					ui.SetUIActive( UserUI.eUIKind.CanvasTitle_NewGame_Check, true );
					NewGameCheckText.text = LocaleTextNames.GetLocaleText(121);
					// Resets the two-step flag so the first Yes in TurnNewGameCheck only shows the
					// second prompt.
					isEx[IS_NEW_GAME_CHECK_AGAIN] = false;
					hardKey.SetGroup( eHardKeyButtonKind.Title_NewGameCheck, 0, false, true, true );
				}else{
					InitNameInput();
				}
				break;
			
			case eButtonUniquType.Title_Continue:
				// Continue skips every dialog and starts loading at once.
				LoadData();
				break;
			
			case eButtonUniquType.Title_NewGamePlus:
				exData[I_TURN_STATE] = (int)ETitleTurnState.NewGamePlus;
				ui.SetUIActive( UserUI.eUIKind.Canvas_NewGamePlus, true );
				hardKey.SetGroup( eHardKeyButtonKind.Title_NewGamePlus, 0, false, true, true );
				break;
		}
	}

	private bool TurnTop()
	{
		// Touch-prompt phase: the prompt pulses and only a touch or key press is accepted.
		if( isEx[IS_TOUCH_SCREEN] )
		{
			// When the deadline passes, it moves to the old deadline plus one period, so overrun
			// carries over: with TouchScreenFadeTime 1, an old deadline of 10.0 and now 10.2, the
			// new deadline is 11.0.
			if( exDataf[F_TOUCH_SCREEN_FADE_TIME] <= Time.realtimeSinceStartup )	{ exDataf[F_TOUCH_SCREEN_FADE_TIME] = Time.realtimeSinceStartup + TouchScreenFadeTime + ( exDataf[F_TOUCH_SCREEN_FADE_TIME] - Time.realtimeSinceStartup ); }
			// Progress through the period drives the curve: with 0.8 s left of a 1 s period, alpha
			// is TouchScreenCurve at 0.2.
			TouchScreenGroup.alpha = TouchScreenCurve.Evaluate( 1f - ( exDataf[F_TOUCH_SCREEN_FADE_TIME] - Time.realtimeSinceStartup ) / TouchScreenFadeTime );
			if( SingletonMonoBehaviour<TouchManager>.Instance.GetTouch( TouchManager.eTouchState.Clicked ) ||
				hardKey.GetInputKey( eHardKeyKind.AnyKey, eHardKeyInput.Down ) ||
				hardKey.GetInputKey( eHardKeyKind.B, eHardKeyInput.Down ) )
			{
				isEx[IS_TOUCH_SCREEN] = false;
				ui.SetUIChildActive( UserUI.eUIKind.CanvasTitle, TSH.TITLE_BUTTON_SPACE, true );
				ui.SetUIChildActive( UserUI.eUIKind.CanvasTitle, TSH.TITLE_TOUCH_SCREEN, false );
				hardKey.SetGroup( eHardKeyButtonKind.Title_Main, (int)ETitleHKMainGroup.New, false, true, true );
			}
			// Returning here keeps the same press from also selecting a menu button in this frame.
			return true;
		}
		if( hardKey.GetInputAxis( eHardKeyKind.L_AxisU ) )	{ hardKey.MoveGroup( -1, 0, false, true ); }
		else if( hardKey.GetInputAxis( eHardKeyKind.L_AxisD ) )	{ hardKey.MoveGroup( 1, 0, false, true ); }

		eButtonUniquType evtKind = ui.GetButtonEventUnique();
		// Pressing A replaces any pointer event with the button focused in the pad group.
		if( hardKey.GetInputKey( eHardKeyKind.A, eHardKeyInput.Down ) )	{ evtKind = hardKey.GetGroupButtonType(); }
		switch( evtKind )
		{
			case eButtonUniquType.Title_NewGame:
			case eButtonUniquType.Title_Continue:
			case eButtonUniquType.Title_NewGamePlus:
				CheckInputButtonAfter( ( int )evtKind );	break;
			// Opens one of two pages, chosen by whether the current language is JA, after a
			// one-frame delay.
			case eButtonUniquType.Title_Facebook:
				{
					eLocaleLanguage now = SingletonMonoBehaviour<LocaleManager>.Instance.m_now_language;
					if(eLocaleLanguage.JA == now)
					{
						StartCoroutine(Util.DelayMethodFrame(1, () => {
							Application.OpenURL ("https://www.facebook.com/priritec.japan");
						}));
					}
					else
					{
						StartCoroutine(Util.DelayMethodFrame(1, () => {
							Application.OpenURL ("https://www.facebook.com/priritec.global");
						}));
					}
				}
				
			break;
			default:
				// B with no button event reports the exit point to PlatformControl and opens the
				// exit confirmation.
				if(hardKey.GetInputKey( eHardKeyKind.B, eHardKeyInput.Down )) 
				{
					Debug.LogError("EXIT=======");
					PlatformControl.Instance.SDKCallBack((int)PlatformControl.enumPoint.exit);
					Debug.LogError("END=======");
					exData[I_TURN_STATE] = (int)ETitleTurnState.ExitCheck;
					ui.SetUIActive( UserUI.eUIKind.Canvas_Title_ExitCheck, true );
					hardKey.SetGroup( eHardKeyButtonKind.Title_ExitCheck, 0, false, true, true );
				}
			break;
		}
		return true;
	}

	/* 新しくゲームを始める時の確認を出す */
	private bool TurnNewGameCheck()
	{
		if( hardKey.GetInputAxis( eHardKeyKind.L_AxisR ) )	{ hardKey.MoveGroup( 1, 0, false, true ); }
		else if( hardKey.GetInputAxis( eHardKeyKind.L_AxisL ) )	{ hardKey.MoveGroup( -1, 0, false, true ); }
		
		bool isYesNoValue = false;
		bool useEnable = false;
		// A reads Yes or No from the focused button, and useEnable tells whether that button is a
		// yes/no one; B always counts as No.
		if( hardKey.GetInputKey( eHardKeyKind.A, eHardKeyInput.Down ) )	{ useEnable = hardKey.GetGroupButtonYesNo(ref isYesNoValue ); }
		else if( hardKey.GetInputKey( eHardKeyKind.B, eHardKeyInput.Down ) )	{ useEnable = true;  isYesNoValue = false; }
		if( useEnable || ui.IsButtonEventYesNo( ref isYesNoValue ) )
		{
			if( isYesNoValue )
			{
				// The first Yes swaps in text 124 and re-focuses the group; only a second Yes
				// deletes the play save and reinitialises data before name input.
				if( ! isEx[IS_NEW_GAME_CHECK_AGAIN] )
				{
					isEx[IS_NEW_GAME_CHECK_AGAIN] = true;
					NewGameCheckText.text = LocaleTextNames.GetLocaleText(124);
					hardKey.SetGroup( eHardKeyButtonKind.Title_NewGameCheck, 0, false, true, true );
				}
				else
				{
					dt.DeleteSaveData( ( int )eSaveDataKind.Play, -1 );
					dt.SaveDataInit( false );
					ui.SetUIActive( UserUI.eUIKind.CanvasTitle_NewGame_Check, false );
					InitNameInput();
				}
			}
			else
			{
				// No returns to the menu with the new game button focused.
				exData[I_TURN_STATE] = ( int )ETitleTurnState.Top;
				ui.SetUIActive( UserUI.eUIKind.CanvasTitle_NewGame_Check, false );
				hardKey.SetGroup( eHardKeyButtonKind.Title_Main, (int)ETitleHKMainGroup.NewGame, false, true, true );
			}
		}
		return true;
	}

	public void SetExData()
	{
		// Returns to the menu state and hides the name-input canvas; TurnPermissionCheck uses this
		// on refusal.
		exData[I_TURN_STATE] = (int)ETitleTurnState.Top;
		ui.SetUIActive( eUIKind.CanvasTitle_NameInput, false );
	}

	/* 名前の入力を促す */
	private void InitNameInput()
	{
		exData[I_TURN_STATE] = ( int )ETitleTurnState.NameInput;
		ui.SetUIActive( eUIKind.CanvasTitle_NameInput, true );
		// The confirm button starts disabled; TurnNameInput enables it once the field has text.
		NameConfirm.interactable = false;
	}
	private bool TurnNameInput()
	{
		// The confirm button's interactable state is recomputed every frame from the field length.
		if( NameField.text.Length > 0 )
		{
			NameConfirm.interactable = true;
			eButtonUniquType buttonKind = ui.GetButtonEventUnique();
			// A counts as pressing the confirm button.
			if( hardKey.GetInputKey( eHardKeyKind.A, eHardKeyInput.Down ) )	{ buttonKind = eButtonUniquType.Title_NameConfirm; }
			if( buttonKind == eButtonUniquType.Title_NameConfirm )
			{
				// An accepted name opens the check dialog with the name put into text 133 in place
				// of its placeholder; a rejected one shows the filter notice.
				if(filterData(NameField.text))
				{
					ui.SetUIChildActive( eUIKind.CanvasTitle_NameInput, TSH.TITLE_NAME_CHECK_PATH, true );
					exData[I_TURN_STATE] = ( int )ETitleTurnState.NameCheck;
					ui.GetUIChild<Text>( eUIKind.CanvasTitle_NameInput, TSH.TITLE_NAME_CHECK_TEXT_PATH ).text = LocaleTextNames.GetLocaleText(133).Replace("【名前】",NameField.text);
					hardKey.SetGroup( eHardKeyButtonKind.Title_NameCheck, 0, false, true, true );
				}
				else
				{
					ui.SetUIChildActive( eUIKind.CanvasTitle_NameInput, TSH.TITLE_NAME_FILTER_PATH, true );
					NameConfirm.interactable = false;
				}
			}
		}
		else
		{
			NameConfirm.interactable = false;
		}
		return true;
	}

	public bool filterData(string text)
	{
		// hit stays true unless an entry matches; true means the name is accepted.
		bool hit = true;
		string[] newSpaceDeleteArray = text.Split(' ');//name全文字から半角空白取り除く
		string spaceDeleteName = string.Empty;
		for(int i = 0;newSpaceDeleteArray.Length> i ; i++ )
		{
			spaceDeleteName = spaceDeleteName + newSpaceDeleteArray[i];

		}
		// The space-stripped name must equal an entry exactly to be rejected: "Ab c" becomes "Abc"
		// and is rejected only if some line is exactly "Abc".
		for(int i = 0;nameText.Length> i ; i++ )
		{
			
			if(spaceDeleteName == nameText [i])
			{
                hit = false;
			}
		}
		if(hit == true)
		{
			return true;
		}
		return false;
	}

	/* 本当にその名前で開始するか */
	private bool TurnNameCheck()
	{
		bool isYesNoValue = false;
		bool useEnable = false;
		// Axis and A input are read only while HardKeyManager reports checking enabled; B works
		// either way.
		if( hardKey.IsCheckEnable() )
		{
			if( hardKey.GetInputAxis( eHardKeyKind.L_AxisR ) )		{ hardKey.MoveGroup( 1, 0, false, true ); }
			else if( hardKey.GetInputAxis( eHardKeyKind.L_AxisL ) )	{ hardKey.MoveGroup( -1, 0, false, true ); }
			else if( hardKey.GetInputKey( eHardKeyKind.A, eHardKeyInput.Down ) )	{ useEnable = hardKey.GetGroupButtonYesNo(ref isYesNoValue ); }
			else if( hardKey.GetInputKey( eHardKeyKind.B, eHardKeyInput.Down ) )	{ useEnable = true;  isYesNoValue = false; }
		}
		else if( hardKey.GetInputKey( eHardKeyKind.B, eHardKeyInput.Down ) )	{ useEnable = true;  isYesNoValue = false; }
		if( useEnable || ui.IsButtonEventYesNo( ref isYesNoValue ) )
		{
			if( isYesNoValue )
			{
				// The name is stored now, and ChangeFieldScene later copies it into the first
				// character's nickname.
				dt.dataName[(int)eUserDataNumber.None] = NameField.text;
				
				// Without write permission the flow detours to the Permission state and returns
				// before loading; OnPermit or NotPermit continue it later.
				if( !Util.PermissionCheck("android.permission.WRITE_EXTERNAL_STORAGE") )
				{
					// 可読込の許可を得る
					exData[I_TURN_STATE] = (int)ETitleTurnState.Permission;
					ui.SetUIActive( UserUI.eUIKind.Canvas_Capture, true );
					SingletonMonoBehaviour<CaptureManager>.Instance.PermissionCheckUIState( true );
					return true;
				}
				
				LoadData();
				
				
			}
			else
			{
				//生成前に戻る
				ui.SetUIChildActive( eUIKind.CanvasTitle_NameInput, TSH.TITLE_NAME_CHECK_PATH, false );
				// No goes back to name input with the typed text left in the field.
				exData[I_TURN_STATE] = (int)ETitleTurnState.NameInput;
				
			}
		}
		return true;
	}
	

	/* 新しくゲームを始める時の確認を出す */
	private bool TurnNewGamePlus()
	{
		if( hardKey.GetInputAxis( eHardKeyKind.L_AxisR ) )		{ hardKey.MoveGroup( -1, 0, false, true ); }
		else if( hardKey.GetInputAxis( eHardKeyKind.L_AxisL ) )	{ hardKey.MoveGroup( 1, 0, false, true ); }
		
		bool isYesNoValue = false;
		bool useEnable = false;
		if( hardKey.GetInputKey( eHardKeyKind.A, eHardKeyInput.Down ) )		{ useEnable = hardKey.GetGroupButtonYesNo(ref isYesNoValue ); }
		else if( hardKey.GetInputKey( eHardKeyKind.B, eHardKeyInput.Down ) ){ useEnable = true;  isYesNoValue = false; }
		if( useEnable || ui.IsButtonEventYesNo( ref isYesNoValue ) )
		{
			if( isYesNoValue )
			{
				// New game plus reinitialises data through SaveDataInitOriginal(true) before
				// loading.
				dt.SaveDataInitOriginal( true );
				LoadData();
			}
			else
			{
				// No returns to the menu with the Top entry focused.
				exData[I_TURN_STATE] = ( int )ETitleTurnState.Top;
				ui.SetUIActive( UserUI.eUIKind.Canvas_NewGamePlus, false );
				hardKey.SetGroup( eHardKeyButtonKind.Title_Main, (int)ETitleHKMainGroup.Top, false, true, true );
			}
		}
		return true;
	}
	private bool TurnExitCheck()
	{
		if( hardKey.GetInputAxis( eHardKeyKind.L_AxisR ) )		{ hardKey.MoveGroup( -1, 0, false, true ); }
		else if( hardKey.GetInputAxis( eHardKeyKind.L_AxisL ) )	{ hardKey.MoveGroup( 1, 0, false, true ); }
		
		bool isYesNoValue = false;
		bool useEnable = false;
		if( hardKey.GetInputKey( eHardKeyKind.A, eHardKeyInput.Down ) )		{ useEnable = hardKey.GetGroupButtonYesNo(ref isYesNoValue ); }
		else if( hardKey.GetInputKey( eHardKeyKind.B, eHardKeyInput.Down ) ){ useEnable = true;  isYesNoValue = false; }
		if( useEnable || ui.IsButtonEventYesNo( ref isYesNoValue ) )
		{
			if( isYesNoValue )
			{
				// Yes quits the application; No returns to the menu.
				Application.Quit();
			}
			else
			{
				exData[I_TURN_STATE] = ( int )ETitleTurnState.Top;
				ui.SetUIActive( UserUI.eUIKind.Canvas_Title_ExitCheck, false );
				hardKey.SetGroup( eHardKeyButtonKind.Title_Main, (int)ETitleHKMainGroup.New, false, true, true );
			}
		}
		return true;
	}
	private bool TurnFacebook()
	{
		if( hardKey.GetInputAxis( eHardKeyKind.L_AxisR ) )		{ hardKey.MoveGroup( -1, 0, false, true ); }
		else if( hardKey.GetInputAxis( eHardKeyKind.L_AxisL ) )	{ hardKey.MoveGroup( 1, 0, false, true ); }
		
		bool isYesNoValue = false;
		bool useEnable = false;
		if( hardKey.GetInputKey( eHardKeyKind.A, eHardKeyInput.Down ) )		{ useEnable = hardKey.GetGroupButtonYesNo(ref isYesNoValue ); }
		else if( hardKey.GetInputKey( eHardKeyKind.B, eHardKeyInput.Down ) ){ useEnable = true;  isYesNoValue = false; }
		if( useEnable || ui.IsButtonEventYesNo( ref isYesNoValue ) )
		{
			if( isYesNoValue )
			{
				// Yes opens the page and stays in this state; only No leaves it.
				Application.OpenURL ("https://www.facebook.com/priritec.japan");
			}
			else
			{
				exData[I_TURN_STATE] = ( int )ETitleTurnState.Top;
				ui.SetUIActive( UserUI.eUIKind.Canvas_Title_Facebook, false );
				hardKey.SetGroup( eHardKeyButtonKind.Title_Main, (int)ETitleHKMainGroup.New, false, true, true );
			}
		}
		return true;
	}

	/* パーミッションの確認 */
	private bool TurnPermissionCheck()
	{
		bool isYesNoValue = false;
		bool useEnable = false;
		// Same input rule as TurnNameCheck: axis and A only while checking is enabled, B at any
		// time.
		if( hardKey.IsCheckEnable() )
		{
			if( hardKey.GetInputAxis( eHardKeyKind.L_AxisR ) )		{ hardKey.MoveGroup( 1, 0, false, true ); }
			else if( hardKey.GetInputAxis( eHardKeyKind.L_AxisL ) )	{ hardKey.MoveGroup( -1, 0, false, true ); }
			else if( hardKey.GetInputKey( eHardKeyKind.A, eHardKeyInput.Down ) )	{ useEnable = hardKey.GetGroupButtonYesNo(ref isYesNoValue ); }
			else if( hardKey.GetInputKey( eHardKeyKind.B, eHardKeyInput.Down ) )	{ useEnable = true;  isYesNoValue = false; }
		}
		else if( hardKey.GetInputKey( eHardKeyKind.B, eHardKeyInput.Down ) )	{ useEnable = true;  isYesNoValue = false; }
		if( useEnable || ui.IsButtonEventYesNo( ref isYesNoValue ) )
		{
			if( isYesNoValue )
			{
				// The result is delivered by this GameObject's name to the methods OnPermit and
				// NotPermit, so they must stay public under those names.
				Util.PermissionResultSet(gameObject.name,"OnPermit","NotPermit");
				Util.PermissionRequest("android.permission.WRITE_EXTERNAL_STORAGE");
			}
			else
			{
				//生成前に戻る
				SingletonMonoBehaviour<CaptureManager>.Instance.PermissionCheckUIState( false );
				ui.SetUIActive( UserUI.eUIKind.Canvas_Capture, false );
				ui.SetUIChildActive( eUIKind.CanvasTitle_NameInput, TSH.TITLE_NAME_CHECK_PATH, false );
				SetExData();
				exData[I_TURN_STATE] = (int)ETitleTurnState.Top;
				hardKey.SetGroup( eHardKeyButtonKind.Title_Main, (int)ETitleHKMainGroup.NewGame, false, true, true );
			}
		}
		return true;
	}
	public void OnPermit()
	{
		CaptureManager cap = SingletonMonoBehaviour<CaptureManager>.Instance;
		
		// OnPermit and NotPermit differ only in the flag passed to SetPermit; both hide the
		// dialogs and go on to load.
		cap.SetPermit(true);
		cap.PermissionCheckUIState(false);
		ui.SetUIActive( eUIKind.Canvas_Capture, false );
		ui.SetUIActive( eUIKind.CanvasTitle_NameInput, false );
		LoadData();
	}
	public void NotPermit()
	{
		CaptureManager cap = SingletonMonoBehaviour<CaptureManager>.Instance;
		cap.SetPermit(false);
		cap.PermissionCheckUIState(false);
		ui.SetUIActive( eUIKind.Canvas_Capture, false );
		ui.SetUIActive( eUIKind.CanvasTitle_NameInput, false );
		LoadData();
	}

	private void LoadData()
	{
		// Set before the load starts so Update stops handling title input from the next frame.
		isEx[IS_LOAD_START] = true;
		LoadingManager load = SingletonMonoBehaviour<LoadingManager>.Instance;
		load.InitAction( true, false );
		// ChangeFieldScene is registered as the ChangeScene step before LoadStart begins the load.
		load.SetAction( ChangeFieldScene, (int)eLoadProcKind.ChangeScene );
		load.LoadStart(-1, -1);
	}
	System.Collections.Generic.IEnumerator<float> ChangeFieldScene()
	{
		// Clears key groups, stops BGM and disables UI events so no title input reaches the scene
		// change.
		hardKey.InitGroup();
		SingletonMonoBehaviour<AudioManager>.Instance.StopBgm();
		ui.EventSystemDisable();

		// First-play setup runs here, after the player has confirmed, and not earlier in the title
		// flow.
		if( dt.IsInitPlaySystem() )	{ dt.SaveDataCommonInitSetting(); }
		if( dt.IsInitPlayUser() )	{ dt.SaveDataOriginalInitSetting(); }
		
		// BaseSceneの読み込み待ち
		System.Collections.Generic.IEnumerator<float> m_scene = SingletonMonoBehaviour<SceneChangeManager>.Instance.ChangeSceneAsync( eSceneName.FieldScene );
		// The inner scene-change enumerator is driven by hand so each value it yields is passed on
		// to LoadingManager.
		while( m_scene.MoveNext() )	{ yield return m_scene.Current; }
		// NowProcCount goes up once after each of the three stages: scene change, field scene
		// found and map loaded.
		SingletonMonoBehaviour<LoadingManager>.Instance.NowProcCount += 1;
		
		// BaseSceneの初期化が終わり、FieldSceneの初期化終わり待ち
		yield return -1f;
		
		FieldScene m_filed = SingletonMonoBehaviour<SceneManager>.Instance.GetScene<FieldScene>( eSceneKind.Field );
		// Polls once per yield until SceneManager returns the field scene.
		while( m_filed == null )
		{
			yield return -1f;
			m_filed = SingletonMonoBehaviour<SceneManager>.Instance.GetScene<FieldScene>( eSceneKind.Field );
		}
		SingletonMonoBehaviour<LoadingManager>.Instance.NowProcCount += 1;
		
		// FieldMapSystem/ArenaSystem/InvestigateSystemの初期化の終わり待ち
		yield return -1f;
		// Copies the name stored in TurnNameCheck into the first character's nickname before the
		// map loads.
		dt.charStr[(int)eMainChara.First,(int)eCharaName.NickName] = dt.dataName[(int)eUserDataNumber.None];
		System.Collections.Generic.IEnumerator<float> m_loadMap = m_filed.LoadingMapData( dt.UserMapID, true );
		while( m_loadMap.MoveNext() )	{ yield return m_loadMap.Current; }
		SingletonMonoBehaviour<LoadingManager>.Instance.NowProcCount += 1;
	}

	/// <summary>
	/// Each singleton is fetched on first use and cached in its backing field.
	/// </summary>
	private OriginalGameData dt {
		get {
			if( ___dt == null ) { ___dt = SingletonMonoBehaviour<OriginalGameData>.Instance; }
			return ___dt;
		}
	}
	private UIManager ui {
		get {
			if( ___ui == null ) { ___ui = SingletonMonoBehaviour<UIManager>.Instance; }
			return ___ui;
		}
	}
	private HardKeyManager hardKey {
		get {
			if( ___hardKey == null ) { ___hardKey = SingletonMonoBehaviour<HardKeyManager>.Instance; }
			return ___hardKey;
		}
	}
	private CanvasGroup TouchScreenGroup {
		get {
			// The prompt group is looked up once under CanvasTitle and reused by every TurnTop
			// frame.
			if( ___touchScreenGroup == null )	{ ___touchScreenGroup = ui.GetUIChild<CanvasGroup>( UserUI.eUIKind.CanvasTitle, TSH.TITLE_TOUCH_SCREEN );	}
			return ___touchScreenGroup;
		}
	}
	private Button NameConfirm {
		get {
			// The confirm button is found by a fixed child path under the name-input canvas, so
			// that hierarchy must not change.
			if( ___nameConfirm == null )	{ ___nameConfirm = ui.GetUIChild<Button>( UserUI.eUIKind.CanvasTitle_NameInput, "Window/ButtonSpace/Confirm" );	}
			return ___nameConfirm;
		}
	}
	private Text NewGameCheckText {
		get {
			if( ___newGameCheckText == null )	{ ___newGameCheckText = ui.GetUIChild<Text>( UserUI.eUIKind.CanvasTitle_NewGame_Check, TSH.NEW_GAME_CHECK_TEXT );	}
			return ___newGameCheckText;
		}
	}
}

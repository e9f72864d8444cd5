/*
 * Singleton registry of UI canvases, kept as UIController entries in UIList and looked up by
 * eUIKind. Most single-canvas helpers go through FindUIList, which returns the first entry of a
 * kind, while SetUIActive and SetUIChildActive act on every entry of a kind. SetButtonAction wires
 * buttons to the ButtonAction methods, which set pending-input flags. Callers then poll those
 * flags through IsButtonEventYesNo, GetButtonEventSelect and the unique-button getters, which
 * clear them. Update counts how long the field canvas has been active and fires a timeout event
 * every 300 seconds of that time.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UserLibrary;

public class UIManager : SingletonMonoBehaviour< UIManager > {

  //! UI List
  public List< UIController >		UIList			{ get; set; }

  public int				TalkCanvasInitCount	{ get; set; }

  /// <summary>
  /// Pending button input. The ButtonAction methods write these values, the event getters read them
  /// once, and InitButton clears them.
  /// </summary>
  public int				ButtonGroup		{ get; set; }
  public bool				IsInputYesNo		{ get; set; }
  public bool				IsButtonYesNo		{ get; set; }
  public bool				IsInputSelect		{ get; set; }
  public int				ButtonSelectNumber	{ get; set; }
  public bool				IsInputUnique		{ get; set; }
  public UserUI.eButtonUniquType	ButtonUniquType		{ get; set; }
  public GameObject			ButtonSelectListObject	{ get; set; }

  private const string			PANEL_NAME		= "panel/";

  /// <summary>
  /// Reference canvas width that SetTelop uses to turn percentages into anchored units.
  /// </summary>
  private const float			SCREEN_WIDTH		= 1334.0f;
  /// <summary>
  /// Seconds of field-canvas activity before Update fires the timeout event.
  /// </summary>
  private const float			TIMEOVER_SECOND		= 300.0f;
  private const int			EVENT_TYPE_TIMEOVER	= 6;
  private const int			EVENT_FLAG_LOOP		= 31;

  /// <summary>
  /// Idle-timer state. activeTime is the last frame the field canvas was seen active. tPauseTime is
  /// the length of the current gap. pauseTime is when the timer started, moved forward by each gap.
  /// isPause marks that a gap is open.
  /// </summary>
  private float				activeTime;
  private float				tPauseTime;
  private float				pauseTime;
  private bool				isPause = false;

  public static int			FieldCount = 0;

  [Header( "----- Event System -----" )]
  [SerializeField]
  private EventSystem MainEventSystem;

  //! UIを触れるまでまつ時間
  [SerializeField]
  private float LoadAfterEventSystemEnableWait = 1.0f;


  //-----------------------------------------
  //! 初期化
  //-----------------------------------------
  private void Awake() {
    //! Singleton
    CheckInstance();

    // The list must exist before any canvas registers through EntryUIList.
    UIList		= new List< UIController >();

    Init();

    // Both timers start at load time, so the first timeout is measured from here.
    activeTime			= Time.time;
    pauseTime			= Time.time;
  }

  //-----------------------------------------
  //! 初期化
  //-----------------------------------------
  private void Init() {
    InitButton();

    TalkCanvasInitCount		= 0;
  }

  //-----------------------------------------
  //! UIキャンバスの検索
  //-----------------------------------------
  private int FindUIList( UserUI.eUIKind _e ) {
    // Linear search that returns the index of the first entry of the kind, or -1. Helpers built on
    // it therefore see only that first entry.
    int		i,m_num;

    m_num			= UIList.Count;

    for ( i = 0; i < m_num; i++ ) {
      if ( UIList[ i ].UIKind == _e ) {
        return i;
      }
    }

    return -1;
  }
  
  //-----------------------------------------
  //! 初期化
  //-----------------------------------------
  private void Start() {
  }

  public void EventSystemDisable() {

    // Input is also cleared through InitButton, so a press recorded before the switch is not read
    // afterwards.
    MainEventSystem.enabled = false;
    this.InitButton();
  }

  public void EventSystemEnable() {

    MainEventSystem.enabled = true;
    this.InitButton();
  }


  //! 指定時間後にUIが触れるようになる
  public IEnumerator EventSystemLoadAfterEnable() {

    // Waits in scaled time. The caller must run this with StartCoroutine.
    float m_waitTime = Time.time + LoadAfterEventSystemEnableWait;

    while ( m_waitTime > Time.time ) {
      yield return null;
    }

    this.EventSystemEnable();
  }

  public bool IsEventSystemEnable() {

    // UIBehaviour.IsActive, which is true only when the component is enabled and its GameObject is
    // active in the hierarchy.
    return this.MainEventSystem.IsActive();
  }  

  /// <summary>
  /// IsButtonYesNo and ButtonGroup are left as they are. With IsInputYesNo false, the old yes/no
  /// value can no longer be read.
  /// </summary>
  public void InitButton() {
    IsInputYesNo	= false;
    IsInputSelect	= false;
    ButtonSelectNumber	= -1;
    IsInputUnique	= false;
    ButtonUniquType	= UserUI.eButtonUniquType.None;
  }

  /// <summary>
  /// A newer press overwrites any earlier one not yet read, including its group.
  /// </summary>
  private void ButtonActionYes( int _group ) {
    ButtonGroup		= _group;
    IsInputYesNo	= true;
    IsButtonYesNo	= true;
  }

  private void ButtonActionNo( int _group ) {
    ButtonGroup		= _group;
    IsInputYesNo	= true;
    IsButtonYesNo	= false;
  }

  private void ButtonActionSelect( int _number, int _group ) {
    ButtonGroup		= _group;
    IsInputSelect	= true;
    ButtonSelectNumber	= _number;
  }

  private void ButtonActionUnique( UserUI.eButtonUniquType _e, int _group ) {
    ButtonGroup		= _group;
    IsInputUnique	= true;
    ButtonUniquType	= _e;
  }

  /// <summary>
  /// Appends with no duplicate check. The kinds listed are hidden as soon as they register, and
  /// stay hidden until SetUIActive turns them on.
  /// </summary>
  public void EntryUIList( UIController _obj ) {
    UIList.Add( _obj );

    //!	最初から非アクティブにしたいUIはここで指定する
    switch( _obj.UIKind ) {
    case UserUI.eUIKind.Canvas_Battle_EnemyState:
    case UserUI.eUIKind.Canvas_Battle_Skill:
    case UserUI.eUIKind.Canvas_Battle_Item:
    case UserUI.eUIKind.Canvas_Battle_Enemy:
    case UserUI.eUIKind.Canvas_Battle_Result:
    case UserUI.eUIKind.Canvas_Battle_GameOver:
    case UserUI.eUIKind.Canvas_Battle_GameOver_Button:
    case UserUI.eUIKind.Canvas_Battle_EscapeWindow:
    case UserUI.eUIKind.Canvas_Battle_EscapeButton:
    case UserUI.eUIKind.Canvas_BigMap:
    case UserUI.eUIKind.Canvas_HeroPoint:
    case UserUI.eUIKind.Canvas_Battle_Talk:
    case UserUI.eUIKind.Canvas_Menu_Recovary:
    case UserUI.eUIKind.Canvas_Menu_Status:
    case UserUI.eUIKind.Canvas_Menu_Config:
    case UserUI.eUIKind.Canvas_Menu_Equip:
    case UserUI.eUIKind.Canvas_Shop:
    case UserUI.eUIKind.CanvasTitle_NewGame_Check:
    case UserUI.eUIKind.CanvasTitle_NameInput:
    case UserUI.eUIKind.Canvas_Capture:
    case UserUI.eUIKind.Canvas_Flash:
    case UserUI.eUIKind.Canvas_Eula:
    case UserUI.eUIKind.Canvas_Review:
    case UserUI.eUIKind.Canvas_NewGamePlus:
    case UserUI.eUIKind.Canvas_BattleDebug:
    case UserUI.eUIKind.Canvas_HelpSelect:
    case UserUI.eUIKind.Canvas_HelpPage:
    case UserUI.eUIKind.Canvas_Menu_DeepConfig:
    case UserUI.eUIKind.Canvas_Title_ExitCheck:	
    case UserUI.eUIKind.Canvas_Title_Facebook:
    case UserUI.eUIKind.Canvas_Field_TitleBack:
    case UserUI.eUIKind.Canvas_SystemMessage:
    case UserUI.eUIKind.Canvas_Telop:
    case UserUI.eUIKind.Canvas_Talk:
    case UserUI.eUIKind.Canvas_Select:
    case UserUI.eUIKind.Canvas_List_Item:
    case UserUI.eUIKind.Canvas_Battle_Comment:
      SetUIActive( _obj.UIKind, false );
      break;
    default:
      break;
    }
  }

  public void RemoveUIList( UserUI.eUIKind _e ) {
    // Gives Util.RemoveList a predicate that matches every entry of the kind.
    Util.RemoveList< UIController >( UIList,
      delegate( UIController a ) {
        if ( a.UIKind == _e ) {
          return true;
        }

        return false;
      }
    );
  }
  
  public void SetUIActive( UserUI.eUIKind _e, bool _isActive ) {
    int		i,m_num;

    m_num			= UIList.Count;

    for ( i = 0; i < m_num; i++ ) {
      if ( UIList[ i ].UIKind != _e ) {
        continue;
      }

      UIList[ i ].gameObject.SetActive( _isActive );
    }
  }

  public void SetUIChildActive( UserUI.eUIKind _e, string _childName, bool _isActive ) {
    int		i,m_num;

    m_num			= UIList.Count;

    for ( i = 0; i < m_num; i++ ) {
      if ( UIList[ i ].UIKind != _e ) {
        continue;
      }

      // Looks for the child by its direct path first, then under "panel/": for "Title" it tries
      // "Title" and then "panel/Title".
      Transform	m_dst		= UIList[ i ].transform.Find( _childName );
      if ( m_dst == null ) {
        m_dst			= UIList[ i ].transform.Find( PANEL_NAME + _childName );
      }

      m_dst.gameObject.SetActive( _isActive );
    }
  }

  public bool IsUIActive( UserUI.eUIKind _e ) {
    int		m_cnt;

    m_cnt			= FindUIList( _e );
    if ( m_cnt < 0 ) {
      return false;
    }

    // Reads activeSelf, so a canvas hidden only by an inactive parent still counts as active.
    return UIList[ m_cnt ].gameObject.activeSelf;
  }
  
  //! UIキャンバスを非アクティブにする
  //	_isActive	：トーク表示の為
  public void SetAllUIActive( bool _isActive ) {
    int		i,m_num;

    m_num			= UIList.Count;

    for ( i = 0; i < m_num; i++ ) {
      //! トーク表示保留の為
      if ( !_isActive ) {
        if ( UIList[ i ].UIKind == UserUI.eUIKind.Canvas_Fade ) {
          continue;
        }
      }

      UIList[ i ].enabled		= _isActive;
    }
  }

  //! ユニークを指定して、アクティブの切り替え(初期処理用)
  public void SetUIButtonActive( UserUI.eUIKind _e, UserUI.eButtonUniquType _eButton, bool _isActive ) {
    int		m_cnt;

    m_cnt			= FindUIList( _e );
    if ( m_cnt < 0 ) {
      return;
    }

    // Looks only at direct children of the first canvas of the kind. Only Unique buttons with the
    // matching unique type are toggled.
    foreach( Transform v in UIList[ m_cnt ].transform ) {
      ButtonController	m_ctrl;

      m_ctrl			= v.gameObject.GetComponent< ButtonController >();
      if ( m_ctrl == null ) {
        continue;
      }

      if ( m_ctrl.ActionType == UserUI.eButtonType.Unique ) {
        if ( m_ctrl.UniqueType == _eButton ) {
          v.gameObject.SetActive( _isActive );
        }
      }
    }
  }

  public T GetUI< T >( UserUI.eUIKind _e ) where T : Component {
    int		m_cnt;

    m_cnt			= FindUIList( _e );
    if ( m_cnt < 0 ) {
      return null;
    }

    // Returns null when no canvas of the kind is registered.
    return Util.GetSafeComponent< T >( UIList[ m_cnt ].gameObject );
  }

  public T GetUIChild< T >( UserUI.eUIKind _e ) where T : Component {
    int		m_cnt;

    m_cnt			= FindUIList( _e );
    if ( m_cnt < 0 ) {
      return null;
    }

    // Returns the first T on the canvas object or its active children.
    return UIList[ m_cnt ].gameObject.GetComponentInChildren< T >();
  }

  public T GetUIChild< T >( UserUI.eUIKind _e, string _childName ) where T : Component {
    int		m_cnt;

    m_cnt			= FindUIList( _e );
    if ( m_cnt < 0 ) {
      return null;
    }

    Transform	m_dst		= UIList[ m_cnt ].transform.Find( _childName );
    if( m_dst == null ) {
      m_dst			= UIList[ m_cnt ].transform.Find( PANEL_NAME + _childName );
    }

    return m_dst.gameObject.GetComponent< T >();
  }

  public void SetUIShake< T >( UserUI.eUIKind _e, int _level, float _time ) where T : Graphic {
    int		m_cnt;

    m_cnt			= FindUIList( _e );
    if ( m_cnt < 0 ) {
      return;
    }

    T		m_obj		= UIList[ m_cnt ].gameObject.GetComponentInChildren< T >();
    if ( m_obj == null ) {
      return;
    }

    // Shakes around the position taken at call time. The delegate writes each offset the coroutine
    // produces back to the graphic.
    StartCoroutine( Util.ShakeProc( _level, _time, m_obj.rectTransform.anchoredPosition, delegate( float _x, float _y ) {
          m_obj.rectTransform.anchoredPosition	= new Vector2( _x, _y );
        }
      )
    );
  }

  public float GetUIAlpha( UserUI.eUIKind _e ) {
    int		m_cnt;

    m_cnt			= FindUIList( _e );
    if ( m_cnt < 0 ) {
      return 0.0f;
    }

    // Returns 0 for an unregistered kind. Otherwise reads the canvas's CanvasGroup.
    return UIList[ m_cnt ].GetComponent< CanvasGroup >().alpha;
  }

  public void SetUIAlpha( UserUI.eUIKind _e, float _alpha ) {
    int		m_cnt;

    m_cnt			= FindUIList( _e );
    if ( m_cnt < 0 ) {
      return;
    }

    UIList[ m_cnt ].GetComponent< CanvasGroup >().alpha	= _alpha;
  }

  //! 指定alpha値まで、加減算する
  public bool AddUIAlpha( UserUI.eUIKind _e, float _alpha ) {
    int		m_cnt;

    m_cnt			= FindUIList( _e );
    if ( m_cnt < 0 ) {
      return false;
    }

    CanvasGroup	m_group		= UIList[ m_cnt ].GetComponent< CanvasGroup >();

    m_group.alpha		+= _alpha;

    if ( _alpha > 0.0f ) {
      if ( m_group.alpha >= 1.0f ) {
        return true;
      }
    } else {
      if ( m_group.alpha <= 0.0f ) {
        return true;
      }
    }

    return false;
  }

  public void SetUIFade( UserUI.eUIKind _e, float _time, float _alpha ) {
    int		m_cnt;

    m_cnt			= FindUIList( _e );
    if ( m_cnt < 0 ) {
      return;
    }

    CanvasGroup	m_group		= UIList[ m_cnt ].GetComponent< CanvasGroup >();

    // Fades from the group's current alpha to _alpha over _time.
    StartCoroutine( Util.FadeProc( _time, m_group.alpha, _alpha, delegate( float _a ) {
          m_group.alpha		= _a;
        }
      )
    );
  }

  public void SetButtonAction( ButtonController _ctrl ) {
    // Select or List buttons with a negative number, and Unique buttons with None, are set to
    // Default and get no event. The lambdas read _ctrl's fields when pressed, so later changes to
    // SelectNumber or GroupNumber take effect.
    switch( _ctrl.ActionType ) {

    case UserUI.eButtonType.Default:
      break;

    case UserUI.eButtonType.Yes:
      _ctrl.SetButtonEvent( () => {
        ButtonActionYes( _ctrl.GroupNumber );
      });
      break;

    case UserUI.eButtonType.No:
      _ctrl.SetButtonEvent( () => {
        ButtonActionNo( _ctrl.GroupNumber );
      });
      break;

    case UserUI.eButtonType.Select:
      if ( _ctrl.SelectNumber < 0 ) {
        _ctrl.ActionType	= UserUI.eButtonType.Default;
      } else {
        _ctrl.SetButtonEvent( () => {
          ButtonActionSelect( _ctrl.SelectNumber, _ctrl.GroupNumber );
        });
      }
      break;

    case UserUI.eButtonType.List:
      if ( _ctrl.SelectNumber < 0 ) {
        _ctrl.ActionType	= UserUI.eButtonType.Default;
      } else {
        _ctrl.SetButtonEvent( () => {
          ButtonActionSelect( _ctrl.SelectNumber, _ctrl.GroupNumber );
          // Ends with the pressed List button's GameObject, so the caller can tell which entry was
          // chosen.
          ButtonSelectListObject		= null;
          ButtonSelectListObject		= _ctrl.gameObject;
        });
      }
      break;

    case UserUI.eButtonType.Unique:
      if ( _ctrl.UniqueType == UserUI.eButtonUniquType.None ) {
        _ctrl.ActionType	= UserUI.eButtonType.Default;
      } else {
        _ctrl.SetButtonEvent( () => {
          ButtonActionUnique( _ctrl.UniqueType, _ctrl.GroupNumber );
        });
      }
      break;

    }
  }

  /// <summary>
  /// Consumes the pending yes/no input once. _isResult is written only when it returns true.
  /// </summary>
  public bool IsButtonEventYesNo( ref bool _isResult ) {
    if ( !IsInputYesNo ) {
      return false;
    }

    IsInputYesNo		= false;

    _isResult			= IsButtonYesNo;

    return true;
  }

  /// <summary>
  /// Returns -1 when nothing is pending. Otherwise returns the number and clears the flag, so a
  /// second call gives -1.
  /// </summary>
  public int GetButtonEventSelect() {
    if ( !IsInputSelect ) {
      return -1;
    }

    IsInputSelect		= false;

    return ButtonSelectNumber;
  }

  public UserUI.eButtonUniquType GetButtonEventUnique() {
    if ( !IsInputUnique ) {
      return UserUI.eButtonUniquType.None;
    }

    IsInputUnique		= false;

    return ButtonUniquType;
  }

  /// <summary>
  /// _isInit clears the pending flag whatever the type. _isAfterInit clears it only on a match.
  /// With defaults, asking for one type while another is pending returns false and keeps it pending
  /// for other checks.
  /// </summary>
  public bool IsButtonEventUnique( UserUI.eButtonUniquType _e, bool _isInit = false, bool _isAfterInit = true ) {
    if ( !IsInputUnique ) {
      return false;
    }

    if ( _isInit ) {
      IsInputUnique		= false;
    }

    if ( ButtonUniquType == _e ) {
      if ( _isAfterInit ) {
        IsInputUnique	= false;
      }

      return true;
    }
    
    return false;
  }

  public void SetSelectButtonAllActive( UserUI.eUIKind _e ) {
    int		i,m_num;
    int		m_cnt;

    m_cnt			= FindUIList( _e );
    if ( m_cnt < 0 ) {
      return;
    }

    // The true argument includes inactive buttons, so hidden choices are shown again and made
    // clickable.
    ButtonController[]	m_objList	= UIList[ m_cnt ].gameObject.GetComponentsInChildren< ButtonController >( true );
    if ( m_objList == null ) {
      return;
    }

    m_num			= m_objList.Length;

    for ( i = 0; i < m_num; i++ ) {
      m_objList[ i ].gameObject.SetActive( true );
      Util.GetSafeComponent< Button >( m_objList[ i ].gameObject ).interactable	= true;
    }
  }

  public void OnSystemMessage() {
    SetUIActive( UserUI.eUIKind.Canvas_SystemMessage, true );
  }

  public void OffSystemmessage() {
    SetUIActive( UserUI.eUIKind.Canvas_SystemMessage, false );
  }

  public void SetSystemMessage( string _str, bool _isActive, Sprite _sprite, int _fontSize ) {
    int		m_cnt;

    m_cnt			= FindUIList( UserUI.eUIKind.Canvas_SystemMessage );
    if ( m_cnt < 0 ) {
      return;
    }

    Image	m_img;
    Text	m_txt;

    m_img			= UIList[ m_cnt ].GetComponentInChildren< Image >();
    m_img.sprite		= _sprite;

    m_txt			= m_img.GetComponentInChildren< Text >();
    m_txt.fontSize		= _fontSize;

    // "%r" in the message becomes a line break.
    _str			= _str.Replace( "%r", "\n" );
    m_txt.text			= _str;

    int		m_size;
    float	m_width;
    float	m_height;

    m_size			= m_txt.fontSize;
    m_width			= m_txt.preferredWidth;
    m_height			= m_txt.preferredHeight;

    m_txt.rectTransform.sizeDelta	= new Vector2( m_width, m_height );
    // The text box takes its preferred size, and the background is padded by the font size on
    // every side. At size 24 with 300×60 text, the background is 348×108.
    m_img.rectTransform.sizeDelta	= new Vector2( m_width + ( m_size * 2 ), m_height + ( m_size * 2 ) );

    if ( _isActive ) {
      OnSystemMessage();
    }
  }

  public void OnTelop() {
    SetUIActive( UserUI.eUIKind.Canvas_Telop, true );
  }

  public void OffTelop() {
    SetUIActive( UserUI.eUIKind.Canvas_Telop, false );
  }

  public void SetTelop( string _str, bool _isActive, int _x, int _y, int _w, int _h, int _a, Color _color ) {
    int		m_cnt;
    float	m_sizeH;

    m_cnt			= FindUIList( UserUI.eUIKind.Canvas_Telop );
    if ( m_cnt < 0 ) {
      return;
    }

    Image	m_img;
    Text	m_txt;

    m_img			= UIList[ m_cnt ].GetComponentInChildren< Image >();
    m_txt			= m_img.GetComponentInChildren< Text >();

    m_txt.text			= _str.Replace( "%r", "\n" );

    int		m_size;
    float	m_width;
    float	m_height;

    m_size			= m_txt.fontSize;
    m_width			= m_txt.preferredWidth;
    m_height			= m_txt.preferredHeight;

    m_txt.rectTransform.sizeDelta	= new Vector2( m_width, m_height );

    // _x and _y are the left and top edges, and _w and _h the right and bottom edges, all as
    // screen percentages. Subtracting turns _w and _h into width and height.
    _w				-= _x;
    _h				-= _y;
    Util.CalcScreenAspect();
    // Height follows the screen aspect. If Util.AspectX and AspectY were 16 and 9, this would be
    // 1334 / 16 × 9 ≈ 750.4. Then x 10 with w 90 gives a width of 80% of 1334, about 1067.2.
    m_sizeH			= ( SCREEN_WIDTH / Util.AspectX ) * Util.AspectY;
    m_img.rectTransform.sizeDelta	= new Vector2( SCREEN_WIDTH * ( _w / 100.0f ), m_sizeH * ( _h / 100.0f ) );

    m_img.rectTransform.anchoredPosition		= new Vector2( SCREEN_WIDTH * ( _x / 100.0f ), m_sizeH * ( _y / 100.0f ) );

    // _a is a percentage from 0 to 100 and becomes alpha from 0 to 1.
    _color.a			= _a / 100.0f;
    m_img.color			= _color;

    if ( _isActive ) {
      OnTelop();
    }
  }

  public Text GetCanvasTalkText( int _kind ) {
    int		m_cnt;

    m_cnt			= FindUIList( UserUI.eUIKind.Canvas_Talk );
    if ( m_cnt < 0 ) {
      return null;
    }

    // Kind 0 returns the title text and kind 1 the message text. Each is tried directly and then
    // under "panel/". Any other kind returns null.
    switch( _kind ) {
    case 0:
      Transform	m_dst0;
      m_dst0		= UIList[ m_cnt ].transform.Find( "TalkWindow/Title" );
      if ( m_dst0 == null ) {
        m_dst0		= UIList[ m_cnt ].transform.Find( PANEL_NAME + "TalkWindow/Title" );
      }

      return m_dst0.GetComponent< Text >();
    case 1:
      Transform	m_dst1;
      m_dst1		= UIList[ m_cnt ].transform.Find( "TalkWindow/Message" );
      if ( m_dst1 == null ) {
        m_dst1		= UIList[ m_cnt ].transform.Find( PANEL_NAME + "TalkWindow/Message" );
      }

      return m_dst1.GetComponent< Text >();

    default:
      break;
    }

    return null;
  }

  private void Update() {
    // The timer counts only while the field canvas is active. When the canvas comes back after a
    // gap, pauseTime moves forward by that gap. For example, with the timer started at 100 and the
    // canvas hidden from 150 to 170, pauseTime becomes 120 and the event fires at 420.
    if ( IsUIActive( UserUI.eUIKind.Canvas_Field ) ) {
      if ( isPause == true ) {
        pauseTime		+= tPauseTime;
        isPause			= false;
      }

      if ( Time.time - pauseTime >= TIMEOVER_SECOND ) {
        // On timeout, the party stops and the player's move direction is zeroed. Then GEvent gets
        // the timeout event, and the timer restarts.
        CharacterManager.Instance.SetCharacterMoveStopParty();
        CharacterManager.Instance.SetMainPlayerMoveDirection( Vector2.zero );
        SingletonMonoBehaviour< GEvent >.Instance.SetConsumeUI( false, EVENT_TYPE_TIMEOVER, 0, EVENT_FLAG_LOOP, null, null );
        pauseTime			= Time.time;
      }

      activeTime			= Time.time;

    } else {

      // While the canvas is hidden, this keeps the gap since its last active frame up to date.
      tPauseTime			= Time.time - activeTime;
      isPause				= true;
    }
  }
}

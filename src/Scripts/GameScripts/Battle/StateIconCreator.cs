/*
 * Shows a battler's status effects as a row of icons under this object's RectTransform. AddState
 * creates an icon from the scene's prefab, chooses its state sprite and turn-number sprite, and
 * stores it in StateList. RemoveState, OverrideState and UpdateState find entries in that list by
 * state kind. Every call that adds or deletes icons ends with SetPosition, which lays the whole
 * row out again in StateList order.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UserLibrary;

public class StateIconCreator : MonoBehaviour {
  /// <summary>
  /// Record for one icon. NumberImage and SelfRect point into the created icon, and SelfRect's
  /// GameObject is the one destroyed when the state is removed.
  /// </summary>
  public class StateIconCtrl {
    public Sprite		StateSprite;
    public Image		NumberImage;
    public RectTransform	SelfRect;
    public int			TurnCount = -1;
    public int			StateKind = -1;

    public StateIconCtrl( Sprite _state, Image _num, RectTransform _rect, int _turn, int _kind ) {
      StateSprite = _state;
      NumberImage = _num;
      SelfRect = _rect;
      // The sign of the turn only picks the sprite in AddState, so the stored count is never
      // negative: -3 is kept as 3.
      TurnCount = Mathf.Abs( _turn );
      StateKind = _kind;
    }
  }

  /// <summary>
  /// Total row width in anchored units. When the icons at their own width would be wider than this,
  /// SetPosition packs them closer so they overlap.
  /// </summary>
  [SerializeField]
  private			float			LimitWidth		= 400.0f;

  private const		string			NUMBER_IMAGE_PATH	= "StateTurn";

  private const		int			KIND_SURVIVE_COUNT	= 17;
  private const		int			KIND_ATK_UP		= 2;
  private const		int			KIND_DEF_UP		= 9;
  private const		int			ICON_ENEMY		= 19;
  private const		int			ICON_PLAYER		= 17;
  private const		int			ICON_PDOWN		= 22;

  private			List< StateIconCtrl >	StateList		= new List< StateIconCtrl >();

  private void SetNumberSprite( BattleScene _scene, int _kind, int _turn, Image _img ) {
    // Kind 17 shows no turn number, so its image is cleared and made fully transparent. Other
    // kinds show StateIconNumSprite at index |turn|, so turn -2 uses entry 2.
    if ( _kind == KIND_SURVIVE_COUNT ) {
      _img.sprite				= null;
      _img.color				= new Color( 0, 0, 0, 0 );

      return;
    }

    _img.sprite					= _scene.StateIconNumSprite[ UnityEngine.Mathf.Abs( _turn ) ];
  }

  public void AddState( BattleScene _scene, int _kind, int _turn ) {
    GameObject	m_icon;
    RectTransform	m_rect;
    Image		m_state;
    Image		m_num;

    m_icon					= GameObject.Instantiate( _scene.StateIconPrefab );
    m_icon.transform.SetParent( this.transform, false );
    m_state					= m_icon.GetComponent< Image >();
    m_rect					= m_icon.transform as RectTransform;
    m_num					= m_icon.transform.Find( NUMBER_IMAGE_PATH ).GetComponent< Image >();

    // Kinds below 19 use the sprite with their own index. From 19 up, the offset from 19 is added
    // to 17 when the turn is positive, and to 22 otherwise. So kind 20 uses sprite 18 with turn 3
    // and sprite 23 with turn -3.
    if ( _kind < ICON_ENEMY ) {
      m_state.sprite				= SingletonMonoBehaviour< OriginalTexture >.Instance.StIconSprite[ _kind ];
    } else {
      if ( _turn > 0 ) {
        m_state.sprite				= SingletonMonoBehaviour< OriginalTexture >.Instance.StIconSprite[ ICON_PLAYER + ( _kind - ICON_ENEMY ) ];
      } else {
        m_state.sprite				= SingletonMonoBehaviour< OriginalTexture >.Instance.StIconSprite[ ICON_PDOWN + ( _kind - ICON_ENEMY ) ];
      }
    }

    SetNumberSprite( _scene, _kind, _turn, m_num );

    StateList.Add( new StateIconCtrl( m_state.sprite, m_num, m_rect, _turn, _kind ) );

    SetPosition();
  }

  public void RemoveState( BattleScene _scene, int _kind ) {
    int		i,m_num;

    m_num					= StateList.Count;

    // Walks backwards so that RemoveAt does not shift entries not yet visited. Every icon of the
    // kind is removed, not only the first.
    for ( i = m_num - 1; i >= 0; i-- ) {
      if ( StateList[ i ].StateKind == _kind ) {
        GameObject.Destroy( StateList[ i ].SelfRect.gameObject );
        StateList.RemoveAt( i );
      }
    }

    SetPosition();
  }

  public void OverrideState( BattleScene _scene, int _kind, int _turn ) {
    int		i,m_num;

    m_num					= StateList.Count;

    // Sets the count and number sprite of every icon of the kind in place. The icon count does not
    // change, so the layout is not redone.
    for ( i = 0; i < m_num; i++ ) {
      if ( StateList[ i ].StateKind == _kind ) {
        StateList[ i ].TurnCount		= UnityEngine.Mathf.Abs( _turn );
        SetNumberSprite( _scene, _kind, _turn, StateList[ i ].NumberImage );
      }
    }
  }

  public void UpdateState( BattleScene _scene ) {
    int		i,m_num;

    m_num					= StateList.Count;

    // Runs one turn tick, backwards so that removals are safe. Kind 17 is skipped. Other kinds
    // lose one turn and are destroyed when the count hits exactly 0. Kinds 2 and 9 are never
    // destroyed here and stay at 0 instead.
    for ( i = m_num - 1; i >= 0; i-- ) {
      int	m_kind				= StateList[ i ].StateKind;

      switch( m_kind ) {
      case KIND_SURVIVE_COUNT:
        break;
      default:
        StateList[ i ].TurnCount--;

        bool	m_bDel				= false;
        if ( StateList[ i ].TurnCount == 0 ) {
          m_bDel			= true;
        }

        switch( StateList[ i ].StateKind ) {
        case	KIND_ATK_UP:
        case	KIND_DEF_UP:
          m_bDel			= false;

          if ( StateList[ i ].TurnCount < 0 ) {
            StateList[ i ].TurnCount	= 0;
          }
          break;
        }
      
        if ( m_bDel ) {
          GameObject.Destroy( StateList[ i ].SelfRect.gameObject );
          StateList.RemoveAt( i );
        } else {
          SetNumberSprite( _scene, StateList[ i ].StateKind, StateList[ i ].TurnCount, StateList[ i ].NumberImage );
        }
        break;
      }
    }

    SetPosition();
  }

  private void SetPosition() {
    int		i,m_num;
    float	m_width;
    float	m_posy;

    m_num					= StateList.Count;
    if ( m_num == 0 ) {
      return;
    }

    // The first icon's width and y are used for all icons. Six 80-wide icons need 480, which is
    // more than 400, so the step becomes 400/6 ≈ 66.7 and x runs 0, 66.7, 133.3 and so on.
    m_width					= StateList[ 0 ].SelfRect.sizeDelta.x;
    if ( ( m_width * m_num ) > LimitWidth ) {
      m_width					= LimitWidth / ( float )m_num;
    }

    m_posy					= StateList[ 0 ].SelfRect.anchoredPosition.y;
    for ( i = 0; i < m_num; i++ ) {
      StateList[ i ].SelfRect.anchoredPosition	= new Vector2( i * m_width, m_posy );
    }
  }
}

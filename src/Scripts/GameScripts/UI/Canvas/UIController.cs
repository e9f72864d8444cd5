/*
 * Registers this object with the UIManager singleton in Start and removes its kind in OnDestroy,
 * so the manager tracks live UI by kind.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIController : MonoBehaviour {
  [SerializeField][Tooltip( "他クラスからUIを指定する際に使用されます。" )]
  private UserUI.eUIKind uiKind;

  public UserUI.eUIKind	UIKind {
    set { uiKind = value; }
    get { return uiKind; }
  }

  public void OnDestroy() {
    // Removal is skipped when no manager instance exists.
    if ( SingletonMonoBehaviour< UIManager >.Instance != null ) {
      SingletonMonoBehaviour< UIManager >.Instance.RemoveUIList( UIKind );
    }
  }

  private void Awake() {
    Init();
  }

  private void Init() {
  }

  private void Start() {
    SingletonMonoBehaviour< UIManager >.Instance.EntryUIList( this );
  }
}

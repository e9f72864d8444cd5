/*
 * Fades a child Image's alpha between 0 and 1. FadeIn and FadeOut record the start alpha, end
 * alpha and start time, and Update lerps between them each frame. SetAlpha keeps nowAlpha, the
 * color and the image's enabled state in step. The image blocks taps unless IsTouchEnable is set.
 */
using UnityEngine;
using UnityEngine.UI;

//-----------------------------------------
//! 画面フェード（Canvas_Fade）
//	FadeIn で色の幕を出し、FadeOut で幕を消す
//-----------------------------------------
public class FadeController : MonoBehaviour {

  private Image		fadeImage;
  private Color		fadeColor;
  private float		nowAlpha;
  private float		startAlpha;
  private float		endAlpha;
  private float		fadeTime;
  private float		fadeStartTime;

  //! フェード（幕の出し入れ）の途中か
  public bool		IsFade		{ get; private set; }

  //! 幕が出ている間もタッチを受け付けるか（次の FadeIn で戻る）
  public bool IsTouchEnable {
    // Touch counts as enabled when the image ignores raycasts, so taps pass through the veil.
    get { return !fadeImage.raycastTarget; }
    set { fadeImage.raycastTarget = !value; }
  }

  private void Awake() {
    fadeImage		= GetComponentInChildren< Image >( true );
    fadeColor		= fadeImage.color;
    SetAlpha( fadeColor.a );
    IsFade		= false;
    IsTouchEnable	= false;
  }

  private void Update() {
    if ( !IsFade ) {
      return;
    }

    // Example: fadeTime 0.5 started at 2.0 gives rate 0.5 at 2.25, halfway. At 2.6 the rate is
    // 1.2, which ends the fade, and Lerp clamps it to endAlpha.
    float	m_rate	= ( Time.time - fadeStartTime ) / fadeTime;
    if ( m_rate >= 1.0f ) {
      IsFade		= false;
    }
    SetAlpha( Mathf.Lerp( startAlpha, endAlpha, m_rate ) );
  }

  //! フェード中か、幕が出ているか
  //	_isTouch	：タッチの判定用（タッチ可能にしてあれば false）
  public bool IsCheckNowFade( bool _isTouch ) {
    if ( _isTouch && IsTouchEnable ) {
      return false;
    }

    return IsFade || nowAlpha > 0.0f;
  }

  public void FadeIn( float _time ) {
    IsTouchEnable	= false;
    StartFade( 1.0f, _time );
  }

  public void FadeOut( float _time ) {
    StartFade( 0.0f, _time );
  }

  public void SetColor( Color _color ) {
    fadeColor		= _color;
    SetAlpha( nowAlpha );
  }

  public void SetMask( Sprite _sprite ) {
    fadeImage.sprite	= _sprite;
  }

  public void SetAlpha( float _alpha ) {
    nowAlpha		= _alpha;
    fadeColor.a		= _alpha;
    fadeImage.color	= fadeColor;
    fadeImage.enabled	= _alpha > 0.0f;
  }

  private void StartFade( float _alpha, float _time ) {
    // A zero or negative time sets the alpha at once, which also keeps Update from dividing by
    // zero.
    if ( _time <= 0.0f ) {
      IsFade		= false;
      SetAlpha( _alpha );
      return;
    }

    startAlpha		= nowAlpha;
    endAlpha		= _alpha;
    fadeTime		= _time;
    fadeStartTime	= Time.time;
    IsFade		= true;
  }
}

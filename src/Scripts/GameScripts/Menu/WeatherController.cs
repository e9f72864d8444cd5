/*
 * Tints the Image on this GameObject and swaps its material to match the chosen eWeather, using
 * one inspector-set WeatherData per value. SetWeather applies a weather at once. ChangeWeather
 * swaps the material at once but fades the color over ChangeTime seconds in a coroutine. Both
 * store the choice in OriginalGameData.UserWeather. NowColor is the color a fade starts from, and
 * only SetWeatherColor updates it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Color and material pair for a single weather value.
/// </summary>
[ Serializable ]
public class WeatherData {
  //! Color
  [SerializeField]
  public Material		SelfMaterial;
  [SerializeField]
  public Color			SelfColor			= new Color();
}

public class WeatherController : MonoBehaviour {
  /// <summary>
  /// Looks up the Image on first use and caches it in ___selfImage.
  /// </summary>
  private Image SelfImage {
    get {
      if ( this.___selfImage == null ) {
        this.___selfImage	= this.gameObject.GetComponent< Image >();
      }
      return ___selfImage;
    }
  }

  //! Chagin Time
  [SerializeField]
  private float			ChangeTime			= 3.0f;

  //! Main Weather
  [NonSerialized]
  public eWeather		NowWeather;

  //-------------------------------------
  //! Change Color
  //-------------------------------------
  [ Header( "----- Weather Data -----" ) ]
  [SerializeField]
  public WeatherData		NoonWeather			= new WeatherData();
  [SerializeField]
  public WeatherData		NightWeather			= new WeatherData();
  [SerializeField]
  public WeatherData		OtherWeather_0			= new WeatherData();
  [SerializeField]
  public WeatherData		OtherWeather_1			= new WeatherData();
  [SerializeField]
  public WeatherData		OtherWeather_2			= new WeatherData();
  [SerializeField]
  public WeatherData		OtherWeather_3			= new WeatherData();
  [SerializeField]
  public WeatherData		OtherWeather_4			= new WeatherData();

  //! Change
  private float			ChangeColorR;
  private float			ChangeColorG;
  private float			ChangeColorB;
  private float			ChangeColorA;
  private Color			NowColor			= new Color();

  //! Self
  private Image			___selfImage;

  private void Awake() {

  }

  public bool IsCheckNowWeather( eWeather _e ) {
    return NowWeather == _e;
  }

  /// <summary>
  /// Maps each listed eWeather value to its inspector field, and returns null for any value not
  /// listed.
  /// </summary>
  private WeatherData GetWeatherData( eWeather _e ) {
    switch( _e ) {
    case eWeather.Noon:
      return NoonWeather;

    case eWeather.Night:
      return NightWeather;

    case eWeather.Other_0:
      return OtherWeather_0;

    case eWeather.Other_1:
      return OtherWeather_1;

    case eWeather.Other_2:
      return OtherWeather_2;

    case eWeather.Other_3:
      return OtherWeather_3;

    case eWeather.Other_4:
      return OtherWeather_4;

    }

    return null;
  }

  private Color GetWeatherColor( eWeather _e ) {
    return GetWeatherData( _e ).SelfColor;
  }

  private Material GetWeatherMaterial( eWeather _e ) {
    return GetWeatherData( _e ).SelfMaterial;
  }

  public void SetWeather( eWeather _e ) {

    SetWeatherColor( _e );
    SetWeatherMaterial( _e );

    NowWeather				= _e;
    SingletonMonoBehaviour< OriginalGameData >.Instance.UserWeather	= NowWeather;
  }

  //-------------------------------------
  //! 指定の天気に設定
  //-------------------------------------
  private void SetWeatherColor( eWeather _e ) {
    SelfImage.color			= GetWeatherColor( _e );
    // Records the applied color so that the next ChangeWeather fade starts from it.
    NowColor				= SelfImage.color;
  }

  private void SetWeatherMaterial( eWeather _e ) {
    SelfImage.material	= GetWeatherMaterial( _e );
  }

  //-------------------------------------
  //! 指定の天気に変更開始
  //-------------------------------------
  public void ChangeWeather( eWeather _e ) {
    if ( _e == NowWeather ) {
      return;
    }

    Color	m_colorNow;
    Color	m_colorTarget;

    // The deltas come from the configured colors. Going from (1,1,1,1) to (0.2,0.2,0.4,1) gives
    // -0.8, -0.8, -0.6 and 0.
    m_colorNow				= GetWeatherColor( NowWeather );
    m_colorTarget			= GetWeatherColor( _e );

    ChangeColorR			= ( m_colorTarget.r - m_colorNow.r );
    ChangeColorG			= ( m_colorTarget.g - m_colorNow.g );
    ChangeColorB			= ( m_colorTarget.b - m_colorNow.b );
    ChangeColorA			= ( m_colorTarget.a - m_colorNow.a );

    // NowWeather takes the new value before the fade finishes, so IsCheckNowWeather already
    // reports the target during the fade.
    NowWeather				= _e;
    SingletonMonoBehaviour< OriginalGameData >.Instance.UserWeather	= NowWeather;

    SetWeatherMaterial( _e );

    StartCoroutine( AsyncChangeWeather() );
  }

  private IEnumerator AsyncChangeWeather() {
    // Uses real time, so Time.timeScale neither slows nor stops the fade.
    float		m_endTime	= Time.realtimeSinceStartup + ChangeTime;

    while( m_endTime > Time.realtimeSinceStartup ) {
      float	m_rate;
      // The rate rises from 0 to 1. With ChangeTime 3 and 1.5 s left, the rate is 0.5, and red in
      // the example above becomes 1 + (-0.8 × 0.5) = 0.6.
      m_rate		= 1.0f - ( ( m_endTime - Time.realtimeSinceStartup ) / ChangeTime );

      //! Set Color 
      Color	m_color;
      m_color		= NowColor;
      m_color.r		+= ( ChangeColorR * m_rate );
      m_color.g		+= ( ChangeColorG * m_rate );
      m_color.b		+= ( ChangeColorB * m_rate );
      m_color.a		+= ( ChangeColorA * m_rate );

      SelfImage.color	= m_color;

      yield return null;
    }

    // The last frame stops short of rate 1, so this snaps to the exact target and makes it
    // NowColor for the next change.
    this.SetWeatherColor( NowWeather );
  }
}

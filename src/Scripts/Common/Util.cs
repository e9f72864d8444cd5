/*
 * Static helpers used across the game. They cover null-tolerant component lookups and coroutine
 * bodies for delayed calls, shaking and fading. They also handle sprite colour and alpha,
 * screen-ratio and millimetre-to-pixel conversions, coloured log output, and Android permission
 * calls made through the JNI wrappers. The coroutine methods only yield; the caller has to pass
 * them to StartCoroutine. The Android methods return early, or return a fixed value, on other
 * platforms.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// ゲーム全体で使う汎用処理.
/// コンポーネント取得、遅延実行、揺れ・フェード、スプライトのアルファ、画面サイズの換算、Android のパーミッションなど。
/// </summary>
public static class Util
{
	//-- 画面の設計サイズ（Canvas の基準解像度）
	private const float		DESIGN_WIDTH		= 1334.0f;
	/// <summary>
	/// GetRealScreenRate divides the real screen size by these design sizes.
	/// </summary>
	private const float		DESIGN_HEIGHT		= 750.0f;

	//-- 揺れ幅（レベル 1 あたりの Canvas 上の距離）
	private const float		SHAKE_WIDTH			= 4.0f;

	private const float		MM_PER_INCH			= 25.4f;

	//-- Android
	private const int		PERMISSION_GRANTED	= 0;	// PackageManager.PERMISSION_GRANTED
	private const int		PERMISSION_REQUEST_CODE	= 1;

#region Component
	/// <summary>オブジェクトが無ければ null を返す GetComponent</summary>
	public static T GetSafeComponent<T>(GameObject _obj) where T : Component
	{
		// Unity's overloaded == also treats a destroyed object as null here.
		if (_obj == null) {
			return null;
		}
		return _obj.GetComponent<T>();
	}

	public static T[] GetSafeComponents<T>(GameObject _obj) where T : Component
	{
		if (_obj == null) {
			// Returns an empty array instead of null, so callers can loop over the result without
			// a check.
			return new T[0];
		}
		return _obj.GetComponents<T>();
	}

	/// <summary>条件に合う要素をリストから外す</summary>
	public static void RemoveList<T>(List<T> _list, Predicate<T> _match)
	{
		_list.RemoveAll(_match);
	}
#endregion

#region Coroutine
	/// <summary>指定フレーム後に実行（StartCoroutine に渡す）</summary>
	public static IEnumerator DelayMethodFrame(int _frame, Action _action)
	{
		// With _frame 0 there is no yield, so _action runs as soon as the coroutine starts.
		for (int i = 0; i < _frame; i++) {
			yield return null;
		}
		_action();
	}

	/// <summary>指定秒後に実行（StartCoroutine に渡す）。_isRealtime なら timeScale に関係なく実時間で待つ</summary>
	public static IEnumerator DelayMethodTime(float _time, Action _action, bool _isRealtime = false)
	{
		if (_isRealtime) {
			yield return new WaitForSecondsRealtime(_time);
		} else {
			yield return new WaitForSeconds(_time);
		}
		_action();
	}

	/// <summary>_pos を中心に _time 秒揺らす。揺れ幅はレベルに比例して時間とともに減り、最後に _pos へ戻す</summary>
	public static IEnumerator ShakeProc(int _level, float _time, Vector2 _pos, Action<float, float> _action)
	{
		return MultiShakeProc(_level, _time, new Vector2[] { _pos }, new Action<float, float>[] { _action });
	}

	/// <summary>複数の対象を同じ揺れで揺らす（画面揺れ）</summary>
	public static IEnumerator MultiShakeProc(int _level, float _time, Vector2[] _pos, Action<float, float>[] _action)
	{
		// Time.time follows timeScale, so a paused game also pauses the shake.
		float	m_endTime	= Time.time + _time;
		float	m_width;
		float	m_x, m_y;

		while (m_endTime > Time.time) {
			// The width shrinks in a straight line toward 0; level 2 over 1 second with 0.5
			// seconds left gives 2 × 4 × 0.5 = 4.
			m_width		= _level * SHAKE_WIDTH * ((m_endTime - Time.time) / _time);
			m_x			= UnityEngine.Random.Range(-m_width, m_width);
			m_y			= UnityEngine.Random.Range(-m_width, m_width);
			for (int i = 0; i < _action.Length; i++) {
				// Actions and positions are paired by index, so _pos must have at least as many
				// entries as _action.
				_action[i](_pos[i].x + m_x, _pos[i].y + m_y);
			}
			yield return null;
		}

		// One last call puts every target back on its exact starting point.
		for (int i = 0; i < _action.Length; i++) {
			_action[i](_pos[i].x, _pos[i].y);
		}
	}

	/// <summary>_from から _to まで _time 秒かけて値を変える</summary>
	public static IEnumerator FadeProc(float _time, float _from, float _to, Action<float> _action)
	{
		float	m_endTime	= Time.time + _time;

		while (m_endTime > Time.time) {
			// The blend goes from 0 to 1; with _time 2 and 0.5 seconds left it is 0.75.
			_action(Mathf.Lerp(_from, _to, 1.0f - ((m_endTime - Time.time) / _time)));
			yield return null;
		}
		// The last call passes exactly _to, since the loop can end before the blend reaches 1.
		_action(_to);
	}
#endregion

#region Sprite
	public static void SetSpriteAlpha(GameObject _obj, float _alpha)
	{
		SpriteRenderer	m_sprite	= _obj.GetComponent<SpriteRenderer>();
		Color			m_color		= m_sprite.color;

		m_color.a		= _alpha;
		m_sprite.color	= m_color;
	}

	/// <summary>アルファ値を加減算する。0 か 1 に達したら true</summary>
	public static bool AddSpriteAlpha(GameObject _obj, float _alpha)
	{
		SpriteRenderer	m_sprite	= _obj.GetComponent<SpriteRenderer>();
		Color			m_color		= m_sprite.color;

		// The result is clamped, so 0.9 + 0.2 stores 1.0 and returns true.
		m_color.a		= Mathf.Clamp(m_color.a + _alpha, 0.0f, 1.0f);
		m_sprite.color	= m_color;

		// The sign of _alpha picks which limit is checked; an _alpha of 0 returns true only when
		// the alpha is already 0.
		if (_alpha > 0.0f) {
			return m_color.a >= 1.0f;
		}
		return m_color.a <= 0.0f;
	}

	/// <summary>アルファ値はそのままで色を変える</summary>
	public static void SetSpriteColorNotAlpha(GameObject _obj, Color _color)
	{
		SpriteRenderer	m_sprite	= _obj.GetComponent<SpriteRenderer>();

		_color.a		= m_sprite.color.a;
		m_sprite.color	= _color;
	}

	/// <summary>スプライトの大きさ（unit）</summary>
	public static Vector2 GetSpriteSize(GameObject _obj)
	{
		Sprite	m_sprite	= _obj.GetComponent<SpriteRenderer>().sprite;

		// Pixel size divided by pixels per unit; 64 pixels at 100 per unit gives 0.64.
		return m_sprite.rect.size / m_sprite.pixelsPerUnit;
	}

	public static float GetSpritePixelsPerUnit(GameObject _obj)
	{
		return _obj.GetComponent<SpriteRenderer>().sprite.pixelsPerUnit;
	}

	/// <summary>LoadImage に失敗したテクスチャ（Unity の 8x8 のエラー画像）かどうか</summary>
	public static bool IsTexBogus(this Texture2D _tex)
	{
		return _tex.width == 8 && _tex.height == 8;
	}
#endregion

#region Math
	/// <summary>_from から _to への符号付き角度（ラジアン）。時計回りが正</summary>
	public static float AngleSignVector2(Vector2 _from, Vector2 _to)
	{
		// Atan2 of the reversed cross term and the dot product; from (1,0) to (0,-1) this gives
		// atan2(1, 0) = +π/2.
		return Mathf.Atan2(_from.y * _to.x - _from.x * _to.y, Vector2.Dot(_from, _to));
	}

	public static string StringReplace(string _src, string _old, string _new)
	{
		return _src.Replace(_old, _new);
	}
#endregion

#region Screen
	/// <summary>画面の縦横比（最小の整数比）。CalcScreenAspect で更新</summary>
	public static float AspectX { get; private set; }
	public static float AspectY { get; private set; }

	public static void CalcScreenAspect()
	{
		int		m_w		= Screen.width;
		int		m_h		= Screen.height;
		int		m_gcd	= m_w;
		int		m_mod	= m_h;

		// Euclid's algorithm; 1334×750 gives a GCD of 2, so the ratio is 667:375.
		while (m_mod != 0) {
			int	m_tmp	= m_gcd % m_mod;
			m_gcd		= m_mod;
			m_mod		= m_tmp;
		}

		// Integer division is exact here because m_gcd divides both sides; the result is then
		// stored as a float.
		AspectX		= m_w / m_gcd;
		AspectY		= m_h / m_gcd;
	}

	/// <summary>プレイ画面（端末のディスプレイ）の幅</summary>
	public static float GetPlayDisplaySizeW()
	{
		return Screen.width;
	}

	public static float GetPlayDisplaySizeH()
	{
		return Screen.height;
	}

	/// <summary>Canvas の設計サイズ 1 あたりの実画面のピクセル数</summary>
	public static Vector2 GetRealScreenRate()
	{
		// A screen 2668 pixels wide gives an x rate of 2.0.
		return new Vector2(Screen.width / DESIGN_WIDTH, Screen.height / DESIGN_HEIGHT);
	}

	/// <summary>フィールドのカメラ（BaseCamera の仮想画面）のピクセル 1 あたりの実画面のピクセル数</summary>
	public static float GetScrennRate()
	{
		// The smaller ratio makes the whole virtual screen fit inside the real one.
		return Mathf.Min(Screen.width / BaseCamera.INSCRIBED_VIRTUAL_WIDTH, Screen.height / BaseCamera.INSCRIBED_VIRTUAL_HEIGHT);
	}

	/// <summary>指定の長さ（mm）を表示するのに必要なピクセル数</summary>
	public static float GetDisplayPixelRequiredTargetSize(float _mm)
	{
		// Millimetres times dots per inch, divided by 25.4; 10 mm at 254 dpi needs 100 pixels.
		// Unity reports Screen.dpi as 0 when it is unknown, which makes the result 0.
		return _mm * Screen.dpi / MM_PER_INCH;
	}

	// 画素は正方形（dpi は縦横共通）
	public static float GetDisplayPixelRequiredTargetSizeX(float _mm)
	{
		return GetDisplayPixelRequiredTargetSize(_mm);
	}

	public static float GetDisplayPixelRequiredTargetSizeY(float _mm)
	{
		return GetDisplayPixelRequiredTargetSize(_mm);
	}

	/// <summary>今の大きさ _size（ピクセル）を _target（mm）で表示するのに必要なスケール</summary>
	public static Vector2 GetScaleResuiredTargetSize2D(Vector2 _target, Vector2 _size, Vector2 _scale)
	{
		// Each axis is rescaled by target pixels over current pixels; a 50-pixel size that must
		// show as 100 pixels doubles its scale.
		return new Vector2(
			_scale.x * GetDisplayPixelRequiredTargetSizeX(_target.x) / _size.x,
			_scale.y * GetDisplayPixelRequiredTargetSizeY(_target.y) / _size.y);
	}

	/// <summary>Canvas 上の RectTransform の位置をメインカメラのワールド座標にする</summary>
	public static Vector2 ConvertRectToWorldPoint(Canvas _canvas, RectTransform _rect)
	{
		// A ScreenSpaceOverlay canvas needs a null camera for WorldToScreenPoint.
		Camera	m_cam	= _canvas.renderMode == RenderMode.ScreenSpaceOverlay ? null : _canvas.worldCamera;
		Vector2	m_pos	= RectTransformUtility.WorldToScreenPoint(m_cam, _rect.position);

		return Camera.main.ScreenToWorldPoint(m_pos);
	}

	/// <summary>セーフエリアが画面全体より狭い端末か</summary>
	public static bool CheckUseSafeArea()
	{
		Rect	m_area	= Screen.safeArea;

		// The result is true if either the width or the height is reduced.
		return m_area.width < Screen.width || m_area.height < Screen.height;
	}

	/// <summary>iPhoneX 系（縦横比 2 以上の iPhone）か</summary>
	public static bool CheckiPhoneX()
	{
		if (Application.platform != RuntimePlatform.IPhonePlayer) {
			return false;
		}
		float	m_long	= Mathf.Max(Screen.width, Screen.height);
		float	m_short	= Mathf.Min(Screen.width, Screen.height);

		// A 2436×1125 screen gives about 2.17, which counts as this type.
		return m_long / m_short >= 2.0f;
	}
#endregion

#region Log
	public enum eColorList
	{
		White,
		Black,
		Red,
		Green,
		Blue,
		Yellow,
		Cyan,
		Magenta,
	}

	/// <summary>eColorList の色（リッチテキストの #RRGGBB）</summary>
	public static readonly string[] colorListString = new string[] {
		"FFFFFF",
		"000000",
		"FF0000",
		"00FF00",
		"0000FF",
		"FFFF00",
		"00FFFF",
		"FF00FF",
	};

	public static void ColorLogConsole(eColorList _color, string _message)
	{
		// Indexes colorListString by the enum value, so the two must stay in the same order.
		Debug.Log("<color=#" + colorListString[(int)_color] + ">" + _message + "</color>");
	}
#endregion

#region Android
	private static AndroidJavaObject GetActivity()
	{
		// The using block disposes only the UnityPlayer class wrapper; the returned activity has
		// to be disposed by the caller.
		using (AndroidJavaClass m_player = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
			return m_player.GetStatic<AndroidJavaObject>("currentActivity");
		}
	}

	/// <summary>端末の API レベル（Android 以外は 0）</summary>
	public static int GetAndroidSDKVersion()
	{
		if (Application.platform != RuntimePlatform.Android) {
			return 0;
		}
		using (AndroidJavaClass m_version = new AndroidJavaClass("android.os.Build$VERSION")) {
			return m_version.GetStatic<int>("SDK_INT");
		}
	}

	/// <summary>パーミッションが許可されているか（実行時パーミッションは Android 6.0 = API 23 から）</summary>
	public static bool PermissionCheck(string _permission)
	{
		// Non-Android platforms report 0, so they also return true here.
		if (GetAndroidSDKVersion() < 23) {
			return true;
		}
		using (AndroidJavaObject m_activity = GetActivity()) {
			// The value returned by checkSelfPermission is compared with PERMISSION_GRANTED (0).
			return m_activity.Call<int>("checkSelfPermission", _permission) == PERMISSION_GRANTED;
		}
	}

	/// <summary>パーミッション要求の結果を受け取るオブジェクトとメソッド（許可／不許可）を Activity に渡す</summary>
	public static void PermissionResultSet(string _objectName, string _okMethod, string _ngMethod)
	{
		if (Application.platform != RuntimePlatform.Android) {
			return;
		}
		using (AndroidJavaObject m_activity = GetActivity()) {
			// Calls the current Activity's "PermissionResultSet" method with the three names as
			// arguments.
			m_activity.Call("PermissionResultSet", _objectName, _okMethod, _ngMethod);
		}
	}

	/// <summary>パーミッションを要求する。結果は PermissionResultSet のオブジェクトへ UnitySendMessage で返る</summary>
	public static void PermissionRequest(string _permission)
	{
		if (Application.platform != RuntimePlatform.Android) {
			return;
		}
		using (AndroidJavaObject m_activity = GetActivity()) {
			// Requests a single permission using PERMISSION_REQUEST_CODE.
			m_activity.Call("requestPermissions", new string[] { _permission }, PERMISSION_REQUEST_CODE);
		}
	}
#endregion
}

/*
 * Fits an orthographic camera to a 640×960 area inscribed in the screen and turns a zoom factor
 * into orthographicSize. SetVirtualSize keeps one virtual side at 640 or 960 and stretches the
 * other to the screen's aspect. Update, SetZoom and SetZoomFade then derive orthographicSize from
 * VirtualHeight and Zoom. Update recalculates only when Zoom has changed, and also refreshes the
 * half sizes and paddings that GetOrgX and GetOrgY use.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// カメラの基底
/// 主に拡縮関連の補正を行ってくれるイメージ
/// </summary>
[DisallowMultipleComponent()]
public class BaseCamera : MonoBehaviour
{
	protected Camera cameraObject;
	public const float INSCRIBED_VIRTUAL_WIDTH = 640;
	public const float INSCRIBED_VIRTUAL_HEIGHT = 960;
	public const float PIXELS_PER_UNIT = 100;

	/// <summary>
	/// Starts at 0, so the first Update with a nonzero Zoom applies the size to the camera and
	/// fills the half sizes and paddings.
	/// </summary>
	float PrevFrameZoom = 0f;
	[SerializeField,Tooltip("ズーム値を設定してください。\n値を大きくするとよりズームされます。"),Range(0,10)]
	private float zoom = 1;
	public float Zoom { get { return zoom; } set { zoom = value; } }

	public Camera CameraObject{ get { return cameraObject; } protected set { cameraObject = value; } }
	protected float VirtualWidth { get; set; }
	protected float VirtualHeight { get; set; }
	protected float HalfWidth { get; set; }
	protected float HalfHeight { get; set; }
	/// <summary>
	/// ゲーム画面内に収める為のパディング
	/// </summary>
	protected float PadW { get; set; }
	protected float PadH { get; set; }
	protected float WidthRatio { get; set; }
	protected float HeightRatio { get; set; }
	/// <summary>
	/// UnityCameraの基礎ズームサイズ
	/// </summary>
	private float BaseOrthographicSize { get; set; }
	private float NowOrthographicSize { get; set; }

	private void Awake()
	{
		//仮想サイズ設定
		SetVirtualSize();
		//基礎ズーム値を保存。
		this.BaseOrthographicSize = this.VirtualHeight / 2 / PIXELS_PER_UNIT;
		this.NowOrthographicSize = this.VirtualHeight / (2 * this.Zoom) / PIXELS_PER_UNIT;
	}

	protected virtual void Start()
	{
		// Update, SetZoom and SetZoomFade all use cameraObject, so they rely on Start having run.
		this.cameraObject = this.GetComponent<Camera>();
		SetVirtualSize();
	}

	protected virtual void Update()
	{
		//ズーム値が前フレームと等しい場合は計算しない。
		if(this.Zoom == this.PrevFrameZoom)
		{
			return;
		}

		//前フレームのズーム値を保持。
		this.PrevFrameZoom = this.Zoom;

		//指定したズーム値を計算。
		this.NowOrthographicSize = this.VirtualHeight / (2 * this.Zoom) / PIXELS_PER_UNIT;
		this.cameraObject.orthographicSize = this.NowOrthographicSize;
		this.HalfWidth = this.VirtualWidth / 2;
		this.HalfHeight = this.VirtualHeight / 2;
		this.PadW = (this.VirtualWidth - INSCRIBED_VIRTUAL_WIDTH) / 2;
		this.PadH = (this.VirtualHeight - INSCRIBED_VIRTUAL_HEIGHT) / 2;

	}

	/// <summary>
	/// The smaller ratio decides which side stays fixed: a 1080×1920 screen gives ratios 1.6875 and
	/// 2, so VirtualWidth stays 640 and VirtualHeight becomes 1920 / 1.6875 ≈ 1137.8.
	/// </summary>
	private void SetVirtualSize()
	{
		WidthRatio = Screen.width / INSCRIBED_VIRTUAL_WIDTH;
		HeightRatio = Screen.height / INSCRIBED_VIRTUAL_HEIGHT;
		if (WidthRatio < HeightRatio)
		{//画面が幅が足りないか、ちょうど辺りのとき
			VirtualWidth = INSCRIBED_VIRTUAL_WIDTH;
			VirtualHeight = Screen.height / WidthRatio;
		}
		else if (HeightRatio < WidthRatio)
		{//画面が高さが足りないとき
			VirtualWidth = Screen.width / HeightRatio;
			VirtualHeight = INSCRIBED_VIRTUAL_HEIGHT;
		}
		else
		{//ちょうど一緒の場合
			VirtualWidth = INSCRIBED_VIRTUAL_WIDTH;
			VirtualHeight = INSCRIBED_VIRTUAL_HEIGHT;
		}
	}

	/// <summary>
	/// X方向の原点。
	/// </summary>
	/// <returns>The org x.</returns>
	public int GetOrgX()
	{
		return (int)(-this.HalfWidth + this.PadW);
	}

	/// <summary>
	/// Y方向の原点。
	/// </summary>
	/// <returns>The org y.</returns>
	public int GetOrgY()
	{
		// In the 1137.8-high example, PadH ≈ 88.9, so the result is -568.9 + 88.9 = -480, the
		// bottom edge of the inscribed 960-high area measured from the centre.
		return (int)(-this.HalfHeight + this.PadH);
	}

	/// <summary>
	/// ズーム値を取得するやつ
	/// </summary>
	/// <returns>The zoom rate.</returns>
	public float GetZoomRate()
	{
		// Both sizes share VirtualHeight / 2 / PIXELS_PER_UNIT, so while VirtualHeight is
		// unchanged since Awake this equals 1 / Zoom; a zoom of 2 gives 0.5.
		return this.NowOrthographicSize / this.BaseOrthographicSize;
	}

	/// <summary>
	/// 指定されたズーム値をセットする（即時実行）
	/// </summary>
	/// <param name="_zoom">Zoom.</param>
	public void SetZoom(float _zoom)
	{
		// Applies the size at once; the next Update still sees a changed Zoom and refreshes the
		// paddings.
		this.Zoom = _zoom;
		//指定したズーム値を計算。
		this.NowOrthographicSize = this.VirtualHeight / (2 * this.Zoom) / PIXELS_PER_UNIT;
		this.cameraObject.orthographicSize = this.NowOrthographicSize;
	}

	public IEnumerator SetZoomFade(float _zoom, float _time, System.Action _action)
	{
		// Steps from the current Zoom toward _zoom once per frame over _time seconds of level
		// time. A _time of 0 or less skips the loop, so only the final SetZoom runs before
		// _action.
		float m_endTime = Time.timeSinceLevelLoad + _time;
		float m_prevZoom = this.Zoom;
		while(_time > 0 && Time.timeSinceLevelLoad <= m_endTime)
		{
			SetZoom(
				Mathf.Lerp(
					m_prevZoom,
					_zoom,
					(_time - (m_endTime - Time.timeSinceLevelLoad)) / _time));
			yield return null;
		}
		SetZoom(_zoom);
		if(_action != null)
		{
			_action.Invoke();
		}
	}

	/// <summary>
	/// Zベースの回転値を計算する。
	/// これも時間をかけて実行する
	/// </summary>
	/// <returns>The rotation.</returns>
	/// <param name="_count">Count.</param>
	/// <param name="_time">Time.</param>
	public IEnumerator SetRotation(int _count, float _time)
	{
		if(_count == 0)
		{
			yield break;
		}
		float m_endTime = Time.timeSinceLevelLoad + _time;
		var m_init = this.transform.localEulerAngles;
		Vector3 m_target = m_init;
		m_target.z += ((360) * _count);
		while (Time.timeSinceLevelLoad <= m_endTime)
		{
			this.transform.localEulerAngles = Vector3.Slerp(
				m_init,
				m_target,
				(_time - (m_endTime - Time.timeSinceLevelLoad)) / _time);
			yield return null;
		}
		// A whole number of full turns ends in the same orientation, so restoring m_init removes
		// the last partial interpolation step.
		this.transform.localEulerAngles = m_init;
	}
}

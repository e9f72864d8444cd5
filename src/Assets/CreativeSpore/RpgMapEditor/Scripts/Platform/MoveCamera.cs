/*
 * Makes the camera follow a target Transform and, optionally, keeps its view inside the
 * AutoTileMap bounds. IsTargetTrakingVector computes the camera position that centres the target.
 * Start jumps there directly, while LateUpdate calls RunTraking, which eases toward it and then
 * pushes the view back inside TrakingRect using GetCameraRect. TrakingRect is built from the map
 * on first read and rebuilt after ResetCamera clears IsTrakingRectCreate.
 */
using UnityEngine;
using CreativeSpore.RpgMapEditor;

/// <summary>
/// カメラの移動専用クラス
/// BaseCameraを継承
/// </summary>
[DisallowMultipleComponent()]
public class MoveCamera : BaseCamera
{
	#region cameraTralking

	/// <summary>
	/// Settings edited in the Inspector; IsKeepInside has a private setter, so other code can only
	/// read it.
	/// </summary>
	[System.Serializable]
	/// <summary>
	/// カメラ追尾用のクラス
	/// Serializableの為、Inspector上から設定が可能。
	/// </summary>
	public class CameraTracking
	{
		[SerializeField,Tooltip("カメラを追尾させる対象を設定してください。")]
		private Transform targetObject;

		[SerializeField,Range(0f,10f),Tooltip("カメラを遅らせて追尾させる速度です。")]
		private float lateSpeed;

		[SerializeField,Tooltip("カメラを対象に追尾させて動かすかどうかの判定です。")]
		private bool isMove = true;

		[SerializeField, Tooltip("設定された範囲の中にカメラを収めるかどうかの判定です。\nチェックを入れるとマップの端でカメラの追尾が止まります。")]
		private bool isKeepInside = true;

		/// <summary>
		/// カメラの移動判定を管理します
		/// </summary>
		/// <value><c>true</c> if is move; otherwise, <c>false</c>.</value>
		public bool IsMove { get { return isMove; } set { isMove = value; } }
		public Transform TargetObject { get { return targetObject; } set { targetObject = value; } }
		public float LateSpeed { get { return lateSpeed; } set { lateSpeed = value; } }
		public bool IsKeepInside { get { return isKeepInside; } private set { isKeepInside = value; } }
	}
	#endregion

	[SerializeField,Tooltip("カメラの追尾設定です。")]
	private CameraTracking trakingSetting = new CameraTracking();
	public bool IsTrakingRectCreate;
	public Vector3 RealPos;
	public CameraTracking TrakingSetting { get { return trakingSetting; } }
	/// <summary>
	/// Velocity that Vector3.SmoothDamp carries from frame to frame in RunTraking.
	/// </summary>
	private Vector3 trakingSpeed = Vector3.zero;
	public Vector3 TrakingSpeed { get { return trakingSpeed; } set { trakingSpeed = value; } }
	private Rect trakingRect = new Rect();
	/// <summary>
	/// カメラの追尾に反映させる実際の範囲
	/// </summary>
	/// <value>The traking rect.</value>
	public Rect TrakingRect
	{
		get
		{
			if (this.IsTrakingRectCreate == false)
			{
				this.IsTrakingRectCreate = true;
				// Size is tile count times cell size. The map position is used as the top-left
				// corner, which is why RunTraking subtracts the height.
				this.trakingRect.width = AutoTileMap.Instance.MapTileWidth * AutoTileMap.Instance.CellSize.x;
				this.trakingRect.height = AutoTileMap.Instance.MapTileHeight * AutoTileMap.Instance.CellSize.y;
				this.trakingRect.x = AutoTileMap.Instance.transform.position.x;
				this.trakingRect.y = AutoTileMap.Instance.transform.position.y;
			}
			return this.trakingRect;
		}
	}

	/// <summary>
	/// カメラの位置をリセットする
	/// </summary>
	/// <param name="_pos">Position.</param>
	public void ResetCamera(Vector3 _pos)
	{
		// Makes TrakingRect rebuild from the map on its next read.
		IsTrakingRectCreate = false;
		transform.position = new Vector3(_pos.x, _pos.y, transform.localPosition.z);
	}

	protected override void Start ()
	{
		base.Start();
		var m_targetPos = new Vector3();
		if (IsTargetTrakingVector(ref m_targetPos))
		{
			this.transform.position = m_targetPos;
		}
	}

	protected override void Update ()
	{
		base.Update();
	}

	void LateUpdate()
	{
		// Runs after every Update, so the target has already moved this frame when the camera
		// follows.
		RunTraking();
	}

	/// <summary>
	/// Starts at -1, so the first GetCameraRect call always samples the view corners.
	/// </summary>
	float PrevZoom = -1f;
	Vector3 RectLeftBottom = Vector3.zero;
	Vector3 RectRightTop = Vector3.zero;
	/// <summary>
	/// カメラのレクトを取得する（目に見えている範囲）
	/// </summary>
	/// <returns>The camera rect.</returns>
	public Rect GetCameraRect()
	{
		var m_return = new Rect();
		if (PrevZoom != this.Zoom)
		{
			PrevZoom = this.Zoom;
			// Corners are resampled only when Zoom changes. Only their differences are used, so
			// the camera position at sampling time does not affect width or height.
			RectLeftBottom = CameraObject.ViewportToWorldPoint(new Vector3(0f, 0f, (transform.localPosition.z * -1)));
			RectRightTop = CameraObject.ViewportToWorldPoint(new Vector3(1f, 1f, (transform.localPosition.z * -1)));
		}
		m_return.width = (RectRightTop.x - RectLeftBottom.x);
		m_return.height = (RectRightTop.y - RectLeftBottom.y);
		m_return.center = transform.position;
		return m_return;
	}

	//カメラがマップ外に写らないように、最大限まで追尾。
	//カメラ点滅の関係で分岐したので気をつけてな！
	private void RunTraking()
	{
		Vector3 m_targetPos = new Vector3();
		if (!IsTargetTrakingVector(ref m_targetPos))
		{
			return;
		}
		//離れた位置まで追いかけるように実装したので、調整をして自然になるように。
		this.transform.position = Vector3.SmoothDamp(transform.position, m_targetPos, ref trakingSpeed, TrakingSetting.LateSpeed);
		if (TrakingSetting.IsKeepInside == false)
		{
			return;
		}
		//マップのサイズからカメラの範囲の差を求めて、それよりカメラが右か上にいったら戻す
		Rect m_camRect = GetCameraRect();
		Vector3 m_modMove = Vector3.zero;
		Rect m_mapRect = TrakingRect;
		m_mapRect.y -= m_mapRect.height;
		//対象がカメラより左にある場合
		float m_lx = (m_camRect.x < m_mapRect.x ? m_mapRect.x - m_camRect.x : 0);
		//対象がカメラより右にある場合
		float m_rx = (m_camRect.xMax > m_mapRect.xMax ? m_mapRect.xMax - m_camRect.xMax : 0);
		//対象がカメラより上にある場合
		float m_by = (m_camRect.y < m_mapRect.y ? m_mapRect.y - m_camRect.y : 0);
		//対象がカメラより下にある場合
		float m_uy = (m_camRect.yMax > m_mapRect.yMax ? m_mapRect.yMax - m_camRect.yMax : 0);
		//x軸がセットされている場合
		m_modMove.x = (m_lx != 0 && m_rx != 0 ? m_mapRect.center.x - this.transform.position.x :  m_lx + m_rx);
		//y軸がセットされている場合
		m_modMove.y = (m_by != 0 && m_uy != 0 ? m_mapRect.center.y - this.transform.position.y : m_uy + m_by);
		this.transform.position += m_modMove;
	}

	private bool IsTargetTrakingVector(ref Vector3 _value)
	{
		//カメラが移動していないときは処理を抜ける。
		if (!TrakingSetting.IsMove)
		{
			// Returning false leaves _value untouched, and the callers then leave the camera where
			// it is.
			return false;
		}
		//カメラが設定されていない時も抜ける
		if (TrakingSetting.TargetObject == null)
		{
			return false;
		}
		//カメラからどのくらい離れているか、Viewportを参照して取る
		Vector3 m_targetViewport = CameraObject.WorldToViewportPoint(TrakingSetting.TargetObject.position);
		//offsetは画面から
		Vector3 m_offsetV = TrakingSetting.TargetObject.position - CameraObject.ViewportToWorldPoint(new Vector3(0.5f, 0.5f, m_targetViewport.z));
		_value = (this.transform.position + m_offsetV);
		return true;
	}
}

/*
 * Drives an on-screen touch pad built from five sprite children under PadObject: a centre part for
 * confirm and four direction parts. Run is called each frame with the scene; it shows the pad when
 * a touch begins inside the enabled touch area and follows that touch in TouchManager. While the
 * touch is held, it highlights Confirm or a direction, based on how far the touch has moved from
 * its start and at what angle. It sets move and confirm flags that callers read through
 * GetActionMoveFlag and GetActionConfirmFlag, and the scene clears them after its update. Init
 * must run before Run. PadOptionSettingClass adds fading, dash speed steps, a fixed pad position
 * and an always-visible mode.
 */
using UnityEngine;

/// <summary>
/// パッド表示・制御を司るクラス
/// </summary>
[DisallowMultipleComponent]
public class PadController : MonoBehaviour
{
	[SerializeField]
	[Tooltip("Prefabsから使用するオブジェクトをアタッチしてください。")]
	private GameObject
		padObject = null;

	/// <summary>
	/// Indexed by (int)PadPartsName, so this order must match Confirm, Up, Down, Right, Left, and
	/// each string must be the name of a direct child of PadObject; only those five enum values may
	/// be used as indexes.
	/// </summary>
	private readonly string[]
		PadPartsNameString =
		{
			"PadConfirm",
			"PadUp",
			"PadDown",
			"PadRight",
			"PadLeft"
		};

	[SerializeField]
	[Tooltip("Padを有効にする判定です。")]
	private bool
		isEnable = true;

	/// <summary>
	/// Holds one sprite per pad part; GetPadTexture reads them whenever ChangePadImage repaints a
	/// part.
	/// </summary>
	[System.Serializable]
	public class PadTextureClass
	{
		[SerializeField]
		[Tooltip("Centerの画像をアタッチしてください")]
		private Sprite
			centerTexture = null;

		public Sprite
			CenterTexture
		{
			get { return this.centerTexture; }

			private set
			{
				this.centerTexture = value;
			}
		}

		[SerializeField]
		[Tooltip("upの画像をアタッチしてください")]
		private Sprite
			upTexture = null;

		public Sprite
			UpTexture
		{
			get { return this.upTexture; }

			private set
			{
				this.upTexture = value;
			}
		}

		[SerializeField]
		[Tooltip("downの画像をアタッチしてください")]
		private Sprite
			downTexture = null;

		public Sprite
			DownTexture
		{
			get { return this.downTexture; }

			private set
			{
				this.downTexture = value;
			}
		}

		[SerializeField]
		[Tooltip("rightの画像をアタッチしてください")]
		private Sprite
			rightTexture = null;

		public Sprite
			RightTexture
		{
			get { return this.rightTexture; }

			private set
			{
				this.rightTexture = value;
			}
		}

		[SerializeField]
		[Tooltip("leftの画像をアタッチしてください")]
		private Sprite
			leftTexture = null;

		public Sprite
			LeftTexture
		{
			get { return this.leftTexture; }

			private set
			{
				this.leftTexture = value;
			}
		}
	}

	[SerializeField]
	[Tooltip("Padに使用する画像を設定してください。")]
	private PadTextureClass
		padTexture = new PadTextureClass();

	/// <summary>
	/// Maps a part to its configured sprite; None and All fall to the default case and yield null.
	/// </summary>
	private Sprite
		GetPadTexture(bool _flag, PadPartsName _parts)
	{
		switch(_parts)
		{
			case PadPartsName.Confirm:
				return this.PadTexture.CenterTexture;

			case PadPartsName.Up:
				return this.PadTexture.UpTexture;

			case PadPartsName.Down:
				return this.PadTexture.DownTexture;

			case PadPartsName.Right:
				return this.PadTexture.RightTexture;

			case PadPartsName.Left:
				return this.PadTexture.LeftTexture;
			default:
				return null;
		}
	}

	/// <summary>
	/// Tint for the part currently selected; ChangePadImage uses white for every other part.
	/// </summary>
	[SerializeField]
	[Tooltip("各画像を選択している時の色を設定してください。")]
	private Color
		selectColor = Color.red;

	/// <summary>
	/// Target on-screen size of the whole pad in millimetres; ChangePadSize computes the scale from
	/// it, and the inspector's Update entry calls that method.
	/// </summary>
	[SerializeField]
	[Range(1.0f, 50.0f)]
	[Tooltip("パッドのサイズ（mm）を設定してください。\nプレイ中に変更した場合は、\n右クリックから Update を選択すると反映されます。")]
	[ContextMenuItem("Update", "ChangePadSize")]
	private float
		padSize = 19.2f;

	/// <summary>
	/// World-unit offset of each direction part from the pad's position; ChangePadMargin places the
	/// parts with it before rescaling the pad.
	/// </summary>
	[SerializeField]
	[Range(0.1f, 5.0f)]
	[Tooltip("Confirmの画像と各方向の画像の中心点間の距離を設定してください（unit）。\nプレイ中に変更した場合は、\n右クリックから Update を選択すると反映されます。\n最終的に全体の大きさは Set Pad Size の値に調整されます。")]
	[ContextMenuItem("Update", "ChangePadMargin")]
	private float
		partsCenterMargin = 0.72f;

	/// <summary>
	/// Raw threshold that SetActionDistanceScreen converts to screen pixels; a touch that moves
	/// farther than that counts as a move, a shorter one as a confirm.
	/// </summary>
	[SerializeField]
	[Range(0.1f, 50.0f)]
	[Tooltip("中心点からどれぐらい離れたら移動アクションを実行するかの距離を設定してください（mm）。\nプレイ中に変更した場合は、\n右クリックから Update を選択すると反映されます。")]
	[ContextMenuItem("Update", "SetActionDistanceScreen")]
	private float
		moveActionDistance = 0.1f;

	/// <summary>
	/// Fractions of the screen; GetTouchEnableRect treats x,y as the lower corner and width,height
	/// as the upper corner, not as a size.
	/// </summary>
	[SerializeField]
	[Tooltip("非固定時パッドの有効タッチ範囲です。\nそれぞれ 0.0f ～ 1.0f までで指定してください。")]
	private Rect
		touchEnableRectNonFixed = new Rect(0.0f, 0.0f, 1.0f, 1.0f);

	/// <summary>
	/// Used when IsFixed is set; GetTouchEnableRect passes each of these four values through
	/// Util.GetDisplayPixelRequiredTargetSizeX instead of multiplying by the screen size.
	/// </summary>
	[SerializeField]
	[Tooltip("固定時パッドの有効タッチ範囲です。\nそれぞれ 0.0f ～ 1.0f までで指定してください。")]
	private Rect
		touchEnableRectFixed = new Rect(0.0f, 0.0f, 1.0f, 1.0f);

	/// <summary>
	/// Inspector settings grouped with runtime state: IsRunFade, FadeRunValue, IsRunDash and
	/// DashRunSpeed are set while the pad runs, not edited in the inspector.
	/// </summary>
	[System.Serializable]
	public class PadOptionSettingClass
	{
		[Header("Fade Settings")]
		[Space]

		[SerializeField]
		[Tooltip("パッドのフェードイン・アウトをかけるかどうかの判定です。\nここがOnになっていないとフェードはかかりません。")]
		private bool
			isFade = false;

		public bool
			IsFade
		{
			get { return this.isFade; }

			private set
			{
				this.isFade = value;
			}
		}

		[SerializeField]
		[Tooltip("パッドにフェードインをかけるかどうかの判定です。\nIsFade が On になっていないと反応しません。")]
		private bool
			isFadeIn = false;

		public bool
			IsFadeIn
		{
			get { return this.isFadeIn; }

			private set
			{
				this.isFadeIn = value;
			}
		}

		[SerializeField]
		[Range(0.0f, 5.0f)]
		[Tooltip("パッドのフェードイン完了までにかかる時間です。")]
		private float
			fadeInTime = 0.0f;

		public float
			FadeInTime
		{
			get { return this.fadeInTime; }

			private set
			{
				this.fadeInTime = value;
			}
		}

		[SerializeField]
		[Tooltip("パッドにフェードアウトをかけるかどうかの判定です。\nIsFade が On になっていないと反応しません。")]
		private bool
			isFadeOut = false;

		public bool
			IsFadeOut
		{
			get { return this.isFadeOut; }

			private set
			{
				this.isFadeOut = value;
			}
		}

		[SerializeField]
		[Range(0.0f, 5.0f)]
		[Tooltip("パッドのフェードアウト完了までにかかる時間です。")]
		private float
			fadeOutTime = 0.0f;

		public float
			FadeOutTime
		{
			get { return this.fadeOutTime; }

			private set
			{
				this.fadeOutTime = value;
			}
		}

		/// <summary>
		/// Set when SetPadeFadeSetting starts a fade; cleared by RunPadFade when it finishes and by
		/// InitPadFade.
		/// </summary>
		private bool
			isRunFade = false;
		public bool
			IsRunFade
		{
			get { return this.isRunFade; }

			set
			{
				this.isRunFade = value;
			}
		}

		/// <summary>
		/// Alpha change per second: positive while fading in and negative while fading out; Run
		/// reads the sign to tell a fade-out that a new touch may interrupt.
		/// </summary>
		public float
			FadeRunValue
		{
			get; set;
		}

		[Header("Dash Settings")]
		[Space]

		[SerializeField]
		[Tooltip("パッドの押し込み具合によって、\nダッシュをさせるかどうかの判定です。")]
		private bool
			isDash = false;

		public bool
			IsDash
		{
			get { return this.isDash; }

			set
			{
				this.isDash = value;
			}
		}

		/// <summary>
		/// Dash thresholds in millimetres, paired by index with dashSpeed; SetPadDash stops at the
		/// first threshold not exceeded, so the values are expected in ascending order.
		/// </summary>
		[SerializeField]
		[Range(0.0f, 1000.0f)]
		[Tooltip("通常の移動とダッシュとの境界距離です（mm）。\n複数設定することでダッシュに段階をつけることができます。")]
		private float[]
			dashDistance = null;

		public void
			SetDashDistance(int _index, float _value)
		{
			this.dashDistance[_index] = _value;
		}

		public float
			GetDashDistance(int _index)
		{
			return this.dashDistance[_index];
		}

		public float
			GetDashDistanceArrayLength()
		{
			return this.dashDistance.Length;
		}

		/// <summary>
		/// Speed multiplier for each dash step; GetPadDash multiplies the move vector by the chosen
		/// one.
		/// </summary>
		[SerializeField]
		[Range(0.0f, 50.0f)]
		[Tooltip("ダッシュの移動速度です。\n通常の移動速度に設定した倍率をかけて計算されます。\n複数設定することでダッシュに段階をつけることができます。")]
		private float[]
			dashSpeed = null;

		public void
			SetDashSpeed(int _index, float _value)
		{
			this.dashSpeed[_index] = _value;
		}

		public float
			GetDashSpeed(int _index)
		{
			return this.dashSpeed[_index];
		}

		public float
			GetDashSpeedArrayLength()
		{
			return this.dashSpeed.Length;
		}

		/// <summary>
		/// Set by SetPadDash when a dash step is reached; InitPadDash clears it.
		/// </summary>
		private bool
			isRunDash = false;
		public bool
			IsRunDash
		{
			get { return this.isRunDash; }

			set
			{
				this.isRunDash = value;
			}
		}

		public float
			DashRunSpeed
		{
			get; set;
		}

		[Header("Fixed Settings")]
		[Space]

		[SerializeField]
		[Tooltip("パッドの位置をタッチした位置ではなく、\n指定した位置に固定するかどうかの判定です。")]
		private bool
			isFixed = false;

		public bool
			IsFixed
		{
			get { return this.isFixed; }

			set
			{
				this.isFixed = value;
			}
		}

		/// <summary>
		/// Millimetre offset added to the anchor given by fixedCenterPointX; see
		/// GetPadLocationFiexd.
		/// </summary>
		[SerializeField]
		[Range(-100.0f, 100.0f)]
		[Tooltip("パッドを固定するX座標（mm）を設定します。\nFixedCenterPointX の値を基準にして計算されます。")]
		private float
			fixedPositionX = -50.0f;

		[SerializeField]
		[Range(-100.0f, 100.0f)]
		[Tooltip("パッドを固定するY座標（mm）を設定します。\nFixedCenterPointY の値を基準にして計算されます。")]
		private float
			fixedPositionY = 50.0f;

		[SerializeField]
		[Range(0.0f, 1.0f)]
		[Tooltip("パッドを固定するX座標の基準点を設定します。\n0.0 を指定すると画面左端、\n1.0 を指定すると画面右端が基準になります。\n設定した基準点から、\nFixedPositionX の値がパッドの位置になります。")]
		private float
			fixedCenterPointX = 1.0f;

		[SerializeField]
		[Range(0.0f, 1.0f)]
		[Tooltip("パッドを固定するY座標の基準点を設定します。\n0.0 を指定すると画面下端、\n1.0 を指定すると画面上端が基準になります。\n設定した基準点から、\nFixedPositionY の値がパッドの位置になります。")]
		private float
			fixedCenterPointY = 0.0f;

		public float
			FixedPositionX
		{
			get { return this.fixedPositionX; }

			set
			{
				this.fixedPositionX = value;
			}
		}

		public float
			FixedPositionY
		{
			get { return this.fixedPositionY; }

			set
			{
				this.fixedPositionY = value;
			}
		}

		public float
			FixedCenterPointX
		{
			get { return this.fixedCenterPointX; }

			set
			{
				this.fixedCenterPointX = value;
			}
		}

		public float
			FixedCenterPointY
		{
			get { return this.fixedCenterPointY; }

			set
			{
				this.fixedCenterPointY = value;
			}
		}

		/// <summary>
		/// When set, a hide request from DoEnable only clears the highlights, and Init places the
		/// pad at its fixed location.
		/// </summary>
		[Header("Invisible Settings")]
		[Space]

		[SerializeField]
		[Tooltip("パッドが消えなくなる判定です。\nチェックを入れるとパッドが消えなくなります。")]
		private bool
			isNonInvisible = false;

		public bool
			IsNonInvisible
		{
			get { return this.isNonInvisible; }

			set
			{
				this.isNonInvisible = value;
			}
		}
	}

	[SerializeField]
	[Tooltip("必須ではなさそうなものを集めた設定オプションです")]
	[Space]
	private PadOptionSettingClass
		padOption = new PadOptionSettingClass();

	public bool
		IsEnable
	{
		get { return this.isEnable; }

		private set
		{
			this.isEnable = value;
		}
	}

	public GameObject
		PadObject
	{
		get { return this.padObject; }

		private set
		{
			this.padObject = value;
		}
	}

	public PadTextureClass
		PadTexture
	{
		get { return this.padTexture; }

		private set
		{
			this.padTexture = value;
		}
	}

	public Color
		SelectColor
	{
		get { return this.selectColor; }

		private set
		{
			this.selectColor = value;
		}
	}

	public float
		PadSize
	{
		get { return this.padSize; }

		set
		{
			this.padSize = value;
		}
	}

	public float
		PartsCenterMargin
	{
		get { return this.partsCenterMargin; }

		private set
		{
			this.partsCenterMargin = value;
		}
	}

	public float
		MoveActionDistance
	{
		get { return this.moveActionDistance; }

		private set
		{
			this.moveActionDistance = value;
		}
	}

	/// <summary>
	/// Stays -1 until Init calls SetActionDistanceScreen; any measured distance exceeds -1, so
	/// every hold would count as a move before that.
	/// </summary>
	private float
		padActionDistanceScreen = -1.0f;

	/// <summary>
	/// The setter stores the converted pixel value, not the value assigned, so reading it back
	/// gives pixels.
	/// </summary>
	public float
		PadActionDistanceScreen
	{
		get { return this.padActionDistanceScreen; }

		set
		{
			this.padActionDistanceScreen = Util.GetDisplayPixelRequiredTargetSize(value);
		}
	}

	private void
		SetActionDistanceScreen()
	{
		this.PadActionDistanceScreen = this.MoveActionDistance;
	}

	public Rect
		TouchEnableRectNonFixed
	{
		get { return this.touchEnableRectNonFixed; }

		set
		{
			this.touchEnableRectNonFixed = value;
		}
	}

	public Rect
		TouchEnableRectFixed
	{
		get { return this.touchEnableRectFixed; }

		set
		{
			this.touchEnableRectFixed = value;
		}
	}

	/// <summary>
	/// Non-fixed example: a rect of (0.5, 0, 1, 1) on a 1920x1080 screen gives x = 960, y = 0,
	/// width = 1920 - 960 = 960 and height = 1080, which covers the right half of the screen.
	/// </summary>
	private Rect
		GetTouchEnableRect()
	{
		Rect
			ret = new Rect();

		if(!this.PadOption.IsFixed)
		{
			ret.x = Screen.width * this.touchEnableRectNonFixed.x;
			ret.y = Screen.height * this.touchEnableRectNonFixed.y;

			ret.width = (Screen.width * this.touchEnableRectNonFixed.width) - ret.x;
			ret.height = (Screen.height * this.touchEnableRectNonFixed.height) - ret.y;

			return ret;
		}

		ret.x = this.touchEnableRectFixed.x;
		ret.y = this.touchEnableRectFixed.y;

		ret.width = this.touchEnableRectFixed.width;
		ret.height = this.touchEnableRectFixed.height;

		ret.x = Util.GetDisplayPixelRequiredTargetSizeX(ret.x);
		ret.y = Util.GetDisplayPixelRequiredTargetSizeX(ret.y);

		ret.width = Util.GetDisplayPixelRequiredTargetSizeX(ret.width);
		ret.height = Util.GetDisplayPixelRequiredTargetSizeX(ret.height);

		ret.width -= ret.x;
		ret.height -= ret.y;

		return ret;
	}

	/// <summary>
	/// The first five values index PadPartsNameString. None means no part is selected, and All
	/// makes ChangePadImage apply to every part.
	/// </summary>
	private enum PadPartsName
	{
		Confirm,
		Up,
		Down,
		Right,
		Left,
		None,
		All
	}

	public PadOptionSettingClass
		PadOption
	{
		get { return this.padOption; }

		private set
		{
			this.padOption = value;
		}
	}

	/// <summary>
	/// Index of the touch tracked in TouchManager; -1 means the pad is following no touch.
	/// </summary>
	private int
		PadTouchIndex
	{
		get; set;
	}

	/// <summary>
	/// Last highlighted part; GetActionMoveFlag also reads it as the current direction, and
	/// GetPadEventAction reports it.
	/// </summary>
	private PadPartsName
		PadPrevEnableParts
	{
		get; set;
	}

	/// <summary>
	/// Set by Run for the current frame; InitPadActionFlag, passed as the scene's after-update
	/// callback, clears it.
	/// </summary>
	private bool
		IsActionMove
	{
		get; set;
	}

	private bool
		IsActionConfirm
	{
		get; set;
	}

	/// <summary>
	/// Returns false and logs a red console warning when no pad prefab is assigned; public entry
	/// points that touch the pad check this first.
	/// </summary>
	private bool
		CheckInstance()
	{
		if(this.PadObject != null)
			return true;

		// 警告文を出力
		Util.ColorLogConsole(Util.eColorList.Red, "Pad のオブジェクトが設定されていないので使用できません");
		return false;
	}

	/// <summary>
	/// _flag shows or hides the pad, and _fadeFlag asks for a fade. If a fade-out starts, the pad
	/// stays active with Confirm highlighted until RunPadFade finishes and calls DoEnable(false,
	/// false). A fade-in sets the alpha to 0 before the object is activated.
	/// </summary>
	public void
		DoEnable(bool _flag, bool _fadeFlag)
	{
		if(!this.CheckInstance())
			return;

		if(this.PadOption.IsNonInvisible && !_flag)
		{
			this.ChangePadImage(false, PadPartsName.All);
			return;
		}

		bool
			fadeFlag = false;

		if(_fadeFlag)
		{
			fadeFlag = this.SetPadeFadeSetting(_flag);
		}

		if(_flag)
		{
			this.PadObject.SetActive(true);
		}
		else
		{
			if(!fadeFlag)
			{
				this.PadObject.SetActive(false);
			}
			else
			{
				this.ChangeImagePrevActionEquals(PadPartsName.Confirm);
			}
		}
	}

	/// <summary>
	/// Finds the named child under PadObject each time it is called; the part must be one of the
	/// five real parts.
	/// </summary>
	private GameObject
		GetPadPartsGameObject(PadPartsName _parts)
	{
		return this.PadObject.transform.Find(this.PadPartsNameString[(int)_parts]).gameObject;
	}

	/// <summary>
	/// Resets the scale to 1 first, so the world-space margins are applied unscaled. It then places
	/// the four direction parts around the pad's position and lets ChangePadSize rescale the whole
	/// pad.
	/// </summary>
	private void
		ChangePadMargin()
	{
		if(!this.CheckInstance())
			return;

		this.PadObject.transform.localScale = new Vector2(1.0f, 1.0f);

		Vector2
			ofst = this.PadObject.transform.position;

		this.GetPadPartsGameObject(PadPartsName.Up).transform.position = new Vector2(ofst.x, this.PartsCenterMargin + ofst.y);
		this.GetPadPartsGameObject(PadPartsName.Down).transform.position = new Vector2(ofst.x, -this.PartsCenterMargin + ofst.y);
		this.GetPadPartsGameObject(PadPartsName.Right).transform.position = new Vector2(this.PartsCenterMargin + ofst.x, ofst.y);
		this.GetPadPartsGameObject(PadPartsName.Left).transform.position = new Vector2(-this.PartsCenterMargin + ofst.x, ofst.y);

		this.ChangePadSize();
	}

	private void
		InitPadActionFlag()
	{
		this.IsActionMove = false;
		this.IsActionConfirm = false;
	}

	/// <summary>
	/// Strictly greater than: a touch exactly at the threshold still counts as a confirm.
	/// </summary>
	private bool
		CheckInitPositionDistance()
	{
		return SingletonMonoBehaviour<TouchManager>.Instance.GetDistanceInit(this.PadTouchIndex) > this.PadActionDistanceScreen;
	}

	/// <summary>
	/// _angle is in radians from TouchManager.GetAngleStart, split into four quarter sectors. For
	/// example, 1.0 lies between π/4 (about 0.785) and 3π/4 (about 2.356), so it maps to Right.
	/// Values at or beyond ±3π/4 fall through to Down.
	/// </summary>
	private PadPartsName
		GetAngleDirection(float _angle)
	{
		if(-Mathf.PI * 0.25f <= _angle && _angle < Mathf.PI * 0.25f)
		{
			// Up
			return PadPartsName.Up;
		}

		if(Mathf.PI * 0.25f <= _angle && _angle < Mathf.PI * 0.75f)
		{
			// Right
			return PadPartsName.Right;
		}

		if(-Mathf.PI * 0.75f <= _angle && _angle < -Mathf.PI * 0.25f)
		{
			// Left
			return PadPartsName.Left;
		}

		// Down
		return PadPartsName.Down;
	}

	/// <summary>
	/// All recurses over the five parts and None does nothing. Otherwise the part's sprite is
	/// reassigned, then it is tinted with SelectColor when selected or white when not.
	/// </summary>
	private void
		ChangePadImage(bool _flag, PadPartsName _parts)
	{
		switch (_parts)
		{
			case PadPartsName.All:
				{
					this.ChangePadImage(_flag, PadPartsName.Confirm);
					this.ChangePadImage(_flag, PadPartsName.Up);
					this.ChangePadImage(_flag, PadPartsName.Down);
					this.ChangePadImage(_flag, PadPartsName.Right);
					this.ChangePadImage(_flag, PadPartsName.Left);
					return;
				}

			case PadPartsName.None:
				{
					return;
				}

			default:
				{
					Util.GetSafeComponent<SpriteRenderer>(this.GetPadPartsGameObject(_parts)).sprite = this.GetPadTexture(_flag, _parts);
					break;
				}
		}

		Color
			change;

		if(_flag)
		{
			change = this.SelectColor;
		}
		else
		{
			change = new Color(1.0f, 1.0f, 1.0f, 1.0f);
		}

		Util.SetSpriteColorNotAlpha(this.GetPadPartsGameObject(_parts), change);
	}

	/// <summary>
	/// Does nothing when the part is unchanged. Otherwise it highlights the new part, clears the
	/// old one (a no-op when the old one was None) and records the new part.
	/// </summary>
	private void
		ChangeImagePrevActionEquals(PadPartsName _action)
	{
		if(this.PadPrevEnableParts != _action)
		{
			this.ChangePadImage(true, _action);
			this.ChangePadImage(false, this.PadPrevEnableParts);

			this.PadPrevEnableParts = _action;
		}
	}

	/// <summary>
	/// Called when a new touch takes the pad. _isFadeOutFlag stops a running fade-out and restores
	/// alpha 1 before DoEnable may start a fade-in. It takes TouchManager's current target touch,
	/// positions the pad and clears all highlights.
	/// </summary>
	public void
		InitInputSetting(bool _isFadeOutFlag, bool _isPositionUpdate)
	{
		if(_isFadeOutFlag)
		{
			this.InitPadFade();
		}

		this.DoEnable(true, true);

		this.PadTouchIndex = SingletonMonoBehaviour<TouchManager>.Instance.TouchTargetIndex;
		this.PadPrevEnableParts = PadPartsName.None;

		this.PadObject.transform.position = this.GetPadLocationFiexd(_isPositionUpdate);

		this.ChangePadImage(false, PadPartsName.All);
	}

	private void
		InitPadFade()
	{
		this.PadOption.IsRunFade = false;
		this.SetPadAlpha(1.0f);
	}

	/// <summary>
	/// Returns true only when a fade actually starts. The rate is ±1/fadeTime: a fadeTime of 0.5
	/// gives 2 per second, so the fade completes in half a second. Times near zero return false,
	/// which avoids dividing by zero.
	/// </summary>
	private bool
		SetPadeFadeSetting(bool _flag)
	{
		if(!this.PadOption.IsFade)
			return false;

		float
			fadeTime;

		if(_flag)
		{
			if(!this.PadOption.IsFadeIn)
				return false;

			fadeTime = this.PadOption.FadeInTime;
		}
		else
		{
			if(!this.PadOption.IsFadeOut)
				return false;

			fadeTime = this.PadOption.FadeOutTime;
		}

		if(fadeTime <= 0.000001f)
			return false;

		this.PadOption.IsRunFade = true;

		float
			sPadAlpha;

		if(_flag)
		{
			this.PadOption.FadeRunValue = 1.0f / fadeTime;
			sPadAlpha = 0.0f;
		}
		else
		{
			this.PadOption.FadeRunValue = -1.0f / fadeTime;
			sPadAlpha = 1.0f;
		}

		this.SetPadAlpha(sPadAlpha);

		return true;
	}

	/// <summary>
	/// Sets the alpha of each of the five parts, one call per part.
	/// </summary>
	public void
		SetPadAlpha(float _value)
	{
		Util.SetSpriteAlpha(this.GetPadPartsGameObject(PadPartsName.Confirm), _value);
		Util.SetSpriteAlpha(this.GetPadPartsGameObject(PadPartsName.Up), _value);
		Util.SetSpriteAlpha(this.GetPadPartsGameObject(PadPartsName.Down), _value);
		Util.SetSpriteAlpha(this.GetPadPartsGameObject(PadPartsName.Right), _value);
		Util.SetSpriteAlpha(this.GetPadPartsGameObject(PadPartsName.Left), _value);
	}

	/// <summary>
	/// Adds FadeRunValue times deltaTime to each part's alpha; at -2 per second and 0.016 s per
	/// frame, that is -0.032 per frame. Only the Confirm part's result decides when the fade is
	/// done. When a fade-out ends, the pad is hidden and its alpha reset to 1 for the next time it
	/// appears.
	/// </summary>
	private void
		RunPadFade()
	{
		if(!this.PadOption.IsRunFade)
			return;

		bool
			finFlag;

		float
			padAlpha = this.PadOption.FadeRunValue * Time.deltaTime;

		finFlag = Util.AddSpriteAlpha(this.GetPadPartsGameObject(PadPartsName.Confirm), padAlpha);
		Util.AddSpriteAlpha(this.GetPadPartsGameObject(PadPartsName.Up), padAlpha);
		Util.AddSpriteAlpha(this.GetPadPartsGameObject(PadPartsName.Down), padAlpha);
		Util.AddSpriteAlpha(this.GetPadPartsGameObject(PadPartsName.Right), padAlpha);
		Util.AddSpriteAlpha(this.GetPadPartsGameObject(PadPartsName.Left), padAlpha);

		if(finFlag)
		{
			this.PadOption.IsRunFade = false;

			// A negative step means this was a fade-out.
			if(padAlpha < 0.0f)
			{
				this.DoEnable(false, false);

				this.InitPadFade();
			}
		}
	}

	private void
		InitPadDash()
	{
		this.PadOption.IsRunDash = false;
	}

	/// <summary>
	/// Uses only as many steps as both arrays have. For example, with distances {10, 20} mm, a
	/// touch moved about 15 mm picks step 0, about 25 mm picks step 1, and about 5 mm picks none.
	/// It assigns InitPadDash as the scene's after-update callback.
	/// </summary>
	private void
		SetPadDash(BaseScene _m)
	{
		if(!this.PadOption.IsDash)
			return;

		int
			len = (int)Mathf.Min(this.PadOption.GetDashDistanceArrayLength(), this.PadOption.GetDashSpeedArrayLength());

		// Covers the case where either array is empty.
		if(len <= 0)
			return;

		float
			dist = SingletonMonoBehaviour<TouchManager>.Instance.GetDistanceInit(this.PadTouchIndex);

		int
			setIndex = -1;

		for(int i = 0; i < len; i++)
		{
			if(dist > Util.GetDisplayPixelRequiredTargetSize(this.PadOption.GetDashDistance(i)))
			{
				setIndex = i;
				continue;
			}
			else
			{
				break;
			}
		}

		if(setIndex == -1)
			return;

		this.PadOption.IsRunDash = true;
		this.PadOption.DashRunSpeed = this.PadOption.GetDashSpeed(setIndex);

		_m.UpdateAfterCallBack = InitPadDash;
	}

	/// <summary>
	/// Scales _vec in place by the chosen dash speed only while a dash step is active.
	/// </summary>
	private bool
		GetPadDash(ref Vector2 _vec)
	{
		if(!this.PadOption.IsRunDash)
			return false;

		_vec = _vec * this.PadOption.DashRunSpeed;

		return true;
	}

	/// <summary>
	/// Non-fixed mode returns the world point of the touch's start position. Fixed mode anchors at
	/// a fraction of the screen and adds millimetre offsets converted to pixels. For example, with
	/// FixedCenterPointX 1.0 on a 1920-pixel-wide screen, locX is 1920, and the -50 offset moves
	/// the pad left by that converted amount.
	/// </summary>
	private Vector2
		GetPadLocationFiexd(bool _isPositionUpdate)
	{
		if(!this.PadOption.IsFixed)
		{
			return Camera.main.ScreenToWorldPoint(SingletonMonoBehaviour<TouchManager>.Instance.GetPositonInit(this.PadTouchIndex));
		}

		float
			locX = this.PadOption.FixedCenterPointX * Screen.width,
			locY = this.PadOption.FixedCenterPointY * Screen.height;

		float
			addX = Util.GetDisplayPixelRequiredTargetSizeX(this.PadOption.FixedPositionX),
			addY = Util.GetDisplayPixelRequiredTargetSizeY(this.PadOption.FixedPositionY);

		Vector2
			pixelPos = new Vector2(locX + addX, locY + addY);

		// Writes the pad centre into TouchManager as the touch's start, so distance and angle are
		// measured from the fixed pad and not from where the finger landed; an index of -1 is
		// clamped to touch 0 first.
		if(_isPositionUpdate)
		{
			if(this.PadTouchIndex < 0)
			{
				this.PadTouchIndex = 0;
			}

			SingletonMonoBehaviour<TouchManager>.Instance.SetPositionInitException(this.PadTouchIndex, pixelPos);
		}

		return Camera.main.ScreenToWorldPoint(pixelPos);
	}

	/// <summary>
	/// Order matters here. The index is reset and the pixel threshold computed before anything
	/// reads them; the pad is hidden and unhighlighted; ChangePadMargin lays out and sizes the
	/// parts; and in always-visible mode the pad is moved to its fixed spot.
	/// </summary>
	public void
		Init()
	{
		this.PadTouchIndex = -1;
		this.PadPrevEnableParts = PadPartsName.None;

		this.SetActionDistanceScreen();

		this.DoEnable(false, false);

		this.ChangePadImage(false, PadPartsName.All);
		this.ChangePadMargin();

		if(this.PadOption.IsNonInvisible)
		{
			this.PadObject.transform.position = this.GetPadLocationFiexd(false);
		}
	}

	/// <summary>
	/// Toggles the pad object directly, with none of the fade or highlight handling that DoEnable
	/// does.
	/// </summary>
	public void
		SetActive(bool _isActive)
	{
		this.PadObject.SetActive(_isActive);
	}

	public bool
		IsActive()
	{
		return this.PadObject.activeSelf;
	}

	// イベント中はパッドを離した状態にする
	public void
		EventSetting()
	{
		// Clears the action flags and drops the tracked touch, so nothing carries over into the
		// event.
		this.InitPadActionFlag();
		this.PadTouchIndex = -1;
		this.PadPrevEnableParts = PadPartsName.None;
		this.DoEnable(false, false);
	}

	// マップ切り替え後、触れっぱなしのパッドを選択していない状態にする
	public void
		MapChangeWaitSetting()
	{
		this.InitPadActionFlag();
		this.ChangeImagePrevActionEquals(PadPartsName.None);
	}

	// パッド画像の透明度を設定する
	public void
		SetPadImageAlpha(float _value)
	{
		this.SetPadAlpha(_value);
	}

	// イベントの判定用：触れているパッドの部位（PadPartsName の番号）、触れていなければ None
	public int
		GetPadEventAction()
	{
		// While no touch is tracked this reports None, even if a part is still highlighted, for
		// example during a fade-out.
		if(this.PadTouchIndex < 0)
			return (int)PadPartsName.None;

		return (int)this.PadPrevEnableParts;
	}
	/// <summary>
	/// Per-frame entry point: show the pad on a new touch, read the held touch to choose a part,
	/// handle the release, then advance any fade.
	/// </summary>
	public void
		Run(BaseScene _m)
	{
		if(!this.IsEnable)
			return;

		if(!this.CheckInstance())
			return;

		TouchManager
			tInstance = SingletonMonoBehaviour<TouchManager>.Instance;

		bool
			setAfterFlag = false;

			bool
				doChangeFlag = false,
				fadePosFlag = false;

		// The pad can be (re)placed when it is hidden or while it is fading out; a fade-in does
		// not allow it.
		if(!this.PadObject.activeInHierarchy)
		{
			doChangeFlag = true;
		}
		else
		{
			if(this.PadOption.IsRunFade && this.PadOption.FadeRunValue < 0.0f)
			{
				fadePosFlag = true;
			}
		}

		// パッドを表示させるかどうかのチェック
		if(doChangeFlag || fadePosFlag)
		{
			// A touch that begins inside the allowed area takes the pad; a fade-out in progress is
			// cancelled.
			if(tInstance.GetTouch(TouchManager.eTouchState.Began, this.GetTouchEnableRect()))
			{
				this.InitInputSetting(fadePosFlag, true);
			}
		}

		if(this.PadObject.activeInHierarchy)
		{
			bool
				startFlag = false,
				changePosition = false;

			// どこかでタッチされているかチェック
			if(this.PadTouchIndex >= 0)
			{
				startFlag = tInstance.GetTouch(TouchManager.eTouchState.Hold, this.GetTouchEnableRect(), this.PadTouchIndex);
			}
			else
			{
				startFlag = tInstance.GetTouch(TouchManager.eTouchState.Hold, this.GetTouchEnableRect());
				changePosition = true;
			}

			if(startFlag)
			{
				if(changePosition)
				{
					this.InitInputSetting(false, true);
				}

				PadPartsName
					dir;

				// 移動アクションを行うかどうかのチェック
				if(this.CheckInitPositionDistance())
				{
					dir = this.GetAngleDirection(tInstance.GetAngleStart(this.PadTouchIndex));

					this.IsActionMove = true;
					setAfterFlag = true;

					this.SetPadDash(_m);
				}
				else
				{
					dir = PadPartsName.Confirm;
				}

				this.ChangeImagePrevActionEquals(dir);
			}

			bool
				endFlag = false;

			// ここで指離されているパッドの判定を行う
			if(this.PadTouchIndex >= 0)
			{
				endFlag = tInstance.GetTouch(TouchManager.eTouchState.Ended, this.GetTouchEnableRect(), this.PadTouchIndex);
			}
			else
			{
				endFlag = tInstance.GetTouch(TouchManager.eTouchState.Ended, this.GetTouchEnableRect());
			}

			if(endFlag)
			{
				// Starts hiding, faded if configured. A release within the threshold counts as a
				// confirm, and the touch is then forgotten.
				this.DoEnable(false, true);

				// 決定アクションを実行するかのチェック
				if(!this.CheckInitPositionDistance())
				{
					this.IsActionConfirm = true;
					setAfterFlag = true;
				}

				this.PadTouchIndex = -1;
			}
		}

		// Runs after the input handling, so a fade started in this frame already advances in it.
		this.RunPadFade();

		if(setAfterFlag)
		{
			// Registers the flag reset as the scene's after-update callback, so the flags stay set
			// for exactly one scene update.
			_m.UpdateAfterCallBack = InitPadActionFlag;
		}
	}

	/// <summary>
	/// Writes _dir only when it returns true, which needs the move flag and a highlighted direction
	/// part; Confirm or None return false. Passing true for _dashCancelFlag keeps the unit vector
	/// without dash scaling.
	/// </summary>
	public bool
		GetActionMoveFlag(ref Vector2 _dir, bool _dashCancelFlag)
	{
		if(!this.IsActionMove)
			return false;

		switch(this.PadPrevEnableParts)
		{
			case PadPartsName.Up:
				{
					_dir = Vector2.up;
					break;
				}

			case PadPartsName.Down:
				{
					_dir = Vector2.down;
					break;
				}

			case PadPartsName.Right:
				{
					_dir = Vector2.right;
					break;
				}

			case PadPartsName.Left:
				{
					_dir = Vector2.left;
					break;
				}
			default:
				{
					return false;
				}
		}

		if(!_dashCancelFlag)
			this.GetPadDash(ref _dir);

		return true;
	}

	public bool
		GetActionConfirmFlag()
	{
		return this.IsActionConfirm;
	}

	/// <summary>
	/// Parameterless overload used by the inspector's context menu.
	/// </summary>
	public void
		ChangePadSize()
	{
		this.ChangePadSize(false);
	}

	/// <summary>
	/// The height sums half the Up sprite plus its y and half the Down sprite minus its y. The
	/// pad's own position cancels out, leaving one sprite height plus the Up-to-Down gap, which is
	/// 1.44 units at a margin of 0.72. The result is converted to pixels and then by the screen
	/// rate, with any current scale divided out. The scale needed for PadSize is then multiplied by
	/// the zoom rate of the scene's MoveCamera, which must exist.
	/// </summary>
	public void
		ChangePadSize(bool _isOutsideAccess)
	{
		if(!this.CheckInstance())
			return;

		GameObject
			sideUp = this.GetPadPartsGameObject(PadPartsName.Up),
			sideDown = this.GetPadPartsGameObject(PadPartsName.Down);
		GameObject
			sideRight = this.GetPadPartsGameObject(PadPartsName.Right),
			sideLeft = this.GetPadPartsGameObject(PadPartsName.Left);

		float
			// 1 : 初期大きさを取得
			// 2 : 位置による大きさを取得
			// 3 : スケーリングを行う
			// 4 : ScreenSize で計算 & ピクセルからmmの変換
			tblSizeHeight = (((Util.GetSpriteSize(sideUp).y * 0.5f) + sideUp.transform.position.y) * Util.GetSpritePixelsPerUnit(sideUp))
			+ ((Util.GetSpriteSize(sideDown).y * 0.5f) - sideDown.transform.position.y) * Util.GetSpritePixelsPerUnit(sideDown),

			tblsizeWidth = (((Util.GetSpriteSize(sideRight).x * 0.5f) + sideRight.transform.position.x) * Util.GetSpritePixelsPerUnit(sideRight))
			+ ((Util.GetSpriteSize(sideLeft).x * 0.5f) - sideLeft.transform.position.x) * Util.GetSpritePixelsPerUnit(sideLeft);

		Vector2
			nSize = new Vector2(tblSizeHeight, tblsizeWidth);
		nSize *= Util.GetScrennRate();

		Vector2
			posScale = PadObject.transform.localScale;

		if(!posScale.Equals(new Vector2(1.0f, 1.0f)))
		{
			nSize.x /= posScale.x;
			nSize.y /= posScale.y;

			posScale.Set(1.0f, 1.0f);
		}

		Vector2
			resizeScale = Util.GetScaleResuiredTargetSize2D(new Vector2(PadSize, PadSize), nSize, posScale);

		float
			// 現在の白箱の倍率を計算して取得
			boxSize = GameObject.FindObjectOfType<MoveCamera>().GetZoomRate();

		resizeScale *= boxSize;

		PadObject.transform.localScale = resizeScale;

		// Calls from outside, on an enabled component, also hide the pad and re-initialise it on
		// the current touch, so the new size applies at once.
		if(_isOutsideAccess && this.enabled)
		{
			this.DoEnable(false, false);
			this.InitInputSetting(false, true);
		}
	}
}

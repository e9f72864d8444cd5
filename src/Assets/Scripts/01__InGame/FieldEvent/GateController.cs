/*
 * Controls a gate on the field that blocks the way until a condition is met. CreateGate reads the
 * gate's settings from the event stream, takes its saved open state from OriginalGameData, then
 * shows the closed or open animation or hides the gate. When the gate is touched, OriginalMethod
 * runs GateOpen, which checks the configured condition and calls ReleaseGate to open the gate and
 * save that state. Gold and hero-point gates instead hand off to a consume dialog whose callbacks
 * either open the gate or start a short wait. IsCheckOpenGate reports the gate as passable when it
 * is hidden or during that wait.
 */
using UnityEngine;

public class GateController : NonPlayerController
{
	private	enum	eGateOpenType
	{
		None,
		HeroPoint,
		Gold,
		Level,
		Weapon,
		Guard,
		Flag,
	}



	//	現在開いているか
	[SerializeField]
	private	bool	IsOpen = false;

	//	アニメーション番号
	[SerializeField]
	private	int		NormalAnimIndex = 0;
	/// <summary>
	/// Animation index used once the gate is open; SetAnimation picks between this and
	/// NormalAnimIndex.
	/// </summary>
	[SerializeField]
	private int		OpenAnimIndex = 1;

	//	アニメーションの前に開くか
	[SerializeField]
	private	bool	IsOpenAfterAnim = false;

	//----- Show -----

	//	表示フラグ
	[Header("----- Show -----")]
	[SerializeField]
	private int     ShowFlag = 0;



	//----- Open Setting -----

	//	どのパラメーターで開閉を判定するか
	[Header("----- Open Setting -----")]
	[SerializeField]
	private	eGateOpenType	OpenType = eGateOpenType.None;

	//	開けるための判定値（パラメーターの種類によって違う）
	[SerializeField]
	private	int	OpenValue = 0;

	//	決定をキャンセルした時、ここで決めた時間未満で再判定が行われないようにする
	private	bool	IsWait = false;
	/// <summary>
	/// Time.time at which the wait started by SetWait ends; it is only read while IsWait is set.
	/// </summary>
	private float	CanselAfterWaitEnd = 0.0f;



	//----- Gate Settings -----

	//	ゲート管理ID
	[Header("----- Gate Settings -----")]
	[SerializeField]
	private int GateID = -1;



	//----- Anim -----

	//	通常のアニメーションデータ
	[Header("----- Anim -----")]
	[SerializeField]
	private string NormalAnimData = string.Empty;

	//	開いた後のアニメーションデータ
	[SerializeField]
	private string OpenAnimData = string.Empty;



	//----- SE -----

	//	開いた時に鳴らすSE
	[Header("----- SE -----")]
	[SerializeField]
	private int SeID = -1;



	//	表示する確率
	[SerializeField]
	[Range(0, 100)]
	private int ShowRate = 100;



	//-----Wait Setting -----

	//	条件はClear済み。決定は行われなかった。ここで決めた時間はその決定を(あと少しの間）行わない。一度指を離したときのイメージ。
	[Header("----- Wait Setting -----")]
	[SerializeField]
	private	float	CanselAfterWaitTime = 0.05f;



	protected override void Awake()
    {
		base.Awake();

		// Tags this NPC as a gate for the shared NonPlayerController logic.
		NpcKind = eNpcKind.Gate;
	}

    protected override void Start()
    {
		base.Start();
	}

	//----- Method -----

	//	生成
	public	void	CreateGate( int _id, UserLibrary.GEvent _evt )
	{
		//	ゲートの管理ＩＤ設定
		GateID = _id;

		//	ゲートの開閉
		IsOpen = SingletonMonoBehaviour<OriginalGameData>.Instance.GetGate(GateID);

		//	通常アニメーション先頭フレーム番号
		NormalAnimIndex = (short)_evt.ReadEvent(2);

		//	開いているアニメーション先頭フレーム番号
		OpenAnimIndex = (short)_evt.ReadEvent(2);

		//	開くSE設定
		SeID = (short)_evt.ReadEvent(2);

		//	表示フラグ
		ShowFlag = (short)_evt.ReadEvent(2);

		//	表示する確率
		ShowRate = (short)_evt.ReadEvent(2);

		//	開ける条件
		OpenType = (eGateOpenType)(short)_evt.ReadEvent(2);

		//	開けるために必要な値
		OpenValue = (short)_evt.ReadEvent(2);

		//	開くタイミング
		int     animKind = (short)_evt.ReadEvent(2);

		//	判定後開く設定
		IsOpenAfterAnim = _evt.GetReadEventBool();

		//	通常状態のアニメーションデータ名
		NormalAnimData = _evt.ReadEventString();

		//	開いた状態のアニメーションデータ名
		OpenAnimData = _evt.ReadEventString();

		//	アニメーションの調整
		SetAnimation();

		//	生成対象か調べる
		CheckShow(_evt);
	}

	//	表示するか調べる
	private void CheckShow(UserLibrary.GEvent _evt)
	{
		//	フラグ
		if (_evt.CheckFlag(ShowFlag))
		{
			// A set show flag keeps the gate regardless of the rate.
			return;
		}

		//	確率
		if (UnityEngine.Random.Range(0, 100) <= ShowRate)
		{
			// The roll is 0 to 99, so a rate of 100 always keeps the gate; a failed roll hides it.
			return;
		}

		//	表示しない
		HideGate();
	}

	/// <summary>
	/// Picks the look from IsOpen and IsOpenAfterAnim. A closed gate gets the normal animation. An
	/// open gate with IsOpenAfterAnim gets the open animation and loses collision. An open gate
	/// without it is hidden, so a gate saved as open and lacking IsOpenAfterAnim is simply absent
	/// on load.
	/// </summary>
	private void SetAnimation()
	{
		// 今開けない条件なら通常アニメを設定
		if (IsOpenAfterAnim || !IsOpen)
		{
			if(IsOpen)
			{
				//	開いているなら接触を切る
				IsColl = false;
			}

			// Animation controllers are loaded from Resources under CharaAnime, using OpenAnimData
			// when the gate is open and NormalAnimData otherwise.
			string animPath = "CharaAnime/" + ( IsOpen? OpenAnimData : NormalAnimData );

			// This step relies on the gate object carrying a DirectionalAnimation component.
			CreativeSpore.RpgMapEditor.DirectionalAnimation _da = this.gameObject.GetComponent<CreativeSpore.RpgMapEditor.DirectionalAnimation>();
			_da.DirectionalAnimController = Resources.Load<CreativeSpore.RpgMapEditor.DirectionalAnimationController>(animPath);
			_da.AnimIndex = IsOpen? OpenAnimIndex : NormalAnimIndex;						//（通常は0番）
			// Gates always use the downward-facing direction.
			_da.AnimDirection = CreativeSpore.RpgMapEditor.eAnimDir.Down;
		}
		else
		{
			HideGate();
		}
	}

	//	ゲートを隠す
	private	void	HideGate()
	{
		this.gameObject.SetActive(false);
	}

	//	ゲートが空いているか
	public override bool IsCheckOpenGate()
	{
		//	既にゲートを通過した
		if (!this.gameObject.activeSelf)
		{
			// A hidden gate, whether it was passed or never shown, counts as open.
			return true;
		}

		//	不正移動防止のため、決定をキャンセルした時ここに決めた時間（）留まらせる
		if (IsWait)
		{
			// While Time.time has not reached CanselAfterWaitEnd, the gate reports open regardless
			// of IsOpen.
			if (CanselAfterWaitEnd > Time.time)
			{
				return true;
			}

			// Once the window has passed, the flag is cleared and the real open state is returned.
			IsWait = false;
		}

		return IsOpen;
	}

	//	システムメッセージ表示
	private	void	ShowSystemMessage(string _text)
	{
		SingletonMonoBehaviour<UserLibrary.GEvent>.Instance.SetSystemMessage(false, _text, true, 0.3f, 0, -1);
	}

	public override void OriginalMethod()
	{
		GateOpen();
	}

	//	ゲートを開けるか判定
	private	void	GateOpen()
	{
		OriginalGameData	original = SingletonMonoBehaviour<OriginalGameData>.Instance;
		UserLibrary.GEvent	ev = SingletonMonoBehaviour<UserLibrary.GEvent>.Instance;

		switch (OpenType)
		{
			// A gate with no condition falls through to ReleaseGate and opens on the first touch.
			case eGateOpenType.None:        //	条件無し（ハズレ）
				break;
			default:
				{
					int	oCondition = 0;
					// userValue starts as OpenValue and is compared with oCondition below;
					// colNameID is only set for the two consume-dialog kinds.
					int	userValue = OpenValue;
					int	colNameID = 0;

					switch (OpenType)
					{
						case eGateOpenType.Flag:		//	フラグがOnなら開く
							// A flag gate turns the flag into 1 or 0 and sets the target to 1, so
							// the default branch below opens it only when the flag is on.
							oCondition = SingletonMonoBehaviour<UserLibrary.GEvent>.Instance.CheckFlag(userValue) ? 1 : 0;
							userValue = 1;
							break;

						case eGateOpenType.Gold:            //  ゴールド未満
							oCondition = original.UserGold;
							colNameID = 29;
							break;

						case eGateOpenType.Level:           //  レベル未満
							// Level gates use party member 0: a level of 12 passes an OpenValue of
							// 10 but fails one of 15.
							oCondition = original.GetLevel(0);   //	パーティ一番上の者のレベルを設定(とりあえずレベルのみ)
							break;

						case eGateOpenType.Weapon:          //  装備品(武器) 未満
							// Equipment gates need the equipped ID to equal OpenValue exactly.
							oCondition = original.GetEquipATID(0);   //	パーティ一番上の者の武器設定
							break;

						case eGateOpenType.Guard:           //  装備品(盾)  未満
							oCondition = original.GetEquipDFID(0);
							break;

						case eGateOpenType.HeroPoint:       //  ヒロポイ未満
							oCondition = original.HeroPoint;
							colNameID = 31;
							break;
					}

					switch (OpenType)
					{
						case eGateOpenType.Weapon:				//	武器
						case eGateOpenType.Guard:				//	盾
							{
								//	脱着不可
								if (oCondition != userValue)
								{
									// A mismatch shows the message and leaves the gate closed
									// without starting a wait.
									ShowSystemMessage(LocaleTextNames.GetLocaleText(143));		//	「この装備は使えない」
									return;
								}
							}
							break;

						case eGateOpenType.HeroPoint:			//	ヒロポイント
						case eGateOpenType.Gold:				//	ゴールド
							{
								// 一旦消費するフラグ無しでヒロポイント/ゴールドを囲う条件は
								// 条件を満たした時に消費処理を行うため、以下の処理で再帰を抑制
                                ev.SetConsumeUI(false, 1, userValue, colNameID, ()=> {
                                    // The first callback opens the gate; SetConsumeUI receives the
                                    // required amount and colNameID.
                                    ReleaseGate();
                                }, () => {
                                    // The second callback starts the wait window, during which
                                    // IsCheckOpenGate reports open.
                                    SetWait();
                                });
								// Returning here skips the ReleaseGate call at the end, so these
								// gates open only through the callback.
								return;
							}

						default:                                //  レベル未満
							{
								//	使用条件不足
								if (oCondition < userValue)
								{
									// Level and flag gates fail when the current value is below
									// the target.
									ShowSystemMessage(LocaleTextNames.GetLocaleText(143));      //	「この装備は使えない」
									return;
								}
							}
							break;
					}
				}
				break;
		}
		// Reached for gates with no condition and for any check that passed.
		ReleaseGate();
	}

	/// <summary>
	/// Opens the gate for good. It sets IsOpen and records it through SetGateOn, so CreateGate
	/// restores the gate as open. It then reapplies the animation, which shows the open animation
	/// or hides the gate, plays the sound and removes the gate's minimap icon.
	/// </summary>
	private void ReleaseGate()
	{
		//	ゲートを開けた状態にする
		IsOpen = true;

		//	ゲートを開けた状態にする
		SingletonMonoBehaviour<OriginalGameData>.Instance.SetGateOn(GateID);

		//	アニメーション再生
		SetAnimation();

		//	SE
		SingletonMonoBehaviour<AudioManager>.Instance.PlaySe(eSeNameExtension.GetName( (AUDIO.eSeName)SeID), 0.0f);

		// ミニマップのアイコンを消す
		SingletonMonoBehaviour<SceneManager>.Instance.GetScene<FieldScene>(UserScene.eSceneKind.Field).MinimapCtrl.DestroyMinimapIcon(this.transform);
	}

	private void SetWait()
	{
		IsWait = true;
		// For example, Time.time 12.30 with the 0.05 default gives an end time of 12.35.
		CanselAfterWaitEnd = Time.time + CanselAfterWaitTime;
	}
}

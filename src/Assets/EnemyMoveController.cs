/*
 * Drives idle motion for registered enemy UI elements and their shadows. AddList wraps each pair
 * in an EnemyMoveCtrl with a random start delay and interval drawn from the inspector ranges, then
 * sets it up for its move type. Each frame, Update counts down every entry's start delay and then
 * calls the delegate chosen in the constructor. Type 0 jumps out and back in timed steps, type 1
 * floats up and down between bounds around its starting height, and a negative type stays still.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnemyMoveController : MonoBehaviour {

	[SerializeField]
	public float MoveStartTimeMin = 3.0f;				/// <summary>移動開始までにかかる時間・最小</summary>
	[SerializeField]
	public float MoveStartTimeMax = 5.0f;				/// <summary>移動開始までにかかる時間・最大</summary>
	[SerializeField]
	public float MoveIntervalTimeMin = 3.0f;			/// <summary>移動までの間隔・最小</summary>
	[SerializeField]
	public float MoveIntervalTimeMax = 4.0f;			/// <summary>移動までの間隔・最大</summary>

	[Header("Fly")]
	[SerializeField]
	public float FlyMoveUpMin = 30.0f;					/// <summary>浮遊移動高さ・最小</summary>
	[SerializeField]
	public float FlyMoveUpMax = 50.0f;					/// <summary>浮遊移動高さ・最大</summary>
	[SerializeField]
	public float FlyMoveDownMin = (-30.0f);				/// <summary>浮遊移動高さ・最小</summary>
	[SerializeField]
	public float FlyMoveDownMax = (-50.0f);				/// <summary>浮遊移動高さ・最大</summary>
	[SerializeField]
	public float FlySpeedMin = 0.6f;					/// <summary>浮遊スピード・最小</summary>
	[SerializeField]
	public float FlySpeedMax = 0.9f;					/// <summary>浮遊スピード・最大</summary>

	private List<EnemyMoveCtrl> MoveList = new List<EnemyMoveCtrl>();
	//------------------------------------------------------------
	/// <summary>
	/// リストに追加する
	/// </summary>
	/// <param name="_rect">移動するオブジェクト</param>
	/// <param name="_shadow">影</param>
	/// <param name="_move">移動しかた</param>
	public void AddList(RectTransform _rect, RectTransform _shadow, int _move)
	{
		//リストに登録
		MoveList.Add(new EnemyMoveCtrl(_rect, _shadow, _move, Random.Range(MoveStartTimeMin, MoveStartTimeMax), Random.Range(MoveIntervalTimeMin, MoveIntervalTimeMax)));

		//追加したオブジェクトを初期化
		int m_create_obj = MoveList.Count - 1;
		switch( MoveList[ m_create_obj ].MoveType )
		{
		case 0:
			MoveList[m_create_obj].SetInitDefault();
			break;
		case 1:
			{
				//vyが0になると動かなくなるので、0にならない値が出るまでランダムを行う
			int m_vy;
			while(true)
			{
					// The int overload of Random.Range excludes its upper bound, so this yields
					// -1, 0 or 1, and the loop discards 0 to leave down or up.
					m_vy = Random.Range(-1, 2);
					if( m_vy == 0 )	continue;
					else		break;
				}
				// The down range is passed with its lower value first, giving an offset between
				// -50 and -30.
				MoveList[m_create_obj].SetInitFly(Random.Range(FlyMoveUpMin, FlyMoveUpMax), Random.Range(FlyMoveDownMax, FlyMoveDownMin), m_vy, Random.Range(FlySpeedMin, FlySpeedMax));
			}
			break;
		default:
			break;
		}
	}
	//------------------------------------------------------------
	//毎フレーム実行
	void Update()
	{
		int m_list_count = MoveList.Count;
		if( m_list_count == 0 )	return;

		//各オブジェクトの動作を実行
		for(int i=0;i<m_list_count;i++)
		{
			//動かない
			if( MoveList[i].MoveType < 0 )
			{
				continue;
			}

			//初回のみの動作
			if( MoveList[i].IsInitMove )
			{
				MoveList[i].MoveStartTime -= Time.deltaTime;
				if( MoveList[i].MoveStartTime > 0.0f )
				{
					continue;
				}
				else
				{
					// Clearing the flag lets this same frame fall through to MoveAction, so
					// movement begins on the frame the delay reaches zero.
					MoveList[i].IsInitMove = false;
				}
			}

			//移動開始
			MoveList[i].MoveAction();
		}// for( i )
	}

	/// <summary>
	/// 動きを管理するクラス
	/// </summary>
	public class EnemyMoveCtrl
	{
		/// <summary>
		/// 動きに応じた動作を実行させる
		/// </summary>
		public System.Action MoveAction;

		private RectTransform EnemyRect;				/// <summary>Rect移動させるオブジェクト</summary>
		private RectTransform ShadowRect;				/// <summary>Rect影</summary>

		/// <summary>
		/// Update skips any entry with a negative type, so the default -1 never moves; the
		/// constructor maps 0 to MoveDefault and 1 to MoveFly.
		/// </summary>
		public int MoveType = -1;						/// <summary>移動の種類</summary>
		public float MoveStartTime = -1.0f;				/// <summary>移動開始までの時間</summary>
		public bool IsInitMove;							/// <summary>初期移動が行われているか</summary>
		private float MoveIntervalTime = -1.0f;			/// <summary>通常移動のインターバル時間</summary>
		private float MoveIntervalSetTime = -1.0f;		/// <summary>通常移動のインターバル時間・設定時間</summary>
		private Vector2 MoveVector = Vector2.zero;		/// <summary>移動ベクトル</summary>
		/// <summary>
		/// Captured by SetInitFly; MoveFly scales the shadow by how far the enemy has moved from
		/// it.
		/// </summary>
		private Vector2 InitPosition = Vector2.zero;
		/// <summary>浮遊移動の最大移動拾う</summary>
		private float MoveMax = -1.0f;
		/// <summary>浮遊移動の最小移動拾う</summary>
		private float MoveMin = -1.0f;
		/// <summary>移動スピード</summary>
		private float MoveSpeed = -1.0f;
		/// <summary>移動中の処理カウント</summary>
		private int MoveCount = -1;

		//------------------------------------------------------------
		/// <summary>
		/// 動きを管理するクラスのコンストラクタ
		/// </summary>
		/// <param name="_rect">Rect移動させる</param>
		/// <param name="_shadow">Rect影</param>
		/// <param name="_move">移動のタイプ</param>
		/// <param name="_startTime">開始までの時間</param>
		/// <param name="_intervalTime">通常移動時のインターバル時間</param>
		public EnemyMoveCtrl(RectTransform _rect, RectTransform _shadow, int _move, float _startTime, float _intervalTime)
		{
			EnemyRect = _rect;
			ShadowRect = _shadow;
			MoveType = _move;
			MoveStartTime = _startTime;
			MoveIntervalSetTime = _intervalTime;
			IsInitMove = true;

			//移動の種類に応じた動作を呼ぶ
			switch( MoveType )
			{
			case 0:
				MoveAction = MoveDefault;
				break;
			case 1:
				MoveAction = MoveFly;
				break;
			};

			return;
		}
		//------------------------------------------------------------
		/// <summary>
		/// 動作間隔時間の設定
		/// </summary>
		private void SetIntervalTime()
		{
			// Each wait is the base plus up to half a second either way, e.g. a base of 3.4 gives
			// 2.9 to 3.9 seconds.
			MoveIntervalTime = MoveIntervalSetTime + Random.Range(-0.5f, 0.5f);
		}
		//------------------------------------------------------------
		/// <summary>
		/// 通常移動の初期化
		/// </summary>
		public void SetInitDefault()
		{
			SetIntervalTime();

			//ベクトルがゼロにならない値が出るまでランダムを行う
			while(true)
			{
				MoveVector.x = Random.Range(-1.0f, 1.0f);
				MoveVector.y = Random.Range(-1.0f, 1.0f);
				// Normalising gives a unit direction, so each step's length equals MoveSpeed; the
				// retry skips the case where both components are zero.
				MoveVector.Normalize();

				if( MoveVector == Vector2.zero )	continue;
				else								break;
			}
			MoveCount = 0;
			MoveSpeed = Random.Range(5, 10);

			return;
		}
		//------------------------------------------------------------
		/// <summary>
		/// 浮遊移動の初期化
		/// </summary>
		/// <param name="_max">移動最大幅</param>
		/// <param name="_min">移動最小幅</param>
		/// <param name="_vy">上下どちらに動くか</param>
		/// <param name="_speed">移動スピード</param>
		public void SetInitFly(float _max, float _min, float _vy, float _speed)
		{
			MoveMax = _max + EnemyRect.anchoredPosition.y;
			MoveMin = _min + EnemyRect.anchoredPosition.y;
			MoveVector = new Vector2(0.0f, _vy);
			MoveSpeed = _speed;

			InitPosition = EnemyRect.anchoredPosition;
			return;
		}
		//------------------------------------------------------------
		/// <summary>
		/// 通常移動
		/// </summary>
		public void MoveDefault()
		{
			MoveIntervalTime -= Time.deltaTime;
			// Nothing moves between steps; the position jumps once each time the interval runs
			// out.
			if( MoveIntervalTime > 0.0f )	return;
			SetIntervalTime();

			EnemyRect.anchoredPosition = new Vector2(EnemyRect.anchoredPosition.x + (MoveVector.x * MoveSpeed) , EnemyRect.anchoredPosition.y + (MoveVector.y * MoveSpeed));
			ShadowRect.anchoredPosition = new Vector2(ShadowRect.anchoredPosition.x + (MoveVector.x * MoveSpeed), ShadowRect.anchoredPosition.y + (MoveVector.y * MoveSpeed));

			// Steps come in pairs, and reversing the vector makes the second step return to where
			// the pair began, e.g. vector (0.6, 0.8) at speed 5 moves (+3, +4), then (-3, -4).
			if( MoveCount == 0 )
			{
				//ベクトルを逆にする
				MoveVector.x = -MoveVector.x;
				MoveVector.y = -MoveVector.y;
				MoveCount = 1;
			}
			else if( MoveCount == 1 )
			{
				// After the return step, a new direction and a whole-number speed from 5 to 9 are
				// drawn, so both steps of a pair share one speed.
				while(true)
				{
					MoveVector.x = Random.Range(-1.0f, 1.0f);
					MoveVector.y = Random.Range(-1.0f, 1.0f);
					MoveVector.Normalize();

					if( MoveVector == Vector2.zero )	continue;
					else								break;
				}
				//移動処理フラグOFF
				MoveCount = 0;
				MoveSpeed = Random.Range(5, 10);
			}

			return;
		}
		//------------------------------------------------------------
		/// <summary>
		/// 浮遊移動
		/// </summary>
		public void MoveFly()
		{
			var m_move_y = EnemyRect.anchoredPosition.y;
			// Unlike MoveDefault, this moves every frame, scaled by frame time, so the fly speed
			// is in units per second.
			var m_y = m_move_y + (MoveVector.y * ( MoveSpeed * Time.deltaTime ));

			if( MoveVector.y > 0.0f )
			{
				// At a bound the position is clamped and the direction flipped, so with a start of
				// 100 and offsets of +40 and -40, the enemy swings between 60 and 140.
				if( m_y >= MoveMax )
				{
					m_y = MoveMax;
					MoveVector.y *= -1.0f;
				}
			}
			else if( MoveVector.y < 0.0f )
			{
				if( m_y < MoveMin )
				{
					m_y = MoveMin;
					MoveVector.y *= -1.0f;
				}
			}

			EnemyRect.anchoredPosition = new Vector2(EnemyRect.anchoredPosition.x, m_y);

			if( ShadowRect != null )
			{
				// Rising above the start makes this negative and shrinks the shadow, e.g. 40 above
				// gives -0.08 and scale 0.92; the negated x also mirrors it horizontally.
				float m_tmp_move_y = ( InitPosition.y - EnemyRect.anchoredPosition.y ) * 0.002f;
				ShadowRect.localScale = new Vector3( ( 1.0f + m_tmp_move_y ) * -1.0f , ( 1.0f + m_tmp_move_y ), ShadowRect.localScale.z);
			}
				
			return;
		}
		//------------------------------------------------------------
	}
}

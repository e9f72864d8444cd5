/*
 * Shows a logo splash on a black backdrop, then loads the init scene. Update runs a turn-state
 * machine timed with Time.realtimeSinceStartup: wait, fade a logo in and out along
 * LogoAlphaMotion, fade the backdrop, then hand ChangeScene to LoadingManager. CalcTime holds
 * either a deadline or a start time, depending on the turn.
 */
using System.Collections.Generic;
using UserExEventData;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Localize;

public class LogoScene : MonoBehaviour {
	[SerializeField]
	private bool IsSkip = false;

	[SerializeField]
	private Image Back;

	[SerializeField]
	private Image PriritecLogo;

	[SerializeField]
	private Image MelretorLogo;

	[SerializeField]
	private Image tomatoLogo;

	/// <summary>
	/// 表示開始までにかかる時間
	/// </summary>
	[SerializeField]
	private float LogoDrawWaitTime = 1.0f;
	/// <summary>
	/// ロゴ一式の表示時間
	/// </summary>
	[SerializeField]
	private float LogoViewTime = 4.0f;
	/// <summary>
	/// ロゴのアルファ値の変動カーブ（ロゴ表示開始から今は0秒、時間変動しながら、ロゴ表示終了時の値）
	/// </summary>
	[SerializeField]
	private AnimationCurve LogoAlphaMotion = new AnimationCurve();

	/// <summary>
	/// 黒背景から解除までにそれなりに暗転時間を入れないと軽い読み込みで困る
	/// </summary>
	[SerializeField]
	private float BackEndTime = 0.15f;

	[SerializeField]
	private float IntervalTime = 0.25f;





	private const int TURN_INIT = 0;
	private const int TURN_INIT_WAIT = 1;
	private const int TURN_PRIRITEC_VIEW = 2;
	private const int TURN_HP_VIEW = 3;
	private const int TURN_BACK_HIDE = 4;
	private const int TURN_SCENE_CHANGE = 5;
	private const int TURN_INTERVAL = 6;


	private const string SCENE_FILE_NAME = "Scenes/";


	private int TurnState = 0;
	private float CalcTime = 0.0f;


	// Use this for initialization
	void Start () {
		TurnState = TURN_INIT;
		CalcTime = 0.0f;
	}

	// Update is called once per frame
	void Update() {
		switch (TurnState) {
		case TURN_INIT:
			// CalcTime becomes a deadline here; with LogoDrawWaitTime 1.0 the logo appears one
			// real-time second later.
			CalcTime = Time.realtimeSinceStartup + LogoDrawWaitTime;
			TurnState = TURN_INIT_WAIT;
			break;

		case TURN_INIT_WAIT:
			if (CalcTime <= Time.realtimeSinceStartup) {
				TurnState = TURN_PRIRITEC_VIEW;
				tomatoLogo.gameObject.SetActive(true);
				tomatoLogo.color = new Color(1, 1, 1, 0);
				CalcTime = Time.realtimeSinceStartup;
			}
			break;

		case TURN_PRIRITEC_VIEW:
			// Elapsed time is divided by LogoViewTime, so the curve is read over 0 to 1; with
			// LogoViewTime 4, two seconds in reads Evaluate(0.5).
			tomatoLogo.color = new Color(1, 1, 1, LogoAlphaMotion.Evaluate((Time.realtimeSinceStartup - CalcTime) / LogoViewTime));
			if ((Time.realtimeSinceStartup - CalcTime) > LogoViewTime) {
				tomatoLogo.gameObject.SetActive(false);
				TurnState = TURN_BACK_HIDE;
				CalcTime = Time.realtimeSinceStartup;
			}
			break;

		case TURN_INTERVAL:
			if (CalcTime < Time.realtimeSinceStartup) {
				TurnState = TURN_HP_VIEW;
				MelretorLogo.gameObject.SetActive(true);
				MelretorLogo.color = new Color(1, 1, 1, 0);
				CalcTime = Time.realtimeSinceStartup;
			}
			break;

		case TURN_HP_VIEW:
			MelretorLogo.color = new Color(1, 1, 1, LogoAlphaMotion.Evaluate((Time.realtimeSinceStartup - CalcTime) / LogoViewTime));
			if ((Time.realtimeSinceStartup - CalcTime) > LogoViewTime) {
				MelretorLogo.gameObject.SetActive(false);
				TurnState = TURN_BACK_HIDE;
				CalcTime = Time.realtimeSinceStartup + BackEndTime;
			}
			break;

		case TURN_BACK_HIDE:
			// The expression reduces to time left divided by BackEndTime; for example, 0.075 s
			// left of 0.15 gives alpha 0.5, falling to 0 at the deadline.
			Back.color = new Color(1, 1, 1, 1 - (1 - ((CalcTime - Time.realtimeSinceStartup) / BackEndTime)));
			if (CalcTime < Time.realtimeSinceStartup) {
				Back.gameObject.SetActive(false);
				TurnState = TURN_SCENE_CHANGE;


				//初期アセットに全部おいた初期化準備
				{
					LoadingManager manager = SingletonMonoBehaviour<LoadingManager>.Instance;
					// LoadingManager gets ChangeScene as its single action with a count of 1. This
					// happens only once, since the turn then moves to TURN_SCENE_CHANGE, which
					// does nothing.
					manager.InitAction(false, true);
					manager.SetAction(ChangeScene, 1);
					manager.LoadStart();
				}
			}

			break;

		case TURN_SCENE_CHANGE:
			break;
		}
	}




	public IEnumerator<float> ChangeScene() {
		//コスト重視のためイベント一切なしでやる
		string _name = "InitScene";
		AsyncOperation m_sync = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(SCENE_FILE_NAME + _name);
		// With activation held off, Unity's async load stops at 0.9 progress, so the loop yields
		// progress until then and the scene switches only once activation is allowed.
		m_sync.allowSceneActivation = false;
		while (m_sync.progress < 0.9f) {
			yield return m_sync.progress;
		}
		m_sync.allowSceneActivation = true;
	}
}

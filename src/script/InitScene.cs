/*
 * Boots the game from an init scene. A turn-state machine in Update starts one LoadingManager
 * coroutine. That coroutine creates persistent managers, loads data tables and images, prepares
 * save data, then switches to the title scene. The turn state lives in slot 0 of the base class's
 * int ex array, so Awake sets that array up and clears it before Update reads it.
 * ChangeTitleSceneAsync runs the nested loaders by stepping each iterator and passing its yields
 * on. It bumps LoadingManager.NowProcCount after most steps.
 */
using UnityEngine;
using System.Collections;
using InitSceneHeader;
using System.Collections.Generic;
using UserExEventData;

public class InitScene : BaseScene
{
	/// <summary>
	/// Lengths handed to InitEx for the int, float, string and flag ex arrays; only one int slot is
	/// used, for the turn state.
	/// </summary>
	private const int EX_INT_LEN = 1;
	private const int EX_FLOAT_LEN = 0;
	private const int EX_STR_LEN = 0;
	private const int EX_IS_LEN = 0;

	private const int I_TURN_STATE = 0;

	/* ======================================================================= */
	/*   Editor Value                                                          */
	/* ----------------------------------------------------------------------- */
	[SerializeField]
	private int startMapID = -1;
	/// <summary>
	/// Copied into UserMapID at the end of loading only when that is still -1; left at its -1
	/// default, it changes nothing.
	/// </summary>
	public int StartMapID {
		get { return startMapID; }
		set { startMapID = value; }
	}



	/* ======================================================================= */
	/*   Monobehaviour Function                                                */
	/* ----------------------------------------------------------------------- */
	void Awake() {
		base.Init();
		InitEx(EX_INT_LEN, EX_FLOAT_LEN, EX_STR_LEN, EX_IS_LEN);

		// Runs after InitEx because it writes into the ex arrays using the same lengths given
		// there.
		this.Init();
	}

	private void Init() {
		for (int i = 0; i < EX_INT_LEN; i++) {
			exData[i] = 0;
		}
		for (int i = 0; i < EX_FLOAT_LEN; i++) {
			exDataf[i] = 0.0f;
		}
		for (int i = 0; i < EX_IS_LEN; i++) {
			isEx[i] = false;
		}
    
		this.exData[I_TURN_STATE] = ISH.TURN_START;
	}


	void Start () {
		base.Start();
	}


	void Update () {
		if (base.IsSceneChange()) {
			return;
		}

		// TurnStart always returns true, so the first frame starts loading and falls through into
		// TURN_LOAD_NOW. From then on the state stays TURN_LOAD_NOW and TurnLoad, which does
		// nothing, runs every frame, so LoadData starts only once.
		switch (exData[I_TURN_STATE]) {
		case ISH.TURN_START:
			if (!this.TurnStart()) {
				break;
			}
			goto case ISH.TURN_LOAD_NOW;

		case ISH.TURN_LOAD_NOW:
			if (!this.TurnLoad()) {
				break;
			}
			break;
		}
	}

	private void ChangeTurn(int _turn) {
		this.exData[I_TURN_STATE] = _turn;
	}



	private bool TurnStart() {
		this.LoadData();

		this.ChangeTurn(ISH.TURN_LOAD_NOW);
		return true;
	}

	private bool TurnLoad() {
		return true;
	}




	/* ======================================================================= */
	/*   Load Class Function                                                   */
	/* ----------------------------------------------------------------------- */
	private void LoadData() {
		// 24 + 9 + 1 gives 34, the number handed to SetAction along with the coroutine.
		int cnt = 9;//データ構造作成予定
		LoadingManager manager = SingletonMonoBehaviour<LoadingManager>.Instance;
		manager.InitAction(true, false);
		manager.SetAction(ChangeTitleSceneAsync, 24 + cnt + 1);
		manager.LoadStart();
	}

	/// <summary>
	/// Runs the data eventer for one named table, then counts one finished step on LoadingManager.
	/// </summary>
	private void LoadDataList(string _fileName) {
		this.SetEventer("ev_data", _fileName);
		this.IsPlayAllEvent();

		SingletonMonoBehaviour<LoadingManager>.Instance.NowProcCount++;
	}

	/// <summary>
	/// Fifteen steps: fourteen data tables through the ev_data eventer, then the talk-character
	/// images through ev_talk_c. Each is followed by a -1f yield so every load falls in its own
	/// step.
	/// </summary>
	private IEnumerator<float> LoadDataList() {
		LoadDataList("SKILL_DATA");
		yield return -1f;
		LoadDataList("SKILL_EF_DATA");
		yield return -1f;
		LoadDataList("SKILL_FLAG_DATA");
		yield return -1f;
		LoadDataList("SKILL_EX_TALK_DATA");
		yield return -1f;
		LoadDataList("CHARA_DATA");
		yield return -1f;
		LoadDataList("ITEM_DATA");
		yield return -1f;
		LoadDataList("WEAPON_DATA");
		yield return -1f;
		LoadDataList("EFFECT_DATA");
		yield return -1f;
		LoadDataList("ENEMY_DATA");
		yield return -1f;
		LoadDataList("EXP_DATA");
		yield return -1f;
		LoadDataList("MAP_DATA");
		yield return -1f;
		LoadDataList("CHAPTER_BIG_DATA");
		yield return -1f;
		LoadDataList("CHAPTER_SMALL_DATA");
		yield return -1f;
		LoadDataList("GROW_DATA");
		yield return -1f;

		this.SetEventer("ev_talk_c", "TALK_CHARA_IMAGE");
		this.IsPlayAllEvent();

		SingletonMonoBehaviour<LoadingManager>.Instance.NowProcCount++;
		yield return -1f;
	}

	private void LoadImage(int _kind) {
		SingletonMonoBehaviour<OriginalTexture>.Instance.LoadResourceImageData(_kind);

		SingletonMonoBehaviour<LoadingManager>.Instance.NowProcCount++;
	}

	/// <summary>
	/// Loads four image kinds through OriginalTexture, counting one step each.
	/// </summary>
	private IEnumerator<float> LoadImage() {
		LoadImage(0);
		yield return -1f;
		LoadImage(4);
		yield return -1f;
		LoadImage(5);
		yield return -1f;
		LoadImage(6);
		yield return -1f;
	}

	private void LoadDontDestoryObject<T>(string _name, eDontDestoryCreator _e) where T : MonoBehaviour {
		SingletonMonoBehaviour<DontDestoryCreator>.Instance.CreateObject<T>(_name, _e);

		SingletonMonoBehaviour<LoadingManager>.Instance.NowProcCount++;
	}

	/// <summary>
	/// Creates four persistent manager objects, counting one step each; the last two yields add
	/// steps without counting. It runs before LoadImage, which uses the OriginalTexture singleton
	/// of the object created here.
	/// </summary>
	private IEnumerator<float> LoadDontDestoryObject() {
		LoadDontDestoryObject<AudioManager>("AudioManager", eDontDestoryCreator.Manager);
		yield return -1f;
		LoadDontDestoryObject<OriginalTexture>("TextureManager", eDontDestoryCreator.Manager);
		yield return -1f;
		LoadDontDestoryObject<BattleEventerManager>("BattleEventerManager", eDontDestoryCreator.Manager);
		yield return -1f;
		LoadDontDestoryObject<SceneChangeDataHold>("SceneChangeDataHold", eDontDestoryCreator.Manager);
		yield return -1f;
		yield return -1f;
		yield return -1f;
	}

	private IEnumerator<float> ChangeTitleSceneAsync() {
		LocaleManager locale = SingletonMonoBehaviour<LocaleManager>.Instance;
		locale.InitSetting();
		LocaleManager.NowSceneAllUpdate(locale.m_now_language);
		SingletonMonoBehaviour<LoadingManager>.Instance.NowProcCount++;

		yield return -1f;

		//オブジェクト作成
		IEnumerator<float> m_objCreator = this.LoadDontDestoryObject();
		// Stepping the inner iterator by hand and yielding its Current passes its values up one at
		// a time to whatever drives this coroutine.
		while (m_objCreator.MoveNext()) {
			yield return m_objCreator.Current;
		}

		yield return -1f;

		//ハードキー初期化
		HardKeyManager m_hk = SingletonMonoBehaviour<HardKeyManager>.Instance;
		if (!m_hk.IsCheckHardKeyDevice()) {
			//使わないならOFFにしておく
			m_hk.IsProc = false;
		}

		//データロード
		OriginalGameData m_dt = SingletonMonoBehaviour<OriginalGameData>.Instance;
		IEnumerator<float> m_dataList = this.LoadDataList();
		while (m_dataList.MoveNext()) {
			yield return m_dataList.Current;
		}

		yield return -1f;

		IEnumerator<float> m_image = this.LoadImage();
		while (m_image.MoveNext()) {
			yield return m_image.Current;
		}

		yield return -1f;

		m_dt.SaveDataInit(true);
		SingletonMonoBehaviour<LoadingManager>.Instance.NowProcCount++;
		yield return -1f;

		m_dt.SaveGameData(false, 0, 0);
		SingletonMonoBehaviour<LoadingManager>.Instance.NowProcCount++;
		yield return -1f;

		m_dt.SaveGameData(false, 1, 11);
		SingletonMonoBehaviour<LoadingManager>.Instance.NowProcCount++;
		yield return -1f;

		if (!m_dt.IsPremium()) {
		}
		if (m_dt.IsInitPlaySystem()) {
		}

		m_dt.UpdateSysBgm();
		m_dt.UpdateSysSe();
		m_dt.UpdateFpsLow();
		LocalNotification.NotificationOK();

		//////////////////////////////////////////////////////////////////////////////
		SceneChangeManager m_change = SingletonMonoBehaviour<SceneChangeManager>.Instance;
		// Passes on the scene change coroutine's yields; one step is counted only after it
		// finishes.
		IEnumerator<float> m_scene = m_change.ChangeSceneAsync(eSceneName.TitleScene);
		while (m_scene.MoveNext()) {
			yield return m_scene.Current;
		}

		SingletonMonoBehaviour<LoadingManager>.Instance.NowProcCount++;
		yield return -1f;

		TitleScene m_title = SingletonMonoBehaviour<SceneManager>.Instance.GetScene<TitleScene>(UserScene.eSceneKind.Title);
		// The title scene may not be registered with SceneManager right after the change, so this
		// polls once per step, with no limit, until GetScene returns it.
		while (m_title == null) {
			yield return -1f;
			m_title = SingletonMonoBehaviour<SceneManager>.Instance.GetScene<TitleScene>(UserScene.eSceneKind.Title);
		}
		m_title.LoadAfterInitSetting(true);

		SingletonMonoBehaviour<LoadingManager>.Instance.NowProcCount++;
		yield return -1f;

		// -1 means no map chosen yet; for example, a fresh user with StartMapID set to 3 in the
		// editor starts on map 3.
		if (m_dt.UserMapID == -1) {
			m_dt.UserMapID = StartMapID;
		}
	}

	/* ======================================================================= */
	/*   Other Function															*/
	/* ----------------------------------------------------------------------- */
};

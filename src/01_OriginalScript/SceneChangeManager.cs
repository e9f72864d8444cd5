/*
 * Loads scenes from the Scenes/ folder by enum name and reports progress from iterator coroutines.
 * It also keeps load and fade times that a debug switch reads as zero. ChangeSceneAsync starts
 * LoadSceneAsync with activation held back and yields progress scaled to 0..1 until Unity reports
 * 0.9. It then allows activation and keeps IsNowSceneChange true in the meantime. GetSceneName
 * maps an eSceneKind to the matching eSceneName.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UserScene;

public static class eSceneNameExtension
{
	/// <summary>
	/// The scene file name equals the enum member name, so renaming a member needs the scene asset
	/// renamed to match.
	/// </summary>
	public static string GetName(this eSceneName _e)
	{
		return _e.ToString();
	}
}

public class SceneChangeManager : SingletonMonoBehaviour< SceneChangeManager >
{
	//	シーン遷移を記入したフォルダ名
	private const string SCENE_FILE_NAME = "Scenes/";


	/// <summary>
	/// When true, the three time properties read 0 while the stored values stay as they were.
	/// </summary>
	[SerializeField]
	[Tooltip("開発用に待機時間関係を全てスキップする判定です。\n本番の時は必ずチェックをはずしてください。")]
	private bool isDebugSkip = false;


	/// <summary>
	/// The Range limits bind only inspector edits; the public setters below store any value,
	/// negative ones included.
	/// </summary>
	[SerializeField]
	[Range( 0.0f, 5.0f )]
	[Tooltip( "最低でもロード待機させる時間を設定してください。" )]
	private float loadWaitTime = 0.5f;

	[SerializeField]
	[Range( 0.1f, 5.0f )]
	[Tooltip( "フェードインにかかる時間を設定してください。" )]
	private float fadeInTime = 0.3f;

	[SerializeField]
	[Range( 0.1f, 5.0f )]
	[Tooltip( "フェードアウトにかかる時間を設定してください。" )]
	private float fadeOutTime = 0.3f;


	///	ロード待機時間
	public float LoadWaitTime   { get { return isDebugSkip ? 0.0f : loadWaitTime; } set { loadWaitTime = value; } }

	///	フェードイン時間
	public float FadeInTime     { get { return isDebugSkip ? 0.0f : fadeInTime; }   set { fadeInTime = value; } }

	///	フェードアウト時間
	public float FadeOutTime    { get { return isDebugSkip ? 0.0f : fadeOutTime; }  set { fadeOutTime = value; } }

	///	デバックスキップ判定
	public bool  IsDebugSkip    { get { return isDebugSkip; }                       set { isDebugSkip = value; } }

	///	シーン遷移中判定
	public bool IsNowSceneChange { get; set; }


	///----------------------------------------------
	///	@brief	Awake
	///----------------------------------------------
	private void Awake()
	{
		//	重複したインスタンスならコンポーネントを削除する
		CheckInstance();

		//	シーン遷移中判定
		IsNowSceneChange = false;
	}


	///----------------------------------------------
	///	@brief	シーン遷移
	///	@param[in]	_e	遷移したいシーンを Enum型 で指定
	///----------------------------------------------
	public IEnumerator<float> ChangeSceneAsync(eSceneName _e)
	{
		string _name = _e.GetName();

		//	非同期でシーンをロード
		IsNowSceneChange = true;
		// The path is Scenes/ plus the enum name; for example eSceneName.TitleScene loads
		// Scenes/TitleScene.
		AsyncOperation m_sync = SceneManager.LoadSceneAsync(SCENE_FILE_NAME + _name);

		//	ロードが完了してもシーンの遷移を許可しない
		m_sync.allowSceneActivation = false;

		//	シーンのロード完了まで繰り返す
		while (m_sync.progress < 0.9f)
		{
			//	進捗状況を返す
			float m_val = Mathf.Clamp(m_sync.progress / 0.9f, 0.0f, 1.0f);
			// With activation held back, progress stops at 0.9, so dividing by 0.9 maps it onto
			// 0..1; for example 0.45 yields 0.5. The loop exits at 0.9, so 1.0 is never yielded.
			yield return m_val;
		}

		//	シーンの遷移を許可する
		m_sync.allowSceneActivation = true;
		// The flag clears once activation is allowed, which is before Unity has finished switching
		// scenes.
		IsNowSceneChange = false;
		yield break;
	}

	///----------------------------------------------
	///	@brief	シーン遷移2(非同期で行いたいシーン)
	///	@param[in]	_e	遷移したいシーンを Enum型 で指定
	///----------------------------------------------
	public IEnumerator<float> ChangeSceneAsync_2(eSceneName _e)
	{
		// Same load as ChangeSceneAsync, but IsNowSceneChange is left untouched.
		string _name = _e.GetName();

		//	非同期でシーンをロード
		AsyncOperation m_sync = SceneManager.LoadSceneAsync(SCENE_FILE_NAME + _name);

		//	ロードが完了してもシーンの遷移を許可しない
		m_sync.allowSceneActivation = false;

		//	シーンのロード完了まで繰り返す
		while (m_sync.progress < 0.9f)
		{
			//	進捗状況を返す
			float m_val = Mathf.Clamp(m_sync.progress / 0.9f, 0.0f, 1.0f);
			yield return m_val;
		}

		//	シーンの遷移を許可する
		m_sync.allowSceneActivation = true;
		yield break;
	}


	///----------------------------------------------
	///	@brief	シーン遷移元より遷移名を出力
	///	@param[in]	_e	遷移したいシーンを Enum型 で指定
	///----------------------------------------------
	public eSceneName GetSceneName(eSceneKind _e)
	{
		// Every eSceneKind here maps to the scene whose name is the kind plus "Scene".
		switch (_e)
		{
			case eSceneKind.Init:
				return eSceneName.InitScene;

			case eSceneKind.Title:
				return eSceneName.TitleScene;

			case eSceneKind.Field:
				return eSceneName.FieldScene;

			case eSceneKind.Battle:
				return eSceneName.BattleScene;

			case eSceneKind.Menu:
				return eSceneName.MenuScene;
		}

		//	失敗したのならば InitScene に遷移する
		return eSceneName.InitScene;
	}
}

using System.Collections.Generic;
using UnityEngine;
using UserScene;

///	起動中の Scene の登録先
///	BaseScene が Start で登録し、OnDestroy で登録を外す
public class SceneManager : SingletonMonoBehaviour<SceneManager>
{
	//	種類ごとに登録されている Scene
	private Dictionary<eSceneKind, BaseScene> SceneList = new Dictionary<eSceneKind, BaseScene>();


	///----------------------------------------------
	///	@brief	Scene の登録
	///	@param[in]	_scene	登録する Scene (SceneKind で登録)
	///----------------------------------------------
	public void EntrySceneList(BaseScene _scene)
	{
		SceneList[_scene.SceneKind] = _scene;
	}


	///----------------------------------------------
	///	@brief	Scene の登録解除
	///	@param[in]	_e	登録を外す Scene の種類
	///----------------------------------------------
	public void RemoveSceneList(eSceneKind _e)
	{
		SceneList.Remove(_e);
	}


	///----------------------------------------------
	///	@brief	登録されている Scene の取得
	///	@param[in]	_e	取得したい Scene の種類
	///	@return		登録されている Scene (無ければ null)
	///----------------------------------------------
	public T GetScene<T>(eSceneKind _e) where T : BaseScene
	{
		BaseScene m_scene;
		if (!SceneList.TryGetValue(_e, out m_scene))
		{
			return null;
		}
		return m_scene as T;
	}


	///----------------------------------------------
	///	@brief	シーンの非同期ロード（Unity の SceneManager に渡す）
	///	@param[in]	_name	ロードするシーンのパス
	///----------------------------------------------
	public static AsyncOperation LoadSceneAsync(string _name)
	{
		return UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(_name);
	}
}

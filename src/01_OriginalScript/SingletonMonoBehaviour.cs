/*
 * Generic singleton base: the first component to call CheckInstance becomes the shared instance,
 * and later duplicates are removed. Instance falls back to a scene search.
 */
using UnityEngine;
using Object = UnityEngine.Object;

public class SingletonMonoBehaviour<T> : MonoBehaviour where T : SingletonMonoBehaviour<T>
{
	/// インスタンス
	protected static T instance;

	public static T Instance
	{
		get
		{
			if (instance == null)
			{
				// Returns null when no active T exists in the loaded scenes.
				instance = (T)FindObjectOfType(typeof(T));
			}

			return instance;
		}
	}


	///----------------------------------------------
	///	@brief	インスタンスのチェック
	///----------------------------------------------
	protected void Awake()
	{
		CheckInstance();
	}


	///----------------------------------------------
	///	@brief	インスタンスの判定
	///	@return	インスタンスの判定(既に自分のインスタンスなら true)
	///----------------------------------------------
	protected bool CheckInstance()
	{
		if(instance == null)
		{
			instance = (T)this;
			return true;
		}
		else if (Instance == this)
		{
			return true;
		}

		// Only this component is destroyed; its GameObject and other components remain.
		Destroy(this);
		return false;
	}

}

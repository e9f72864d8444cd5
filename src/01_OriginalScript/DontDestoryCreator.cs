/*
 * Keeps one instance of this object alive across scene loads and builds other persistent objects
 * beneath it. CreateObject parents a new GameObject under the parentList entry chosen by the enum
 * value and returns the added component. GetScriptableObject casts an asset set in the inspector.
 * Both arrays must be filled in enum order, because the enum value is used directly as the index.
 */
using UnityEngine;

///	シーンを跨いで残すオブジェクトの生成元
///	自身のオブジェクト（ルート）を DontDestroyOnLoad で残し、生成したオブジェクトはその下に置く
public class DontDestoryCreator : SingletonMonoBehaviour<DontDestoryCreator>
{
	[SerializeField]
	[Tooltip("CreateObject で生成したオブジェクトの親です。\neDontDestoryCreator の順に設定してください。")]
	private Transform[] parentList;

	[SerializeField]
	[Tooltip("生成したオブジェクトが使用する設定です。\neDONTDESTORY の順に設定してください。")]
	private ScriptableObject[] scriptableObjectList;


	///----------------------------------------------
	///	@brief	Awake
	///----------------------------------------------
	private void Awake()
	{
		//	重複したインスタンスならコンポーネントを削除する
		if (CheckInstance())
		{
			// Only the instance that CheckInstance accepts is marked to survive scene loads.
			DontDestroyOnLoad(gameObject);
		}
	}


	///----------------------------------------------
	///	@brief	シーンを跨いで残すオブジェクトの生成
	///	@param[in]	_name	オブジェクト名
	///	@param[in]	_e		生成先の種類（親オブジェクト）
	///	@return		生成したコンポーネント
	///----------------------------------------------
	public T CreateObject<T>(string _name, eDontDestoryCreator _e) where T : Component
	{
		GameObject m_obj = new GameObject(_name);
		// Passing false keeps the new object's local values, so it sits at the parent's local
		// origin rather than at a preserved world position.
		m_obj.transform.SetParent(parentList[(int)_e], false);
		return m_obj.AddComponent<T>();
	}


	///----------------------------------------------
	///	@brief	設定の取得
	///	@param[in]	_index	eDONTDESTORY の番号
	///----------------------------------------------
	public T GetScriptableObject<T>(int _index) where T : ScriptableObject
	{
		return scriptableObjectList[_index] as T;
	}
}

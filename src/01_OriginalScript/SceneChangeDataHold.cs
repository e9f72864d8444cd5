/*
 * Holds scene objects, plus a few public values, for other code to read while scenes change.
 * DataHold reparents an object under this singleton, records its activeInHierarchy state under its
 * name in HoldDic and deactivates it. ChangeParent and ChangeChildParent later find it by that
 * name and move it, or its children, to a new parent, and AllDataRelease or AllDataClear empty the
 * store. Every lookup goes by name, so each held object needs a distinct name; a second DataHold
 * with a name already held throws from Dictionary.Add.
 */
using System.Collections.Generic;
using UnityEngine;
using CreativeSpore;

public class SceneChangeDataHold : SingletonMonoBehaviour<SceneChangeDataHold>
{
	public const string OBJECT_NAME = "SceneChangeDataHold";


	//	シーン切り替え時に MapPrevData 情報を保持するためのインスタンス
	[System.NonSerialized]
	public CreativeSpore.RpgMapEditor.AutoTileMapData MapPrevData;

	//	戦闘画面移行のフレームを1フレーム遅らせる
	//	フェードインが完了した後に戦闘に移行し、シーン移行のノイズを防ぐ
	[System.NonSerialized]
	public bool IsBattleAfterFadeIn;


	//	エディタ側で配置したオブジェクトを保持しておくためのディクショナリ
	Dictionary<string, bool> HoldDic = new Dictionary<string, bool>();


	//	現在表示しているマップID
	//	フィールドの初期化時の初回1回のみ現在マップと背景マップをそれぞれ準備
	[System.NonSerialized]
	public int MapID = -1;


	//	マップ、戦闘BGMの選択番号(マップ情報から取得したIDを保持しておくための変数)
	[System.NonSerialized]
	public string SaveFieldBgm = string.Empty;


	///----------------------------------------------
	///	@brief	Awake
	///----------------------------------------------
	private void Awake()
	{
		//	重複したインスタンスならコンポーネントを削除する
		CheckInstance();
	}


	///----------------------------------------------
	/// @brief	保持したいオブジェクトの保持
	/// @param[in]	_child	データを保持したい子オブジェクト
	///----------------------------------------------
	public void DataHold(Transform _child)
	{
		//	自身の名前を登録
		_child.name = _child.name;

		//	保持するディクショナリに登録する
		HoldDic.Add(_child.name, _child.gameObject.activeInHierarchy);

		//	子オブジェクトの親を変換
		_child.SetParent(this.transform, false);

		// The flag saved just before this call, not this call itself, decides whether the object
		// is switched back on later.
		_child.gameObject.SetActive(false);
	}


	///----------------------------------------------
	///	@brief	保持したオブジェクトから取得したい子オブジェクトを取得
	/// @param[in]	_child	取得したい子オブジェクト
	/// @return		保持していたいデータへの参照先
	///----------------------------------------------
	public Transform GetChild(Transform _child)
	{
		// Searches only the direct children of this object by name and returns null when nothing
		// is held under that name.
		return transform.Find(_child.name);
	}


	///----------------------------------------------
	///	@brief	保持したオブジェクトの親を変換
	/// @param[in]	_parent	親に変換したいオブジェクト
	///----------------------------------------------
	public void ChangeParent(Transform _parent)
	{
		// The held object must share _parent's name. It is moved with its local transform kept and
		// stays inactive. A missing name gives null, and the next line throws.
		Transform m_getChild = transform.Find(_parent.name);
		m_getChild.SetParent(_parent, false);
	}


	///----------------------------------------------
	///	@brief	保持したオブジェクトの子オブジェクトをすべて指定した親に移す
	/// @param[in]	_parent	親に変換したいオブジェクト
	///----------------------------------------------
	public void ChangeChildParent<T>(Transform _parent)
		where T : Component
	{
		// The held object is looked up by _parent's name, and its saved flag decides reactivation.
		// An unknown name throws KeyNotFoundException.
		Transform m_getChild = transform.Find(_parent.name);

		//	trueであるのならSetActive(true)
		if (HoldDic[_parent.name])
		{
			m_getChild.gameObject.SetActive(true);
		}

		//	子が存在しなくなるまで繰り返す
		while (m_getChild.childCount > 0)
		{
			foreach (Transform tf in m_getChild)
			{
				tf.SetParent(_parent, false);
			}//foreach(Transform tf in m_getChild)
		}//	while( m_getChild.childCount > 0 )
	}


	///----------------------------------------------
	///	@brief	保持したすべてのオブジェクトの解放
	///----------------------------------------------
	public void AllDataRelease()
	{
		//  保持しているデータが0個の時は処理しない
		if (HoldDic.Count <= 0) return;

		//	親のSetActive(true)を行う
		foreach (Transform tf in transform)
		{
			// A child placed under this object by anything other than DataHold has no entry here,
			// so indexing throws KeyNotFoundException.
			if (HoldDic[tf.name])
			{
				tf.gameObject.SetActive(true);
			}
		}
		
		// Every child moves to the scene root; those saved as inactive stay inactive.
		transform.DetachChildren();

		//	保持したディクショナリを消去
		HoldDic.Clear();
	}


	///----------------------------------------------
	///	@brief	保持したすべてのオブジェクトの削除
	///----------------------------------------------
	public void AllDataClear()
	{
		//	Objectの破棄
		foreach (Transform tf in transform)
		{
			// Destroy takes effect at the end of the frame, so the children remain until then,
			// while HoldDic is cleared at once.
			Destroy(tf.gameObject);
		}

		//	保持したディクショナリを消去
		HoldDic.Clear();
	}

}

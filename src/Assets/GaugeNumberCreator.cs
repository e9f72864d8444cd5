/*
 * Shows a non-negative integer as a row of digit images parented to this object. SetNumber splits
 * the value into digits and reuses the Image objects it already holds. It instantiates more from
 * the scene's prefab when the value has more digits, and destroys the surplus when it has fewer.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class GaugeNumberCreator : MonoBehaviour {

	//リスト
	List<Image> ImageList = new List<Image>();
	List<int> NumberList = new List<int>();
	int NumberValue = -1;
	[SerializeField]
	private float marginX;

	//------------------------------------------------------------
	/// <summary>
	/// マージン値
	/// </summary>
	public float MaringX{
		get{ return marginX; }
		set{ marginX = value; }
	}
	//------------------------------------------------------------
	/// <summary>
	/// 数字をセットし、数字に応じたobjを生成
	/// </summary>
	/// <param name="_scene"></param>
	/// <param name="_number"></param>
	public void SetNumber(BattleScene _scene, int _number)
	{
		// マイナス数は無視
		if(_number < 0) {
			return;
		}
		// リストを初期化
		NumberList.Clear();
		// 値を保つ
		NumberValue = _number;

		int num = _number;

		if(num > 0) {
			// 一応10以下かどうか確認（基本ここには来ない）
			while(num != 0) {
				// Digits are stored least significant first, so 305 becomes 5, 0, 3, and index 0
				// is the ones digit.
				_number = num % 10;
				num = num / 10;
				NumberList.Add(_number);
			}
		} else {
			// ゼロで来たらゼロの数値入れて終了
			NumberList.Add(0);
		}

		int m_oldcount = ImageList.Count;
		int m_newcount = NumberList.Count;
		//生成する数分作る
		for(int num_cnt = 0 ; num_cnt < m_newcount ; num_cnt ++)
		{
			//減少するなら足りるまで生成する
			if( num_cnt >= m_oldcount )
			{
				//生成
				GameObject obj = Instantiate(_scene.GaugeNumPrefab);
				obj.transform.SetParent(this.transform, false);

				//表示位置を少しずらす
				RectTransform rectbuf = (RectTransform)obj.transform;
				// Each new image is offset by MaringX times its index, so a digit slot keeps its
				// place when reused.
				rectbuf.anchoredPosition = new Vector2(rectbuf.anchoredPosition.x + (MaringX * num_cnt), rectbuf.anchoredPosition.y);

				//リストに登録
				ImageList.Add(obj.GetComponent<Image>()  );
			}
			//画像を再登録
			ImageList[num_cnt].sprite = _scene.GetNumberSprite(NumberList[num_cnt], 0);
		}

		//数が少なくなったら使わないオブジェを破棄
		if( m_newcount < m_oldcount )
		{
			int destroy_count = m_oldcount - m_newcount;
			// Removal runs from the last index down to m_newcount, e.g. shrinking from 3 digits to
			// 1 removes index 2, then index 1.
			for(int i=(m_oldcount-1);i>m_oldcount -1-destroy_count ;i--)
			{
				Destroy( ImageList[i].gameObject );
				ImageList.RemoveAt(i);
			}
		}
	}
	//------------------------------------------------------------
}

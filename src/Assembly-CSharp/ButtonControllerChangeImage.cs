using UnityEngine;
using UnityEngine.UI;

public class ButtonControllerChangeImage : ButtonController
{
	/// <summary>
	/// 切り替え用画像
	/// </summary>
	[SerializeField]
	private Sprite[] changeSprite;

	/// <summary>
	/// 疑似用
	/// </summary>
	[SerializeField]
	private int nowButtonIndex;

	/// <summary>
	/// 切り替え用画像の取得
	/// </summary>
	public Sprite[] ChangeSprite
	{
		get { return changeSprite; }
		set { changeSprite = value; }
	}

	/// <summary>
	/// 現在の画像番号の取得
	/// </summary>
	public int NowButtonIndex
	{
		get { return nowButtonIndex; }
		set { nowButtonIndex = value; }
	}


	/// <summary>
	/// 派生クラスのボタン押下時処理
	/// </summary>
	protected override void DeriveClickButton()
	{
		// 押されたときの画像番号を加算していく
		NowButtonIndex++;

		// 画像を切り替える
		if (NowButtonIndex >= ChangeSprite.Length)
		{
			NowButtonIndex = 0;
		}

		Util.GetSafeComponent<Image>(gameObject).sprite = ChangeSprite[NowButtonIndex];
	}
}

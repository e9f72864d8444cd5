/*
 * Builds the battle screen's enemy images and their shadows as UI Images in two phases.
 * CreateEnemyCount sizes the arrays and resets the counter, and then CreateEnemyImage is called
 * once per enemy, exactly that many times. When the last enemy is created, SetPosition lays the
 * enemies out in a centred row and places each shadow under its enemy. It then hands each pair,
 * with its movement type, to the EnemyMoveController on the same object.
 */
using UnityEngine;
using UnityEngine.UI;
using BattleSceneHeader;

/// <summary>
/// 戦闘画面の敵の画像を生成する（Canvas_Battle_Enemy に付ける）
/// 敵は自分の子に "0" からの番号の名前で並べ、影は隣の EnemyShadow の子に作る
/// </summary>
public class EnemyCreator : MonoBehaviour {

	[SerializeField]
	private float EnemySpace = 20.0f;					/// <summary>敵同士の間隔</summary>
	[SerializeField]
	private Sprite ShadowSprite = null;					/// <summary>影の画像</summary>
	[SerializeField]
	private float ShadowHeight = 24.0f;					/// <summary>影の高さ</summary>

	private RectTransform[] EnemyRect;					/// <summary>敵の画像</summary>
	private RectTransform[] ShadowRect;					/// <summary>敵の影</summary>
	private int[] MoveType;								/// <summary>敵の動きの種類</summary>
	private int CreateCount = 0;						/// <summary>生成済みの敵の数</summary>

	//------------------------------------------------------------
	/// <summary>
	/// 出現する敵の数を設定する
	/// </summary>
	/// <param name="_count">敵の数</param>
	public void CreateEnemyCount(int _count)
	{
		EnemyRect = new RectTransform[_count];
		ShadowRect = new RectTransform[_count];
		MoveType = new int[_count];
		CreateCount = 0;
	}
	//------------------------------------------------------------
	/// <summary>
	/// 敵の画像と影を生成する。全ての敵がそろったら並べて動きを登録する
	/// </summary>
	/// <param name="_id">敵のID</param>
	/// <param name="_scale">画像の拡大率</param>
	public void CreateEnemyImage(int _id, float _scale)
	{
		OriginalGameData m_dt = SingletonMonoBehaviour<OriginalGameData>.Instance;
		// Column 29 of the enemy data selects the sprite index and column 28 supplies the movement
		// type. The sprite's pixel rect multiplied by _scale gives the UI size.
		Sprite m_sprite = SingletonMonoBehaviour<OriginalTexture>.Instance.EnemySprite[m_dt.enemyData[_id, 29]];
		Vector2 m_size = new Vector2(m_sprite.rect.width * _scale, m_sprite.rect.height * _scale);

		//敵の画像（足元を基準にする）
		GameObject m_enemy = new GameObject(CreateCount.ToString(), typeof(Image));
		m_enemy.transform.SetParent(this.transform, false);
		m_enemy.GetComponent<Image>().sprite = m_sprite;
		EnemyRect[CreateCount] = (RectTransform)m_enemy.transform;
		// A bottom-centre pivot makes anchoredPosition the enemy's feet, so enemies of different
		// heights stand on the same baseline.
		EnemyRect[CreateCount].pivot = new Vector2(0.5f, 0.0f);
		EnemyRect[CreateCount].sizeDelta = m_size;

		//影
		GameObject m_shadow = new GameObject(CreateCount.ToString(), typeof(Image));
		// The shadow is parented to the sibling found through BTSH.ENEMY_SHADOW_PATH, not to this
		// object, which is why SetPosition adds an offset to shadow positions.
		m_shadow.transform.SetParent(this.transform.parent.Find(BTSH.ENEMY_SHADOW_PATH), false);
		m_shadow.GetComponent<Image>().sprite = ShadowSprite;
		ShadowRect[CreateCount] = (RectTransform)m_shadow.transform;
		ShadowRect[CreateCount].sizeDelta = new Vector2(m_size.x, ShadowHeight);

		MoveType[CreateCount] = m_dt.enemyData[_id, 28];

		CreateCount++;
		// Layout waits until every counted enemy exists, because the row width depends on all of
		// their widths.
		if( CreateCount < EnemyRect.Length )
		{
			return;
		}
		SetPosition();
	}
	//------------------------------------------------------------
	/// <summary>
	/// 敵を中央揃えで横に並べ、影を足元に置いて動きを登録する
	/// </summary>
	private void SetPosition()
	{
		int m_num = EnemyRect.Length;
		// The total width is the gaps plus every enemy width. For example, widths 100 and 60 with
		// EnemySpace 20 give 20 + 160 = 180.
		float m_width = EnemySpace * (m_num - 1);
		for(int i=0;i<m_num;i++)
		{
			m_width += EnemyRect[i].sizeDelta.x;
		}

		//影は EnemyShadow の子なので、EnemyImage との位置の差を足す
		Vector2 m_diff = ((RectTransform)this.transform).anchoredPosition - ((RectTransform)ShadowRect[0].parent).anchoredPosition;
		EnemyMoveController m_move = GetComponent<EnemyMoveController>();

		// Starting at the left edge, each step advances half a width to the centre, then the other
		// half plus the gap. With the widths above, the centres come out at -40 and +60.
		float m_x = m_width * -0.5f;
		for(int i=0;i<m_num;i++)
		{
			m_x += EnemyRect[i].sizeDelta.x * 0.5f;
			EnemyRect[i].anchoredPosition = new Vector2(m_x, 0.0f);
			ShadowRect[i].anchoredPosition = new Vector2(m_x, 0.0f) + m_diff;
			m_x += EnemyRect[i].sizeDelta.x * 0.5f + EnemySpace;

			// An EnemyMoveController must be on this same GameObject.
			m_move.AddList(EnemyRect[i], ShadowRect[i], MoveType[i]);
		}
	}
	//------------------------------------------------------------
}

/*
 * Places a collectible treasure on the field. CreateFieldItem reads the item's settings from the
 * event stream, builds a looping idle effect and a pickup effect, and may deactivate the item
 * based on the show flag and rate. When the player touches the item, OriginalMethod grants the
 * reward to the shared OriginalGameData, shows a pickup message, marks the item as taken, swaps
 * the effects and autosaves. IsEffCollision is set on pickup, and from then on it blocks both
 * rebuilding the effects and any further touch.
 */
using UnityEngine;

public class FieldItemController : NonPlayerController
{
	private const string GET_ITEM_TEXT_GOLD = "GOLD + ";
	private const string GET_ITEM_TEXT_EXP = "EXP + ";
	private const string GET_ITEM_TEXT_HERO = "★ + ";

	private const float EFF_ADD_POS_Y = 0.07f;

	private	enum eFieldItemType
	{
		HeroPoint,	//	ヒロポイント
		Gold,		//	ゴールド
		Exp,		//	経験値
		Item,		//	アイテム
	}



	//----- Show -----

	//	表示フラグ
	[Header("----- Show -----")]
	[SerializeField]
	private int ShowFlag = 0;

	//----- Show -----

	//	アイテム種別
	[Header("----- Show -----")]
	[SerializeField]
	private eFieldItemType ItemKind = eFieldItemType.HeroPoint;
	//	取得する数
	[SerializeField]
	private int ItemLength = 0;

	/// <summary>
	/// Set once the item is picked up and never cleared in this class, so a collected item stays
	/// untouchable and ShowEffect stops rebuilding its effects.
	/// </summary>
	private	bool	IsEffCollision = false;



	//----- Field Item Settings -----

	//	宝管理ID
	[Header("----- Field Item Settings -----")]
	[SerializeField]
	private int FieldItemID = -1;

	//----- Effect -----

	//	入手完了済みエフェクト
	[Header("----- Effect -----")]
	[SerializeField]
	private int	NormalEff = -1;
	//	入手エフェクト
	[SerializeField]
	private int	CollisionEff = -1;

	//----- SE -----

	//	開いた時に鳴らすSE
	[Header("----- SE -----")]
	[SerializeField]
	private int SeID = -1;
	//	表示する確率
	[SerializeField]
	[Range(0, 100)]
	private int ShowRate = 100;

	//----- 各動作ごとの設定 -----

	//	アイテムID
	[SerializeField]
	private	int	ItemID = -1;

	/// <summary>
	/// Handles returned by EffectManager from CreateEffect; they stay -1 until ShowEffect runs.
	/// </summary>
	private	int	NormalEffIndex = -1;
	private	int CollisionEffIndex = -1;



	protected override void Awake()
    {
		base.Awake();

		// Tags this NPC as a field item for the shared NonPlayerController logic.
		NpcKind = eNpcKind.FieldItem;
	}

    protected override void Start()
    {
		base.Start();
	}

	//----- Method -----

	//	生成
	public void CreateFieldItem(int _id, UserLibrary.GEvent _evt)
	{
		//	フィールド宝ＩＤの設定
		FieldItemID = _id;

		//	通常エフェクトＩＤ
		NormalEff = (short)_evt.ReadEvent(2);

		//	取得エフェクトＩＤ
		CollisionEff = (short)_evt.ReadEvent(2);

		//	取得SEＩＤ
		SeID = (short)_evt.ReadEvent(2);

		//	表示フラグ
		ShowFlag = (short)_evt.ReadEvent(2);

		//	表示する確率
		ShowRate = (short)_evt.ReadEvent(2);

		//	報酬種別
		ItemKind = (eFieldItemType)(short)_evt.ReadEvent(2);

		//	報酬対象ＩＤ
		ItemID = (short)_evt.ReadEvent(2);

		//	報酬数
		ItemLength = (short)_evt.ReadEvent(2);

		//	入手時アニメーション種別
		int	animKind = (short)_evt.ReadEvent(2);

		//  エフェクト待機アニメの作成
		ShowEffect();

		//	生成対象か調べる
		CheckShow(_evt);
	}

	//	宝のエフェクトの作成
	public void ShowEffect()
	{
		//	一度画面外にでると再生できないため、フラグで管理
		if (IsEffCollision)
		{
			return;
		}
		//	宝のエフェクトの作成
		NormalEffIndex = CreateEffect(NormalEff, true, false);
		// The pickup effect is created now, without looping and with its last flag set, but it is
		// only played later in RunCollision.
		CollisionEffIndex = CreateEffect(CollisionEff, false, true);

		//	待機モードの再生
		PlayEffect(NormalEffIndex);
	}

	/// <summary>
	/// Starts the waiting animation of an effect handle returned by CreateEffect.
	/// </summary>
	private void PlayEffect(int _index)
	{
		SingletonMonoBehaviour<EffectManager>.Instance.PlayWaitingAnimetion(_index);
	}
	/// <summary>
	/// Places the effect at the item's local position raised by EFF_ADD_POS_Y, so an item at (3, 2)
	/// gets its effect at (3, 2.07), and returns the EffectManager handle.
	/// </summary>
	private int CreateEffect(int _id, bool _isLoop, bool _isLost)
	{
		//三つ目の　ｘ＝prtentWidth,ｙ＝prtentHeight　はエフェクトリストのデフォルト（必ずこれ）
		return SingletonMonoBehaviour<EffectManager>.Instance.CreateEffectDataList(_id,
			new Vector2(transform.localPosition.x, transform.localPosition.y +  EFF_ADD_POS_Y),
			_isLoop, 0, 0, false, _isLost);
	}

	//	表示するか調べる
	private void CheckShow(UserLibrary.GEvent _evt)
	{
		//	フラグ
		if (_evt.CheckFlag(ShowFlag))
		{
			// A set show flag keeps the item regardless of the rate.
			return;
		}

		//	確率
		if (UnityEngine.Random.Range(0, 100) <= ShowRate)
		{
			// Random.Range(0, 100) rolls 0 to 99, and the item stays when the roll is at most
			// ShowRate, so a rate of 100 always shows it; a failed roll deactivates it below.
			return;
		}

		//	表示しない
		this.gameObject.SetActive(false);
	}

	/// <summary>
	/// Returns false once the item is inactive (hidden by CheckShow) or already collected, so the
	/// touch path stops here.
	/// </summary>
	public override bool IsCheckCollisionItem()
	{
		//	取得済み
		if(!this.gameObject.activeSelf)
		{
			return false;
		}

		//	エフェクト動作中は触れない
		if (IsEffCollision)
		{
			return false;
		}

		return true;
	}

	public override void OriginalMethod()
	{
		RunCollision();
	}

	private void RunCollision()
	{
		//	二度以上行動しないように（主人公の移動とエフェクトの移動（見た目の改善のため減算する）により触れたと判定されてしまう不具合のため
		IsColl = false;
		// Setting both flags before granting the reward makes IsCheckCollisionItem refuse every
		// later touch, so the reward is granted once.
		IsEffCollision = true;

		//	報酬受け取り
		OriginalGameData	original = SingletonMonoBehaviour<OriginalGameData>.Instance;

		switch (ItemKind)
		{
			case eFieldItemType.HeroPoint:		//	ヒロポイ
				// Hero points are capped at 30: holding 28 and picking up 5 gives 33, which is
				// clamped to 30.
				original.HeroPoint += ItemLength;
				if (original.HeroPoint > 30)
				{
					original.HeroPoint = 30;
				}
				break;

			case eFieldItemType.Gold:			//	ゴールド
				original.UserGold += ItemLength;
				break;

			case eFieldItemType.Exp:			//	経験値
				// Each of the four party slots gets the full ItemLength; slots holding -1 are
				// empty and skipped.
				for (int i = 0; i < 4; i++)
				{
					if (original.dataParty[i] == -1)
					{
						continue;
					}
					original.AddExp(original.dataParty[i], ItemLength);
				}
				break;

			case eFieldItemType.Item:			//	アイテム
				// Item rewards add ItemLength copies of ItemID.
				original.AddItem(ItemID, ItemLength);
				break;
		}

		//	取得メッセージ
		string getText = string.Empty;
		switch (ItemKind)
		{
			case eFieldItemType.HeroPoint:		//	ヒロポイ
				getText = GET_ITEM_TEXT_HERO + ItemLength;
				break;

			case eFieldItemType.Gold:           //	ゴールド
				getText = GET_ITEM_TEXT_GOLD + ItemLength;
				break;

			case eFieldItemType.Exp:            //	経験値
				getText = GET_ITEM_TEXT_EXP + ItemLength;
				break;

			case eFieldItemType.Item:           //	アイテム
				// The message uses column 0 of the item's row in itemStr followed by the count,
				// for example a name then " ×3".
				getText = (original.itemStr[ItemID, 0] + " ×" + ItemLength);
				break;
		}

		//	取得メッセージ表示
		SingletonMonoBehaviour<SceneManager>.Instance.GetScene<FieldScene>(UserScene.eSceneKind.Field).GetItemText.SetText(getText);

		//	入手済み設定
		original.SetFieldItemOn(FieldItemID);

		//	エフェクト消す
		SingletonMonoBehaviour<EffectManager>.Instance.RequestDestory(NormalEffIndex);
		//	エフェクト再生
		PlayEffect(CollisionEffIndex);

		// The sound ID is cast to the eSeName enum and turned into its name for AudioManager; the
		// pickup was already recorded by SetFieldItemOn before the autosave that follows.
		SingletonMonoBehaviour<AudioManager>.Instance.PlaySe(eSeNameExtension.GetName((AUDIO.eSeName)SeID), 0f);

		//	オート保存
		original.ProcAutoSave(6, 1, 11, true);
	}
}

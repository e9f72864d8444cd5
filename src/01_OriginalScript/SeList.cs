/*
 * Singleton that stores which AUDIO.eSeName sound effect belongs to each game event, such as talk
 * start, button press, encounter or level up. Each value is set in the inspector and defaults to
 * eSeName.none. A read-write property exposes each value, so other code can look it up through
 * SeList.Instance or swap it at runtime.
 */
using UnityEngine;

public class SeList : SingletonMonoBehaviour<SeList>
{
	/// <summary>
	/// Every field here is serialized so it can be picked in the inspector, and none of them is
	/// changed by this class itself.
	/// </summary>
	[SerializeField]
	[Tooltip("会話の最初に鳴るSEです。")]
	private AUDIO.eSeName talkStart = AUDIO.eSeName.none;

	[SerializeField]
	[Tooltip("会話中に鳴るSEです。")]
	private AUDIO.eSeName talkNow = AUDIO.eSeName.none;


	[SerializeField]
	[Tooltip("MainPlayerとMapの衝突SEです。")]
	private AUDIO.eSeName playerMapCollision = AUDIO.eSeName.none;

	[SerializeField]
	[Tooltip("ボタンを押した時のデフォルトのSEです。")]
	private AUDIO.eSeName buttonDefault = AUDIO.eSeName.none;

	/// <summary>
	/// The fields from here on have no tooltip; each is read and written only through the
	/// same-named property below.
	/// </summary>
	[SerializeField]
	private AUDIO.eSeName encountSe = AUDIO.eSeName.none;
	[SerializeField]
	private AUDIO.eSeName damageSe = AUDIO.eSeName.none;
	[SerializeField]
	private AUDIO.eSeName windowScaleLimit = AUDIO.eSeName.none;
	[SerializeField]
	private AUDIO.eSeName canselSe = AUDIO.eSeName.none;
	[SerializeField]
	private AUDIO.eSeName cameraSe = AUDIO.eSeName.none;
	[SerializeField]
	private AUDIO.eSeName escapeSe = AUDIO.eSeName.none;
	[SerializeField]
	private AUDIO.eSeName shopSe = AUDIO.eSeName.none;
	[SerializeField]
	private AUDIO.eSeName levelUpSe = AUDIO.eSeName.none;
	[SerializeField]
	private AUDIO.eSeName recovarySe = AUDIO.eSeName.none;
	[SerializeField]
	private AUDIO.eSeName getSe = AUDIO.eSeName.none;
	[SerializeField]
	private AUDIO.eSeName cursorSe = AUDIO.eSeName.none;



	/// <summary>
	/// Setters change the value on this component only while it exists; the inspector value is what
	/// a freshly loaded scene starts with.
	/// </summary>
	public AUDIO.eSeName TalkStart { get { return talkStart; } set { talkStart = value; } }
	public AUDIO.eSeName TalkNow { get { return talkNow; } set { talkNow = value; } }
	public AUDIO.eSeName PlayerMapCollision { get { return playerMapCollision; } set { playerMapCollision = value; } }
	public AUDIO.eSeName ButtonDefault { get { return buttonDefault; } set { buttonDefault = value; } }
	public AUDIO.eSeName EncountSe { get { return encountSe; } set { encountSe = value; } }
	public AUDIO.eSeName DamageSe { get { return damageSe; } set { damageSe = value; } }
	public AUDIO.eSeName WindowScaleLimit { get { return windowScaleLimit; } set { windowScaleLimit = value; } }
	public AUDIO.eSeName CanselSe { get { return canselSe; } set { canselSe = value; } }
	public AUDIO.eSeName CameraSe { get { return cameraSe; } set { cameraSe = value; } }
	public AUDIO.eSeName EscapeSe { get { return escapeSe; } set { escapeSe = value; } }
	public AUDIO.eSeName ShopSe { get { return shopSe; } set { shopSe = value; } }
	public AUDIO.eSeName LevelUpSe { get { return levelUpSe; } set { levelUpSe = value; } }
	public AUDIO.eSeName RecovarySe { get { return recovarySe; } set { recovarySe = value; } }
	public AUDIO.eSeName GetSe { get { return getSe; } set { getSe = value; } }
	public AUDIO.eSeName CursorSe { get { return cursorSe; } set { cursorSe = value; } }



	/// <summary>
	/// CheckInstance keeps the first SeList as Instance and destroys any later SeList component,
	/// though not its GameObject.
	/// </summary>
	private void Awake()
	{
		//	重複したインスタンスならコンポーネントを削除する
		CheckInstance();
	}
}

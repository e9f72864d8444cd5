/*
 * Serves as the common base for scene behaviours: it registers the scene with SceneManager on
 * Start and removes it on destroy, and it drives the shared GEvent event engine each frame through
 * UpdateBefore and UpdateAfter. It also opens, steers and closes the item list and battle skill
 * list canvases, reading button and hardware-key input every frame. The generic exData array,
 * sized by InitEx, holds each list's current selection at a caller-chosen index, so InitEx must
 * run before any list is opened. Selection highlights go through ButtonAnimation flash entries. A
 * list of screen rects lets a tap outside the battle skill list close it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BaseScene : MonoBehaviour {
	[SerializeField, Tooltip("他クラスからSceneを指定する際に使用されます。")]
	protected UserScene.eSceneKind sceneKind;//Scene情報

	/// <summary>
	/// Cached GEvent singleton, filled on first use by the Evt getter.
	/// </summary>
	private UserLibrary.GEvent gEvt = null;//eventへアクセスクラス

	/// <summary>
	/// One-shot callback run by UpdateAfter and then cleared.
	/// </summary>
	private Action updateAfterCallBack = null;

	//汎用フラグ
	protected int exDataLength;
	/// <summary>
	/// Generic per-scene int slots; list methods keep the current selection ID here, with -1
	/// meaning none.
	/// </summary>
	protected int[] exData;
	//汎用フラグ(float)
	protected int exDatafLength;
	protected float[] exDataf;
	//汎用フラグ(string)
	protected int exStrLength;
	protected string[] exStr;
	//汎用フラグ(bool)
	protected int isExLength;
	public bool[] isEx;
	public bool IsEx;

	//リスト使用時の当たり判定用
	private Rect[] ___listRect;
	/// <summary>
	/// Time.time before which outside taps are ignored, set 0.15 seconds after each SetListRect.
	/// </summary>
	private float ListRectWait;//リストが開いて、当たり判定が取れるまでの時間

	public UserScene.eSceneKind SceneKind//Scene情報
	{
		get { return this.sceneKind; }
		set { this.sceneKind = value; }
	}

	public UserLibrary.GEvent Evt {
		get {
			if (this.gEvt == null) {
				this.gEvt = SingletonMonoBehaviour<UserLibrary.GEvent>.Instance;
			}
			return this.gEvt;
		}
	}

	public Action UpdateAfterCallBack {
		get { return this.updateAfterCallBack; }
		// The setter appends with += rather than replacing, so several registrations in one frame
		// all run on the next UpdateAfter and are cleared together.
		set { this.updateAfterCallBack += value; }
	}
	protected bool IsSceneChangeInit {
		get;
		set;
	}

	public void OnDestroy() {
		// Unregisters only when a SceneManager instance exists, so destroying the scene without
		// one does not throw.
		if(SingletonMonoBehaviour<SceneManager>.Instance != null) {
			SingletonMonoBehaviour<SceneManager>.Instance.RemoveSceneList(this.SceneKind);
		}
	}

	/// <summary>
	/// Arms OnSceneChangeAfter so its work runs once after the next scene change.
	/// </summary>
	protected void Init() {
		this.IsSceneChangeInit = true;
	}

	/// <summary>
	/// 汎用初期化。各Sceneに合わせて使用可能な型・変数を確保する。
	/// </summary>
	/// <param name="_dataLength">Dataデータ配列数</param>
	/// <param name="_datafLength">Datafデータ配列数</param>
	/// <param name="_strLength">Strデータ配列数</param>
	protected void InitEx(int _dataLength, int _datafLength, int _strLength, int _isExLength) {
		// Every array is reset to null first, so a kind whose length is zero or negative stays
		// null after the call.
		this.exData = null;
		this.exDataf = null;
		this.exStr = null;
		this.isEx = null;
		if(_dataLength > 0) {
			this.exDataLength = _dataLength;
			this.exData = new int[_dataLength];
		}
		if(_datafLength > 0) {
			this.exDatafLength = _datafLength;
			this.exDataf = new float[_datafLength];
		}
		if(_strLength > 0) {
			this.exStrLength = _strLength;
			this.exStr = new string[_strLength];
		}
		if(_isExLength > 0) {
			this.isExLength = _isExLength;
			this.isEx = new bool[_isExLength];
		}
	}

	protected void Start() {
		SingletonMonoBehaviour<SceneManager>.Instance.EntrySceneList(this);
	}

	/// <summary>
	/// Runs GEvent's flash step and then its main step, and returns the main step's result to the
	/// caller's update loop.
	/// </summary>
	protected bool UpdateBefore() {
		this.Evt.FlashProc();
		return this.Evt.MainProc();
	}

	/// <summary>
	/// Runs and clears any queued callback, then shifts event IDs: the current ID t[0] moves to
	/// t[2] and the next ID t[1] becomes current.
	/// </summary>
	protected void UpdateAfter(){
		if(this.UpdateAfterCallBack != null) {
			this.UpdateAfterCallBack();
			this.updateAfterCallBack = null;
		}
		this.Evt.t[2] = this.Evt.t[0];
		this.Evt.t[0] = this.Evt.t[1];
	}

	/// <summary>
	/// True while a scene change or a loading screen is in progress.
	/// </summary>
	protected bool IsSceneChange() {
		if(SingletonMonoBehaviour<SceneChangeManager>.Instance.IsNowSceneChange) {
			return true;
		} else if(SingletonMonoBehaviour<LoadingManager>.Instance.IsNowLoading) {
			return true;
		} else {
			return false;
		}
	}

	protected void OnSceneChangeAfter() {
		// Runs only once per Init call, because the flag is cleared at once.
		if(!this.IsSceneChangeInit) {
			return;
		}
		this.IsSceneChangeInit = false;
		// Re-enables the UI event system through a coroutine when it is off, before the subclass
		// hook runs.
		if(!SingletonMonoBehaviour<UIManager>.Instance.IsEventSystemEnable()) {
			this.StartCoroutine(SingletonMonoBehaviour<UIManager>.Instance.EventSystemLoadAfterEnable());
		}
		this.OnSceneChangeAfterChild();
	}
	/// <summary>
	/// Subclass hook, called once after a scene change has finished.
	/// </summary>
	protected virtual void OnSceneChangeAfterChild() {}

	protected void SetEventer(string _binName, string _evName) {
		this.Evt.SetEventer(_binName, _evName, this.SceneKind);
	}
	protected void DeleteEventer(int _index) {
		this.Evt.DeleteEventer(_index);
	}
	protected void AllDeleteEventer() {
		this.Evt.DeleteAllEventer(this.SceneKind);
	}

	protected bool IsCheckFlagNumber(int _flag) {
		return this.Evt.CheckFlag(_flag);
	}
	protected void FlagNumberON(int _flag) {
		this.Evt.ms_EV_EF_ON(_flag);
	}

	protected void FlagNumberFF(int _flag) {
		this.Evt.ms_EV_EF_OFF(_flag);
	}

	protected string GetEventString() {
		return this.Evt.ReadEventString();
	}

	protected int GetEventInt() {
		return (Int32)this.Evt.ReadEvent(4);
	}

	protected Int16 GetEventShort() {
		return (Int16)this.Evt.ReadEvent(2);
	}

	protected byte GetEventByte() {
		return (byte)this.Evt.ReadEvent(1);
	}

	protected void SetEventID(int _id) {
		this.Evt.t[0] = _id;
	}
	protected void SetNextEventID(int _id) {
		this.Evt.t[1] = _id;
	}
	protected int GetEventID() {
		return this.Evt.t[0];
	}
	protected int GetNextEventID() {
		return this.Evt.t[1];
	}

	protected bool IsPlayAllEvent() {
		return this.IsPlayAllEvent(false);
	}
	protected bool IsPlayAllEvent(bool _isCheck) {
		// Keeps the previous PlayAll result in t[4] and stores the new one in t[3], which
		// IsEventPlaying reads; the method returns true whatever PlayAll reports.
		this.Evt.t[4] = this.Evt.t[3];
		this.Evt.t[3] = this.Evt.PlayAll(this.SceneKind);
		return true;
	}

	protected bool IsStopEventPlayng() {
		// True when any blocking state is active: player stop, system message, a selection in
		// progress, input disabled, the consume UI or a telop.
		if(this.Evt.IsPlayerStopEvent
			|| this.Evt.IsSysMes
			|| this.Evt.SelCtrl.IsCheckProc()
			|| this.Evt.IsInputDisable
			|| this.Evt.ConsumeUI.IsProc
			|| this.Evt.IsTelop
		) {
			return true;
		}
		return false;
	}
	protected bool IsEventPlaying() {
		// Reads the PlayAll result stored by IsPlayAllEvent; a positive value means events are
		// still running.
		if(SingletonMonoBehaviour<UserLibrary.GEvent>.Instance.t[3] > 0) {
			return true;
		}
		return false;
	}

	protected bool IsPlayAllEventNowPlaying() {
		// Advances event playback first, then reports whether a blocking state holds.
		this.IsPlayAllEvent();
		return this.IsStopEventPlayng();
	}

	/// <summary>
	/// Callback for PlatformControl's SDK call; it logs an error when the result is false and
	/// re-enables the event system in every case.
	/// </summary>
	private void SDKCallBack(bool result) {
		if(!result) {
			Debug.LogError("video ad null");
		}
		SingletonMonoBehaviour<UIManager>.Instance.EventSystemEnable();
	}

	/// <summary>
	/// Opens the item list and returns false without opening it when no item passes the list's kind
	/// check, after showing a system message and the cancel sound; exData[_itemID] must exist.
	/// </summary>
	protected bool OnItemList(int _itemID, bool _isBattle) {
		UIManager uiM = SingletonMonoBehaviour<UIManager>.Instance;
		OriginalGameData gameData = SingletonMonoBehaviour<OriginalGameData>.Instance;

		ScrollItemList m_list = uiM.GetUIChild<ScrollItemList>(UserUI.eUIKind.Canvas_List_Item, "ScrollView/Content");

		m_list.IsBattle = _isBattle;
		int itemLength = gameData.GetItemArrayLength();
		bool isSetItem = false;
		// Stops at the first item index that the list accepts; one is enough to open the list.
		for(int i = 0; i < itemLength; i++) {
			if(m_list.IsCheckItemKind(i)) {
				isSetItem = true;
				break;
			}
		}
		if(!isSetItem) {
			this.Evt.SetSystemMessage(false, LocaleTextNames.GetLocaleText(63), true, 0.3f, 0, -1);
			SingletonMonoBehaviour<AudioManager>.Instance.PlaySe(eSeNameExtension.GetName(SingletonMonoBehaviour<SeList>.Instance.CanselSe), 0f);
			return false;
		}
		uiM.SetUIActive(UserUI.eUIKind.Canvas_List_Item, true);

		// Registers the callback before the SDK call so a reply can re-enable the event system.
		PlatformControl.Instance.sdkCallBack = this.SDKCallBack;
		PlatformControl.Instance.SDKCallBack(2);

		m_list.CreateList(-1);
		this.SetItemListText(-1, false);
		this.SetItemListButtonActive(false);

		// Starts with no selection; one frame later, once the list nodes exist, the first node is
		// highlighted and its text shown.
		exData[_itemID] = -1;
		StartCoroutine(Util.DelayMethodFrame(1, () => {
			exData[_itemID] = this.SetInitListStartSelect(m_list);
			if(exData[_itemID] != -1) {
				this.ItemListSelect(_itemID, exData[_itemID], -1);
			}
		} ));

		//当たり判定用見た目の一部分
		this.CreateListRect(2);
		// In order, the background window and the detail window form the click area for this list.
		this.SetListRect(0, uiM.GetUIChild<RectTransform>(UserUI.eUIKind.Canvas_List_Item, "BackWindow"));
		this.SetListRect(1, uiM.GetUIChild<RectTransform>(UserUI.eUIKind.Canvas_List_Item, "Window"));

		//HardKey切り替え
		SingletonMonoBehaviour<HardKeyManager>.Instance.SetGroup(eHardKeyButtonKind.Common_Item_List, 0, false, true, true);

		return true;
	}

	protected void OffItemList() {
		UIManager uiM = SingletonMonoBehaviour<UIManager>.Instance;
		uiM.GetUIChild<ScrollItemList>(UserUI.eUIKind.Canvas_List_Item, "ScrollView/Content").RemoveList();
		uiM.SetUIActive(UserUI.eUIKind.Canvas_List_Item, false);
	}

	protected void ItemListSelect(int _itemID, int _newID, int _oldID) {
		// Stores the new selection, refreshes the detail text, then moves the highlight from
		// _oldID to the new ID.
		exData[_itemID] = _newID;
		this.SetItemListText(exData[_itemID], false);
		this.SetListSelectImageData(SingletonMonoBehaviour<UIManager>.Instance.GetUIChild<ScrollItemList>(UserUI.eUIKind.Canvas_List_Item, "ScrollView/Content"), exData[_itemID], _oldID); 
	}

	/// <returns>true選択終了false継続</returns>
	protected bool SelectItemList(int _itemID, bool _isBattle) {
		UIManager uiM = SingletonMonoBehaviour<UIManager>.Instance;
		int select = -1;
		// A touch-button selection is the default; when the hardware key is enabled and group 850
		// is current, the key selection overrides it.
		select = uiM.GetButtonEventSelect();
		HardKeyManager hkey = SingletonMonoBehaviour<HardKeyManager>.Instance;
		if(hkey.IsCheckEnable() && hkey.IsCheckNowKey(850)) {
			select = hkey.GetGroupButtonSelNumber();
			// The focused entry equal to the current selection is treated as no new selection,
			// unless A is pressed, which re-selects the current entry to confirm it.
			if(exData[_itemID] == select) {
				select = -1;
			}
			if(hkey.GetInputKey(eHardKeyKind.A, eHardKeyInput.Down)) {
				select = exData[_itemID];
			}
		}
		if(select < 0) {
			return false;
		}

		// Outside battle each selection only moves the highlight and returns false. In battle a
		// different entry hides the buttons and moves the highlight; choosing the current entry
		// again shows the use buttons and text and saves the key group before switching to the
		// yes/no group. Both battle paths return true.
		if(exData[_itemID] != select || !_isBattle) {
			if(_isBattle) {
				this.SetItemListButtonActive(false);
			}
			this.ItemListSelect(_itemID, select, exData[_itemID]);
			if(!_isBattle) {
				return false;
			}
		} else if(_isBattle) {
			this.SetItemListButtonActive(true);
			this.SetItemListText(select, true);
			hkey.SetGroupSave(0);
			hkey.SetGroup(eHardKeyButtonKind.Common_Item_Sel, 0, false, true, true);
		}
		//アイテム使用決定
		return true;
	}

	/// <returns>true終了false継続</returns>
	protected bool YesNoItemList(int _itemID, ref bool _isYes) {
		UIManager uiM = SingletonMonoBehaviour<UIManager>.Instance;
		HardKeyManager hkey = SingletonMonoBehaviour<HardKeyManager>.Instance;
		bool ok = false;
		if(hkey.IsCheckEnable() && hkey.IsCheckNowKey(851)) {
			// With key group 851 current, up and down move the focus, A reads yes or no from the
			// focused button, and B counts as a No answer.
			if(hkey.GetInputAxis(eHardKeyKind.L_AxisU)) {
				hkey.MoveGroup(-1, 0, false, true);
			} else if(hkey.GetInputAxis(eHardKeyKind.L_AxisD)) {
				hkey.MoveGroup(1, 0, false, true);
			} else if(hkey.GetInputKey(eHardKeyKind.A, eHardKeyInput.Down)) {
				ok = hkey.GetGroupButtonYesNo(ref _isYes);
			} else if(hkey.GetInputKey(eHardKeyKind.B, eHardKeyInput.Down)) {
				ok = true;
				_isYes = false;
			}
		}
		// On Yes the list closes; on No the buttons hide, the item text returns, and the key group
		// saved by SelectItemList is restored.
		if(ok || uiM.IsButtonEventYesNo(ref _isYes)) {
			if(_isYes) {
				this.OffItemList();
			} else {
				this.SetItemListButtonActive(false);
				this.SetItemListText(exData[_itemID], false);
				hkey.ResotreGroupSave(0);
			}
			return true;
		}
		return false;
	}

	/// <returns>true戻るボタンが押された</returns>
	protected bool BackItemList() {
		HardKeyManager hkey = SingletonMonoBehaviour<HardKeyManager>.Instance;
		bool isBackKey = false;
		// B closes the list when group 850 is current, or when hardware keys are disabled; in that
		// second case an input delay is set as well.
		if(hkey.IsCheckNowKey(850)) {
			if(hkey.GetInputKey(eHardKeyKind.B, eHardKeyInput.Down)) {
				isBackKey = true;
			}
		} else {
			if(!hkey.IsCheckEnable() && hkey.GetInputKey(eHardKeyKind.B, eHardKeyInput.Down)) {
				isBackKey = true;
				hkey.SetInputKeyDelay();
			}
		}

		// The on-screen Back button closes the list in the same way as the B key.
		if(SingletonMonoBehaviour<UIManager>.Instance.GetButtonEventUnique() == UserUI.eButtonUniquType.Back || isBackKey) {
			this.OffItemList();
			return true;
		}
		return false;
	}

	/// <summary>
	/// _id of -1 shows the empty-list text; _isUse picks the use-confirmation text over the name,
	/// description and count view.
	/// </summary>
	protected void SetItemListText(int _id, bool _isUse) {
		UIManager uiM = SingletonMonoBehaviour<UIManager>.Instance;
		Text name = uiM.GetUIChild<Text>(UserUI.eUIKind.Canvas_List_Item, "Window/Name");
		Text ef = uiM.GetUIChild<Text>(UserUI.eUIKind.Canvas_List_Item, "Window/Text");
		Text num = uiM.GetUIChild<Text>(UserUI.eUIKind.Canvas_List_Item, "Window/Count");
		Text have = uiM.GetUIChild<Text>(UserUI.eUIKind.Canvas_List_Item, "Window/Have");

		if(_id == -1) {
			name.text = string.Empty;
			ef.text = LocaleTextNames.GetLocaleText(66);
			num.text = string.Empty;
			have.text = string.Empty;
		} else if(!_isUse) {
			string str = this.GetCreateItemListNameText(_id);
			name.text = str;

			str = this.GetCreateItemListSelectText(_id);
			ef.text = str;

			OriginalGameData gameData = SingletonMonoBehaviour<OriginalGameData>.Instance;
			// Items flagged at index 1 show a fixed count text; the others put the held count into
			// the 【数値】 placeholder, for example 3 gives that text with 3 in place.
			if(gameData.isItem[_id, 1]) {
				num.text = LocaleTextNames.GetLocaleText(65);
				have.text = string.Empty;
			} else {
				str = gameData.GetItem(_id, false).ToString();
				num.text = LocaleTextNames.GetLocaleText(330).Replace("【数値】", str);
				have.text = string.Empty;
			}
		} else {
			name.text = string.Empty;
			ef.text = this.GetCreateItemListUseText(_id);
			num.text = string.Empty;
			have.text = string.Empty;
		}
	}

	protected string GetCreateItemListNameText(int _id) {
		// Wraps the item name in 【 】, for example 薬 becomes 【薬】.
		return "【" + SingletonMonoBehaviour<OriginalGameData>.Instance.itemStr[_id, 0] + "】";
	}

	protected string GetCreateItemListSelectText(int _id) {
		return SingletonMonoBehaviour<OriginalGameData>.Instance.itemStr[_id, 1];
	}

	protected string GetCreateItemListUseText(int _id) {
		string str = LocaleTextNames.GetLocaleText(64);
		// Puts the bracketed item name into the 【アイテム名】 placeholder of the use text.
		return str.Replace("【アイテム名】", this.GetCreateItemListNameText(_id));
	}

	protected void SetItemListButtonActive(bool _isActive) {
		SingletonMonoBehaviour<UIManager>.Instance.SetUIChildActive(UserUI.eUIKind.Canvas_List_Item, "Button", _isActive);
	}

	/// <summary>
	/// Opens the skill list for one character and returns false without opening it when none of its
	/// first ten skill slots holds an ID of 0 or more; exData[_skillID] must exist.
	/// </summary>
	protected bool OnSkillList(int _skillID, bool _isBattle, int _charID, int _charImageNum, bool _isSilence) {
		UIManager uiM = SingletonMonoBehaviour<UIManager>.Instance;
		OriginalGameData gameData = SingletonMonoBehaviour<OriginalGameData>.Instance;

		// Fills btSK_PL for this character before the slots are checked.
		gameData.SetPlayerSkillData(_charImageNum);
		int skillDataLength = 10;
		bool isSkill = false;
		for(int i = 0; i < skillDataLength; i++) {
			if(gameData.btSK_PL[_charImageNum, i, 0] >= 0) {
				isSkill = true;
				break;
			}
		}

		if(!isSkill) {
			this.Evt.SetSystemMessage(false, LocaleTextNames.GetLocaleText(282), true, 0.3f, 0, -1);
			SingletonMonoBehaviour<AudioManager>.Instance.PlaySe(eSeNameExtension.GetName(SingletonMonoBehaviour<SeList>.Instance.CanselSe), 0f);
			return false;
		}

		uiM.SetUIActive(UserUI.eUIKind.Canvas_Battle_Skill, true);

		this.SetSkillListText(-1, -1);

		Image playerImage = uiM.GetUIChild<Image>(UserUI.eUIKind.Canvas_Battle_Skill, "Base/Image/Player");
		playerImage.sprite = SingletonMonoBehaviour<OriginalTexture>.Instance.PartySprite[_charImageNum];
		playerImage.SetNativeSize();
		// Shows the portrait at three times the sprite size, so a 32x48 sprite is drawn at 96x144.
		playerImage.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(playerImage.sprite.rect.width * 3, playerImage.sprite.rect.height * 3);
		ScrollSkillList m_list = uiM.GetUIChild<ScrollSkillList>(UserUI.eUIKind.Canvas_Battle_Skill, "Base/Image/List/ScrollView/Content");
		m_list.IsBattle = _isBattle;
		m_list.IsSilence = _isSilence;
		m_list.CreateList(_charID);
		uiM.GetUIChild<Text>(UserUI.eUIKind.Canvas_Battle_Skill, "Base/Image/Title").text = LocaleTextNames.GetLocaleText(98).Replace("【キャラ名】", gameData.charStr[_charID, 0]);

		exData[_skillID] = -1;

		// After one frame, once the nodes exist, the first node is highlighted; in battle its
		// Ready child image flashes with it, and its text is shown even when the list is empty and
		// the ID is -1.
		StartCoroutine(Util.DelayMethodFrame(1, () => {
			if(_isBattle) {
				exData[_skillID] = this.SetInitListStartSelect(m_list, (_button) => {
					return new Image[] {
						_button.gameObject.GetComponent<Image>(),
						_button.transform.Find("Ready").gameObject.GetComponent<Image>()
					};
				});
			} else {
				exData[_skillID] = this.SetInitListStartSelect(m_list);
			}
			this.SkillListSelect(_skillID, exData[_skillID], -1, _isBattle, _charID);
		} ));
		// Only the battle list records click rects, matching SelectSkillList, which tests outside
		// taps only in battle.
		if(_isBattle) {
			//当たり判定用見た目の一部分
			this.CreateListRect(2);
			this.SetListRect(0, uiM.GetUIChild<RectTransform>(UserUI.eUIKind.Canvas_Battle_Skill, "Base/Image"));
			this.SetListRect(1, uiM.GetUIChild<RectTransform>(UserUI.eUIKind.Canvas_Battle_Skill, "Menu"));
		}

		//HardKey切り替え
		SingletonMonoBehaviour<HardKeyManager>.Instance.SetGroup(eHardKeyButtonKind.Common_Skill_List, 0, false, true, true);

		return true;
	}


	/// <summary>
	/// Clears the detail text before removing the nodes and hiding the canvas.
	/// </summary>
	protected void OffSkillList() {
		UIManager uiM = SingletonMonoBehaviour<UIManager>.Instance;
		this.SetSkillListText(-1, -1);
		uiM.GetUIChild<ScrollSkillList>(UserUI.eUIKind.Canvas_Battle_Skill, "Base/Image/List/ScrollView/Content").RemoveList();
		uiM.SetUIActive(UserUI.eUIKind.Canvas_Battle_Skill, false);
	}

	/// <summary>
	/// Moves the highlight only for a real ID but always refreshes the text, which clears it when
	/// _newID is -1.
	/// </summary>
	protected void SkillListSelect(int _skillID, int _newID, int _oldID, bool _isBattle, int _charID) {
		exData[_skillID] = _newID;
		if(exData[_skillID] != -1) {
			if(_isBattle) {
				this.SetListSelectImageData(SingletonMonoBehaviour<UIManager>.Instance.GetUIChild<ScrollSkillList>(UserUI.eUIKind.Canvas_Battle_Skill, "Base/Image/List/ScrollView/Content"), exData[_skillID], _oldID,
				(_button) => {
					return new Image[] {
						_button.gameObject.GetComponent<Image>(),
						_button.transform.Find("Ready").gameObject.GetComponent<Image>()
					};
				});
			} else {
				this.SetListSelectImageData(SingletonMonoBehaviour<UIManager>.Instance.GetUIChild<ScrollSkillList>(UserUI.eUIKind.Canvas_Battle_Skill, "Base/Image/List/ScrollView/Content"), exData[_skillID], _oldID);
			}
		}
		this.SetSkillListText(_charID, exData[_skillID]);
	}

	/// <returns>継続する動作</returns>
	protected UserUI.eButtonUniquType SelectSkillList(int _skillID, bool _isBattle, int _charID, bool _isSilence) {
		UIManager uiM = SingletonMonoBehaviour<UIManager>.Instance;
		UserUI.eButtonUniquType unique = uiM.GetButtonEventUnique();
		OriginalGameData gameData = SingletonMonoBehaviour<OriginalGameData>.Instance;
		HardKeyManager hkey = SingletonMonoBehaviour<HardKeyManager>.Instance;
		// Back button or B closes the list; the input delay stops the same B press from being read
		// again.
		if(unique == UserUI.eButtonUniquType.Back || hkey.GetInputKey(eHardKeyKind.B, eHardKeyInput.Down)) {
			hkey.SetInputKeyDelay();
			this.OffSkillList();
			return UserUI.eButtonUniquType.Back;
		}
		int select = -1;
		select = uiM.GetButtonEventSelect();
		// Unlike the item list, the key selection overrides the touch one whenever hardware keys
		// are enabled, without a group check.
		if(hkey.IsCheckEnable()) {
			select = hkey.GetGroupButtonSelNumber();
			if(exData[_skillID] == select) {
				select = -1;
			}
			if(hkey.GetInputKey(eHardKeyKind.A, eHardKeyInput.Down)) {
				select = exData[_skillID];
			}
		}
		if(select < 0) {
			//戦闘中の場合だけ、タッチでも戻れるようにする
			if(_isBattle && this.IsCheckListRect()) {
				this.OffSkillList();
				return UserUI.eButtonUniquType.Back;
			}
			return UserUI.eButtonUniquType.None;
		}
		if(exData[_skillID] != select) {
			this.SkillListSelect(_skillID, select, exData[_skillID], _isBattle, _charID);
		} else if(_isBattle && !_isSilence && gameData.btSK_PL[_charID, gameData.GetBattleSkillDataID(0, _charID, exData[_skillID]), 2] == 1) {
			this.OffSkillList();
			return UserUI.eButtonUniquType.Skill_Use;
		}
		return UserUI.eButtonUniquType.None;
	}

	protected void SetSkillListText(int _charID, int _id) {
		UIManager uiM = SingletonMonoBehaviour<UIManager>.Instance;
		Text name = uiM.GetUIChild<Text>(UserUI.eUIKind.Canvas_Battle_Skill, "Menu/Name");
		Text ef = uiM.GetUIChild<Text>(UserUI.eUIKind.Canvas_Battle_Skill, "Menu/Effect");
		Text flag = uiM.GetUIChild<Text>(UserUI.eUIKind.Canvas_Battle_Skill, "Menu/Flag");
		Text limit = uiM.GetUIChild<Text>(UserUI.eUIKind.Canvas_Battle_Skill, "Menu/Limit");

		// _id of -1 clears all four texts.
		if(_id == -1) {
			name.text = string.Empty;
			ef.text = string.Empty;
			flag.text = string.Empty;
			limit.text = string.Empty;
		} else {
			name.text = this.GetCreateSkillName(_id);
			ef.text = this.GetCreateSkillEf(_id);
			flag.text = this.GetCreateSkillFlg(_id);
			limit.text = this.GetCreateSkillLimit(_charID, _id);
		}
	}

	/// <summary>
	/// Sets the controller's selected ID, removes the flash from the node numbered _oldID and adds
	/// it to the node numbered _newID. Each ID becomes -1 once handled, so the loop stops early,
	/// for example after both nodes 2 and 5 are found.
	/// </summary>
	protected void SetListSelectImageData(ScrollController _ctrl, int _newID = -1, int _oldID = -1, Func<ButtonAnimation, Image[]> _multiEntryAction = null) {
		_ctrl.NowSelectID = _newID;
		foreach(RectTransform _node in _ctrl.NodeList) {
			if(_oldID == -1 && _newID == -1) {
				break;
			}
			ButtonAnimation bAnime = _node.GetComponent<ButtonAnimation>();
			if(_oldID != -1 && bAnime.SelectNumber == _oldID) {
				bAnime.RemoveFlashManager();
				_oldID = -1;
			}
			if(_newID != -1 && bAnime.SelectNumber == _newID) {
				if(_multiEntryAction == null) {
					bAnime.EntryFlashManager();
				} else {
					// The optional function supplies the images that flash together, such as the
					// button and its Ready child.
					bAnime.EntryFlashManager(_multiEntryAction(bAnime));
				}
				_newID = -1;
			}
		}
	}

	/// <summary>
	/// Highlights the controller's start node, makes it the UI's selected list object and returns
	/// its SelectNumber, or -1 when there is no start node.
	/// </summary>
	protected int SetInitListStartSelect(ScrollController _ctrl, Func<ButtonAnimation, Image[]> _multiEntryAction = null) {
		GameObject node = _ctrl.GetStartNodeObject();
		int ret = -1;
		if(node != null) {
			ButtonAnimation bAnime = node.GetComponent<ButtonAnimation>();
			if(_multiEntryAction == null) {
				bAnime.EntryFlashManager();
			} else {
				bAnime.EntryFlashManager(_multiEntryAction(bAnime));
			}
			SingletonMonoBehaviour<UIManager>.Instance.ButtonSelectListObject = node;
			ret = bAnime.SelectNumber;
		}
		return ret;
	}

	protected string GetCreateSkillName(int _id) {
		return "【" + SingletonMonoBehaviour<OriginalGameData>.Instance.skillStr[_id, 0] + "】";
	}

	protected string GetCreateSkillEf(int _id) {
		return SingletonMonoBehaviour<OriginalGameData>.Instance.skillStr[_id, 1];
	}

	protected string GetCreateSkillFlg(int _id) {
		OriginalGameData gameData = SingletonMonoBehaviour<OriginalGameData>.Instance;
		// Field 8 of the skill data is the row index into the skill-flag tables.
		int skillFlagNum = gameData.skillData[_id, 8];
		return gameData.skillFlagStr[skillFlagNum, 0];
	}

	protected string GetCreateSkillFlgCount(int _id) {
		OriginalGameData gameData = SingletonMonoBehaviour<OriginalGameData>.Instance;
		int nowNum = 0;
		int maxNum = 0;
		gameData.GetSkilFlagCount(gameData.skillData[_id, 8], ref nowNum, ref maxNum);
		// Both counts at -1 mean there is nothing to show; otherwise the text is now/max, such as
		// 2/5.
		if(nowNum == -1 && maxNum == -1) {
			return string.Empty;
		}
		return nowNum + "/" + maxNum;
	}

	protected string GetCreateSkillLimit(int _charID, int _id) {
		OriginalGameData gameData = SingletonMonoBehaviour<OriginalGameData>.Instance;
		int skillFlagNum = gameData.skillData[_id, 8];
		int limitID = -1;
		// Field 7 of the flag row picks the limit text; case 0 returns a fixed text, and cases 1
		// to 3 put field 8 into the 【数値】 placeholder.
		switch(gameData.skillFlagData[skillFlagNum, 7]) {
		case 0://制限無し
			return LocaleTextNames.GetLocaleText(102);
		case 1://リボルバーの残弾数
			limitID = 103;
			break;
		case 2://スキル使用パーセンテージ
			limitID = 104;
			break;
		case 3://一戦闘中に使用可能な回数
			limitID = 105;
			break;
		}
		return LocaleTextNames.GetLocaleText(limitID).Replace("【数値】", gameData.skillFlagData[skillFlagNum, 8].ToString());
	}

	//リスト当たり判定用
	private void CreateListRect(int _length) {
		// Replaces any earlier rects; each new Rect starts at zero until SetListRect fills it.
		this.___listRect = null;
		this.___listRect = new Rect[_length];
	}

	private void SetListRect(int _index, RectTransform _rect) {
		this.___listRect[_index].x = 0;
		this.___listRect[_index].y = 0;
		// Scales the size by the real screen rate to match the touch coordinates.
		this.___listRect[_index].width = _rect.sizeDelta.x * Util.GetRealScreenRate().x;
		this.___listRect[_index].height = _rect.sizeDelta.y * Util.GetRealScreenRate().y;
		// Moves the pivot-based position to the rect center. With width 200 and pivot.x 0 the
		// center is position.x plus 100; with pivot.x 0.5 it is position.x.
		this.___listRect[_index].center = new Vector2(
			_rect.position.x + ((this.___listRect[_index].width * 0.5f) - (this.___listRect[_index].width * _rect.pivot.x)),
			_rect.position.y + ((this.___listRect[_index].height * 0.5f) - (this.___listRect[_index].height * _rect.pivot.y))
		);
		// Each call pushes the wait back, so the tap that opened the list is not taken as an
		// outside tap.
		this.ListRectWait = Time.time + 0.15f;
	}

	private bool IsCheckListRect() {
		// Returns true only after the wait, when a click occurs and lies outside every recorded
		// rect.
		if(this.ListRectWait > Time.time) {
			return false;
		}

		TouchManager tchM = SingletonMonoBehaviour<TouchManager>.Instance;
		if(!tchM.GetTouch(TouchManager.eTouchState.Clicked)) {
			return false;
		}
		int length = this.___listRect.Length;
		for(int i = 0; i < length; i++) {
			if(tchM.GetTouch(TouchManager.eTouchState.Clicked, this.___listRect[i])) {
				return false;
			}
		}
		return true;
	}

}

/*
 * Shows a confirmation window for spending hero points (★) or gold, then runs the callback for the
 * player's answer. Set stores the request in the fields, fills in the window text and decides
 * which buttons are visible and whether "Yes" can be pressed. The caller then calls Proc
 * repeatedly. Proc reads the on-screen Yes/No buttons first and the A/B hard keys after them.
 * While there is no answer it keeps an event paused by rewinding the event's read position. Once
 * there is an answer it clears IsProc and IsEvent, hides the canvas, deducts the cost through
 * Consume when the answer is yes, and calls the stored yes or no action.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using SaveDataHeader;
using UserLibrary;
using UserLibraryEvent;

/// <summary>
/// ★(ヒーローポイント)・ゴールドの消費確認ウィンドウ (Canvas_HeroPoint)。
/// GEvent.SetConsumeUI で表示し、「はい」で消費してから _yes、「いいえ」で _no を呼ぶ。
/// イベントから表示した時は EV_HERO_WAIT で答えが出るまでイベントを止める。
/// </summary>
public class ConsumeCheckUI : MonoBehaviour
{
	//	消費の種類(GEventHeader.LOST_AC_KIND_*)ごとのテキストID
	private static readonly int[] TEXT_ID = {
		LocaleTextNames.BILL_USE_STAR_TREASURE_ID,		//	宝箱
		LocaleTextNames.BILL_USE_STAR_GATE_ID,			//	ゲート
		LocaleTextNames.BILL_USE_STAR_RECOVARY_ID,		//	リカバリー
		LocaleTextNames.BILL_USE_STAR_ATTACK_ID,		//	戦闘
		LocaleTextNames.BILL_USE_STAR_REVIVAL_ID,		//	蘇生
		LocaleTextNames.BILL_USE_STAR_EXP_ID,			//	経験値
		LocaleTextNames.BILL_WATCH_VIDEO_ID,			//	表示のみ
	};

	/// <summary>
	/// Replaces 【通貨】 in the text only when ValueKind is exactly eGameData.HeroPoint; any other kind
	/// shows CURRENCY_GOLD.
	/// </summary>
	private const string CURRENCY_HERO = "<color=#FFFF00>★</color>";
	private const string CURRENCY_GOLD = "GOLD";

	//	EV_HERO_WAIT の命令の長さ（答えが出るまで読み込み位置を戻す）
	private const int EVENT_WAIT_LENGTH = 2;

	/// <summary>ウィンドウ表示中</summary>
	public bool IsProc { get; private set; }
	/// <summary>イベントから表示した</summary>
	public bool IsEvent { get; private set; }

	/// <summary>
	/// Used directly as an index into TEXT_ID, so it must be in the range 0 to 6, in the same order
	/// as the LOST_AC_KIND_* values.
	/// </summary>
	private int ActionKind;
	private int Value;
	/// <summary>
	/// Only eGameData.GoldN reads and spends UserGold; GetHaveValue and Consume treat every other
	/// value as hero points.
	/// </summary>
	private int ValueKind;
	private Action YesAction;
	private Action NoAction;


	/// <summary>
	/// 消費確認ウィンドウを表示する
	/// </summary>
	/// <param name="_isEvent">イベントからの表示</param>
	/// <param name="_actionKind">消費の種類(GEventHeader.LOST_AC_KIND_*)</param>
	/// <param name="_value">消費量</param>
	/// <param name="_valueKind">消費する通貨(eGameData.HeroPoint / GoldN)</param>
	/// <param name="_yes">消費した後の処理</param>
	/// <param name="_no">消費しなかった時の処理</param>
	public void Set(bool _isEvent, int _actionKind, int _value, int _valueKind, Action _yes, Action _no)
	{
		// IsProc is set before anything else, so the next Proc call starts polling for an answer.
		IsProc = true;
		IsEvent = _isEvent;
		ActionKind = _actionKind;
		Value = _value;
		ValueKind = _valueKind;
		YesAction = _yes;
		NoAction = _no;

		UIManager ui = SingletonMonoBehaviour<UIManager>.Instance;
		ui.SetUIActive(UserUI.eUIKind.Canvas_HeroPoint, true);

		bool isShowOnly = (ActionKind == GEventHeader.LOST_AC_KIND_SHOW_ONLY);
		bool isHero = (ValueKind == (int)eGameData.HeroPoint);

		// Each placeholder is filled at the time of the call; with Value 5 and 12 held, 【数値】
		// becomes "5" and 【所持数値】 becomes "12".
		ui.GetUIChild<Text>(UserUI.eUIKind.Canvas_HeroPoint, GEventHeader.HERO_POINT_TEXT_PATH).text =
			LocaleTextNames.GetLocaleText(TEXT_ID[ActionKind])
				.Replace("【通貨】", isHero ? CURRENCY_HERO : CURRENCY_GOLD)
				.Replace("【数値】", Value.ToString())
				.Replace("【所持数値】", GetHaveValue().ToString());

		//	表示のみの時は消費の「はい」「いいえ」の代わりに ShowOnly を出す
		ui.SetUIChildActive(UserUI.eUIKind.Canvas_HeroPoint, GEventHeader.HERO_POINT_YES_PATH, !isShowOnly);
		ui.SetUIChildActive(UserUI.eUIKind.Canvas_HeroPoint, GEventHeader.HERO_POINT_NO_PATH, !isShowOnly);
		ui.SetUIChildActive(UserUI.eUIKind.Canvas_HeroPoint, GEventHeader.HERO_POINT_SHOW_ONLY_PATH, isShowOnly);
		// Only the on-screen button is disabled here; a hard-key A press can bypass it, so Proc
		// checks IsEnough again.
		ui.GetUIChild<Button>(UserUI.eUIKind.Canvas_HeroPoint, GEventHeader.HERO_POINT_YES_PATH).interactable = IsEnough();

		//	★の入手先（動画広告・オートチャージャー）。オートチャージャーは購入済みなら出さない
		ui.SetUIChildActive(UserUI.eUIKind.Canvas_HeroPoint, GEventHeader.HERO_POINT_SHOP_PATH, isHero);
		// This depends only on the premium flag, not on isHero, so the charge entry can also
		// appear for gold.
		ui.SetUIChildActive(UserUI.eUIKind.Canvas_HeroPoint, GEventHeader.HERO_POINT_CHARGE_PATH,
			!SingletonMonoBehaviour<OriginalGameData>.Instance.IsPremium());
		// The shop dialog starts hidden every time the window is opened.
		ui.SetUIChildActive(UserUI.eUIKind.Canvas_HeroPoint, GEventHeader.HERO_POINT_SHOP_DIALOG_PATH, false);
	}


	/// <summary>
	/// 「はい」「いいえ」の入力を待つ
	/// </summary>
	/// <param name="_evt">イベント（イベントから表示した時は答えが出るまで EV_HERO_WAIT を繰り返す）</param>
	/// <returns>true:ウィンドウ表示中 false:表示していない・閉じた</returns>
	public bool Proc(GEvent _evt)
	{
		// A false result tells the caller that no window is waiting for an answer.
		if (!IsProc)
		{
			return false;
		}

		bool isYes = false;
		// A touch answer wins; the hard keys are read only when no button event came in.
		bool isInput = SingletonMonoBehaviour<UIManager>.Instance.IsButtonEventYesNo(ref isYes);
		HardKeyManager hardKey = SingletonMonoBehaviour<HardKeyManager>.Instance;
		if (!isInput)
		{
			// B counts as "No" at any time, while A is accepted as "Yes" only when
			// hardKey.IsCheckEnable() is true.
			if (hardKey.GetInputKey(eHardKeyKind.B, eHardKeyInput.Down))
			{
				isInput = true;
				isYes = false;
			}
			else if (hardKey.IsCheckEnable() && hardKey.GetInputKey(eHardKeyKind.A, eHardKeyInput.Down))
			{
				isInput = true;
				isYes = true;
			}
		}

		//	足りない時は「はい」を受け付けない
		if (isInput && isYes && !IsEnough())
		{
			// A "Yes" the player cannot afford is dropped as if there were no input, so the window
			// stays open.
			isInput = false;
		}

		if (!isInput)
		{
			if (IsEvent)
			{
				// Moves the read position back over the EV_HERO_WAIT command so that it runs again
				// on the next event step; for example, 40 becomes 38.
				_evt.readPosition[_evt.playingNumber] = _evt.readPosition[_evt.playingNumber] - EVENT_WAIT_LENGTH;
			}
			return true;
		}

		// State is cleared and the canvas hidden before the callbacks run, so a callback can call
		// Set to open a new window without it being closed here.
		IsProc = false;
		IsEvent = false;
		SingletonMonoBehaviour<UIManager>.Instance.SetUIActive(UserUI.eUIKind.Canvas_HeroPoint, false);

		if (isYes)
		{
			// The cost is deducted before YesAction, so the callback already sees the reduced
			// balance.
			Consume();
			if (YesAction != null)
			{
				YesAction();
			}
		}
		else if (NoAction != null)
		{
			NoAction();
		}
		return false;
	}


	/// <summary>
	/// 広告削除（★オートチャージャー）の購入後の表示。購入は OriginalGameData.UpdatePremium が行う
	/// </summary>
	public void BuyDelAds()
	{
		UIManager ui = SingletonMonoBehaviour<UIManager>.Instance;
		// Hides only the charge entry and its dialog; the pending request and its callbacks stay
		// as they are.
		ui.SetUIChildActive(UserUI.eUIKind.Canvas_HeroPoint, GEventHeader.HERO_POINT_CHARGE_PATH, false);
		ui.SetUIChildActive(UserUI.eUIKind.Canvas_HeroPoint, GEventHeader.HERO_POINT_SHOP_DIALOG_PATH, false);
	}


	//	所持している通貨
	private int GetHaveValue()
	{
		OriginalGameData gameData = SingletonMonoBehaviour<OriginalGameData>.Instance;
		if (ValueKind == (int)eGameData.GoldN)
		{
			return gameData.UserGold;
		}
		return gameData.HeroPoint;
	}

	private bool IsEnough()
	{
		// Having exactly the cost is enough: holding 10 with Value 10 gives true.
		return GetHaveValue() >= Value;
	}

	//	通貨を消費する（★は使った時に保存する）
	private void Consume()
	{
		// The show-only kind deducts nothing, even when hard-key A answers "Yes".
		if (ActionKind == GEventHeader.LOST_AC_KIND_SHOW_ONLY)
		{
			return;
		}

		OriginalGameData gameData = SingletonMonoBehaviour<OriginalGameData>.Instance;
		if (ValueKind == (int)eGameData.GoldN)
		{
			gameData.UserGold -= Value;
		}
		else
		{
			gameData.HeroPoint -= Value;
			// Only the hero-point path saves at once; a gold change stays in memory.
			gameData.SaveGameData(true, SDH.FILE_KIND_ORIGINAL, SDH.SD_KIND_HRP);
		}
	}
}

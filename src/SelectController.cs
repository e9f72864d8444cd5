/*
 * Drives a choice dialog built from ButtonList. SelectSet shows the first _count buttons with the
 * given texts, interactable flags and layout, then opens the Canvas_Select UI and a hard-key group
 * on the default choice. SelectProc is then polled until a choice comes from a click, a hard key,
 * a cancel or a timeout, and at that point it closes the dialog. For event selections the chosen
 * index is written to _jump unless SameOn was called. TimeWaitOn and SameOn act on the selection
 * currently running.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class SelectController : MonoBehaviour
{
    [Serializable]
    public class SelPosSetting
    {
        /// <summary>
        /// Anchored positions for one layout, one per button.
        /// </summary>
        public   Vector2[]    SelPos;
    }

	[SerializeField]
	private UnityEngine.UI.Button[] ButtonList;
	[SerializeField]
	private SelPosSetting[] PositionSetting;
    [SerializeField]
    public string[] TextSetting;
    [SerializeField]
    public string[] TextSettingEn;


	private bool IsProc;
    private bool IsEvent;
    private bool IsTimeWait;
    private float TimeWaitEnd;
    private float TimeWaitSet;
    private bool IsSame;
    /// <summary>
    /// Choice applied when the TimeWaitOn wait runs out.
    /// </summary>
    private int DefSelNumber = -1;
    /// <summary>
    /// Button count of the current selection; B picks the last of these buttons as cancel.
    /// </summary>
    private int MaxNumber = -1;


    void Awake()
    {
        int num = ButtonList.Length;

		for(int ii = 0; ii < num; ii++)
		{
			SetButtonActive(ii, false);
			// Layout 1 is used here, which under SelectSet's count-minus-2 rule is the
			// three-button layout. TextSetting and PositionSetting[1].SelPos need at least as many
			// entries as ButtonList.
			GetRectList(ii).anchoredPosition = PositionSetting[1].SelPos[ii];
            GetTextList(ii).text = TextSetting[ii];
		}
	}

	public void SetButtonActive(int _index, bool _isActive)
	{
		ButtonList[_index].gameObject.SetActive(_isActive);
	}

    public void SelectSet(int _count, string[] _texts, bool[] _interactables, int _defNumber, bool _isEvent)
    {
        int num = ButtonList.Length;
        // Layouts are indexed from two choices up: 2 buttons use PositionSetting[0] and 4 use [2],
        // while a _count below 2 gives a negative index. _texts and _interactables need _count
        // entries.
        var arrayNum = _count - 2;

        for (int ii = 0; ii < num; ii++)
        {
            if (ii < _count)
            {
                SetButtonActive(ii, true);
                ButtonList[ii].interactable = _interactables[ii];
                GetRectList(ii).anchoredPosition = PositionSetting[arrayNum].SelPos[ii];
                GetTextList(ii).text = _texts[ii];
            }
            else
            {
                SetButtonActive(ii, false);
            }
        }

        IsProc = true;
        IsEvent = _isEvent;
        DefSelNumber = _defNumber;
        MaxNumber = _count;

        SingletonMonoBehaviour<UIManager>.Instance.SetUIActive(UserUI.eUIKind.Canvas_Select, true);
        SingletonMonoBehaviour<HardKeyManager>.Instance.SetGroup(eHardKeyButtonKind.Common_Select, DefSelNumber, false, true, true);
    }

    /// <summary>
    /// Returns IsEvent while waiting, so an event caller keeps polling. Returns false when nothing
    /// is running or once a choice has been made.
    /// </summary>
    public bool SelectProc(ref int _jump)
    {
        if (IsProc == false)
        {
            return false;
        }

        // A negative value means nothing was picked this frame; any value of 0 or more ends the
        // selection below.
        int eventButtonSelect = SingletonMonoBehaviour<UIManager>.Instance.GetButtonEventSelect();
        var hardKeyManager = SingletonMonoBehaviour<HardKeyManager>.Instance;

        // ハードキー受付可
        if (hardKeyManager.IsCheckEnable())
        {
            // 選択移動
            if (hardKeyManager.GetInputAxis(eHardKeyKind.L_AxisR))
            {
                hardKeyManager.MoveGroup(-1, 0, false, true, -1);
            }
            else if (hardKeyManager.GetInputAxis(eHardKeyKind.L_AxisL))
            {
                hardKeyManager.MoveGroup(1, 0, false, true, -1);
            }

            // 決定
            if (hardKeyManager.GetInputKey(eHardKeyKind.A, eHardKeyInput.Down, true, -1))
            {
                eventButtonSelect = hardKeyManager.GetGroupButtonSelNumber();
            }
            // キャンセル
            else if (hardKeyManager.GetInputKey(eHardKeyKind.B, eHardKeyInput.Down, true, -1))
            {
                // Cancel picks the last button, so with three buttons it is index 2.
                eventButtonSelect = MaxNumber - 1;
            }
        }
        // ハードキー受付不可
        else
        {
            // B押下はキャンセル処理
            if (hardKeyManager.GetInputKey(eHardKeyKind.B, eHardKeyInput.Down, true, -1))
            {
                eventButtonSelect = MaxNumber - 1;
            }
        }

        // The timeout is checked after input, so it overrides a key or click in the same frame.
        if (IsTimeWait)
        {
            if (TimeWaitEnd < Time.time)
            {
                eventButtonSelect = DefSelNumber;
                IsTimeWait = false;
            }
        }


        if (eventButtonSelect >= 0)
        {
            if (IsEvent)
            {
                if (IsSame == false)
                {
                    _jump = eventButtonSelect;
                }
                else
                {
                    // SameOn suppresses one jump: the flag is consumed and _jump keeps its value.
                    IsSame = false;
                }
            }

            IsProc = false;
            IsEvent = false;
            IsTimeWait = false;

            SingletonMonoBehaviour<UIManager>.Instance.SetUIActive(UserUI.eUIKind.Canvas_Select, false);

            return false;
        }

        return IsEvent;
    }

    public void TimeWaitOn(float _time)
    {
        IsTimeWait = true;
        TimeWaitSet = _time;
        TimeWaitEnd = Time.time + TimeWaitSet;
    }

    public void SameOn()
    {
        IsSame = true;
    }


    public bool IsCheckProc()
    {
        return IsProc;
    }
    public bool IsCheckEvent()
    {
        return IsEvent;
    }


	/// <summary>
	/// Lazily built caches of each button's child Text and RectTransform, filled on first use.
	/// Later changes to ButtonList are not picked up.
	/// </summary>
	Text[] ___textList = null;
	Text GetTextList(int _index)
	{
		if (___textList == null)
		{
			int size = ButtonList.Length;

            ___textList = new Text[size];

			for (int ii = 0; ii < size; ii++)
			{
				___textList[ii] = ButtonList[ii].gameObject.GetComponentInChildren<Text>();
			}
		}

		return ___textList[_index];
	}

	RectTransform[] ___rectList = null;

	RectTransform GetRectList(int _index)
	{
		if (___rectList == null)
		{
			int size = ButtonList.Length;

			___rectList = new RectTransform[size];

			for (int ii = 0; ii < size; ii++)
			{
				___rectList[ii] = ButtonList[ii].gameObject.GetComponent<RectTransform>();
			}
		}

		return ___rectList[_index];
	}
}
